// Replaces the NGUI add-on "reuse scroll view": IReuseCellData, UIReuseScrollViewCell and UIReuseGrid, written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public interface IReuseCellData
{
    int Index { get; set; }
}

public abstract class UIReuseScrollViewCell : MonoBehaviour
{
    public abstract void UpdateData(IReuseCellData CellData);
}

/// Holds the items; UpdateAllCellData makes one cell per item (a child copy of m_CellPrefab named
/// <prefab name><index>) and passes each cell its item.
public class UIReuseGrid : MonoBehaviour
{
    public GameObject m_CellPrefab;

    List<IReuseCellData> m_Datas = new List<IReuseCellData>();
    List<UIReuseScrollViewCell> m_Cells = new List<UIReuseScrollViewCell>();

    public void InitData(System.Func<GameObject> createCell = null)
    {
        m_Datas.Clear();
    }

    public void AddItem(IReuseCellData data)
    {
        data.Index = m_Datas.Count;
        m_Datas.Add(data);
    }

    public void UpdateAllCellData()
    {
        for (int i = 0; i < m_Datas.Count; ++i)
        {
            if (i == m_Cells.Count)
            {
                GameObject go = NGUITools.AddChild(gameObject, m_CellPrefab);
                go.name += i;
                m_Cells.Add(go.GetComponent<UIReuseScrollViewCell>());
            }
            m_Cells[i].UpdateData(m_Datas[i]);
        }
    }
}
