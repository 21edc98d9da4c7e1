/*
 * Two tab-control views, each selected by its ViewName. The first supplies a header view info that
 * clips inactive tab headers to their row height and whose row collection ignores
 * MakeSelectedRowLast, so picking a tab does not reorder the rows. The second supplies a painter
 * that draws each tab page as nothing but a border-colored line along its top edge.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Drawing;
using DevExpress.XtraTab.Registrator;
using DevExpress.XtraTab.ViewInfo;
using UccAPI;

namespace UcClient
{
    // Source:
    // https://supportcenter.devexpress.com/ticket/details/t699026/tabcontrol-cannot-change-skinviewinforegistrator-of-tabcontrol
    public class MySkinViewInfoRegistrator : SkinViewInfoRegistrator
    {
        public override string ViewName { get { return "CyterenPaintStyle"; } }
        public override BaseTabHeaderViewInfo CreateHeaderViewInfo(BaseTabControlViewInfo viewInfo)
        {
            return new MySkinTabHeaderViewInfo(viewInfo);
        }
    }

    // Source:
    // https://supportcenter.devexpress.com/ticket/details/t699026/tabcontrol-cannot-change-skinviewinforegistrator-of-tabcontrol
    public class MySkinTabHeaderViewInfo : SkinTabHeaderViewInfo
    {
        readonly MyTabRowViewInfoCollection m_rows = new MyTabRowViewInfoCollection();

        public MySkinTabHeaderViewInfo(BaseTabControlViewInfo viewInfo) : base(viewInfo)
        {
        }

        /// <summary>
        /// Returns true only when it changed the bounds. With a row height of 24, an inactive page
        /// 30 high is cut to 24. Active pages, and pages 24 high or lower, keep their bounds and
        /// return false.
        /// </summary>
        protected override bool UpdateFillPageBounds(BaseTabRowViewInfo row, BaseTabPageViewInfo page, int headerBounds)
        {

            if (page.IsActiveState)
                return false;
            if (page.Bounds.Height <= row.Bounds.Height)
                return false;

            Rectangle r = page.Bounds;
            r.Height = row.Bounds.Height;
            page.Bounds = r;
            return true;
        }

        /// <summary>
        /// Hands out the collection with the empty MakeSelectedRowLast in place of the base rows.
        /// </summary>
        public override BaseTabRowViewInfoCollection Rows => m_rows;
    }

    // Source:
    // https://supportcenter.devexpress.com/ticket/details/t699026/tabcontrol-cannot-change-skinviewinforegistrator-of-tabcontrol
    public class MyTabRowViewInfoCollection : BaseTabRowViewInfoCollection
    {
        public override void MakeSelectedRowLast()
        {}
    }

    public class MyHiddenTabPageViewInfoRegistrator : SkinViewInfoRegistrator
    {
        public override string ViewName { get { return "MyCustomHiddenTabPages"; } }
        public override BaseTabPainter CreatePainter(IXtraTab tabControl)
        {
            return new MyHiddenTabPagePainter(tabControl);
        }
    }

    public class MyHiddenTabPagePainter : SkinTabPainter
    {
        public MyHiddenTabPagePainter(IXtraTab tabControl) : base(tabControl)
        {
        }
        /// <summary>
        /// Draws no page background or content, only the top line. The pen is disposed after each
        /// draw.
        /// </summary>
        protected override void DrawTabPage(TabDrawArgs args)
        {
            Rectangle r = args.ViewInfo.PageBounds;

            Point p1 = new Point(r.Left, r.Top);
            Point p2 = new Point(r.Right, r.Top);

            using (Pen pen = new Pen(UccSkinManager.GetColor(UccColors.UccBorderColor)))
                args.Graphics.DrawLine(pen, p1, p2);
        }
    }
}
