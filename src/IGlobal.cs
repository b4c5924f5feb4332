/// <summary>
/// Holds the load counter. It is created on first use, so a later LoadAsset gets a fresh one
/// after DestroyLoadCounter.
/// </summary>
public static class IGlobal
{
    private static CLoadCounter m_LoadCounter;

    public static CLoadCounter LoadCounter
    {
        get
        {
            if (m_LoadCounter == null)
                m_LoadCounter = new CLoadCounter();
            return m_LoadCounter;
        }
    }

    public static void DestroyLoadCounter()
    {
        m_LoadCounter = null;
    }
}
