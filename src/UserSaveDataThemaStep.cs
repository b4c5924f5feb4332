using System.Collections.Generic;

/// <summary>
/// The highest step (tile level) reached per theme; saved with BinaryFormatter under "ThemaStep".
/// </summary>
[System.Serializable]
public class UserSaveDataThemaStep
{
    // Key : themaIdx, Value : step
    public Dictionary<int, int> OpenThemaStep = new Dictionary<int, int>();

    // Only levels above 8 advance a step, and the "New" marks start at 9.
    private const int FirstThemaStep = 8;

    public void InitFirstData()
    {
        OpenThemaStep.Add(0, FirstThemaStep);
    }

    public void ClearData()
    {
        OpenThemaStep.Clear();
        InitFirstData();
    }

    public void AddNextThemaStep(int themaIdx)
    {
        OpenThemaStep.Add(themaIdx, FirstThemaStep);
    }

    /// <summary>
    /// Records a level above the theme's step and marks it "New" in the step window.
    /// </summary>
    public void CheckThemaStep(int themaIdx, int numTableIdx)
    {
        int step;
        if (OpenThemaStep.TryGetValue(themaIdx, out step) && numTableIdx <= step)
            return;

        OpenThemaStep[themaIdx] = numTableIdx;
        Global.WindowMgr.GetDynamicWindow<CThemaStepWindow>(EWINDOW_ID.THEMA_STEP, false).SetNew(themaIdx, numTableIdx);
    }
}
