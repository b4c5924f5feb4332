public static class BuildNumber
{
    // The version the login screen shows.
    public const string Version = "1.0.0";
}
