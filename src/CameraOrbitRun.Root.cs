/*
 * Abstract base for orbit-camera behaviours bound to a parent action: subclasses implement Init
 * and LateUpdate, and Create maps an enum value to one concrete behaviour.
 */
using UnityEngine;

public abstract class CCameraOrbitRun
{
	public RaycastHit				m_RaycastHit;

	protected CCameraOrbitAction	m_ParentCameraOrbitAction;

	public abstract void Init();
	public abstract void LateUpdate();

	public virtual void DeInit() { }
	public virtual void ChangeControlPC() { }

	//! Factory
	public static CCameraOrbitRun Create(ECAMERA_ORBIT_RUN_TYPE eType, CCameraOrbitAction Parent)
	{
		switch (eType)
		{
			case ECAMERA_ORBIT_RUN_TYPE.DEF_Editor:		return new CCameraOrbitRunDefEditorMouse(Parent);
			case ECAMERA_ORBIT_RUN_TYPE.MMORPG_WOW:		return new CCameraOrbitWOW(Parent);
			case ECAMERA_ORBIT_RUN_TYPE.RotateInfinityZoom: return new CCameraOrbitRunRotateInfinityZoom(Parent);
		}

		// Any unmatched type is logged and yields null, so callers must check the result.
		Debug.Log("Out of Range... EINPUT_RUN_TYPE: " + eType.ToString());
		return null;
	}
	public static float ClampAngle(float Angle, float Min, float Max)
	{
		// Wraps by 360 only once: -370 becomes -10 and is then clamped to [Min, Max]; -730 becomes
		// -370 before clamping.
		if (Angle < -360.0f)
			Angle += 360.0f;
		if (Angle > 360.0f)
			Angle -= 360.0f;

		return Mathf.Clamp(Angle, Min, Max);
	}
}
