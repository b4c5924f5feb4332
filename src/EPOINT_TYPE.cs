/// <summary>
/// REWARD Type codes.
/// </summary>
public enum EPOINT_TYPE
{
    COIN = 0,
    ITEM = 1,
}
