using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace OutlookConnector
{
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		/// <summary>
		/// Expects a plain property access such as () =&gt; Name. Any other expression fails inside
		/// the try, so no event is raised.
		/// </summary>
		public void NotifyPropertyChanged<T>(Expression<Func<T>> property)
		{
			try
			{
				// Copied first so a handler removed on another thread cannot null the event
				// between the check and the call.
				PropertyChangedEventHandler temp = PropertyChanged;
				if (temp == null)
					return;

				var lambda = property.Body as MemberExpression;
				var propertyName = lambda.Member.Name;
				var e = new PropertyChangedEventArgs(propertyName);
				temp(this, e);
			}
			catch (Exception)
			{
				// Exception goes here when accessing something tied to Outlook object.
				// But object does not exist (Exchange object is removed although Window stays)
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Queued on the UI dispatcher so it can be called from any thread; Application.Current
		/// must exist.
		/// </summary>
		public static void RaiseInvalidateRequerySuggested()
		{
			System.Windows.Application.Current.Dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Normal,
				new Action(() =>
				{
					System.Windows.Input.CommandManager.InvalidateRequerySuggested();
				}));
		}
	}
}
