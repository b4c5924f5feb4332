/// <summary>
/// Device memory bands, None as 0, then rising by size.
/// </summary>
public enum EDEVICE_MEMORY_LEVEL
{
    None = 0,
    Below1Gbyte,
    Below2Gbyte,
    Up2Gbyte,
}
