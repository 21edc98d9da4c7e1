/*
 * Reads the WidgetType of a control that implements InterfaceWidget; any other control, or null,
 * falls through the caught exception to WidgetTypeUnknown.
 */
using DevExpress.XtraEditors;
using System;

namespace UcClient
{
    public class WidgetUtils
    {
        public static WidgetTypes GetWidgetType(XtraUserControl userControl)
        {
            try
            {
                var widget = userControl as InterfaceWidget;
                return widget.WidgetType;
            }
            catch (Exception)
            {
            }

            return WidgetTypes.WidgetTypeUnknown;
        }
    }
}
