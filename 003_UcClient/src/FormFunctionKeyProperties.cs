/*
 * A dialog for the properties of one function key, either editing an existing key or creating a
 * new one of a given type. Both full constructors run InitializeComponent, apply the main form's
 * border style, and then hand over to Init. Init stores the server connection, the owning forms,
 * the bar manager and the candidate lists. It then wires the grid event handlers, renders the icon
 * bitmaps once at a scaled size, and builds the quick dial contact search controller. When the
 * form is disposed, that controller is released and the window handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UccAPI;
using IO.Swagger.Api;
using IO.Swagger.Model;
using System.ComponentModel;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Drawing;
using NLog;

namespace UcClient
{
    public partial class FormFunctionKeyProperties : DevExpress.XtraEditors.XtraForm
    {
        private UccServerConnection m_serverConnection = null;
        private FormMain m_mainForm = null;
        private FormFunctionKeysEditor m_formFunctionKeysEditor = null;
        private DevExpress.XtraBars.BarManager m_barManager = null;
        /// <summary>
        /// Key type that drives the dialog. It is copied from the existing key when editing, or
        /// taken straight from the constructor argument when creating.
        /// </summary>
        private FunctionKey.FunctionKeyTypeEnum m_functionKeyType;
        /// <summary>
        /// Readonly, so only the constructors can assign it; it is null when a new key is being
        /// created.
        /// </summary>
        private readonly FunctionKey m_currentFunctionKey = null;
        private EditFunctionKey m_editFunctionKey = null;

        /// <summary>
        /// These three lists are stored by reference in Init; nothing here copies or filters them.
        /// </summary>
        private List<Account> m_availableAccountsForBlfsIncludingThisOne = null;
        private List<string> m_availableParkAndOrbitNumbersIncludingThisOne = null;
        private List<PhoneNumber> m_availablePhoneNumbersIncludingThisOne = null;

        /// <summary>
        /// The list references are readonly and internal to the assembly, but their contents can
        /// still change; nothing in this file adds to them.
        /// </summary>
        internal readonly List<IO.Swagger.Model.FunctionKey> m_confirmedFunctionKeys = new List<FunctionKey>();
        internal readonly List<IO.Swagger.Model.EditFunctionKey> m_confirmedEditFunctionKeys = new List<EditFunctionKey>();

        /// <summary>
        /// Each collection starts empty and keeps the same instance for the form's lifetime.
        /// </summary>
        readonly SortableBindingList<BlfMultiselectionDetails> m_blfMultiselectionDetails = new SortableBindingList<BlfMultiselectionDetails>();
        readonly SortableBindingList<EditFunctionKeyForwardNumberUnconditionalNumberSetting> m_forwardNumberUnconditionalNumberSettings = new SortableBindingList<EditFunctionKeyForwardNumberUnconditionalNumberSetting>();
        readonly SortableBindingList<EditFunctionKeyForwardNumberUnconditionalNumberSetting> _forwardToTargetNumberSettings = new SortableBindingList<EditFunctionKeyForwardNumberUnconditionalNumberSetting>();
        readonly SortableBindingList<EditFunctionKeyGroupLoginGroupSettings> m_groupLoginGroupSettings = new SortableBindingList<EditFunctionKeyGroupLoginGroupSettings>();
        readonly SortableBindingList<PoMultiselectionDetails> m_poMultiselectionDetails = new SortableBindingList<PoMultiselectionDetails>();
        readonly SortableBindingList<SignalNumberMultiselectionDetails> m_signalNumberMultiselectionDetails = new SortableBindingList<SignalNumberMultiselectionDetails>();
        readonly SortableBindingList<EditFunctionKeyModuleActivationModuleSettings> m_moduleActivationModuleSettings = new SortableBindingList<EditFunctionKeyModuleActivationModuleSettings>();
        /// <summary>
        /// Previous and current column and row handle of a tracked grid cell; both row handles
        /// start at -1 before any cell is recorded.
        /// </summary>
        private GridColumn m_prevColumn;
        private GridColumn m_currColumn;
        private int m_prevRowHandle = -1;
        private int m_currRowHandle = -1;
        /// <summary>
        /// Rendered once in Init, in pairs of a regular and a mouse-over colour, except the single
        /// group number icon.
        /// </summary>
        private Bitmap m_bmpDeleteRegular;
        private Bitmap m_bmpDeleteMouseOver;
        private Bitmap m_bmpEditRegular;
        private Bitmap m_bmpEditMouseOver;
        private Bitmap m_bmpGroupNumber;

        /// <summary>
        /// Error state held in internal fields, so other code in the assembly can read and set it.
        /// </summary>
        internal bool HasError;
        internal ErrorType ErrorType;
        internal string ErrorMessage = string.Empty;
        internal string ErrorTooltip = string.Empty;
        internal string ErrorFieldName = string.Empty;
        /// <summary>
        /// Created at the end of Init and disposed in the Disposed handler, which ties its lifetime
        /// to this form.
        /// </summary>
        private ContactSearchController m_quickDialContactSearchController;


        /// <summary>
        /// Runs only component setup and the border style, never Init. No collaborators are stored,
        /// no grid handlers or Disposed handler are attached, and the key type keeps its default
        /// zero value.
        /// </summary>
        public FormFunctionKeyProperties()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }
        /// <summary>
        /// Editing constructor. currentFunctionKey must not be null, because its FunctionKeyType is
        /// read straight away.
        /// </summary>
        public FormFunctionKeyProperties(
            UccServerConnection serverConnection,
            DevExpress.XtraBars.BarManager barManager,
            FormMain formMain,
            FormFunctionKeysEditor formFunctionKeysEditor,
            FunctionKey currentFunctionKey,
            EditFunctionKey editFunctionKey,
            List<Account> availableAccountsForBlfsIncludingThisOne,
            List<string> availableParkAndOrbitNumbersIncludingThisOne,
            List<PhoneNumber> availablePhoneNumbersIncludingThisOne
            )
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            // Set here rather than in Init, because a readonly field can only be assigned inside a
            // constructor.
            m_currentFunctionKey = currentFunctionKey;
            m_functionKeyType = currentFunctionKey.FunctionKeyType;
            Init(serverConnection, barManager, formMain, formFunctionKeysEditor, editFunctionKey, availableAccountsForBlfsIncludingThisOne, availableParkAndOrbitNumbersIncludingThisOne, availablePhoneNumbersIncludingThisOne);
        }
        /// <summary>
        /// Creating constructor: only the key type is known, so there is no existing key to read it
        /// from.
        /// </summary>
        public FormFunctionKeyProperties(
            UccServerConnection serverConnection,
            DevExpress.XtraBars.BarManager barManager,
            FormMain formMain,
            FormFunctionKeysEditor formFunctionKeysEditor,
            FunctionKey.FunctionKeyTypeEnum functionKeyType,     // Only used when creating a new key
            EditFunctionKey editFunctionKey,
            List<Account> availableAccountsForBlfsIncludingThisOne,
            List<string> availableParkAndOrbitNumbersIncludingThisOne,
            List<PhoneNumber> availablePhoneNumbersIncludingThisOne
            )
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);

            // An explicit null marks this instance as one that creates a new key rather than
            // editing one.
            m_currentFunctionKey = null;
            m_functionKeyType = functionKeyType;
            Init(serverConnection, barManager, formMain, formFunctionKeysEditor, editFunctionKey, availableAccountsForBlfsIncludingThisOne, availableParkAndOrbitNumbersIncludingThisOne, availablePhoneNumbersIncludingThisOne);
        }

        /// <summary>
        /// Shared tail of both full constructors. It must run after InitializeComponent, because it
        /// subscribes to grid views and controls that InitializeComponent creates.
        /// </summary>
        private void Init(UccServerConnection serverConnection,
                DevExpress.XtraBars.BarManager barManager,
                FormMain formMain,
                FormFunctionKeysEditor formFunctionKeysEditor,
                EditFunctionKey editFunctionKey,
                List<Account> availableAccountsForBlfsIncludingThisOne,
                List<string> availableParkAndOrbitNumbersIncludingThisOne,
                List<PhoneNumber> availablePhoneNumbersIncludingThisOne)
        {
            m_serverConnection = serverConnection;
            m_mainForm = formMain;
            m_formFunctionKeysEditor = formFunctionKeysEditor;
            m_barManager = barManager;
            
            m_editFunctionKey = editFunctionKey;

            m_availableAccountsForBlfsIncludingThisOne = availableAccountsForBlfsIncludingThisOne;
            m_availableParkAndOrbitNumbersIncludingThisOne = availableParkAndOrbitNumbersIncludingThisOne;
            m_availablePhoneNumbersIncludingThisOne = availablePhoneNumbersIncludingThisOne;

            // Attached before the contact search controller exists; the handler later disposes
            // that controller.
            this.Disposed += FormFunctionKeyProperties_Disposed;

            //** Start BLF Multiselection List ********************************
            gridViewBlf.CustomDrawCell += gridViewBlfPoSignalNumber_CustomDrawCell;
            // The BLF, Po and signal number grids share one cell draw handler and one pair of
            // mouse move and leave handlers, but each grid has its own RowCellClick handler.
            gridViewBlf.MouseMove += gridViewBlfPoSignalNumber_MouseMove;
            gridViewBlf.MouseLeave += gridViewBlfPoSignalNumber_MouseLeave;
            gridViewBlf.RowCellClick += gridViewBlf_RowCellClick;
            //** End BLF Multiselection List **********************************

            //** Start Po Multiselection List ********************************
            gridViewPo.CustomDrawCell += gridViewBlfPoSignalNumber_CustomDrawCell;
            gridViewPo.MouseMove += gridViewBlfPoSignalNumber_MouseMove;
            gridViewPo.MouseLeave += gridViewBlfPoSignalNumber_MouseLeave;
            gridViewPo.RowCellClick += gridViewPo_RowCellClick;
            //** End Po Multiselection List **********************************

            //** Start Signalnumber Multiselection List ********************************
            gridViewSignalNumber.CustomDrawCell += gridViewBlfPoSignalNumber_CustomDrawCell;
            gridViewSignalNumber.MouseMove += gridViewBlfPoSignalNumber_MouseMove;
            gridViewSignalNumber.MouseLeave += gridViewBlfPoSignalNumber_MouseLeave;
            gridViewSignalNumber.RowCellClick += gridViewSignalNumber_RowCellClick;
            //** End Signalnumber Multiselection List **********************************

            gridViewForwardNumber.CustomDrawCell += gridViewForwardNumber_CustomDrawCell;
            // The two forward number grids each have their own draw handler and value-changing
            // handler, not the shared ones above.
            gridViewForwardNumber.CellValueChanging += GridViewForwardNumber_CellValueChanging;

            gridViewForwardNumberToTarget.CustomDrawCell += gridViewForwardToTarget_CustomDrawCell;
            gridViewForwardNumberToTarget.CellValueChanging += GridViewForwardToTarget_CellValueChanging;

            // The group logon and module activation grids only react to cell values changing, with
            // no custom drawing.
            gridViewGroupLogOn.CellValueChanging += GridViewGroupLogOn_CellValueChanging;

            gridViewModuleActivation.CellValueChanging += GridViewModuleActivation_CellValueChanging;

            //** Create Bitmaps (in several sizes) **

            var size = UccSkinManager.UpScaleSize(16, 16, true);

            // Each local function renders one SVG from the skin manager at the single scaled 16 by
            // 16 size and writes the result to the field passed as the out argument. Calling one
            // function twice with two colours gives a regular and a mouse-over variant of the same
            // icon.
            void CreateBitmap(UccColors color, out Bitmap bitmap) => bitmap = UccSkinManager.RenderSvg("Common", "icon_delete.svg", size, color);
            CreateBitmap(UccColors.UccTextColorHeadersDisabled, out m_bmpDeleteRegular);
            CreateBitmap(UccColors.UccTextColor, out m_bmpDeleteMouseOver);

            void CreateBitmap2(UccColors color, out Bitmap bitmap) => bitmap = UccSkinManager.RenderSvg("Common", "icon_edit.svg", size, color);
            CreateBitmap2(UccColors.UccBorderColor, out m_bmpEditRegular);
            CreateBitmap2(UccColors.UccTextColor, out m_bmpEditMouseOver);

            void CreateBitmapGroupNumber(UccColors color, out Bitmap bitmap) => bitmap = UccSkinManager.RenderSvg("Redirections", "redirect_groupnumber.svg", size, color);
            // The group number icon is rendered in one colour only, so it has no mouse-over
            // counterpart.
            CreateBitmapGroupNumber(UccColors.UccTextColorHeadersDisabled, out m_bmpGroupNumber);

            // QuickDial phone number
            m_quickDialContactSearchController = new ContactSearchController(
                xtraTabPageQuickDial,
                buttonEditQuickDialNumber,
                m_serverConnection, m_mainForm, m_barManager,
                dxErrorProvider,
                ContactSearchUseCase.ContactSearchChoosePhoneNumber)
            {
                FunctionKeyPressEventHandler = QuickDialSearchControl_FunctionKeyPressed,
                MenuItemClickEventHandler = QuickDialSearchControl_MenuItemClicked
            };
            // Handle the enter key to avoid an annoying whining sound
            buttonEditQuickDialNumber.KeyPress += ButtonEditQuickDialNumber_KeyPress;
        }

        /// <summary>
        /// Attached only in Init, so a form built with the parameterless constructor never reaches
        /// this code.
        /// </summary>
        private void FormFunctionKeyProperties_Disposed(object sender, System.EventArgs e)
        {
            // Unsubscribes itself first so the form no longer holds a reference to this handler.
            this.Disposed -= FormFunctionKeyProperties_Disposed;
            // The controller was created for this form's quick dial tab and is released here,
            // before the handle is destroyed.
            m_quickDialContactSearchController.Dispose();

            // Last, this has shown to prevent memory leak!
            this.DestroyHandle();
        }
    }
}
