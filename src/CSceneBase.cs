/*
 * Base for per-scene logic objects; Init, Destroy and CompleteLoadLevel default to doing nothing.
 */
using UnityEngine;

public abstract class CSceneBase 
{
    protected CSceneBase()
    {
    }

    public virtual void Init()
    {

    }

    public virtual void Destroy()
    {

    }

    public virtual void CompleteLoadLevel()
    {

    }
}
