/*
 * A scroll-view cell whose UpdateData ignores its data and changes nothing.
 */
using UnityEngine;

public class CTOSCell : UIReuseScrollViewCell
{
    public override void UpdateData(IReuseCellData CellData)
    {

    }
}
