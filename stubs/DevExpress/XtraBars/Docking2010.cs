// Stand-in for DevExpress XtraBars Docking2010: a DocumentManager with its views. The client
// creates one with a tabbed view on its dock area and never adds documents, so the manager only
// keeps its container and views.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010.Views
{
    [DesignTimeVisible(false), ToolboxItem(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        protected BaseView() { }

        protected BaseView(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; } = string.Empty;

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class TabbedView : BaseView
    {
        public TabbedView() { }
        public TabbedView(IContainer container) : base(container) { }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    using DevExpress.XtraBars.Docking2010.Views;

    public class ViewCollection : List<BaseView>
    {
        public new void Add(BaseView view)
        {
            if (!Contains(view)) base.Add(view);
        }

        public new void AddRange(IEnumerable<BaseView> views)
        {
            foreach (var view in views) Add(view);
        }
    }

    public class DocumentManager : Component, ISupportInitialize
    {
        private BaseView view;

        public DocumentManager()
        {
            ViewCollection = new ViewCollection();
        }

        public DocumentManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// Only stored; DevExpress hosts the view's documents inside this container.
        /// </summary>
        public ContainerControl ContainerControl { get; set; }
        public ViewCollection ViewCollection { get; }

        public BaseView View
        {
            get { return view; }
            set
            {
                view = value;
                if (value != null) ViewCollection.Add(value);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
