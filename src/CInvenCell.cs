/*
 * Defines the per-row data for an inventory list and a cell whose UpdateData copies the row's Id
 * and AnimalDefID into private fields.
 */
using UnityEngine;

public class CInvenCellData : IReuseCellData
{
    private int m_Idx;
    public CInvenCellData()
    {
    }

    public int Index
    {
        get
        {
            return m_Idx;
        }
        set
        {
            m_Idx = value;
        }
    }
    public uint  Id
    {
        get;
        set;
    }

    public uint AnimalDefID
    {
        get;
        set;
    }
}

public class CInvenCell : UIReuseScrollViewCell
{
    public CIconInven m_IconInven;

    private uint AnimalDefID;
    private uint Id;

    public override void UpdateData(IReuseCellData CellData)
    {
        CInvenCellData inven = CellData as CInvenCellData;

        // Data of the wrong type or null data logs an error and keeps the previous Id and
        // AnimalDefID.
        if (inven == null)
        {
            Debug.LogError("inven == null");
            return;
        }

        AnimalDefID = inven.AnimalDefID;
        Id = inven.Id;
    }

}
