/// <summary>
/// Input detector modes: Click is 0 and Swipe is 1.
/// </summary>
public enum EDETECTOR_MODE
{
    Click,
    Swipe,
}
