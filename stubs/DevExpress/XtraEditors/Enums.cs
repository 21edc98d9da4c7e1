// Stand-in for DevExpress (DevExpress.XtraEditors): enumerations of the editors and forms.
namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum FormBorderEffect { Default, None, Shadow, Glow }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LineLocation { Default, Top, Bottom, Left, Right, Center }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum FilterEditorViewMode { Visual, Text, VisualAndText, TextAndVisual }
}
