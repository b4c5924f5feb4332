/*
 * Shows one theme object's atlas icon and point value. SetIcon looks the object up by id, warns
 * and stops on id 0, and leaves Icon and Point unchanged when the lookup has no value.
 */
using UnityEngine;

public class CIconInven : MonoBehaviour
{
    private uint AtlasFileId { get; set; }
    
    public UISprite Icon;
    public UILabel Point; 

    public void SetIcon(int ThemaObjectId)
    {
        if (ThemaObjectId == 0)
        {
            Debug.LogWarning("ThemaObjectId Id == 0 check data");
            return;
        }
        SThemaObject? Data = Global.DataMgr.GetThemaObject(ThemaObjectId);
        if (Data.HasValue)
        {
            Global.DataMgr.SetAtlasSprite(Data.Value.AtlasId, Icon);
            Point.text = Data.Value.Point.ToString();
        }
    }

    public void OnSelectBtn()
    {
        
    }
}
