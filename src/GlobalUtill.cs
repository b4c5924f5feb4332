/// <summary>
/// Child object names of CBaseIcon's sprites and labels, indexed by CBaseIcon.ESPRITE and
/// CBaseIcon.ELABEL.
/// </summary>
public static class GlobalUtill
{
    public static string[] IconSpriteName = new string[]
    {
        "Center_0",
        "Center_1",
        "Center_2",
        "TopLeft",
        "TopRight",
        "BottomLeft",
        "BottomRight",
    };

    public static string[] IconLabelName = new string[]
    {
        "TopLeft",
        "TopRight",
        "BottomLeft",
        "BottomRight",
        "Center",
    };
}
