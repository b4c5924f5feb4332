/// <summary>
/// Locale, store and language settings, and what the login screen shows for them.
/// </summary>
public static class GlobalLocal
{
    public static ELOCAL Loacle;
    public static EPAYMENT_STORE StoreType;
    // SGameOption sets the saved or default language at start; ENG until then.
    public static ELANGUAGE_TYPE SelectLanguage = ELANGUAGE_TYPE.ENG;

    // Every locale: no rating, the first title, no logo.
    public static bool GameRating = false;
    public static int GameRatingId = -1;
    public static int LoginTitleIdx = 0;
    public static ELOGO_TYPE LogoType = ELOGO_TYPE.No_Logo;

    public static void SetSelectLanguage(ELANGUAGE_TYPE Type)
    {
        SelectLanguage = Type;
    }

    // "Ver " and the version, the same for every store.
    public static string GetBuildVer(EPAYMENT_STORE Store, string Version)
    {
        return string.Format("Ver {0}", Version);
    }
}
