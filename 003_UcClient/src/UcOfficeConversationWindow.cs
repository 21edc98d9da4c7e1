using System;
using System.Linq;
using Microsoft.Office.Uc;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace UcClient
{
    /// <summary>
    /// Placeholder conversation window returned to Office by StartConversation. The call or chat
    /// itself is shown by the hosting client, so every window member throws
    /// NotImplementedException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(_IConversationWindowEvents))]
    class UcOfficeConversationWindow : ConversationWindow
    {

        #region IConversationWindow Members

        /// <summary>
        /// Closes the conversation window.
        /// </summary>
        public void Close()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Closes an extensibility conversation window.
        /// </summary>
        /// <param name="_applicationId">A conversation window GUID for an extensibility conversation.</param>
        public void CloseExtensibilityWindow(string _applicationId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the associated Conversation object.
        /// </summary>
        public Conversation Conversation
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Docks the conversation window at the specified parent window handle.
        /// </summary>
        /// <param name="_parentHWND">A handle to the parent window onto which to dock.</param>
        public void Dock(long _parentHWND)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Causes an extensibility conversation window pane to flash its display name.
        /// </summary>
        /// <param name="_applicationId">A conversation window GUID for an extensibility conversation.</param>
        /// <param name="_flash">Whether or not to flash the window.</param>
        public void FlashExtensibilityWindow(string _applicationId, bool _flash = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the handle to the conversation window.
        /// </summary>
        public long Handle
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves the height of the conversation window, in pixels, not including the height of any taskbar or Start menu.
        /// </summary>
        public int Height
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Indicates whether the conversation window is docked.
        /// </summary>
        public bool IsDocked
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Indicates whether the conversation window is maximized to full screen.
        /// </summary>
        public bool IsFullScreen
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves the pixel offset from the left edge of the screen.
        /// </summary>
        public int Left
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Moves the conversation window to the specified location.
        /// </summary>
        /// <param name="_left">The pixel offset from the left edge of the screen.</param>
        /// <param name="_top">The pixel offset from the top edge of the screen.</param>
        public void Move(int _left, int _top)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Moves and resizes the conversation window to a new desired size.
        /// </summary>
        /// <param name="_left">The pixel offset from the left edge of the screen.</param>
        /// <param name="_top">The pixel offset from the top edge of the screen.</param>
        /// <param name="_width">The new width of the window, in pixels.</param>
        /// <param name="_height">The new height of the window, in pixels.</param>
        public void MoveAndResize(int _left, int _top, int _width, int _height)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens an extensibility conversation window by its application ID.
        /// </summary>
        /// <param name="_callback">The callback for the operation which is a pointer to an IConversationWindowCallback or IConversationWindowCallback2 interface.</param>
        /// <param name="_state">Internal state information to be passed to the caller when the asynchronous operation is completed.</param>
        /// <param name="_applicationId">A conversation window GUID for an extensibility conversation.</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation OpenExtensibilityWindow(string _applicationId, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _callback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the parent window handle of the conversation window.
        /// </summary>
        public long ParentWindow
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Resizes the conversation window to a new desired height and width.
        /// </summary>
        /// <param name="_width">The new width of the window, in pixels.</param>
        /// <param name="_height">The new height of the window, in pixels.</param>
        public void Resize(int _width, int _height)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the pixel offset from the top edge of the screen.
        /// </summary>
        public int Top
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Undocks the conversation window, if you previously docked it.
        /// </summary>
        public void Undock()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the width of the conversation window, in pixels, not including the width of any taskbar or Start menu.
        /// </summary>
        public int Width
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region _IConversationWindowEvents_Event Members

        /// <summary>
        /// These events are declared to satisfy the COM event source interface. This class never
        /// raises them.
        /// </summary>
        public event _IConversationWindowEvents_OnNeedsAttentionEventHandler OnNeedsAttention;
        public event _IConversationWindowEvents_OnNeedsSizeChangeEventHandler OnNeedsSizeChange;

        #endregion
    }
}
