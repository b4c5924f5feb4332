/// <summary>
/// A flags enum whose only named value is None, zero.
/// </summary>
[System.Flags]
public enum EEDITOR_MODE
{
    None = 0,
}
