using System.Runtime.InteropServices;

/// <summary>
/// A THEMA_PAGE record (20 bytes): one mission page; ThemaPageIdx equals Id.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SThemaPage
{
    public int Id;
    public int ThemaPageIdx;
    public int ThemaPanObjectId;
    public uint AtlasId;
    public int RewardId;
}
