using System.Runtime.InteropServices;

/// <summary>
/// A THEMA_PAN_OBJECT record (16 bytes): the points a mission slot needs for each star.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SThemaPanObject
{
    public int Id;
    public int Star1;
    public int Star2;
    public int Star3;
}
