using UnityEngine;

/// <summary>
/// Camera orbit run built by CCameraOrbitRun.Create. Unused by the game, so it does nothing.
/// </summary>
public class CCameraOrbitWOW : CCameraOrbitRun
{
    public CCameraOrbitWOW(CCameraOrbitAction Parent)
    {
        this.m_ParentCameraOrbitAction = Parent;
    }

    public override void Init()
    {
    }

    public override void LateUpdate()
    {
    }
}
