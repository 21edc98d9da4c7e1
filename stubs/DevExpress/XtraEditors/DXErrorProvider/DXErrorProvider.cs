// Stand-in for DevExpress (DevExpress.XtraEditors.DXErrorProvider): marks controls with an error, warning or
// information icon and text, through one WinForms ErrorProvider per kind.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    /// <summary>
    /// Unlike DevExpress, whose DXErrorProvider can also take errors from a bound DataSource and
    /// DataMember, this stub shows only errors set through SetError or SetErrorType, drawn by
    /// WinForms ErrorProvider components with system icons that never blink.
    /// </summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        readonly Dictionary<Control, KeyValuePair<string, ErrorType>> errors = new Dictionary<Control, KeyValuePair<string, ErrorType>>();
        readonly Dictionary<ErrorType, ErrorProvider> providers = new Dictionary<ErrorType, ErrorProvider>();
        ContainerControl containerControl;

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public DXErrorProvider(ContainerControl parentControl) { ContainerControl = parentControl; }

        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set { containerControl = value; foreach (ErrorProvider p in providers.Values) p.ContainerControl = value; }
        }

        /// <summary>Whether any control carries an error of a kind other than None.</summary>
        public bool HasErrors
        {
            get
            {
                foreach (var e in errors.Values) if (e.Value != ErrorType.None && !string.IsNullOrEmpty(e.Key)) return true;
                return false;
            }
        }

        public void SetError(Control control, string errorText) { SetError(control, errorText, ErrorType.Default); }

        /// <summary>Marks the control; an empty text removes the mark.</summary>
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            Hide(control);
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None) { errors.Remove(control); return; }
            errors[control] = new KeyValuePair<string, ErrorType>(errorText, errorType);
            Provider(errorType).SetError(control, errorText);
        }

        public string GetError(Control control)
        {
            KeyValuePair<string, ErrorType> e;
            return control != null && errors.TryGetValue(control, out e) ? e.Key : string.Empty;
        }

        public void SetErrorType(Control control, ErrorType errorType)
        {
            KeyValuePair<string, ErrorType> e;
            if (control == null) return;
            if (!errors.TryGetValue(control, out e))
            {
                if (errorType != ErrorType.None) errors[control] = new KeyValuePair<string, ErrorType>(string.Empty, errorType);
                return;
            }
            SetError(control, e.Key, errorType);
        }

        public ErrorType GetErrorType(Control control)
        {
            KeyValuePair<string, ErrorType> e;
            return control != null && errors.TryGetValue(control, out e) ? e.Value : ErrorType.None;
        }

        public void ClearErrors()
        {
            foreach (Control c in new List<Control>(errors.Keys)) Hide(c);
            errors.Clear();
        }

        void Hide(Control control)
        {
            foreach (ErrorProvider p in providers.Values) p.SetError(control, string.Empty);
        }

        ErrorProvider Provider(ErrorType type)
        {
            ErrorType kind = type == ErrorType.Warning || type == ErrorType.Information ? type : ErrorType.Critical;
            ErrorProvider provider;
            if (providers.TryGetValue(kind, out provider)) return provider;
            provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink, ContainerControl = containerControl };
            provider.Icon = SmallIcon(kind == ErrorType.Warning ? SystemIcons.Warning : kind == ErrorType.Information ? SystemIcons.Information : SystemIcons.Error);
            providers[kind] = provider;
            return provider;
        }

        static Icon SmallIcon(Icon icon)
        {
            Icon small = new Icon(icon, 16, 16);
            if (small.Width <= 16) return small;
            try { return Icon.FromHandle(new Bitmap(icon.ToBitmap(), 16, 16).GetHicon()); }
            catch (Exception) { return small; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (ErrorProvider p in providers.Values) p.Dispose();
            base.Dispose(disposing);
        }
    }
}
