using System.Runtime.InteropServices;

/// <summary>
/// A THEMA_OBJECT record (16 bytes): a collectable theme object.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SThemaObject
{
    public int Id;
    public uint AtlasId;
    public int Point;
    public float CenterPosY;
}
