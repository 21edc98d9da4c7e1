/*
 * Holds the state of one asynchronous operation handed to COM callers: the caller's state object
 * and completed, success and cancelled flags, each set from outside through SetCompleted,
 * SetSuccess and CancelOperation. StatusCode, DiagnosticCode and IsCancelable return fixed values.
 */
using Microsoft.Office.Uc;
using System.Runtime.InteropServices;

namespace UcClient
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class UcOfficeAsyncOperation : AsynchronousOperation
    {
        bool m_completed;
        bool m_success;
        bool m_cancelled;
        object _state;

        public void SetCompleted()
        {
            m_completed = true;
        }

        public void SetSuccess(bool success)
        {
            m_success = success;
        }

        public bool IsCanceled => m_cancelled;

        public UcOfficeAsyncOperation(object state)
        {
            _state = state;
        }

        public object AsyncState => _state;

        /// <summary>
        /// Only records the request in m_cancelled; nothing in this method stops work that is
        /// already running.
        /// </summary>
        public void CancelOperation()
        {
            m_cancelled = true;
        }

        public int DiagnosticCode => 0;

        public bool IsCancelable => true;

        public bool IsCompleted => m_completed;

        public bool IsSucceeded => m_success;

        public int StatusCode => 200;
    }
}
