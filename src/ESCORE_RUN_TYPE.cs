/// <summary>
/// Score run kinds; DEF, zero, is the only named one.
/// </summary>
public enum ESCORE_RUN_TYPE
{
    DEF = 0,
}
