/*
 * Shows a borderless, topmost window carrying a bitmap snapshot of a control and moves it with the
 * mouse during a drag. A 25 ms timer polls the global cursor position and left button. While the
 * button is held, the window follows the cursor and hover or leave notifications go to
 * UccDragDropControl. Once the button is released, a drop is reported if the cursor is over a
 * window of this process, then done is signalled and the window closes itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NLog;
using UcClient;
using UccAPI;
using Timer = System.Windows.Forms.Timer;

namespace UcClient
{
    public class FormDraggingShape : Form
    {
        #region Fields

        private IntPtr m_hWndDraggingShape;
        /// <summary>
        /// Window last seen under the cursor; it tells a repeated hover apart from entering a new
        /// window.
        /// </summary>
        private IntPtr m_hWndCurrentPos;

        /// <summary>
        /// Process ID of this form, compared with the owner of the window under the cursor to
        /// decide whether a drop is reported.
        /// </summary>
        private uint m_pid;

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Added to the cursor position to get the window's top-left corner; (-10, -5) puts the
        /// cursor 10 pixels right and 5 down inside the image.
        /// </summary>
        private readonly Point m_offset;
        private readonly Bitmap m_shape;

        private IContainer components;
        private Timer timerUpdatePos;

        #endregion

        public FormDraggingShape(Bitmap shape, Point offset)
        {
            if (InteropUtils.IsAeroEnabled())
            {
                Opacity = 0.6;
            }

            InitializeComponent();
            m_shape = shape;
            m_offset = offset;
        }

        private void FormDraggingShape_Load(object sender, EventArgs e)
        {
            const int RGN_DIFF = 4;

            m_hWndDraggingShape = Handle;
            BackgroundImageLayout = ImageLayout.None;
            BackgroundImage = m_shape;
            Size = new Size(m_shape.Width, m_shape.Height);
            // The region is the full image minus the one pixel that sits under the cursor once the
            // window is placed at cursor plus offset; with offset (-10, -5) the removed rectangle
            // is (10, 5)-(11, 6). That hole lets WindowFromPoint find the window beneath instead
            // of this one.
            var rgn = InteropUtils.CreateRectRgn(0, 0, m_shape.Width, m_shape.Height);
            var shapeRgn = InteropUtils.CreateRectRgn(0, 0, m_shape.Width, m_shape.Height);
            var shapeRgnTranslated = InteropUtils.CreateRectRgn(-m_offset.X, -m_offset.Y, -m_offset.X + 1, -m_offset.Y + 1);
            InteropUtils.CombineRgn(shapeRgn, rgn, shapeRgnTranslated, RGN_DIFF);
            // After SetWindowRgn the system owns shapeRgn, so only the other two regions are
            // deleted.
            InteropUtils.SetWindowRgn(m_hWndDraggingShape, shapeRgn, true);
            InteropUtils.DeleteObject(rgn);
            InteropUtils.DeleteObject(shapeRgnTranslated);
            m_hWndCurrentPos = new IntPtr(0);
            InteropUtils.GetWindowThreadProcessId(m_hWndDraggingShape, out m_pid);
            timerUpdatePos.Start();
        }

        private static IntPtr GetWindowHandleFromPoint(int x, int y)
        {
            InteropUtils.POINT p;
            p.X = x;
            p.Y = y;
            return InteropUtils.WindowFromPoint(p);
        }

        private bool BelongsToOwnProcess(IntPtr hWnd)
        {
            uint pid = 0;
            InteropUtils.GetWindowThreadProcessId(hWnd, out pid);
            return (pid == m_pid);
        }

        private void MouseHook_MouseMoveEvent(int x, int y)
        {
            if (IsDisposed)
            {
                return;
            }
            // new IntPtr(-1) is HWND_TOPMOST, keeping the image above other windows as it moves.
            InteropUtils.SetWindowPos(m_hWndDraggingShape, new IntPtr(-1), x + m_offset.X, y + m_offset.Y, 0, 0,
                false, true, false, true, false);
            var handleUnderMousePointer = GetWindowHandleFromPoint(x, y);
            // Same window as on the last tick: only the hover position is passed on.
            if (handleUnderMousePointer == m_hWndCurrentPos)
            {
                UccDragDropControl.OnUccDragDropHover(handleUnderMousePointer, x, y);
                return;
            }
            m_hWndCurrentPos = handleUnderMousePointer;
            // Entering a new window: a foreign one ends the hover, one of this process is hovered.
            if (!BelongsToOwnProcess(handleUnderMousePointer))
            {
                UccDragDropControl.OnUccDragDropLeave();
            }
            else
            {
                UccDragDropControl.OnUccDragDropHover(handleUnderMousePointer, x, y);
            }
        }

        private void MouseHook_MouseUpEvent(int x, int y)
        {
            if (IsDisposed)
            {
                return;
            }
            // Stopping the timer first keeps further ticks from reporting moves or a second drop
            // before the close runs.
            timerUpdatePos.Stop();
            var handleUnderMousePointer = GetWindowHandleFromPoint(x, y);
            m_hWndCurrentPos = handleUnderMousePointer;
            if (BelongsToOwnProcess(handleUnderMousePointer))
            {
                UccDragDropControl.OnUccDoDragDrop(handleUnderMousePointer, x, y);
            }
            UccDragDropControl.OnUccDragDropDone();
            // Closed through BeginInvoke so the close runs after the current timer tick has
            // returned.
            CloseDialogAsync();
        }

        private void CloseDialogAsync()
        {
            try
            {
                BeginInvoke(new Action(CloseDialog));
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        private void CloseDialog()
        {
            try
            {
                timerUpdatePos.Stop();
                Close();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        public static void ShowDraggingControl(Control ctrl, Point offset)
        {
            // The control is drawn to a bitmap on the caller's thread, so the task only receives
            // the finished image.
            Rectangle ctrlRectangle = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
            Bitmap bmp = new Bitmap(ctrlRectangle.Width, ctrlRectangle.Height);
            ctrl.DrawToBitmap(bmp, ctrlRectangle);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                ShowUccDragDropControl(bmp, offset);
            });
        }

        private static void ShowUccDragDropControl(Bitmap shape, Point offset)
        {
            var dialog = new FormDraggingShape(shape, offset) {StartPosition = FormStartPosition.Manual};
            dialog.Location = new Point(MousePosition.X + offset.X, 
                                        MousePosition.Y + offset.Y);
            // ShowDialog blocks the task's thread until CloseDialog runs, giving the window its
            // own message loop apart from the caller's.
            dialog.ShowDialog();
        }

        private void timerUpdatePos_Tick(object sender, EventArgs e)
        {
            Point mousePos = MousePosition;
            if ((MouseButtons & MouseButtons.Left) == 0)
            {
                MouseHook_MouseUpEvent(mousePos.X, mousePos.Y);
            }
            else
            {
                MouseHook_MouseMoveEvent(mousePos.X, mousePos.Y);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            timerUpdatePos = new Timer(components);
            SuspendLayout();
            timerUpdatePos.Interval = 25;
            timerUpdatePos.Tick += timerUpdatePos_Tick;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Magenta;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(284, 262);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormDraggingShape";
            Opacity = 0.6;
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "FormDraggingShape";
            TopMost = true;
            Load += FormDraggingShape_Load;
            ResumeLayout(false);
        }
    }
}
