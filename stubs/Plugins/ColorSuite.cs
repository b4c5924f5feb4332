// Stand-in for ColorSuite (a camera colour-grading image effect): only the curve CAnimationCurveManager sets.
using UnityEngine;

public class ColorSuite : MonoBehaviour
{
    public AnimationCurve rgbCurve;
}
