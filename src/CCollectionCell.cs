/*
 * Fills a reusable scroll-list cell for one theme. The title is interface text 500 with a
 * one-based theme number, and each SprIcon slot gets its own atlas sprite, grayed unless the
 * user's save data records that icon id for the theme.
 */
using UnityEngine;

public class CCollectionCellData : IReuseCellData
{
    public CCollectionCellData()
    {
    }

    public int Index
    {
        get;
        set;
    }

    public int ThemaIndex
    {
        get;
        set;
    }
}

public class CCollectionCell : UIReuseScrollViewCell
{
    #region // System variable
    public int ThemaIdx { get; set; }
    #endregion
    #region // Public Getter/Setter and variable

    // Resource Variable
    //----------------------------------
    public UILabel ThemaName;  
    public UISprite[] SprIcon;
    #endregion

    public override void UpdateData(IReuseCellData CellData)
    {
        CCollectionCellData data = CellData as CCollectionCellData;

        // Data of the wrong type or null data logs an error and leaves the cell's previous content
        // in place.
        if (data == null)
        {
            Debug.LogError("CollectionCellData == null");
            return;
        }

        ThemaIdx = data.ThemaIndex; 

        ThemaName.text = string.Format(Global.DataMgr.GetInterFaceText(500),
            (ThemaIdx + 1));

        for (int i = 0; i < SprIcon.Length; i++)
        {
            // Ids encode theme and slot: theme 2, slot 3 gives 100 + 20 + 3 = 123. With ten or
            // more slots, slot 10 of theme 2 (130) is the same id as slot 0 of theme 3.
            var id = 100 + ThemaIdx * 10 + i;
            Global.DataMgr.SetAtlasSprite((uint)id, SprIcon[i]);

            if (Global.userDataMgr.userSaveData.IsThemaObjectId(ThemaIdx, id))
            {
                SprIcon[i].GrayScale(false);
            }
            else
            {
                SprIcon[i].GrayScale(true);
            }
        }
    }
}
