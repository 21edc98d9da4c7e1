// Stand-in for DevExpress XtraGrid: view namespaces that the client's files import (using lines)
// without calling into them; each holds the basic type of its area so that the namespace exists.
namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>A view showing each row as a card in a layout.</summary>
    public class LayoutView : Base.ColumnView { }
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    /// <summary>The layout information of a layout view.</summary>
    public abstract class LayoutViewInfo : Base.ViewInfo.BaseViewInfo { }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>A view showing each row as a card.</summary>
    public class CardView : Base.ColumnView { }
}
