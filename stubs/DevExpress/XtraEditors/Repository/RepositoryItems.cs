// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): the settings objects ("Properties") of the editors.
// An editor shows changes of its settings through the Changed event.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        BorderStyles borderStyle;
        int initCount;

        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }

        public string Name { get; set; } = string.Empty;
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnPropertiesChanged(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string NullText { get; set; } = string.Empty;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public object Tag { get; set; }

        /// <summary>The editor these settings belong to (null for a grid column's editor settings).</summary>
        public BaseEdit OwnerEdit { get; internal set; }
        public bool IsLoading { get { return initCount > 0; } }

        public event EventHandler PropertiesChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event KeyPressEventHandler KeyPress;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        protected internal void OnPropertiesChanged() { if (!IsLoading) PropertiesChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>
        /// When OwnerEdit is null, as for a grid column's settings, these events go out with the
        /// settings object itself as sender. In DevExpress, a grid's in-place editing raises them
        /// with the active editor as sender.
        /// </summary>
        protected internal virtual void RaiseEditValueChanging(ChangingEventArgs e) { EditValueChanging?.Invoke(OwnerEdit ?? (object)this, e); }
        protected internal virtual void RaiseEditValueChanged(EventArgs e) { EditValueChanged?.Invoke(OwnerEdit ?? (object)this, e); }
        protected internal virtual void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(OwnerEdit ?? (object)this, e); }
        protected internal virtual void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(OwnerEdit ?? (object)this, e); }
        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(OwnerEdit ?? (object)this, e); }

        /// <summary>The text shown for a value: display format, then the CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(object value)
        {
            string text = value == null || value is DBNull ? NullText : DisplayFormat.GetDisplayText(value);
            if (CustomDisplayText != null)
            {
                CustomDisplayTextEventArgs e = new CustomDisplayTextEventArgs(value, text);
                CustomDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        /// <summary>A new editor of this kind using a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            BaseEdit editor = CreateEditorInstance();
            editor.Properties.Assign(this);
            return editor;
        }
        protected virtual BaseEdit CreateEditorInstance() { return new TextEdit(); }

        public virtual void Assign(RepositoryItem item)
        {
            BeginInit();
            try
            {
                Name = item.Name;
                AutoHeight = item.AutoHeight;
                AllowFocused = item.AllowFocused;
                readOnly = item.readOnly;
                borderStyle = item.borderStyle;
                Appearance.Assign(item.Appearance);
                NullText = item.NullText;
                DisplayFormat.FormatType = item.DisplayFormat.FormatType;
                DisplayFormat.FormatString = item.DisplayFormat.FormatString;
                Tag = item.Tag;
                EditValueChanging = item.EditValueChanging;
                EditValueChanged = item.EditValueChanged;
                MouseDown = item.MouseDown;
                MouseUp = item.MouseUp;
                KeyPress = item.KeyPress;
                CustomDisplayText = item.CustomDisplayText;
            }
            finally { EndInit(); }
        }

        public virtual void BeginInit() { initCount++; }
        public virtual void EndInit() { if (initCount > 0 && --initCount == 0) OnPropertiesChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        string nullValuePrompt = string.Empty;
        bool useSystemPasswordChar;
        char passwordChar;
        int maxLength;
        CharacterCasing characterCasing;

        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullValuePrompt { get { return nullValuePrompt; } set { nullValuePrompt = value ?? string.Empty; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public bool NullValuePromptAlwaysVisible { get; set; }
        public bool UseSystemPasswordChar { get { return useSystemPasswordChar; } set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get { return characterCasing; } set { characterCasing = value; OnPropertiesChanged(); } }
        public bool ValidateOnEnterKey { get; set; }
        public bool AutoSelectAllOnFocus { get; set; } = true;

        protected override BaseEdit CreateEditorInstance() { return new TextEdit(); }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemTextEdit source = item as RepositoryItemTextEdit;
            if (source == null) return;
            BeginInit();
            Mask.MaskType = source.Mask.MaskType;
            Mask.EditMask = source.Mask.EditMask;
            nullValuePrompt = source.nullValuePrompt;
            NullValuePromptShowForEmptyValue = source.NullValuePromptShowForEmptyValue;
            ShowNullValuePromptWhenFocused = source.ShowNullValuePromptWhenFocused;
            useSystemPasswordChar = source.useSystemPasswordChar;
            passwordChar = source.passwordChar;
            maxLength = source.maxLength;
            characterCasing = source.characterCasing;
            ValidateOnEnterKey = source.ValidateOnEnterKey;
            EndInit();
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        protected internal virtual void RaiseButtonPressed(ButtonPressedEventArgs e) { ButtonPressed?.Invoke(OwnerEdit ?? (object)this, e); }
        protected internal virtual void RaiseButtonClick(ButtonPressedEventArgs e) { ButtonClick?.Invoke(OwnerEdit ?? (object)this, e); }

        protected override BaseEdit CreateEditorInstance() { return new ButtonEdit(); }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemButtonEdit source = item as RepositoryItemButtonEdit;
            if (source == null) return;
            BeginInit();
            Buttons.Clear();
            foreach (EditorButton b in source.Buttons) Buttons.Add(b);
            textEditStyle = source.textEditStyle;
            ButtonsStyle = source.ButtonsStyle;
            ButtonClick = source.ButtonClick;
            ButtonPressed = source.ButtonPressed;
            EndInit();
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public bool PopupSizeable { get; set; } = true;
        public event EventHandler BeforePopup;
        public event ClosedEventHandler Closed;
        protected internal void RaiseBeforePopup() { BeforePopup?.Invoke(OwnerEdit ?? (object)this, EventArgs.Empty); }
        protected internal void RaiseClosed(ClosedEventArgs e) { Closed?.Invoke(OwnerEdit ?? (object)this, e); }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        bool sorted;

        public RepositoryItemComboBox()
        {
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get { return sorted; } set { sorted = value; OnPropertiesChanged(); } }
        public int DropDownRows { get; set; } = 7;
        public bool ImmediatePopup { get; set; }
        public bool AllowMouseWheel { get; set; } = true;

        protected override BaseEdit CreateEditorInstance() { return new ComboBoxEdit(); }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemComboBox source = item as RepositoryItemComboBox;
            if (source == null) return;
            BeginInit();
            Items.Clear();
            foreach (object o in source.Items) Items.Add(o);
            sorted = source.sorted;
            DropDownRows = source.DropDownRows;
            ImmediatePopup = source.ImmediatePopup;
            AllowMouseWheel = source.AllowMouseWheel;
            EndInit();
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        ScrollBars scrollBars = ScrollBars.Vertical;
        bool wordWrap = true;
        public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; OnPropertiesChanged(); } }
        protected override BaseEdit CreateEditorInstance() { return new MemoEdit(); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = string.Empty;
        CheckStyles checkStyle;
        HorzAlignment glyphAlignment;
        bool autoWidth;

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get; set; } = -1;
        public HorzAlignment GlyphAlignment { get { return glyphAlignment; } set { glyphAlignment = value; OnPropertiesChanged(); } }
        public bool AutoWidth { get { return autoWidth; } set { autoWidth = value; OnPropertiesChanged(); } }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        protected override BaseEdit CreateEditorInstance() { return new CheckEdit(); }

        /// <summary>
        /// A click on a grid's check cell: raises MouseDown (the sender is a CheckEdit showing the cell value, the
        /// arguments DXMouseEventArgs) and, unless a handler marked it handled, EditValueChanging for the toggled value.
        /// Returns the value the cell gets (the old one when the toggle was refused).
        /// </summary>
        internal object ToggleInCell(object cellValue, MouseEventArgs e)
        {
            using (CheckEdit editor = (CheckEdit)CreateEditorInstance())
            {
                editor.EditValue = cellValue;
                editor.Properties.Assign(this);
                DXMouseEventArgs args = DXMouseEventArgs.GetMouseArgs(e);
                editor.Properties.RaiseMouseDown(args);
                if (args.Handled) return cellValue;
                editor.EditValue = editor.Checked ? ValueUnchecked : ValueChecked;
                return editor.EditValue;
            }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemCheckEdit source = item as RepositoryItemCheckEdit;
            if (source == null) return;
            BeginInit();
            caption = source.caption;
            checkStyle = source.checkStyle;
            RadioGroupIndex = source.RadioGroupIndex;
            glyphAlignment = source.glyphAlignment;
            autoWidth = source.autoWidth;
            EndInit();
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        protected override BaseEdit CreateEditorInstance() { return new DateEdit(); }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    /// <summary>
    /// Here the lookup settings derive from the combo box settings, so they also carry Items,
    /// Sorted and DropDownRows. In DevExpress, RepositoryItemLookUpEdit does not derive from
    /// RepositoryItemComboBox.
    /// </summary>
    public class RepositoryItemLookUpEdit : RepositoryItemComboBox
    {
        object dataSource;
        string displayMember = string.Empty, valueMember = string.Empty;

        public object DataSource { get { return dataSource; } set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public SearchMode SearchMode { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool UseDropDownRowsAsMaxCount { get; set; }

        /// <summary>Adds a column for each public property of the data source's rows.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            IList list = ListBindingHelper.GetList(dataSource) as IList;
            if (list == null) return;
            foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(list))
                Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
        }

        /// <summary>The rows of the data source.</summary>
        public IList GetRows() { return ListBindingHelper.GetList(dataSource) as IList ?? new object[0]; }

        public object GetMemberValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(member, true);
            return p != null ? p.GetValue(row) : row;
        }

        protected override BaseEdit CreateEditorInstance() { return new LookUpEdit(); }
    }

    public class RepositoryItemSearchControl : RepositoryItemButtonEdit
    {
        public ISearchControlClient Client { get; set; }
        public int FindDelay { get; set; } = 500;
        protected override BaseEdit CreateEditorInstance() { return new SearchControl(); }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int minimum, maximum = 100, step = 10;
        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get { return step; } set { step = value; OnPropertiesChanged(); } }
        public bool ShowTitle { get; set; }
        protected override BaseEdit CreateEditorInstance() { return new ProgressBarControl(); }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        protected override BaseEdit CreateEditorInstance() { return new RadioGroup(); }
    }

    /// <summary>The editor settings a grid keeps for its columns.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem item in items) Add(item); }
    }

    /// <summary>The clear button of a search box.</summary>
    public class ClearButton : EditorButton
    {
        public ClearButton() : base(ButtonPredefines.Clear) { }
    }

    /// <summary>The search button of a search box.</summary>
    public class SearchButton : EditorButton
    {
        public SearchButton() : base(ButtonPredefines.Search) { }
    }
}
