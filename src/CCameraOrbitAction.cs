using UnityEngine;

/// <summary>
/// Owner of a camera orbit run. Nothing in the game uses the orbit camera.
/// </summary>
public class CCameraOrbitAction : MonoBehaviour
{
}
