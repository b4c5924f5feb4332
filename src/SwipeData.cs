/// <summary>
/// Carries only the direction of one swipe to SwipeDetector.OnSwipe subscribers.
/// </summary>
public struct SwipeData
{
    public SwipeDirection Direction;
}
