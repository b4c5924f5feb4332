/// <summary>
/// Four directions plus none; the short names alias the EDIR_ values.
/// </summary>
public enum EDirection
{
    EDIR_NONE,
    EDIR_UP,
    EDIR_DOWN,
    EDIR_LEFT,
    EDIR_RIGHT,

    None = EDIR_NONE,
    Up = EDIR_UP,
    Down = EDIR_DOWN,
    Left = EDIR_LEFT,
    Right = EDIR_RIGHT,
}
