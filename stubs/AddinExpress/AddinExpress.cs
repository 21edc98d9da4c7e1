// Stand-in for Add-in Express, the framework an Office COM add-in is built on: the add-in module
// the host loads (AddinExpress.MSO), its ribbon controls, and the forms manager that puts the
// add-in's forms into Outlook's explorer and inspector windows (AddinExpress.OL). The host side
// (what Office calls through its add-in interfaces) is OnConnection, GetCustomUI and OnRibbonAction.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    [Flags]
    public enum ADXOfficeHostApp { ohaOutlook = 1 }

    [Flags]
    public enum ADXRibbons { msrOutlookExplorer = 1 }

    public enum ADXRibbonXControlSize { Regular, Large }

    /// <summary>The ribbon control the host hands to an action callback.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
    }

    public class ADXAddinModule : Component
    {
        /// <summary>Where Outlook looks for add-ins to load (per user).</summary>
        public const string OutlookAddinsKey = @"Software\Microsoft\Office\Outlook\Addins";

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }
        public object HostApplication { get; private set; }
        public bool RegisterForAllUsers { get; set; }
        public string AddinName { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;

        public virtual IContainer GetContainer() => null;

        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// Registers the add-in with Outlook: LoadBehavior 3 (load at start) and, in place of the
        /// COM class registration, the assembly and class to create.
        /// </summary>
        public static void ADXRegister(Type t)
        {
            var progId = t.GetCustomAttributes(typeof(ProgIdAttribute), false).OfType<ProgIdAttribute>().FirstOrDefault()?.Value ?? t.FullName;
            // The key always goes under the current user, whatever RegisterForAllUsers says. The
            // real framework registers per machine when that property is true.
            using (var key = Registry.CurrentUser.CreateSubKey(OutlookAddinsKey + "\\" + progId))
            {
                key.SetValue("FriendlyName", t.Name);
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                key.SetValue("CodeBase", t.Assembly.Location);
                key.SetValue("Class", t.FullName);
            }
        }

        public static void ADXUnregister(Type t)
        {
            var progId = t.GetCustomAttributes(typeof(ProgIdAttribute), false).OfType<ProgIdAttribute>().FirstOrDefault()?.Value ?? t.FullName;
            Registry.CurrentUser.DeleteSubKeyTree(OutlookAddinsKey + "\\" + progId, false);
        }

        /// <summary>Called by the host when it has loaded the add-in.</summary>
        public void OnConnection(object application)
        {
            HostApplication = application;
            CurrentInstance = this;
            AddinInitialize?.Invoke(this, EventArgs.Empty);
        }

        private IEnumerable<ADXRibbonControl> RibbonControls =>
            GetContainer()?.Components.OfType<ADXRibbonControl>() ?? Enumerable.Empty<ADXRibbonControl>();

        /// <summary>The ribbon markup for the host's ribbon ("Microsoft.Outlook.Explorer").</summary>
        public string GetCustomUI(string ribbonId)
        {
            // Only the explorer ribbon is recognised here. Any other ID gives 0, so no tab matches
            // and the markup holds an empty tabs element, whereas the real framework serves its
            // other ribbons too.
            var ribbon = ribbonId == "Microsoft.Outlook.Explorer" ? ADXRibbons.msrOutlookExplorer : 0;
            var tabs = RibbonControls.OfType<ADXRibbonTab>().Where(t => (t.Ribbons & ribbon) != 0);
            return new XElement("customUI", new XElement("ribbon", new XElement("tabs", tabs.Select(ToXml)))).ToString();
        }

        private static XElement ToXml(ADXRibbonControl control)
        {
            var name = control.GetType().Name.Substring("ADXRibbon".Length);
            // Only id and label are written. The real framework also writes the ribbon namespace
            // and the image, size and caption settings that these controls carry.
            return new XElement(char.ToLowerInvariant(name[0]) + name.Substring(1),
                new XAttribute("id", control.Id ?? string.Empty), new XAttribute("label", control.Caption ?? string.Empty),
                control.Controls.Select(ToXml));
        }

        /// <summary>Called by the host when the user clicks a ribbon control.</summary>
        public void OnRibbonAction(IRibbonControl control, bool pressed)
        {
            RibbonControls.FirstOrDefault(c => c.Id == control.Id)?.RaiseClick(control, pressed);
        }
    }

    public abstract class ADXRibbonControl : Component
    {
        protected ADXRibbonControl(IContainer container)
        {
            container?.Add(this);
        }

        public string Id { get; set; }
        public string Caption { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
        public List<ADXRibbonControl> Controls { get; } = new List<ADXRibbonControl>();

        public event ADXRibbonOnAction_EventHandler OnClick;

        internal void RaiseClick(IRibbonControl control, bool pressed) => OnClick?.Invoke(this, control, pressed);
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonSplitButton : ADXRibbonControl
    {
        public ADXRibbonSplitButton(IContainer container) : base(container) { }

        public ImageList ImageList { get; set; }
        /// <summary>Index into ImageList.</summary>
        public int Image { get; set; } = -1;
        public ADXRibbonXControlSize Size { get; set; }
    }

    public class ADXRibbonMenu : ADXRibbonControl
    {
        public ADXRibbonMenu(IContainer container) : base(container) { }

        public bool ShowCaption { get; set; } = true;
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }
    }
}

namespace AddinExpress.OL
{
    using AddinExpress.MSO;

    public enum ADXOlCachingStrategy { None, OneInstanceForAllFolders }

    public enum ADXRegionState { Normal, Minimized, Hidden }

    [Flags]
    public enum ADXOlExplorerAllowedDropRegions
    {
        FolderView = 1, ReadingPane = 2, NavigationPane = 4, TodoBar = 8, TopSubpane = 16, BottomSubpane = 32,
        LeftSubpane = 64, RightSubpane = 128, DockTop = 256, DockBottom = 512, DockLeft = 1024, DockRight = 2048,
        BottomReadingPane = 4096, RightReadingPane = 8192, BottomNavigationPane = 16384, BottomTodoBar = 32768, WebViewPane = 65536
    }

    [Flags]
    public enum ADXOlExplorerItemTypes { olMailItem = 1, olContactItem = 4 }

    public enum ADXOlExplorerLayout { Unknown, DockRight }

    [Flags]
    public enum ADXOlInspectorAllowedDropRegions { BottomSubpane = 1 }

    [Flags]
    public enum ADXOlInspectorItemTypes { olMailItem = 1, olContactItem = 4 }

    public enum ADXOlInspectorLayout { Unknown, BottomSubpane }

    public enum ADXOlInspectorMode { Read, Compose }

    /// <summary>A form the forms manager embeds into an Outlook explorer or inspector window.</summary>
    public class ADXOlForm : Form
    {
        public ADXOlForm()
        {
            AddinModule = ADXAddinModule.CurrentInstance;
        }

        public ADXAddinModule AddinModule { get; }
        public object ExplorerObj { get; internal set; }
        public object InspectorObj { get; internal set; }
        public ADXRegionState RegionState { get; set; }

        public event Action ADXBeforeFormShow;

        internal void RaiseBeforeFormShow() => ADXBeforeFormShow?.Invoke();
    }

    public class ADXOlFormsManager : Component
    {
        public ADXOlFormsManager(IContainer container)
        {
            container?.Add(this);
            Items = new ADXOlFormsCollection(this);
        }

        public ADXOlFormsCollection Items { get; }
        internal ADXAddinModule Owner { get; private set; }

        public event Action OnInitialize;

        public void SetOwner(ADXAddinModule owner)
        {
            Owner = owner;
            owner.AddinInitialize += (sender, e) => OnInitialize?.Invoke();
        }
    }

    public class ADXOlFormsCollection : System.Collections.ObjectModel.Collection<ADXOlFormsCollectionItem>
    {
        private readonly ADXOlFormsManager m_manager;

        internal ADXOlFormsCollection(ADXOlFormsManager manager)
        {
            m_manager = manager;
        }

        protected override void InsertItem(int index, ADXOlFormsCollectionItem item)
        {
            item.FormsManager = m_manager;
            base.InsertItem(index, item);
        }
    }

    /// <summary>Says which form goes where; ApplyTo puts it into a window.</summary>
    public class ADXOlFormsCollectionItem : Component
    {
        private ADXOlForm m_currentForm;

        public ADXOlFormsCollectionItem(IContainer container)
        {
            container?.Add(this);
        }

        internal ADXOlFormsManager FormsManager { get; set; }
        public string FormClassName { get; set; }
        public bool Enabled { get; set; } = true;
        public bool AlwaysShowHeader { get; set; }
        public bool CloseButton { get; set; }
        public bool IsDragDropAllowed { get; set; }
        public bool UseOfficeThemeForBackground { get; set; }
        public ADXOlCachingStrategy Cached { get; set; }
        public ADXRegionState DefaultRegionState { get; set; }
        public ADXOlExplorerAllowedDropRegions ExplorerAllowedDropRegions { get; set; }
        public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }
        public ADXOlExplorerLayout ExplorerLayout { get; set; }
        public ADXOlInspectorAllowedDropRegions InspectorAllowedDropRegions { get; set; }
        public ADXOlInspectorItemTypes InspectorItemTypes { get; set; }
        public ADXOlInspectorLayout InspectorLayout { get; set; }
        public ADXOlInspectorMode InspectorMode { get; set; }

        public ADXOlForm GetCurrentForm() => m_currentForm;

        /// <summary>
        /// Creates the form (FormClassName, from the add-in's assembly) for an explorer or, when
        /// this item is for inspectors, an inspector window, and shows it unless it is hidden.
        /// </summary>
        public void ApplyTo(object window)
        {
            if (!Enabled)
                return;
            if (m_currentForm == null || m_currentForm.IsDisposed || Cached == ADXOlCachingStrategy.None)
            {
                var type = FormsManager.Owner.GetType().Assembly.GetType(FormClassName, true);
                m_currentForm = (ADXOlForm)Activator.CreateInstance(type);
            }
            if (InspectorItemTypes != 0)
                m_currentForm.InspectorObj = window;
            else
                m_currentForm.ExplorerObj = window;
            m_currentForm.RegionState = DefaultRegionState;
            m_currentForm.RaiseBeforeFormShow();
            if (m_currentForm.RegionState != ADXRegionState.Hidden)
                m_currentForm.Show();
        }
    }
}
