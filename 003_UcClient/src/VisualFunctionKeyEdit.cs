/*
 * Draws one function key as a custom-painted control and turns mouse and keyboard input on it into
 * selection, hover highlighting, tooltips, in-place renaming, drag-and-drop and edit/delete
 * events. A flag set at construction picks between a template key and a configured key. A template
 * key shows only a background and its name. A configured key adds a type icon, a warning icon, and
 * edit and delete buttons on its right edge. Mouse handlers update hover and press flags and
 * invalidate the affected area, and the Paint handler reads those flags, the selection and error
 * state, and the FunctionKey model to choose bitmaps and the label brush. Hovering starts a
 * one-second timer whose tick shows a tooltip for the hovered part, and the label rectangles
 * computed while painting are reused by the rename box, the tooltip and the label hit test.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IO.Swagger.Model;
using NLog;
using UccAPI;
using ToolTipLocation = DevExpress.Utils.ToolTipLocation;
using ToolTipType = DevExpress.Utils.ToolTipType;

#endregion

namespace UcClient
{
    /// <summary>
    /// Just a button, which is being rendered via custom painting.
    /// The key template button contains both the function and its positioning.
    /// </summary>
    public class VisualFunctionKeyEdit : XtraUserControl
    {
        /// <summary>
        /// Used only by the Paint handler's catch block, so painting failures are logged instead of
        /// thrown out of the paint event.
        /// </summary>
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Default control sizes, scaled once when the type is initialized: 180 x 24 for template
        /// keys and 180 x 36 for configured keys. The Load handler applies them.
        /// </summary>
        internal static int DefaultWidthTemplate = UccSkinManager.UpScale(180);
        internal static int DefaultHeightTemplate = UccSkinManager.UpScale(24);
        internal static int DefaultWidthConfiguredKey = UccSkinManager.UpScale(180);
        internal static int DefaultHeightConfiguredKey = UccSkinManager.UpScale(36);

        /// <summary>
        /// Defines the Wrapper itself.
        /// </summary>
        private UccServerConnection m_serverConnection;

        /// <summary>
        /// Defines the MainForm.
        /// </summary>
        private FormMain m_mainForm;

        /// <summary>
        /// The function key data model, which this XtraUserControl represents visually.
        /// </summary>
        internal FunctionKey FunctionKeyModel => m_functionKey;

        /// <summary>
        /// Null only when the parameterless constructor was used. Paint returns early and Position
        /// falls back to 0 in that case.
        /// </summary>
        private readonly FunctionKey m_functionKey;

        /// <summary>
        /// Stores the modifications being made by EditFunctionKeyDlg for this function key.
        /// </summary>
        internal EditFunctionKey EditFunctionKeyModel { get; set; }

        /// <summary>
        /// Supplied by the caller and used both to measure and to draw the label.
        /// </summary>
        private readonly Font m_keyLabelFont;

        /// <summary>
        /// Fills the whole client area before any bitmap is drawn, so transparent parts of the key
        /// images show the control background color.
        /// </summary>
        private readonly Brush m_keyBackgroundBrush;

        /// <summary>
        /// Label brushes built from the skin formats in the constructor. Paint picks one by key
        /// kind, Enabled, error or warning state and background hover.
        /// </summary>
        private readonly Brush m_keyTemplateLabelBrush;
        private readonly Brush m_keyTemplateLabelBrushDisabled;
        private readonly Brush m_keyLabelBrush;
        private readonly Brush m_keyLabelBrushMouseOver;
        private readonly Brush m_keyLabelBrushFaulted;
        /// <summary>
        /// Skin formats looked up by section and element name. The regular format also colors the
        /// rename box, and the tooltip format styles ShowTooltip.
        /// </summary>
        private readonly UccSkinFormat m_formatKeyTemplate = UccSkinManager.GetFormat("FunctionKeysEditor", "FunctionKeyTemplate");
        private readonly UccSkinFormat m_formatKeyRegular = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyRegular");
        private readonly UccSkinFormat m_formatKeyMouseOver = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyMouseOver");
        private readonly UccSkinFormat m_formatKeyFaulted = UccSkinManager.GetFormat("FunctionKeysEditor", "FunctionKeyFaulted");
        private readonly UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
        /// <summary>
        /// The key bitmaps come from UccSkinManager.RenderSvg, which caches them per skin element
        /// and size, so all instances share the same bitmaps.
        /// </summary>
        private readonly Bitmap m_bmpTemplate = UccSkinManager.RenderSvg("FunctionKeyEditor", "KeyTemplate.svg", UccSkinManager.UpScaleSize(180, 24));
        /// <summary>
        /// The three template bitmaps are 180 x 24 in unscaled units, matching the template control
        /// size, and are drawn at the origin.
        /// </summary>
        private readonly Bitmap m_bmpTemplateDisabled = UccSkinManager.RenderSvg("FunctionKeyEditor", "KeyTemplate_disabled.svg", UccSkinManager.UpScaleSize(180, 24));
        private readonly Bitmap m_bmpTemplateMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "KeyTemplate_mouseover.svg", UccSkinManager.UpScaleSize(180, 24));

        /// <summary>
        /// BLF bitmaps are 36 units high and fill the configured key, while the Other bitmaps are
        /// 24 units high. The edit and remove bitmaps are 32 and 24 units wide, matching the edit
        /// and delete hit rectangles set in Load.
        /// </summary>
        private readonly Bitmap m_bmpBlf = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Complete.svg", UccSkinManager.UpScaleSize(180, 36));
        private readonly Bitmap m_bmpBlfMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Complete_KeyMouseOver.svg", UccSkinManager.UpScaleSize(180, 36));
        private readonly Bitmap m_bmpBlfSelected = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Complete_KeySelected.svg", UccSkinManager.UpScaleSize(180, 36));
        private readonly Bitmap m_bmpBlfSelectedOverlay = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Selected_Overlay.svg", UccSkinManager.UpScaleSize(180, 36));
        private readonly Bitmap m_bmpBlfEditMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Right_Edit_BtnMouseOver.svg", UccSkinManager.UpScaleSize(32, 36));
        private readonly Bitmap m_bmpBlfDeleteMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Right_Remove_BtnMouseOver.svg", UccSkinManager.UpScaleSize(24, 36));
        private readonly Bitmap m_bmpBlfEditClick = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Right_Edit_BtnClick.svg", UccSkinManager.UpScaleSize(32, 36));
        private readonly Bitmap m_bmpBlfDeleteClick = UccSkinManager.RenderSvg("FunctionKeyEditor", "BLF_Right_Remove_BtnClick.svg", UccSkinManager.UpScaleSize(24, 36));

        /// <summary>
        /// Bitmaps for configured keys whose type is neither of the two BLF types. Paint draws them
        /// shifted down by the 6-unit vertical offset.
        /// </summary>
        private readonly Bitmap m_bmpOther = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Complete.svg", UccSkinManager.UpScaleSize(180, 24));
        private readonly Bitmap m_bmpOtherMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Complete_KeyMouseOver.svg", UccSkinManager.UpScaleSize(180, 24));
        private readonly Bitmap m_bmpOtherSelected = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Complete_KeySelected.svg", UccSkinManager.UpScaleSize(180, 24));
        private readonly Bitmap m_bmpOtherSelectedOverlay = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Selected_Overlay.svg", UccSkinManager.UpScaleSize(180, 24));
        private readonly Bitmap m_bmpOtherEditMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Right_Edit_BtnMouseOver.svg",  UccSkinManager.UpScaleSize(32, 24));
        private readonly Bitmap m_bmpOtherDeleteMouseOver = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Right_Remove_BtnMouseOver.svg",  UccSkinManager.UpScaleSize(24, 24));
        private readonly Bitmap m_bmpOtherEditClick = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Right_Edit_BtnClick.svg", UccSkinManager.UpScaleSize(32, 24));
        private readonly Bitmap m_bmpOtherDeleteClick = UccSkinManager.RenderSvg("FunctionKeyEditor", "Other_Right_Remove_BtnClick.svg", UccSkinManager.UpScaleSize(24, 24));

        /// <summary>
        /// Fixed at construction. It decides the control size, which paint branch runs and which
        /// brushes are used. When set, the edit, delete and warning areas ignore clicks and hover.
        /// </summary>
        private readonly bool m_isTemplateKey;

        /// <summary>
        /// Hit and draw rectangles in control coordinates. They are only set in the Load handler,
        /// so before Load they are empty and Contains returns false for every point.
        /// </summary>
        private Rectangle m_rectDeleteButton;
        private Rectangle m_rectEditButton;
        private Rectangle m_rectWarningIcon;

        /// <summary>
        /// Recomputed on every paint. The max rectangle is the clip area for the label text, the
        /// rename box position and the tooltip anchor. The drawn rectangle holds the unclipped
        /// measured text size and serves IsPointOnLabel.
        /// </summary>
        private Rectangle m_labelRectangleMax;
        private RectangleF m_drawnLabelRectangle;

        /// <summary>
        /// Defines if the mouse currently floats over the background, indicating a "mouseover" on the key.
        /// </summary>
        private bool m_isBackgroundMouseOver = false;

        /// <summary>
        /// Hover flags for the edit button, delete button and warning icon. OnMouseMove sets them
        /// and they steer both painting and the tooltip priority.
        /// </summary>
        private bool m_isDeleteMouseOver = false;
        private bool m_isEditMouseOver = false;
        private bool m_isWarningMouseOver = false;

        /// <summary>
        /// Set together by SetError. ErrorMessage replaces the key name as the label while HasError
        /// is true. ErrorTooltip takes precedence over ErrorMessage in the warning-icon tooltip.
        /// </summary>
        internal string ErrorMessage = string.Empty;
        internal string ErrorTooltip = string.Empty;
        internal string ErrorFieldName = string.Empty;

        /// <summary>
        /// Non-null exactly while the rename box is shown. ShowLabelEditBox uses this to refuse to
        /// open a second box.
        /// </summary>
        private TextEdit m_labelEdit = null;

        /// <summary>
        /// Compared against the squared pointer distance, not the distance. A move of 7 pixels
        /// along one axis (49 &gt; 40) starts a drag, but 6 pixels (36) does not.
        /// </summary>
        private const int DragDropRadius = 40;

        /// <summary>
        /// Pointer position at the last mouse-down, the origin for the drag threshold in
        /// OnMouseMove.
        /// </summary>
        private int m_mouseDownX;
        private int m_mouseDownY;

        /// <summary>
        /// While true, Paint uses the click images instead of the hover images for the edit and
        /// delete buttons. OnMouseUp, OnMouseEnter and OnMouseLeave clear it.
        /// </summary>
        private bool m_isMouseDown = false;

        /// <summary>
        /// Within this control only the Position setter sets IsChanged. HasError and HasWarning are
        /// set through SetError and select the warning icon and the faulted label brush.
        /// </summary>
        internal bool IsChanged = false;
        internal bool HasError = false;
        internal bool HasWarning = false;

        /// <summary>
        /// Indicates that a drag-n-drop of this key is currently in progress.
        /// </summary>
        internal bool IsDragging { get; private set; }

        /// <summary>
        /// Raised from OnMouseClick when a left click on a configured key falls inside the edit
        /// rectangle. The delete event is raised the same way for the delete rectangle. The sender
        /// is this control.
        /// </summary>
        internal event EventHandler ButtonEditFunctionKeyClicked;

        internal event EventHandler ButtonDeleteFunctionKeyClicked;

        /// <summary>
        /// Builds the timer and tooltip controller only. The model, font and brushes stay null, so
        /// painting draws nothing for a key built this way.
        /// </summary>
        public VisualFunctionKeyEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sorry about this; I know this looks weird, there are undoubtedly nicer ways to do this.
        /// But apparently there is no way to create a custom "XtraUserControl" in the Designer.
        /// So we somehow need to resolve and initialize the global members here somehow.
        /// </summary>
        public VisualFunctionKeyEdit(UccServerConnection serverConnection, FormMain formMain, FunctionKey functionKey, Font keyLabelFont, BarManager barManager, bool isTemplateKey)
        {
            InitializeComponent();
            // Stores the caller's collaborators. The server connection, main form and bar manager
            // are kept in fields. The function key object is referenced directly, so renames and
            // position changes go straight into the caller's model.
            m_isTemplateKey = isTemplateKey;
            m_serverConnection = serverConnection;
            m_mainForm = formMain;
            m_barManager = barManager;

            m_functionKey = functionKey; // is assumed to be FK-model from REST API data model, loaded from external data store
            EditFunctionKeyModel = null; // yet unused

            // this control
            m_keyLabelFont = keyLabelFont;
            // The brushes must exist before the first paint, because Paint selects among them
            // without null checks.
            m_keyBackgroundBrush = UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccControlBackgroundColor));

            m_keyTemplateLabelBrush = UccSkinManager.GetSolidColorBrush(m_formatKeyTemplate.ForeColor);
            m_keyTemplateLabelBrushDisabled = UccSkinManager.GetSolidColorBrush(m_formatKeyTemplate.DisabledColor);
            m_keyLabelBrush = UccSkinManager.GetSolidColorBrush(m_formatKeyRegular.ForeColor);
            m_keyLabelBrushMouseOver = UccSkinManager.GetSolidColorBrush(m_formatKeyMouseOver.ForeColor);
            m_keyLabelBrushFaulted= UccSkinManager.GetSolidColorBrush(m_formatKeyFaulted.ForeColor);

            // The template bitmap and template label brush depend on Enabled, so a change in
            // Enabled must trigger a repaint.
            EnabledChanged += VisualFunctionKeyEdit_EnabledChanged;
            // The Disposed handler hides any tooltip and stops the pending tooltip timer.
            Disposed += VisualFunctionKeyEdit_Disposed;
        }

        /// <summary>
        /// Size and hit rectangles are applied here rather than in the constructor, so they take
        /// effect when the control is first loaded into its parent.
        /// </summary>
        private void VisualFunctionKeyTemplate_Load(object sender, EventArgs e)
        {
            // A template key becomes 180 x 24 and a configured key 180 x 36, before scaling.
            Width = m_isTemplateKey ? DefaultWidthTemplate : DefaultWidthConfiguredKey;
            Height = m_isTemplateKey ? DefaultHeightTemplate : DefaultHeightConfiguredKey;

            // Use the Margin to define a spacing between function key templates
            Margin = UccSkinManager.UpScalePadding(3);

            // reset button rects
            m_rectEditButton = UccSkinManager.UpScaleRectangle(124, 0, 32, 36);
            // In unscaled units, edit spans x 124 to 156 and delete spans x 156 to 180, which
            // reaches the right edge of the 180-wide key. Because Rectangle.Contains excludes the
            // right edge, x = 156 belongs only to delete. Both rectangles are 36 high and cover
            // the full configured key.
            m_rectDeleteButton = UccSkinManager.UpScaleRectangle(156, 0, 24, 36);

            // The warning hover area is the top-left corner, where Paint draws the warning icon at
            // (2, 2).
            m_rectWarningIcon = UccSkinManager.UpScaleRectangle(0, 0, 20, 20);
        }

        /// <summary>
        /// Runs once: it unsubscribes itself after stopping the tooltip timer and hiding any
        /// visible hint.
        /// </summary>
        private void VisualFunctionKeyEdit_Disposed(object sender, EventArgs e)
        {
            // the Dispose chain ensues if we don't remove the handlers!
            try
            {
                // Stops the timer first, so a pending tick cannot try to show a tooltip for this
                // control after it is gone.
                HidePopUps();

                Disposed -= VisualFunctionKeyEdit_Disposed;
                DestroyHandle();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Invalidates the whole control so the disabled template bitmap and brush are applied.
        /// </summary>
        private void VisualFunctionKeyEdit_EnabledChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Changed only through SetSelected. Paint uses it to choose the selected background and to
        /// draw the selection overlay last.
        /// </summary>
        internal bool IsSelected { get; private set; }

        /// <summary>
        /// Layout values are written as unscaled codes and scaled here on each paint. Every drawing
        /// step depends on the template flag, BLF type, hover, press, selection and error state.
        /// </summary>
        private void VisualFunctionKeyTemplate_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Only a control built with the parameterless constructor has no model, and
                // nothing is drawn for it.
                if (m_functionKey == null)
                {
                    return;
                }

                // The two BLF types use the 36-high BLF bitmap set and label offsets. Every other
                // type uses the 24-high Other set.
                var isBlfKey = m_functionKey.FunctionKeyType == FunctionKey.FunctionKeyTypeEnum.BlfCompletePresence ||
                               m_functionKey.FunctionKeyType == FunctionKey.FunctionKeyTypeEnum.BlfGroup;

                int labelOffsetTop;
                int labelOffsetLeft;

                // Unscaled label anchors. Template: left 27, top 5. BLF: left 48, top 5. Other:
                // left 38, top 10. The 6-unit vertical offset applies to non-BLF keys and centers
                // a 24-high Other bitmap in the 36-high control, leaving 6 units above and below.
                // The template branch never uses the offset.
                var labelLeftAnchorPaddingCode = m_isTemplateKey ? 27 : isBlfKey ? 48 : 38;
                var labelTopAnchorPaddingCode = m_isTemplateKey ? 5 : isBlfKey ? 5 : 10;
                var user8RightAlignedPaddingCode = isBlfKey ? 0 : 6;
                var maxLabelAreaWidthCode = m_isTemplateKey ? 180 : 130;
                var labelHeightCode = 14;

                labelOffsetTop = UccSkinManager.UpScale(labelTopAnchorPaddingCode);
                labelOffsetLeft = UccSkinManager.UpScale(labelLeftAnchorPaddingCode);
                var user8verticalOffset = UccSkinManager.UpScale(user8RightAlignedPaddingCode);

                // Label width is the label area minus the left anchor, in unscaled terms: 180 - 27
                // = 153 for templates, 130 - 48 = 82 for BLF and 130 - 38 = 92 for Other. A
                // configured key's label therefore ends at x 130, left of the edit button at 124
                // to 156.
                var maxLabelRightAlignedWidth = UccSkinManager.UpScale(maxLabelAreaWidthCode) - labelOffsetLeft;
                var maxLabelHeight = UccSkinManager.UpScale(labelHeightCode);
                var labelLocation = new Point(labelOffsetLeft, labelOffsetTop);
                // Stored for reuse by the rename box, the label tooltip and IsPointOnLabel.
                m_labelRectangleMax = new Rectangle(labelLocation.X, labelLocation.Y, maxLabelRightAlignedWidth, maxLabelHeight);

                // Clears the whole control first so earlier hover or selection images do not
                // remain.
                e.Graphics.FillRectangle(m_keyBackgroundBrush, ClientRectangle);

                // Template keys draw only a single background bitmap, with no icons, buttons or
                // selection overlay.
                if (m_isTemplateKey)
                {
                    // KeyTemplate
                    if (!Enabled && m_bmpTemplateDisabled != null)
                    {
                        // Disabled takes precedence over hover, so a disabled template never shows
                        // the hover image.
                        e.Graphics.DrawImage(m_bmpTemplateDisabled, new Point(0, 0));
                    }
                    else if (m_isBackgroundMouseOver && m_bmpTemplateMouseOver != null)
                    {
                        e.Graphics.DrawImage(m_bmpTemplateMouseOver, new Point(0, 0));
                    }
                    else if (m_bmpTemplate != null)
                    {
                        e.Graphics.DrawImage(m_bmpTemplate, new Point(0, 0));
                    }
                }
                else
                {
                    // assign images to later check against, to apply key backgrounds or overlays
                    var imageBlf = isBlfKey ? m_bmpBlf : m_bmpOther;
                    // Each image variable is set from the BLF or the Other bitmap set, so the
                    // drawing code below serves both key kinds.
                    var imageBlfMouseOver = isBlfKey ? m_bmpBlfMouseOver : m_bmpOtherMouseOver;
                    var imageBlfSelected = isBlfKey ? m_bmpBlfSelected : m_bmpOtherSelected;
                    var imageBlfSelectedOverlay = isBlfKey ? m_bmpBlfSelectedOverlay : m_bmpOtherSelectedOverlay;
                    // Nested conditionals: key kind first, then m_isMouseDown chooses the pressed
                    // image over the hover image for the edit and delete buttons.
                    var imageBlfEdit = isBlfKey ? m_isMouseDown ? m_bmpBlfEditClick : m_bmpBlfEditMouseOver : m_isMouseDown ? m_bmpOtherEditClick : m_bmpOtherEditMouseOver;
                    var imageBlfDelete = isBlfKey ? m_isMouseDown ? m_bmpBlfDeleteClick : m_bmpBlfDeleteMouseOver : m_isMouseDown ? m_bmpOtherDeleteClick : m_bmpOtherDeleteMouseOver;

                    // Both stay null unless set below, and a null image is simply not drawn.
                    Image imageWarning = null;
                    Image imageTypeIcon = null;

                    // finalize paintable bitmaps
                    if (HasError || HasWarning)
                    {
                        // The red warning icon is rendered once and then taken from the skin
                        // element's cache on later paints.
                        imageWarning = UccSkinManager.RenderSvg("Common", "Warning.svg", UccSkinManager.UpScaleSize(24, 24), UccColors.Red, false);
                    }

                    // Only the listed types get a 16 x 16 type icon, and the three unconditional
                    // forwarding types share one. Any other type, including the BLF types, draws
                    // no icon.
                    switch (m_functionKey.FunctionKeyType)
                    {
                        case FunctionKey.FunctionKeyTypeEnum.InternalCallForwardingUnconditional:
                        case FunctionKey.FunctionKeyTypeEnum.ExternalCallForwardingUnconditional:
                        case FunctionKey.FunctionKeyTypeEnum.GroupCallForwardingUnconditional:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_umleitung.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                        case FunctionKey.FunctionKeyTypeEnum.DoNotDisturb:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_ruhe.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                        case FunctionKey.FunctionKeyTypeEnum.RingOut:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_rufnummer.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                        case FunctionKey.FunctionKeyTypeEnum.Callback:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_rueckruf.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                        case FunctionKey.FunctionKeyTypeEnum.CallPark:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_park.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                        case FunctionKey.FunctionKeyTypeEnum.HuntGroupLogin:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_gruppen.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                        case FunctionKey.FunctionKeyTypeEnum.WebModule:
                            imageTypeIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_module.svg", UccSkinManager.UpScaleSize(16, 16));
                            break;
                    }

                    // draw FK background
                    if (m_isBackgroundMouseOver)
                    {
                        // Background priority is hover, then selected, then plain. A hovered
                        // selected key shows the hover background, but the selection overlay is
                        // still drawn on top at the end.
                        e.Graphics.DrawImage(imageBlfMouseOver, new Point(0, user8verticalOffset));
                    }
                    else if (IsSelected)
                    {
                        e.Graphics.DrawImage(imageBlfSelected, new Point(0, user8verticalOffset));
                    }
                    else
                    {
                        e.Graphics.DrawImage(imageBlf, new Point(0, user8verticalOffset));
                    }

                    // draw key type icon
                    if (imageTypeIcon != null)
                    {
                        // The type icon at (14, 10) sits left of the label anchor, which starts at
                        // 38 or 48.
                        e.Graphics.DrawImage(imageTypeIcon, UccSkinManager.UpScalePoint(14, 10));
                    }

                    // draw key warning icon
                    if (imageWarning != null)
                    {
                        // Drawn at (2, 2) inside the top-left warning hover area.
                        e.Graphics.DrawImage(imageWarning, UccSkinManager.UpScalePoint(2, 2));
                    }

                    // Only one button image is drawn per paint, and edit wins when both flags are
                    // set. Both are shifted by the vertical offset to stay aligned with Other
                    // bitmaps.
                    if (m_isEditMouseOver)
                    {
                        e.Graphics.DrawImage(imageBlfEdit, new Point(m_rectEditButton.Location.X, m_rectEditButton.Y + user8verticalOffset));
                    }
                    else if (m_isDeleteMouseOver)
                    {
                        e.Graphics.DrawImage(imageBlfDelete, new Point(m_rectDeleteButton.Location.X, m_rectDeleteButton.Location.Y + user8verticalOffset));
                    }

                    // draw selected overlay, by default above everything else
                    if (IsSelected)
                    {
                        // Drawn after the background, icons and buttons so the selection marking
                        // covers them.
                        e.Graphics.DrawImage(imageBlfSelectedOverlay, new Point(0, user8verticalOffset));
                    }
                }

                // draw label
                var labelToShow = HasError ? ErrorMessage : m_functionKey.Name;
                // The label text comes from the error message while HasError is true. A warning
                // alone keeps the key name but still uses the faulted brush.
                Brush labelBrush;

                if (m_isTemplateKey)
                {
                    // Templates ignore error state and only switch brushes on Enabled.
                    labelBrush = Enabled ? m_keyTemplateLabelBrush : m_keyTemplateLabelBrushDisabled;
                }
                else
                {
                    if (HasError || HasWarning)
                    {
                        labelBrush = m_keyLabelBrushFaulted;
                    }
                    else
                    {
                        labelBrush = m_isBackgroundMouseOver ? m_keyLabelBrushMouseOver : m_keyLabelBrush;
                    }
                }

                // The measurement is unclipped, while DrawString below clips and wraps to the max
                // rectangle. A long name therefore gives a hit rectangle wider than the text that
                // is actually visible.
                var drawnLabelSize = e.Graphics.MeasureString(labelToShow, m_keyLabelFont);
                m_drawnLabelRectangle = new RectangleF(labelLocation, drawnLabelSize);
                // The Paint handler drops any exception after logging, which leaves a partly drawn
                // key instead of an unhandled paint error.
                e.Graphics.DrawString(labelToShow, m_keyLabelFont, labelBrush, m_labelRectangleMax);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("OnPaint", ex);
            }
        }

        /// <summary>
        /// Template keys return before base.OnMouseClick, so MouseClick subscribers never see
        /// clicks on a template key.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs eventArgs)
        {
            if (m_isTemplateKey)
            {
                return;
            }

            // check for click o a user control button and call assigned action
            CheckIfButtonClickedAndFireEvent(m_rectEditButton, eventArgs, ButtonEditFunctionKeyClicked);
            // Both checks run on every click. Since the rectangles do not overlap, at most one
            // event fires.
            CheckIfButtonClickedAndFireEvent(m_rectDeleteButton, eventArgs, ButtonDeleteFunctionKeyClicked);
            base.OnMouseClick(eventArgs);
        }

        /// <summary>
        /// Ignores everything but the left button and points outside the rectangle. A null handler
        /// means no subscribers, and nothing is raised.
        /// </summary>
        private void CheckIfButtonClickedAndFireEvent(Rectangle buttonRectangle, MouseEventArgs eventArgs, EventHandler eventHandler)
        {
            if (eventArgs.Button != MouseButtons.Left)
            {
                return;
            }

            // check if user clicked ON to one of the buttons on the user control
            if (!buttonRectangle.Contains(eventArgs.Location))
            {
                return;
            }

            // fire event on details button clicked by user
            try
            {
                if (eventHandler != null)
                {
                    eventHandler(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns false until the first paint has set the rectangle, because an empty RectangleF
        /// contains no point.
        /// </summary>
        internal bool IsPointOnLabel(Point point)
        {
            return m_drawnLabelRectangle.Contains(point);
        }

        /// <summary>
        /// Enables direct editing of the label text via clicking it.
        /// </summary>
        internal void ShowLabelEditBox()
        {
            // A second call while the box is open does nothing, so the text typed so far is kept.
            if (m_labelEdit != null)
            {
                return;
            }

            // The borderless TextEdit is placed exactly over the label area and colored like a
            // regular key label, so the name appears edited in place.
            m_labelEdit = new TextEdit
            {
                Location = m_labelRectangleMax.Location,
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Text = m_functionKey.Name,
                Width = m_labelRectangleMax.Width,
                BackColor = m_formatKeyRegular.BackColor,
                ForeColor = m_formatKeyRegular.ForeColor,
                BorderStyle = BorderStyles.NoBorder
            };
            m_labelEdit.Properties.ValidateOnEnterKey = true;

            // Return and Escape must be marked as input keys in PreviewKeyDown. Otherwise the form
            // can consume them before KeyDown reaches the handler below.
            m_labelEdit.PreviewKeyDown += OnLabelEditOnPreviewKeyDown;
            m_labelEdit.KeyDown += OnLabelEditOnKeyDown;
            m_labelEdit.LostFocus += OnLabelEditOnLostFocus;

            // The text is selected and focused right after adding, so typing replaces the whole
            // current name.
            Controls.Add(m_labelEdit);
            m_labelEdit.SelectAll();
            m_labelEdit.Select();
        }

        private void OnLabelEditOnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            var key = e.KeyCode;

            // Keys.Return and Keys.Enter are the same key code, so this matches the Enter case in
            // the KeyDown handler.
            if (key != Keys.Return && key != Keys.Escape)
            {
                return;
            }
            e.IsInputKey = true;
        }

        private void OnLabelEditOnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter commits the text to the model. Escape closes the box and leaves the name
                // unchanged.
                case Keys.Enter:
                    {
                        e.Handled = true;
                        ConfirmLabelEditBox();
                        break;
                    }

                case Keys.Escape:
                    {
                        e.Handled = true;
                        HideLabelEditBox();
                        break;
                    }
            }
        }

        private void OnLabelEditOnLostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns false when no box is open, so callers can tell whether a rename was applied. Any
        /// text, including an empty string, is written to the model name as typed.
        /// </summary>
        internal bool ConfirmLabelEditBox()
        {
            if (m_labelEdit == null)
            {
                return false;
            }

            m_functionKey.Name = m_labelEdit.Text;

            HideLabelEditBox();
            // Repaint so the label draws the new name.
            Invalidate();
            return true;
        }

        internal void HideLabelEditBox()
        {
            if (m_labelEdit == null)
            {
                return;
            }

            // After this, ShowLabelEditBox can open a new box.
            Controls.Remove(m_labelEdit);
            m_labelEdit = null;
        }

        protected override void OnClick(EventArgs e)
        {
            // Taking focus on click lets keyboard input go to this key.
            Focus();
            base.OnClick(e);
        }

        internal void SetSelected(bool selected)
        {
            // Setting the same value again skips the repaint.
            if (selected == IsSelected)
            {
                return;
            }

            IsSelected = selected;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);

            // Stores the press point as the drag-threshold origin and sets the pressed state so
            // buttons draw their click images.
            m_mouseDownX = e.X;
            m_mouseDownY = e.Y;

            m_isMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clears the pressed state and repaints. base.OnMouseUp is not called here.
            m_isMouseDown = false;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Starts each hover sequence with no stale flags from a previous visit.
            ResetMouseOver();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // If we are currently dragging (that is: our custom DoDragDrop has been launched), do not
            // continue from this point as MouseButtons.Left is still expected to be pressed and DoDragDrop
            // will cause an OnMouseUp to cancel the button press, hence the flag "IsDragging" is required here.
            if (IsDragging)
            {
                // DoDragDrop keeps running until the drop finishes, and mouse messages arriving
                // meanwhile must not start another drag or change hover state.
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                var deltaX = m_mouseDownX - e.X;
                var deltaY = m_mouseDownY - e.Y;
                // A drag needs the left button held and a squared move above DragDropRadius. The
                // control itself is the drag data.
                if (deltaX * deltaX + deltaY * deltaY > DragDropRadius)
                {
                    // launch custom drag-n-drop (via FunctionKeysUserControl)
                    IsDragging = true;
                    DoDragDrop(this, DragDropEffects.All);
                    IsDragging = false;
                    return;
                }
            }

            // check mouseover for tooltip by priority
            var editChanged = !m_isTemplateKey && CheckAndUpdateMouseOver(ref m_isEditMouseOver, m_rectEditButton, e, true);
            var deleteChanged = !m_isTemplateKey && CheckAndUpdateMouseOver(ref m_isDeleteMouseOver, m_rectDeleteButton, e, true);

            var warningChanged = false;

            if (HasError || HasWarning)
            {
                warningChanged = !m_isTemplateKey && CheckAndUpdateMouseOver(ref m_isWarningMouseOver, m_rectWarningIcon, e, true);
            }
            else
            {
                // Without an error or warning the icon is not drawn, so its hover flag is forced
                // off and its tooltip cannot appear.
                m_isWarningMouseOver = false;
            }

            if (deleteChanged || editChanged || warningChanged)
            {
                // this hover button was aggressive (ie. its invaliations caused effects on the parent key),
                // so we need to explicitly remove the hover from it parent.
                ResetMouseOver(ref m_isBackgroundMouseOver, ClientRectangle);
            }
            else
            {
                // Background hover is only tracked when no button or warning area is hovered. The
                // hover background and the button image are then never drawn together.
                CheckAndUpdateMouseOver(ref m_isBackgroundMouseOver, ClientRectangle, e, true);
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control cancels a pending tooltip and hides a visible one, because
            // tooltips are shown with AutoHide off.
            HidePopUps();

            ResetMouseOver();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// The warning hover flag is not part of this reset and is only cleared by OnMouseMove.
        /// </summary>
        private void ResetMouseOver()
        {
            m_isMouseDown = false;
            
            // Each reset repaints only the area whose flag was set.
            ResetMouseOver(ref m_isEditMouseOver, m_rectEditButton);
            ResetMouseOver(ref m_isDeleteMouseOver, m_rectDeleteButton);
            ResetMouseOver(ref m_isBackgroundMouseOver, ClientRectangle);
        }

        /// <summary>
        /// Invalidates only the given rectangle, and only when the flag flips, so steady hovering
        /// causes no repaint. Every call that finds the pointer inside starts the tooltip timer.
        /// </summary>
        private bool CheckAndUpdateMouseOver(ref bool mouseOverFlag, Rectangle buttonRect, MouseEventArgs mouseEventArgs, bool hasPopUp)
        {
            var oldValue = mouseOverFlag;

            // mouseOverFlag indicates that mouse position is in the area of button rectangle.
            mouseOverFlag = buttonRect.Contains(mouseEventArgs.Location);

            // the mouseover button is marked as changed, if we either removed a prior marking
            // or applied a new markup.
            if (mouseOverFlag != oldValue)
            {
                Invalidate(buttonRect);
            }

            if (hasPopUp && mouseOverFlag)
            {
                timerDelayPopUp.Start();
            }

            return mouseOverFlag;
        }

        /// <summary>
        /// Does nothing when the flag is already clear, which avoids a repaint.
        /// </summary>
        private void ResetMouseOver(ref bool mouseOverFlag, Rectangle buttonRect)
        {
            if (!mouseOverFlag)
            {
                return;
            }

            mouseOverFlag = false;
            Invalidate(buttonRect);
        }

        /// <summary>
        /// Reads 0 when there is no model or no stored position. The setter marks the key changed
        /// when a position is set for the first time or differs from the stored one. For example, a
        /// null position set to 0 marks it changed, even though the getter already returned 0. The
        /// setter never clears IsChanged.
        /// </summary>
        internal int Position
        {
            get { return m_functionKey == null ? 0 : m_functionKey.Position ?? 0; }
            set
            {
                if (m_functionKey == null)
                {
                    return;
                }

                if (m_functionKey.Position == null)
                {
                    IsChanged = true;
                }
                else
                {
                    if (m_functionKey.Position != value)
                    {
                        IsChanged = true;
                    }
                }

                m_functionKey.Position = value;
            }
        }

        /// <summary>
        /// Resets both flags and all three texts, then repaints, so the label shows the key name
        /// again and the warning icon disappears.
        /// </summary>
        internal void ClearError()
        {
            SetError(false, false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// All fields are overwritten together and the control repaints. Error and warning can both
        /// be true, and they select the same icon and brush.
        /// </summary>
        internal void SetError(bool isError, bool isWarning, string errorMessage, string errorTooltip, string fieldName)
        {
            ErrorFieldName = fieldName;
            ErrorMessage = errorMessage;
            ErrorTooltip = errorTooltip;

            HasError = isError;
            HasWarning = isWarning;

            Invalidate();
        }

        /// <summary>
        /// Fires about one second after hovering started, and stops the timer so it fires once per
        /// start.
        /// </summary>
        private void timerDelayPopUp_Tick(object sender, EventArgs e)
        {
            timerDelayPopUp.Stop();

            // The timer can still tick after disposal, and a disposed control must not show a
            // tooltip.
            if (IsDisposed)
            {
                return;
            }

            // Priority is edit, then delete, then warning, then background. Only the first hovered
            // part gets a tooltip.
            if (m_isEditMouseOver && !m_isTemplateKey)
            {
                ShowTooltip(m_rectEditButton, UccUtils.GetString("MenuFunctionKeyEdit"));
                return;
            }

            if (m_isDeleteMouseOver && !m_isTemplateKey)
            {
                ShowTooltip(m_rectDeleteButton, UccUtils.GetString("MenuFunctionKeyDelete"));
                return;
            }

            if (m_isWarningMouseOver && !m_isTemplateKey)
            {
                ShowTooltip(m_rectWarningIcon, !string.IsNullOrEmpty(ErrorTooltip) ? ErrorTooltip : ErrorMessage);
                return;
            }

            // The background tooltip shows the full label text, which the clipped label area may
            // cut off.
            if (m_isBackgroundMouseOver)
            {
                var labelToShow = HasError ? ErrorMessage : m_functionKey.Name;
                ShowTooltip(m_labelRectangleMax, labelToShow);
            }
        }

        /// <summary>
        /// The hint is anchored to the given rectangle converted to screen coordinates, placed at
        /// its right top corner. It stays open until HidePopUps hides it.
        /// </summary>
        internal void ShowTooltip(Rectangle buttonRectangle, string tooltipMessage)
        {
            if (IsDisposed)
            {
                return;
            }

            // The appearance is set on this hint and also copied to the shared default controller,
            // so the hint uses the skin's tooltip colors and font either way.
            var toolTipInfo = new ToolTipControllerShowEventArgs
            {
                ToolTipLocation = ToolTipLocation.RightTop,
                SelectedControl = this,
                ToolTipType = ToolTipType.Standard,
                ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7,
                AutoHide = false,
                Rounded = false,
                ToolTip = tooltipMessage,
                ObjectBounds = RectangleToScreen(buttonRectangle)
            };

            toolTipInfo.Appearance.BackColor = m_formatTooltip.BackColor;
            toolTipInfo.Appearance.ForeColor = m_formatTooltip.ForeColor;
            toolTipInfo.Appearance.BorderColor = m_formatTooltip.BorderColor;

            // Appareance
            var font = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);
            // The same font is used for the tooltip body and its title.
            toolTipInfo.Appearance.Font = font;

            // The title
            toolTipInfo.AppearanceTitle.Font = font;
            toolTipInfo.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;

            //Assign the tooltips to the default controller, to replicate custom styling.
            defaultToolTipController.DefaultController.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            defaultToolTipController.DefaultController.Appearance.BackColor = m_formatTooltip.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = m_formatTooltip.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = m_formatTooltip.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = toolTipInfo.Appearance.Font;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = toolTipInfo.Appearance.Font;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;

            defaultToolTipController.DefaultController.ShowHint(toolTipInfo);
        }

        /// <summary>
        /// Used on mouse leave and disposal. It cancels a pending delayed tooltip and hides any
        /// visible one.
        /// </summary>
        internal void HidePopUps()
        {
            timerDelayPopUp.Stop();
            defaultToolTipController.DefaultController.HideHint();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the popup timer and the tooltip controller, so disposing it stops
            // and frees both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerDelayPopUp = new System.Windows.Forms.Timer(this.components);
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.SuspendLayout();
            // 
            // timerDelayPopUp
            // 
            this.timerDelayPopUp.Interval = 1000;
            this.timerDelayPopUp.Tick += new System.EventHandler(this.timerDelayPopUp_Tick);
            // 
            // defaultToolTipController
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            // 
            // VisualFunctionKeyEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "VisualFunctionKeyEdit";
            this.Size = new System.Drawing.Size(210, 25);
            this.Load += new System.EventHandler(this.VisualFunctionKeyTemplate_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualFunctionKeyTemplate_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Components created by InitializeComponent. The timer has a 1000 ms interval and delays
        /// tooltips, and the default tooltip controller displays them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerDelayPopUp;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;

        #endregion

        /// <summary>
        /// XtraBarManager to set a position for the PopupMenu.
        /// </summary>
        private readonly BarManager m_barManager;
    }
}
