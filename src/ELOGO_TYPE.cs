/// <summary>
/// Logo choices; No_Logo is 0, the value GlobalLocal.LogoType holds.
/// </summary>
public enum ELOGO_TYPE
{
    No_Logo = 0,
    Lotus_Logo,
    Studio_Logo,
}
