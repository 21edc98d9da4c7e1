/*
 * Holds what an inspector window's pane binds to: a caption, a name and the list of numbers found.
 * Each setter raises a change notification so that bound views refresh, even when the new value
 * equals the old one.
 */
using System.Collections.ObjectModel;

namespace OutlookConnector.ViewModels.Inspector
{
    /// <summary>
    /// The numbers found in the mail or contact an inspector window shows, under a caption.
    /// </summary>
    public class InspectorViewModel : ViewModelBase
    {
        private string _caption;
        private string _name;
        /// <summary>
        /// Starts empty rather than null, so bindings can read it before any number is set.
        /// </summary>
        private ObservableCollection<InspectorPhoneNumberViewModel> _numbers = new ObservableCollection<InspectorPhoneNumberViewModel>();

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                this.NotifyPropertyChanged(() => Caption);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.NotifyPropertyChanged(() => Name);
            }
        }

        public ObservableCollection<InspectorPhoneNumberViewModel> Numbers
        {
            get { return _numbers; }
            // Replacing the whole collection raises a Numbers change. Adding to the existing
            // collection relies on the collection's own events instead.
            set
            {
                _numbers = value;
                this.NotifyPropertyChanged(() => Numbers);
            }
        }
    }
}
