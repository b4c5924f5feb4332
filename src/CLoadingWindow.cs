/*
 * Loading window that adds nothing to CWindow; InitWindow is empty.
 */
using UnityEngine;

public class CLoadingWindow : CWindow
{
	protected override void InitWindow ()
	{
		
	}
}
