// Stand-in for DevExpress: namespaces that the client's files import (using lines) without calling into them;
// each holds the basic type of its area so that the namespace exists.
namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>Names an editor kind and its control type.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, System.Type editorType) { Name = name; EditorType = editorType; }
        public string Name { get; }
        public System.Type EditorType { get; }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The window a popup editor drops down.</summary>
    public class PopupBaseForm : System.Windows.Forms.Form { }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Draws an editor.</summary>
    public class BaseEditPainter : DevExpress.Utils.Drawing.ObjectPainter { }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    /// <summary>A row of buttons in a control's caption.</summary>
    public class ButtonsPanel { }
}

namespace DevExpress.XtraExport
{
    public enum ExportTarget { Xls, Xlsx, Csv, Html, Text }
}

namespace DevExpress.XtraExport.Helpers
{
    /// <summary>A view that can be exported.</summary>
    public interface IGridViewBase { }
}

namespace DevExpress.Utils.Filtering
{
    public enum FilterUIElementType { Default }
}

namespace DevExpress.Data.Mask
{
    /// <summary>Applies an input mask to text.</summary>
    public abstract class MaskManager { }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>A filter expression.</summary>
    public abstract class CriteriaOperator { }
}

namespace DevExpress.XtraLayout
{
    /// <summary>A container arranging its controls in a layout.</summary>
    public class LayoutControl : System.Windows.Forms.ContainerControl { }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>Prints and exports documents.</summary>
    public class PrintingSystem : System.ComponentModel.Component { }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Shows a splash screen while the program starts.</summary>
    public class SplashScreenManager : System.ComponentModel.Component { }
}
