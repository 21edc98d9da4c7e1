/*
 * Hosts the contact phone-number view and, once loaded, switches its window to software-only
 * rendering.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace OutlookConnector
{
    // Interaction logic for ContactInspectorControl.xaml
    public partial class ContactInspectorControl
    {
        public ContactInspectorControl()
        {
            InitializeComponent();
            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// Runs on Loaded because the presentation source exists only after the control joins a
        /// window.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (PresentationSource.FromVisual(this) as HwndSource).CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
        }
    }
}
