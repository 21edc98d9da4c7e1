/*
 * Provides three groups of client UI helpers: XML-serializable presence presets, two timer-driven
 * sprite animators, and a drag-and-drop framework keyed by window handle. UccSprite hands cloned
 * frames to an event on a thread-pool thread, while SpritePictureBox composites each frame over a
 * background and shows it on the UI thread. UccDragDropControl keeps all drag state in static
 * fields shared by every instance, so only one drag runs per process. Mouse events on registered
 * controls start a drag, and the static hover and drop entry points look up the target by window
 * handle and marshal the work to the main form's thread. SetApplicationMainForm must run before
 * any hover, drop or cursor update, because those calls go through m_mainForm.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace UcClient
{
    /// <summary>
    /// Because of [XmlElement], each preset is written as a repeated element directly under the
    /// root, with no wrapper list element; Presets stays null until it is assigned or deserialized.
    /// </summary>
    public class UccChatStatePresetCollection
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the collection.
        /// </summary>
        public UccChatStatePresetCollection()
        {
        }

        [XmlElement]
        public List<UccChatStatePreset> Presets { get; set; }
    }

    public class UccChatStatePreset
    {
        /// <summary>
        /// XmlSerializer calls this constructor, so deserialized presets start as Available and not
        /// default, while Message and IconName stay null unless the XML supplies them.
        /// </summary>
        public UccChatStatePreset()
        {
            XmppState = UccAPI.UccXmppPresenceState.Available;
            IsDefault = false;
        }

        public UccChatStatePreset(UccAPI.UccXmppPresenceState state, bool isDefault)
        {
            XmppState = state;
            IsDefault = isDefault;
        }

        public UccChatStatePreset(UccAPI.UccXmppPresenceState state, string message, string iconName, bool isDefault)
        {
            XmppState = state;
            Message = message;
            IconName = iconName;
            IsDefault = isDefault;
        }

        /// <summary>
        /// IsDefault is not written to XML, so every deserialized preset has it false from the
        /// parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public bool IsDefault { get; set; }

        /// <summary>
        /// XmppState and Message are stored as attributes, and only these two values survive
        /// serialization.
        /// </summary>
        [XmlAttribute("XmppState")]
        public UccAPI.UccXmppPresenceState XmppState { get; set; }

        [XmlAttribute("Message")]
        public string Message { get; set; }

        /// <summary>
        /// IconName is not serialized, so it is null after loading and must be set again by code.
        /// </summary>
        [XmlIgnore]
        public string IconName { get; set; }
    }

    /// <summary>
    /// Plays a looping sequence of owned bitmap clones: a thread-pool timer tick takes the next
    /// frame under the lock and raises DrawSprite with a fresh clone. m_timer is also the lock
    /// object for all frame and index state.
    /// </summary>
    internal class UccSprite : IDisposable
    {
        #region private data members

        /// <summary>
        /// The Timer(callback) constructor creates a timer that does not fire until Change gives it
        /// a due time and period.
        /// </summary>
        private readonly System.Threading.Timer m_timer;
        /// <summary>
        /// Holds clones owned by this object, which ClearFrames and Dispose free; Dispose also sets
        /// the field to null.
        /// </summary>
        private List<System.Drawing.Bitmap> m_spriteImages = new List<System.Drawing.Bitmap>();
        private int m_currentIndex;
        /// <summary>
        /// Counts the frames added since the last clear and stays equal to the list's count;
        /// GetNextFrame wraps the index against it.
        /// </summary>
        private int m_frameCount;
        /// <summary>
        /// Milliseconds used as both the first delay and the period; a value of zero or less keeps
        /// StartAnimation from starting.
        /// </summary>
        internal int FrameDuration;
        private bool m_animationRunning;

        #endregion

        #region public data members

        internal UccSprite()
        {
            m_timer = new System.Threading.Timer(OnDrawFrame);
        }

        internal delegate void DrawSpriteFrameHandler(Bitmap frame);

        /// <summary>
        /// Handlers run on a thread-pool thread without the lock held, and they receive a clone
        /// they own and should dispose.
        /// </summary>
        internal event DrawSpriteFrameHandler DrawSprite;
      
        #endregion

        #region internal methods
        /// <summary>
        /// Clears the running flag but leaves the timer armed, so later ticks still fire and return
        /// early in OnDrawFrame until StopAnimation or Dispose disables the timer.
        /// </summary>
        internal void ClearFrames()
        {
            lock (m_timer)
            {
                m_animationRunning = false;
                m_frameCount = 0;
                m_currentIndex = 0;
                try
                {
                    foreach (System.Drawing.Bitmap bmp in m_spriteImages)
                    {
                        if (bmp == null)
                            continue;

                        bmp.Dispose();
                    }
                    m_spriteImages.Clear();
                }
                catch (Exception)
                {
                }
            }
        }

        // Add single Sprite Frame
        internal void AddFrame(System.Drawing.Bitmap spriteFrame)
        {
          
            lock (m_timer)
            {
                // Stores a clone, so the caller keeps ownership of the bitmap it passed in and may
                // dispose it.
                m_spriteImages.Add(spriteFrame.Clone() as Bitmap);
                m_frameCount++;
            }
        }

        internal void StartAnimation()
        {
            lock (m_timer)
            {
                // Starting needs a positive duration and at least one frame; otherwise the call
                // returns and nothing changes.
                if (FrameDuration <= 0)
                    return;

                if (m_frameCount < 1)
                    return;

                if (m_spriteImages == null)
                    return;
          
                m_animationRunning = true;
                // With FrameDuration 100, the first tick comes after 100 ms and then every 100 ms.
                // The index is reset inside the same lock that the callback takes, so no tick can
                // read the old index.
                m_timer.Change(FrameDuration, FrameDuration);
                m_currentIndex = 0;
            }
        }

        internal void StopAnimation()
        {
            lock (m_timer)
            {
                m_animationRunning = false;
                // Change(-1, -1) means Timeout.Infinite for both values and disables the timer.
                m_timer.Change(-1, -1);
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Takes the frame under the lock but raises the event after releasing it, so slow or
        /// re-entrant handlers do not hold m_timer.
        /// </summary>
        private void OnDrawFrame(object sender)
        {
            Bitmap newfFrame = null;
            lock (m_timer)
            {
                if (!m_animationRunning)
                    return;

                // get Sprite
                newfFrame = GetNextFrame();

               }

            if (newfFrame == null)
                return;

            // Copies the delegate to a local, so an unsubscribe between the null check and the
            // call cannot cause a null invoke.
            var handler = DrawSprite;
            handler?.Invoke(newfFrame);
        }

        /// <summary>
        /// Monitor locks are re-entrant, so taking m_timer again while OnDrawFrame already holds it
        /// does not block.
        /// </summary>
        private Bitmap GetNextFrame()
        {
            lock (m_timer)
            {
                try
                {
                    if (m_spriteImages == null)
                        return null;

                    if (m_currentIndex >= m_frameCount)
                    {
                        // loop endless
                        m_currentIndex = 0;
                    }

                    // Returns the current frame as a clone and then advances. With 3 frames the
                    // sequence is 0, 1, 2, 0, 1, and so on, because the check above wraps the
                    // index once it reaches the count.
                    return m_frameCount == 0 ? null : m_spriteImages[m_currentIndex++].Clone() as Bitmap;
                }
                catch (Exception)
                {
                }

                return null;
            }
        }

    
        #endregion

        #region IDispose implementation

        /// <summary>
        /// Runs under the lock, so a tick already waiting on m_timer sees m_animationRunning false
        /// and returns without touching the freed bitmaps.
        /// </summary>
        public void Dispose()
        {
            lock (m_timer)
            {
                m_animationRunning = false;
                try
                {
                    foreach (System.Drawing.Bitmap bmp in m_spriteImages)
                    {
                        if (bmp == null)
                            continue;

                        bmp.Dispose();
                    }
                    m_spriteImages.Clear();
                }
                catch (Exception)
                {
                }

                // The list is left null, so StartAnimation and GetNextFrame reach their null
                // checks and do not use freed frames.
                m_spriteImages = null;
                m_timer.Change(-1, -1);
                m_timer.Dispose();
            }
        }

        #endregion
    }

    /// <summary>
    /// Animates a strip image. Each tick draws frame m_currentIndex of Sprite, FrameWidth wide,
    /// over SpriteBackground using ImageUtils.AddSpriteOverlay, and shows the result as
    /// BackgroundImage. The timer fires on a thread-pool thread, and drawing is posted to the UI
    /// thread.
    /// </summary>
    public class SpritePictureBox : PictureBox
    {
        System.Threading.Timer m_timer;

        private int m_currentIndex;

       

        public Image SpriteBackground { get; set; }
        public Image Sprite { get; set; }

        public int FrameCount { get; set; }
        public int FrameWidth { get; set; }

        public int FrameDuration { get; set; }
        public Point SpriteOffset { get; set; }

        /// <summary>
        /// Set to false when the control is disposed, so timer ticks stop posting draw work to a
        /// control that no longer exists.
        /// </summary>
        private bool m_valid = true;
        #region ctor+dtor
        public SpritePictureBox() : base()
        {
            m_timer = new System.Threading.Timer(OnDrawFrame);
            Disposed += SpritePictureBox_Disposed;
            VisibleChanged += SpritePictureBox_VisibleChanged;
        }

        /// <summary>
        /// The order matters: invalidate first so in-flight ticks stop posting, then stop and
        /// dispose the timer, then release the window handle.
        /// </summary>
        private void SpritePictureBox_Disposed(object sender, EventArgs e)
        {
            m_valid = false;
            StopAnimation();
            m_timer.Dispose();
            this.DestroyHandle();
        }

        /// <summary>
        /// StopAnimation also clears Sprite and SpriteBackground, so after the control is hidden
        /// the caller must set both again before StartAnimation can restart.
        /// </summary>
        private void SpritePictureBox_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                StopAnimation();
        }

        #endregion

        public void StartAnimation()
        {
            lock (m_timer)
            {
              
                if (FrameDuration <= 0)
                    return;

                // A strip needs at least 2 frames; with a single frame the static BackgroundImage
                // is left as it is.
                if (FrameCount <= 1)
                    return;

                if (SpriteBackground == null)
                    return;

                if (Sprite == null)
                    return;

                m_currentIndex = 0;
                m_timer.Change(FrameDuration, FrameDuration);
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. BeginInvoke needs a created window handle, and
        /// any exception it throws, for example during teardown, is discarded for that tick.
        /// </summary>
        private void OnDrawFrame(object sender)
        {
            if (this.IsDisposed)
                return;

            if (!m_valid)
                return;

            try
            {
                this.BeginInvoke(new System.Action(() => {
                    DrawFrameAsync();
                    }));
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Runs on the UI thread. The properties are copied into locals so one frame is built from
        /// consistent values even if they change in the meantime.
        /// </summary>
        private void DrawFrameAsync()
        {
            lock (m_timer)
            {
                try
                {
                    var background = SpriteBackground;
                    var sprite = Sprite;
                    var spriteoffset = SpriteOffset;
                    var framewidth = FrameWidth;
                    if (background == null)
                        return;

                    if (sprite == null)
                        return;

                    var image = ImageUtils.AddSpriteOverlay(background, sprite, spriteoffset,
                        m_currentIndex++, framewidth);

                    if (image == null)
                        return;

                    // The index is used and then incremented, then wrapped; with FrameCount 4 the
                    // frames drawn are 0, 1, 2, 3, 0, and so on.
                    if (m_currentIndex >= FrameCount)
                    {
                        // loop endless
                        m_currentIndex = 0;
                    }

                    // The new image is shown before the old one is disposed, so the control never
                    // paints a freed image. The shared SpriteBackground is never disposed here,
                    // because every frame is composited from it and StopAnimation restores it.
                    var oldImage = BackgroundImage;
                    BackgroundImage = image;
                    if (!ReferenceEquals(oldImage, background))
                        oldImage?.Dispose();
                    oldImage = null;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Restores the plain background as the visible image and clears both sources; any tick
        /// that is still queued then finds them null and returns without drawing.
        /// </summary>
        public void StopAnimation()
        {
            lock (m_timer)
            {
                Sprite = null;
                m_timer.Change(-1, -1);
                BackgroundImage = SpriteBackground;
                SpriteBackground = null;
            }
        }
    }

    /// <summary>
    /// Base control for drag sources and drop targets. Subclasses supply data through
    /// OnInitDragDropData and accept drops through CanDropHere and DropHere. All drag state lives
    /// in static fields shared by every instance.
    /// </summary>
    public class UccDragDropControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region private data members

        /// <summary>
        /// Maps the window handle of each registered control and its registered children to the
        /// UccDragDropControl that handles hover and drop for it.
        /// </summary>
        private static readonly ConcurrentDictionary<IntPtr, UccDragDropControl> m_dragDropTargets =
            new ConcurrentDictionary<IntPtr, UccDragDropControl>();
        /// <summary>
        /// Forms whose cursor is changed during a drag; the list is guarded by m_lock.
        /// </summary>
        private static readonly List<Form> m_applicationForms = new List<Form>();
        /// <summary>
        /// All cross-thread UI work in the static methods is marshaled through this form, so it
        /// must be set before any drag happens.
        /// </summary>
        private static Form m_mainForm = null;
        private static readonly object m_lock = new object();
        private static System.Windows.Forms.DataObject m_dragDropData = null;
        /// <summary>
        /// The target currently under the pointer, used to send leave and enter notifications when
        /// the pointer moves between targets.
        /// </summary>
        private static UccDragDropControl m_currentMouseOverControl = null;
        private static System.Windows.Forms.DragDropEffects m_allowedEffects = System.Windows.Forms.DragDropEffects.None;
        private static System.Windows.Forms.DragDropEffects m_currentEffect = System.Windows.Forms.DragDropEffects.None;
        private static UccDragDropEffect m_currentUccEffect = UccDragDropEffect.DragDropNone;
        private static object m_dragDropSender = null;
        /// <summary>
        /// Tracks the press, move and release sequence so that a single press starts at most one
        /// drag.
        /// </summary>
        private static DragDropMouseState m_mouseState = DragDropMouseState.MouseStateNone;

        private static readonly Dictionary<UccDragDropEffect, Cursor> m_dragDropCursors =
            new Dictionary<UccDragDropEffect, Cursor>();

        /// <summary>
        /// Holds the mouse-down location in the client coordinates of whichever registered control
        /// raised the event, which may be a child control.
        /// </summary>
        private Point m_mouseDownPt = new Point();

        private bool m_dragAndDropInitialized = false;

        /// <summary>
        /// The handle is cached at registration so that unregistering removes the same dictionary
        /// key.
        /// </summary>
        private IntPtr m_cachedHandle = IntPtr.Zero;

        #endregion

        protected UccDragDropControl()
        {
        }

        /// <summary>
        /// Replaces any cursor already stored for the same effect. A null bitmap, or a failed
        /// cursor creation, leaves the map unchanged.
        /// </summary>
        public static void AddDragDropCursor(UccDragDropEffect uccDragDropEffect, System.Drawing.Bitmap bmp, System.Drawing.Point hotSpot)
        {
            if (bmp == null)
                return;

            var cursor = ImageUtils.CreateCursorFromBitmap(bmp, hotSpot);
            if (cursor == null)
                return;

            m_dragDropCursors[uccDragDropEffect] = cursor;
        }

        public static void SetApplicationMainForm(Form form)
        {
            m_mainForm = form;
            // The main form is also added to the cursor list, so it gets drag cursors too.
            AddApplicationForm(form);
        }

        public static void AddApplicationForm(Form form)
        {
            lock (m_lock)
            {
                // Duplicate registrations are ignored, so a form appears in the list at most once.
                if (m_applicationForms.Contains(form))
                    return;
                m_applicationForms.Add(form);
            }
        }

        public static void RemoveApplicationForm(Form form)
        {
            lock (m_lock)
            {
                if (!m_applicationForms.Contains(form))
                    return;
                m_applicationForms.Remove(form);
            }
        }

        #region public methods

        /// <summary>
        /// Only the first call registers this control and hooks its mouse events. Reading Handle
        /// creates the window if needed, and a zero handle stops the registration. With recursive
        /// set, every descendant is mapped to this control.
        /// </summary>
        protected void InitializeDragDrop(bool recursive)
        {
            if (!m_dragAndDropInitialized)
            {
                // Register the current container <----
                m_dragAndDropInitialized = true;
                m_cachedHandle = Handle;
                if (m_cachedHandle == IntPtr.Zero)
                    return;
                m_dragDropTargets.TryAdd(m_cachedHandle, this);
                // Mouse event handlers
                try
                {
                    MouseDown += UccDragDropControl_MouseDown;
                    MouseMove += UccDragDropControl_MouseMove;
                    MouseUp += UccDragDropControl_MouseUp;
                }
                catch (Exception ex)
                { }
            }

            // Do the same for all child Controls
            if (!recursive)
                return;
            InitDragAndDropForChildControlCollection(Controls, this,true, true);
        }

        /// <summary>
        /// Makes sure this control is registered first, without touching existing children, then
        /// maps the given child, and its descendants if recursive, to this control.
        /// </summary>
        internal void InitializeDragDropChildControl(Control childcontrol, bool recursive)
        {
            InitializeDragDrop(false);
            InitDragAndDropForChildControl(childcontrol, this, true, recursive);
        }

        internal void UnInitializeDragDropChildControl(Control childcontrol, bool recursive)
        {
            InitDragAndDropForChildControl(childcontrol, this, false, recursive);
        }

        /// <summary>
        /// Reverses InitializeDragDrop by removing the cached handle and unhooking events; children
        /// are processed only when recursive is true.
        /// </summary>
        protected void UnInitializeDragDrop(bool recursive)
        {
            if (m_dragAndDropInitialized == false)
                return;

            // Register the current container <----
            m_dragAndDropInitialized = false;
            UccDragDropControl ctrl;
            m_dragDropTargets.TryRemove(m_cachedHandle, out ctrl);

            // Mouse event handlers
            try
            {
                MouseDown -= UccDragDropControl_MouseDown;
                MouseMove -= UccDragDropControl_MouseMove;
                MouseUp -= UccDragDropControl_MouseUp;
            }
            catch (Exception ex)
            { }

            // Do the same for all child Controls
            if (!recursive)
                return;

            InitDragAndDropForChildControlCollection(Controls, this, false, true);
        }

        #endregion

        #region private methods

        private void InitDragAndDropForChildControlCollection(Control.ControlCollection coll,
            UccDragDropControl parentDragDropControl,
            bool register, bool recursive)
        {
            foreach (Control ctrl in coll)
            {
                InitDragAndDropForChildControl(ctrl, parentDragDropControl, register, recursive);
            }
        }

        /// <summary>
        /// The indexer assignment overwrites any earlier mapping, so a child registered under
        /// another parent is remapped to this one.
        /// </summary>
        private void InitDragAndDropForChildControl(Control ctrl, UccDragDropControl parentDragDropControl, bool register, bool recursive)
        {
            if (register)
            {
                m_dragDropTargets[ctrl.Handle] = parentDragDropControl;
                // Mouse event handlers
                try
                {
                    ctrl.MouseDown += UccDragDropControl_MouseDown;
                    ctrl.MouseMove += UccDragDropControl_MouseMove;
                    ctrl.MouseUp += UccDragDropControl_MouseUp;
                }
                catch (Exception ex)
                { }
            }
            else
            {
                UccDragDropControl removeControl;
                m_dragDropTargets.TryRemove(ctrl.Handle, out removeControl);
                // Mouse event handlers
                try
                {
                    ctrl.MouseDown -= UccDragDropControl_MouseDown;
                    ctrl.MouseMove -= UccDragDropControl_MouseMove;
                    ctrl.MouseUp -= UccDragDropControl_MouseUp;
                }
                catch (Exception ex)
                { }
            }

            // Do the same for all child Controls
            if (!recursive)
                return;

            InitDragAndDropForChildControlCollection(ctrl.Controls, parentDragDropControl, register, true);
        }

        /// <summary>
        /// Chooses the cursor. It is Arrow when no drag is active, for None, and for any combined
        /// or unlisted effect, because the switch matches exact values. For a single Copy, Move,
        /// Link or Scroll effect it is Hand when the custom effect is DragDropNone; otherwise it is
        /// the registered custom cursor, falling back to Hand.
        /// </summary>
        private static void ShowDragDropCursor(bool isDragDrop, DragDropEffects dragDropEffect, UccDragDropEffect uccDragDropEffect)
        {
            Cursor cursor = null;

            if (isDragDrop == false)
            {
                // reset to default
                cursor = Cursors.Arrow;

            }
            else
            {
                switch (dragDropEffect)
                {
                    case DragDropEffects.None:
                        {
                            cursor = Cursors.Arrow;
                            break;
                        }
                    case DragDropEffects.Copy:
                    case DragDropEffects.Move:
                    case DragDropEffects.Link:
                    case DragDropEffects.Scroll:
                        {
                            if (uccDragDropEffect == UccDragDropEffect.DragDropNone)
                            {
                                cursor = Cursors.Hand;
                                break;
                            }

                            if (m_dragDropCursors.TryGetValue(uccDragDropEffect, out cursor))
                            {
                                break;
                            }
                            // Fallback Cursor
                            cursor = Cursors.Hand;
                            break;
                        }
                    default:
                        {

                            cursor = Cursors.Arrow;
                            break;
                        }
                }
            }
            // The form list is copied under the lock and iterated outside it, so the lock is not
            // held while cursor updates are queued.
            List<Form> list = null;
            lock (m_lock)
            {
                 list = new List<Form>(m_applicationForms);
            }
            foreach (var form in list)
            {
                if(form.IsDisposed)
                    continue;

                m_mainForm.BeginInvoke(new System.Action(() =>
                {
                    form.Cursor = cursor;
                }));
            }
        }

        /// <summary>
        /// Subclasses can refuse to start a drag at the mouse-down point; the default allows a drag
        /// anywhere.
        /// </summary>
        protected virtual bool CanStartDragDropHere(Point pt)
        {
            return true;
        }
        #endregion

        #region Mouse events
        // On left mouse button down, prepare for potential dragging
        private void UccDragDropControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Any drag left over from before is cleared before a new press is armed.
            m_mouseDownPt = e.Location;
            OnUccDragDropDone();
            m_mouseState = DragDropMouseState.MouseStatePressed;
        }

        /// <summary>
        /// A drag starts only while the press is active, the left button is held, and the pointer
        /// has moved at least 10 px on both axes. From a press at (5,5), a move to (20,8) returns
        /// because the Y difference is 3, while a move to (20,20) continues.
        /// </summary>
        private void UccDragDropControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_mouseState != DragDropMouseState.MouseStatePressed)
                return;
            
            // On left mouse move after mouse down, start the dragging
            if ((e.Button & MouseButtons.Left) == 0)
                return;
            if (System.Math.Abs(m_mouseDownPt.X - e.X) < 10)
                return;
            if (System.Math.Abs(m_mouseDownPt.Y - e.Y) < 10)
                return;

            if (CanStartDragDropHere(m_mouseDownPt) == false)
                return;

            // Recheck mouse state
            if (m_mouseState != DragDropMouseState.MouseStatePressed)
                return;
            // The state changes to Moved before the data is requested, so later move events during
            // this press do not start a second drag.
            m_mouseState = DragDropMouseState.MouseStateMoved;

            UccDragDropData dragDropData;
            OnInitDragDropData(out dragDropData);

            // A null result cancels the drag, and the state stays Moved until the next mouse-down.
            if (dragDropData == null)
                return;

            // Mark the DraggingControl ass a dragging control by storing information about the dragDropData in 
            m_dragDropData = new System.Windows.Forms.DataObject(dragDropData);
            m_allowedEffects = System.Windows.Forms.DragDropEffects.All;
            m_currentEffect = System.Windows.Forms.DragDropEffects.Link;
            m_currentUccEffect = UccDragDropEffect.DragDropNone;
            m_dragDropSender = sender;

            // The offset depends on the control's height; for a Height of 40 it is (16, -56).
            var picLoc = new System.Drawing.Point(16, -Height - 16);
           
            // The DraggingControl can not stay at its original location. So place it outside of its container
            FormDraggingShape.ShowDraggingControl(this, picLoc);
        }

        /// <summary>
        /// Returns at once when no drag is active; otherwise it resets all static drag state and
        /// sets the Arrow cursor on every registered form.
        /// </summary>
        public static void OnUccDragDropDone()
        {
            if (m_dragDropData == null)
                return;

            m_dragDropData = null;
            m_allowedEffects = System.Windows.Forms.DragDropEffects.None;
            m_currentEffect = System.Windows.Forms.DragDropEffects.None;
            m_currentUccEffect = UccDragDropEffect.DragDropNone;
            m_dragDropSender = null;
            m_mouseState = DragDropMouseState.MouseStateNone;
            ShowDragDropCursor(false, DragDropEffects.None, UccDragDropEffect.DragDropNone);
      
        }

        private static void UccDragDropControl_MouseUp(object sender, MouseEventArgs e)
        {
            // After release, MouseMove ignores movement until the next press; drag data is cleared
            // only by OnUccDragDropDone.
            m_mouseState = DragDropMouseState.MouseStateReleased;
        }

        protected virtual void OnInitDragDropData(out UccDragDropData dragDropData)
        {
            dragDropData = null;
        }
        protected virtual void OnUccDragDropMouseLeave()
        {
        }

        #endregion

        #region Find the current drop target

        /// <summary>
        /// Subclasses decide from the data and the client position, and may set the custom effect
        /// through the ref parameter; the base returns false, so it never accepts a drop.
        /// </summary>
        protected virtual bool CanDropHere(UccDragDropData dragDropData, System.Drawing.Point mousePosClientCoordinates, ref UccDragDropEffect uccDragDropEffect)
        {
            return false;
        }

        protected virtual void DropHere(UccDragDropData dragDropData, System.Drawing.Point mousePosClientCoordinates, UccDragDropEffect uccDragDropEffect)
        {
        }

        /// <summary>
        /// Takes the handle under the pointer and screen coordinates. On a registered target it
        /// sends leave and enter when the target changes, then asks the target synchronously on the
        /// main thread, and the cursor is redrawn only when the effects change. Entering an
        /// accepting target from nothing switches to Link and the custom cursor; further moves with
        /// the same result redraw nothing.
        /// </summary>
        public static void OnUccDragDropHover(IntPtr hWnd, int x, int y)
        {
            UccDragDropControl target = null;
            UccDragEventArgs evnt = null;

            System.Windows.Forms.DragDropEffects evt = System.Windows.Forms.DragDropEffects.None;
            UccDragDropEffect uccDragDropEffect = UccDragDropEffect.DragDropNone;

            if (m_dragDropTargets.TryGetValue(hWnd, out target))
            {
                evnt = new UccDragEventArgs(m_dragDropData, 0, x, y, m_allowedEffects, m_currentEffect, m_currentUccEffect);
                if (target != m_currentMouseOverControl)
                {
                    OnUccDragDropLeave();
                    m_mainForm.Invoke(new System.Action(() =>
                    {
                        target.OnMouseEnter(new EventArgs());
                    }));
                }

                m_currentMouseOverControl = target;
            }
            else
            {
                // The effect is reset before prevEffect is captured below, so over an unregistered
                // window the check compares None with None and the cursor is not changed.
                m_currentEffect = System.Windows.Forms.DragDropEffects.None;
                m_currentUccEffect = UccDragDropEffect.DragDropNone;
            }

            if (target != null)
            {
                // Invoke blocks until the main thread has run the handler, so evnt.Effect and
                // evnt.UccEffect are final when they are read below.
                m_mainForm.Invoke(new System.Action(() => { target.OnUccDragDropHover(m_dragDropSender, evnt); }));
            }
            // Check whether mouse over control has changed
            DragDropEffects prevEffect = m_currentEffect;
            UccDragDropEffect prevUccEffect = m_currentUccEffect;

            // Lets determine the Cursor to visualize the DragDropEffect
            if (target != null)
            {
                m_currentEffect = evnt.Effect;
                m_currentUccEffect = evnt.UccEffect;
            }
            else
            {
                m_currentEffect = System.Windows.Forms.DragDropEffects.None;
                m_currentUccEffect = UccDragDropEffect.DragDropNone;
            }

            // Really have drag/drop change?
            if (m_currentUccEffect == prevUccEffect && m_currentEffect == prevEffect)
                return;

            evt = m_currentEffect;
            uccDragDropEffect = m_currentUccEffect;

            ShowDragDropCursor(true, evt, uccDragDropEffect);
        }

        /// <summary>
        /// Clears the current target first and then queues its leave hook asynchronously, so a
        /// later hover already sees no current control.
        /// </summary>
        public static void OnUccDragDropLeave()
        {
            UccDragDropControl previousMouseOverControl = null;
            if (m_currentMouseOverControl == null)
                return;
            
            previousMouseOverControl = m_currentMouseOverControl;
            m_currentMouseOverControl = null;

            m_mainForm.BeginInvoke(new System.Action(() =>
            {
                previousMouseOverControl.OnUccDragDropMouseLeave();
            }));
        }

        #region This code will avoid a stupid resizing shake of the parent form due to a DevEx form issue...

        private void EnsureParentFormIsInFrontAsync()
        {
            // Posted with BeginInvoke, so the window reordering runs after the current hover
            // handling has finished on the main thread.
            m_mainForm.BeginInvoke(new System.Action(EnsureParentFormIsInFront));
        }

        private void EnsureParentFormIsInFront()
        {
            var parentForm = FindForm();
            if (parentForm == null)
                return;

            var hWnd = parentForm.Handle;
            // The parent form is moved only when it is not already the foreground window; the call
            // changes z-order through the given flags and keeps position and size at zero
            // arguments.
            var forgroundHwnd = InteropUtils.GetForegroundWindow();

            if (hWnd == forgroundHwnd)
                return;

            InteropUtils.SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0,
                true, true, false, true, false);
        }

        /// <summary>
        /// Starts with Effect None and sets Link plus the custom effect only when UccDragDropData
        /// is present, the arguments are UccDragEventArgs, and CanDropHere accepts. Any exception
        /// leaves the effect at None.
        /// </summary>
        private void OnUccDragDropHover(object sender, System.Windows.Forms.DragEventArgs evnt)
        {
            try
            {
                // is disposed?
                if (this.IsDisposed)
                    return;

                // Per default no DragDrop here
                evnt.Effect = System.Windows.Forms.DragDropEffects.None;

                // no data
                if (evnt.Data == null)
                    return;

                EnsureParentFormIsInFrontAsync();

                // Get the data of the DataObject
                if (!evnt.Data.GetDataPresent(typeof(UccDragDropData)))
                    return;

                var dragDropData = (UccDragDropData)evnt.Data.GetData(typeof(UccDragDropData));

                var uccDragEvnt = evnt as UccDragEventArgs;
                if (uccDragEvnt == null)
                    return;

                // We could drag/drop here
                var uccDragDropEffect = UccDragDropEffect.DragDropNone;

                // DragEventArgs X and Y are screen coordinates, so they are converted to this
                // control's client coordinates before CanDropHere sees them.
                var clientPos = PointToClient(new Point(evnt.X, evnt.Y));
                bool canDropHere = CanDropHere(dragDropData, clientPos, ref uccDragDropEffect);
                if (!canDropHere)
                    return;

                uccDragEvnt.UccEffect = uccDragDropEffect;
                evnt.Effect = System.Windows.Forms.DragDropEffects.Link;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Drops on a handle that is not registered are ignored. For a registered target the
        /// handling is posted asynchronously using the effects recorded during the last hover.
        /// </summary>
        public static void OnUccDoDragDrop(IntPtr hWnd, int x, int y)
        {
            UccDragDropControl target = null;

            if (!m_dragDropTargets.TryGetValue(hWnd, out target))
                return;

            var evnt = new UccDragEventArgs(m_dragDropData, 0, x, y, m_allowedEffects, m_currentEffect, m_currentUccEffect);
            m_mainForm.BeginInvoke(new System.Action(() =>
            {
                target.OnUccDoDragDrop(m_dragDropSender, evnt);
            }));
        }

        private void OnUccDoDragDrop(object sender, System.Windows.Forms.DragEventArgs evnt)
        {
            if (evnt.Data == null)
                return;
            
            // Is there correct DragDrop data?
            if (!evnt.Data.GetDataPresent(typeof(UccDragDropData)))
                return;

            var dragDropData = (UccDragDropData)evnt.Data.GetData(typeof(UccDragDropData));

            // We could drag/drop here
            var uccDragDropEffect = UccDragDropEffect.DragDropNone;

            var clientPos = PointToClient(new Point(evnt.X, evnt.Y));
            // CanDropHere is checked again at drop time instead of trusting the hover result, and
            // DropHere receives the custom effect from this check.
            bool canDropHere = CanDropHere(dragDropData, clientPos, ref uccDragDropEffect);

            if (!canDropHere)
                return;

            DropHere(dragDropData, clientPos, uccDragDropEffect);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// UccEffect is settable, so the instance hover handler can report the custom effect back to
    /// the static caller, which reads it after the synchronous Invoke returns.
    /// </summary>
    public class UccDragEventArgs : System.Windows.Forms.DragEventArgs
    {
        public UccDragEventArgs(System.Windows.Forms.IDataObject data, int keyState, int x, int y,
                    System.Windows.Forms.DragDropEffects allowedEffect, System.Windows.Forms.DragDropEffects effect, 
                    UccDragDropEffect uccEffect)
            : base(data, keyState, x, y, allowedEffect, effect)
        {
            UccEffect = uccEffect;
        }

        public UccDragDropEffect UccEffect { get; set; }
    }

    /// <summary>
    /// Drag payload. The source and dragged control are fixed at construction, the two BLF flags
    /// start false, and the other fields stay null or default until the subclass sets them.
    /// </summary>
    public class UccDragDropData
    {
        public UccDragDropData(UccDragDropSource dragDropSource, UccDragDropControl draggedControl)
        {
            DragDropSource = dragDropSource;
            DraggedControl = draggedControl;
            IsSelfBlf = false;
            IsGroupBlf = false;
        }

        public UccDragDropSource DragDropSource { get; }
        public UccDragDropControl DraggedControl { get; }

        public string UciCallId { get; set; }

        public string FunctionKeyId { get; set; }

        public string PhoneNumber { get; set; }

        public string JabberId { get; set; }

        public bool IsSelfBlf { get; set; }

        public bool IsGroupBlf { get; set; }

        public string GroupId { get; set; }

        public string GroupName { get; set; }

        public UccAPI.UccCallState CallStateSource { get; set; }
    }
}
