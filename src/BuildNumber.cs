public static class BuildNumber
{
    // The real build number is not known; a plain version text.
    public const string Version = "1.0.0";
}
