// Stand-in for VoxelBusters Native Plugins' NPBinding: the static entry to the plugin's services.
using VoxelBusters.NativePlugins;

public static class NPBinding
{
    public static CloudServices CloudServices = new CloudServices();
    public static GameServices GameServices = new GameServices();
    public static Utility Utility = new Utility();
}
