/*
 * Runs a new contact search on each change of the search box, showing results as they arrive, and
 * passes a double-clicked history row to the view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using OutlookConnector.ViewModels;

namespace OutlookConnector
{
    // Interaction logic for MainControl.xaml: the explorer panel's view of MainControlViewModel.
    public partial class MainControl
    {
        /// <summary>
        /// The subscription of the running search. Disposing it stops the results of that search.
        /// </summary>
        private IDisposable m_search;

        public MainControl()
        {
            InitializeComponent();
        }

        private MainControlViewModel ViewModel => DataContext as MainControlViewModel;

        /// <summary>Each change starts a new search; results of an older one are dropped.</summary>
        private void SearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            m_search?.Dispose();
            var results = new ObservableCollection<AutoCompleteContactItemViewModel>();
            // A new collection for each change, so rows from an older search never mix with the
            // new ones.
            SearchResults.ItemsSource = results;
            // Fewer than two characters after trimming leave the list empty.
            if (ViewModel == null || SearchBox.Text.Trim().Length < 2)
                return;
            // ObserveOn moves each result onto the control's dispatcher, so the collection is only
            // changed on the UI thread.
            m_search = ViewModel.SearchResultGenerator(SearchBox.Text.Trim()).ObserveOn(Dispatcher).Subscribe(results.Add);
        }

        private void CallHistoryList_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A selection that is not a history row is passed on as null.
            ViewModel?.CallLogEntryClicked(CallHistoryList.SelectedItem as OutlookCallHistoryViewModel);
        }
    }
}
