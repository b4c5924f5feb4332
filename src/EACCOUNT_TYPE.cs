/// <summary>
/// Saved as int; a fresh install reads 0, the local (guest) account.
/// </summary>
public enum EACCOUNT_TYPE
{
    SYSTEM = 0,
    GOOGLE,
    GOOGLE_FIREBASE,
    GAME_CENTER,
    NAVER,
    ACCOUNT_NONE,

    GUEST = SYSTEM,
    GOOGLEPLAY = GOOGLE_FIREBASE,
    ANDROID = GOOGLE_FIREBASE,
    GAMECENTER = GAME_CENTER,
    IOS = GAME_CENTER,
}
