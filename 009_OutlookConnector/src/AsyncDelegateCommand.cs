/*
 * Runs a parameterless action as a WPF command on a BackgroundWorker, and CanExecute stays false
 * while the action runs. When the worker completes, its handler calls the completed or error
 * callback, prompts WPF to re-query commands and raises change notices for IsBusy and IsNotBusy.
 * Execute also raises those notices when it starts the worker.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace OutlookConnector
{
    /// <summary>
    /// Async relay command
    /// https://stackoverflow.com/questions/27526134/async-await-behaviour-for-icommands
    /// </summary>
    public class AsyncDelegateCommand : ViewModelBase, ICommand
    {
        readonly BackgroundWorker _worker = new BackgroundWorker();
        readonly Func<bool> _canExecute;

        public bool IsBusy => this._worker.IsBusy;

        public bool IsNotBusy => !this._worker.IsBusy;

        public AsyncDelegateCommand(
            Action action, 
            Func<bool> canExecute = null, 
            Action<Object> completed = null, 
            Action<Exception> error = null)
        {

            // Exceptions thrown by the action surface as e.Error in the completion handler below.
            this._worker.DoWork += (s, e) => 
            {
                CommandManager.InvalidateRequerySuggested();
                action(); 
            };

            this._worker.RunWorkerCompleted += (s, e) => 
            {
                // Exactly one callback fires per run. Completed gets e.Result, which DoWork never
                // sets, so it is null.
                if (completed != null && e.Error == null)
                    completed(e.Result);
                if (error != null && e.Error != null)
                    error(e.Error);
                CommandManager.InvalidateRequerySuggested();

                NotifyPropertyChanged(() => this.IsBusy);
                NotifyPropertyChanged(() => this.IsNotBusy);
            };

            this._canExecute = canExecute;
        }

        public void Cancel()
        {
            if(this._worker.IsBusy)
            {
                this._worker.CancelAsync();
            }
        }


        public bool CanExecute(object parameter = null)
        {
            if (this._canExecute != null)
                return !this._worker.IsBusy && this._canExecute();
            else
                return !this._worker.IsBusy;
        }

        /// <summary>
        /// Hooks RequerySuggested, so the InvalidateRequerySuggested calls above make WPF read
        /// CanExecute again.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested +=value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // RunWorkerAsync throws if the worker is already busy, and CanExecute returning false
            // during a run guards against that.
            this._worker.RunWorkerAsync();
            NotifyPropertyChanged(() => this.IsBusy);
            NotifyPropertyChanged(() => this.IsNotBusy);
        }
    }
}
