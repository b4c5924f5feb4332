// Stand-in for Prime31 TransitionKit (scene transition effects): only what CSceneManager sets;
// a transition does nothing.
using UnityEngine;

namespace Prime31.TransitionKit
{
    public interface TransitionKitDelegate
    {
    }

    public class TransitionKit
    {
        public static TransitionKit instance = new TransitionKit();

        /// <summary>
        /// The delegate is dropped, so no scene change follows; Prime31's TransitionKit plays the
        /// effect and loads nextScene where the delegate sets it.
        /// </summary>
        public void transitionWithDelegate(TransitionKitDelegate transitionKitDelegate)
        {
        }
    }

    public class FadeTransition : TransitionKitDelegate
    {
        public float fadedDelay;
    }

    public class VerticalSlicesTransition : TransitionKitDelegate
    {
        public int nextScene;
        public int divisions;
    }

    public class TriangleSlicesTransition : TransitionKitDelegate
    {
        public int nextScene;
        public int divisions;
    }

    public class PixelateTransition : TransitionKitDelegate
    {
        public enum PixelateFinalScaleEffect
        {
            Zoom
        }

        public int nextScene;
        public PixelateFinalScaleEffect finalScaleEffect;
        public float duration;
    }

    public class BlurTransition : TransitionKitDelegate
    {
        public int nextScene;
        public float duration;
        public float blurMax;
    }

    public class SquaresTransition : TransitionKitDelegate
    {
        public int nextScene;
        public float duration;
        public Vector2 squareSize;
        public Color squareColor;
        public float smoothness;
    }

    public class RippleTransition : TransitionKitDelegate
    {
        public int nextScene;
        public float duration;
        public float amplitude;
        public float speed;
    }

    public class FishEyeTransition : TransitionKitDelegate
    {
        public int nextScene;
        public float duration;
        public float size;
        public float zoom;
        public float colorSeparation;
    }

    public class DoorwayTransition : TransitionKitDelegate
    {
        public int nextScene;
        public float duration;
        public float perspective;
        public float depth;
        public bool runEffectInReverse;
    }

    public class WindTransition : TransitionKitDelegate
    {
        public bool useCurvedWind;
        public int nextScene;
        public float duration;
        public float size;
        public float windVerticalSegments;
    }

    public class ImageMaskTransition : TransitionKitDelegate
    {
        public Texture2D maskTexture;
        public Color backgroundColor;
        public float duration;
    }
}
