// Stand-in for DevExpress (DevExpress.XtraEditors.Controls): editor enumerations, editor buttons, item collections and event arguments.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Minus, Plus, Redo, Undo, OK, Delete, DropDown, Search, Clear, Separator }
    public enum CheckStyles { Standard, Radio, UserDefined }
    public enum SearchMode { Default, OnlyInPopup, AutoComplete, AutoFilter, AutoSearch, AutoSuggest }
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }

    /// <summary>A button shown at the right of a ButtonEdit; a click raises the editor's ButtonClick and the button's Click.</summary>
    public class EditorButton
    {
        string caption = string.Empty;
        Image image;
        bool visible = true, enabled = true;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { this.caption = caption ?? string.Empty; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor)
            : this(kind, caption)
        {
            // Only the image is taken from imageOptions in this stub; shortcut, the four
            // appearances, superTip and toolTipAnchor are dropped, whereas DevExpress keeps them
            // on the button.
            Width = width;
            this.enabled = enabled;
            this.visible = visible;
            IsLeft = isLeft;
            if (imageOptions != null) image = imageOptions.Image;
            ToolTip = toolTip;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool IsLeft { get; set; }
        public int Width { get; set; } = -1;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public event EventHandler Click;
        public event EventHandler Changed;

        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        protected internal virtual void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }

        /// <summary>The text shown on the button when it has no image.</summary>
        protected internal virtual string GetDisplayText()
        {
            if (!string.IsNullOrEmpty(caption)) return caption;
            // With no caption, this stub shows the button's kind as a text character, where
            // DevExpress paints the predefined kind as a skin glyph image.
            switch (Kind)
            {
                case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: case ButtonPredefines.SpinDown: return "\u25BE";
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B4";
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "\u00D7";
                case ButtonPredefines.Search: return "\u2315";
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return "\u25B8";
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "\u25C2";
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.OK: return "OK";
                default: return string.Empty;
            }
        }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public event EventHandler CollectionChanged;
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }
        protected override void InsertItem(int index, EditorButton item) { item.Changed += OnItemChanged; base.InsertItem(index, item); OnItemChanged(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { this[index].Changed -= OnItemChanged; base.RemoveItem(index); OnItemChanged(this, EventArgs.Empty); }
        protected override void ClearItems() { foreach (EditorButton b in this) b.Changed -= OnItemChanged; base.ClearItems(); OnItemChanged(this, EventArgs.Empty); }
        protected override void SetItem(int index, EditorButton item) { this[index].Changed -= OnItemChanged; item.Changed += OnItemChanged; base.SetItem(index, item); OnItemChanged(this, EventArgs.Empty); }
        void OnItemChanged(object sender, EventArgs e) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Items of a combo box editor; changes are announced so the editor can show them.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        int updateCount;
        public event EventHandler CollectionChanged;
        public new int Add(object item) { base.Add(item); return Count - 1; }
        public void AddRange(System.Collections.ICollection items) { BeginUpdate(); try { foreach (object item in items) Add(item); } finally { EndUpdate(); } }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnChanged(); }
        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); OnChanged(); }
        void OnChanged() { if (updateCount == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled, object tag, string toolTip) : this(value, description)
        {
            Enabled = enabled;
            Tag = tag;
            ToolTip = toolTip;
        }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public string ToolTip { get; set; }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        public event EventHandler CollectionChanged;
        public void AddRange(RadioGroupItem[] items) { foreach (RadioGroupItem item in items) Add(item); }
        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A column of a lookup editor's list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
    }

    /// <summary>An item of a list-view style editor list (named by the client's using alias only).</summary>
    public class ListViewItem
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; }
    }
    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = string.Empty;
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpEditAutoSuggestEventArgs : System.EventArgs
    {
        public LookUpEditAutoSuggestEventArgs(string text) { Text = text; }
        public string Text { get; }
        /// <summary>The running query whose result the editor lists as suggestions.</summary>
        public System.Threading.Tasks.Task<System.Collections.ICollection> QuerySuggestions { get; set; }
        public System.TimeSpan MinimumAnimationDuration { get; private set; }
        public void SetMinimumAnimationDuration(System.TimeSpan duration) { MinimumAnimationDuration = duration; }
    }
    public delegate void LookUpEditAutoSuggestEventHandler(object sender, LookUpEditAutoSuggestEventArgs e);
}
