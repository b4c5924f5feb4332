// Stand-in for the GiftBoxPopup plugin: COptionWindow imports its namespace and uses nothing from it.
namespace GiftBoxPopup
{
    internal class GiftBoxPopupPlaceholder
    {
    }
}
