/*
 * Sets the main camera's ColorSuite RGB curve to the inspector-assigned curve at the enum's index,
 * and logs a warning if the camera has no ColorSuite.
 */
using UnityEngine;

public class CAnimationCurveManager : MonoBehaviour
{
    public AnimationCurve[] m_AnimationCurve;


    public void SetColorSuiteRGBCurve(EAnimationCurveName aniCurve)
    {
        ColorSuite cs = Camera.main.GetComponent<ColorSuite>();
        if (cs == null)
        {
            Debug.LogWarning("cs == null");
            return;
        }
        cs.rgbCurve = m_AnimationCurve[(int)aniCurve];
    }


}
