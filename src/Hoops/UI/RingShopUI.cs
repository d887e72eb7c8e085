namespace Hoops.UI
{
    /// <summary>
    /// The code holds no ring catalogue, so the ring shop is a panel with no items.
    /// </summary>
    public class RingShopUI : BaseUI
    {
    }
}
