using System.Runtime.InteropServices;

/// <summary>
/// A REWARD record (16 bytes). Type is an EPOINT_TYPE, Value an EITEM_TYPE.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SReward
{
    public int Id;
    public int Type;
    public int Value;
    public int Count;
}
