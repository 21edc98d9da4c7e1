/*
 * Holds the settings for one panel button: an id, text-resource ids for caption, tooltip and panel
 * name, an image name, a click handler and whether it has an info mark. It also has slots for the
 * button's two PictBoxButton controls, its label and its position. The tooltip id is optional and
 * defaults to null.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Card;
using UccAPI;

namespace UcClient
{
    internal class QabPanelButtonInfo
    {
        internal QabWindowsButtons ButtonId;
        internal string CaptionId;
        internal string TooltipId;
        internal string PanelNameId;
        internal string ImageName;
        internal EventHandler ClickEventHandler;
        internal bool HasInfoMark;
        internal PictBoxButton PictBoxButtonControl;
        internal PictBoxButton PictBoxInfoMark;
        internal LabelControl LabelControl;
        internal Point Location;

        internal QabPanelButtonInfo(QabWindowsButtons buttonId, string panelNameId, string captionId, string imageName,
                                    EventHandler clicEventHandler, bool hasInfoMark, string tooltipId = null)
        {
            ButtonId = buttonId;
            CaptionId = captionId;
            TooltipId = tooltipId;
            PanelNameId = panelNameId;
            ImageName = imageName;
            ClickEventHandler = clicEventHandler;
            HasInfoMark = hasInfoMark;

            // The constructor takes no controls or position, so the three control slots start null
            // and Location keeps its default of (0, 0). Any code reading them must allow for null
            // until they are assigned.
            PictBoxButtonControl = null;
            PictBoxInfoMark = null;
            LabelControl = null;
        }
    }
}
