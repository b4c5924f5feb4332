// Stand-in for VoxelBusters Native Plugins' NPBinding: the static entry to the plugin's services,
// each service made on first use.
using VoxelBusters.NativePlugins;

public static class NPBinding
{
    private static CloudServices s_CloudServices = null;
    private static GameServices s_GameServices = null;
    private static Utility s_Utility = null;

    public static CloudServices CloudServices
    {
        get
        {
            if (s_CloudServices == null)
            {
                s_CloudServices = new CloudServices();
            }
            return s_CloudServices;
        }
    }

    public static GameServices GameServices
    {
        get
        {
            if (s_GameServices == null)
            {
                s_GameServices = new GameServices();
            }
            return s_GameServices;
        }
    }

    public static Utility Utility
    {
        get
        {
            if (s_Utility == null)
            {
                s_Utility = new Utility();
            }
            return s_Utility;
        }
    }
}
