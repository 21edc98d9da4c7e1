/*
 * Places call popup windows in stacked slots rising from the bottom-right corner of the work area,
 * and plays a hide animation before a window may close. The first popup to load computes the slot
 * list from its own size, and all popups share that list. Each load claims the first free slot
 * under a lock and frees it when its window closes. If no slot is free, the popup closes at once
 * with no animation. Any other close is cancelled until the hide storyboard has run; its
 * completion handler then closes the window for real.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using NLog;
using SystemInformation = System.Windows.Forms.SystemInformation;
using Screen = System.Windows.Forms.Screen;

namespace OutlookConnector
{
    public partial class CallPopup
    {
        /// <summary>
        /// Gap in device-independent units between stacked popups, and between the stack and the
        /// work area's bottom and right edges.
        /// </summary>
        private const double MarginBetweenPopups = 10;

        /// <summary>
        /// Once true, OnClosing lets Close through instead of cancelling it to animate.
        /// </summary>
        private bool _hasCloseStoryBoardCompleted;

        private static readonly object Locker = new object();
        /// <summary>
        /// Static, so all popups share it; built lazily on first load and only read or changed
        /// while holding Locker.
        /// </summary>
        private static List<PopupPosition> _popupPositions;

        private class PopupPosition
        {
            public double Top { get; set; }
            public double Left { get; set; }
            public bool IsInUse { get; set; }
        }

        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        public CallPopup()
        {
            InitializeComponent();
            m_logger.Info("");
        }

        private void CallPopup_OnLoaded(object sender, RoutedEventArgs e)
        {
            lock (Locker)
            {
                m_logger.Info("");

                // Slots are sized from whichever popup loads first, so later popups reuse its
                // ActualHeight and ActualWidth even if their own size differs.
                if (_popupPositions == null)
                {
                    InitPopupPositions();
                }

                var firstAvailablePosition = _popupPositions.FirstOrDefault(x => !x.IsInUse);
                if (firstAvailablePosition == null)
                {
                    m_logger.Info("No free position for pop up, do not show pop up");
                    // Set before Close so OnClosing does not start the hide animation for a popup
                    // that was never placed.
                    _hasCloseStoryBoardCompleted = true;
                    Close();
                    return;
                }

                firstAvailablePosition.IsInUse = true;
                Top = firstAvailablePosition.Top;
                Left = firstAvailablePosition.Left;
                m_logger.Info("Show on position top: {0}, left: {1}", firstAvailablePosition.Top,
                    firstAvailablePosition.Left);

                // The handler captures this slot, so only this window's closing frees it, under
                // the same lock used to claim it.
                Closed += (o, args) =>
                {
                    lock (Locker)
                    {
                        m_logger.Info("Free position top: {0}, left: {1}", firstAvailablePosition.Top,
                            firstAvailablePosition.Left);
                        firstAvailablePosition.IsInUse = false;
                    }
                };
            }
        }

        /// <summary>
        /// Any exception is logged and swallowed; because the list is created first, it stays
        /// non-null but may hold fewer slots, or none, in which case every popup closes at once.
        /// </summary>
        private void InitPopupPositions()
        {
            m_logger.Info("");

            try
            {
                _popupPositions = new List<PopupPosition>();

                var index = 0;
                foreach (var screen in Screen.AllScreens)
                {
                    m_logger.Info(
                        "Available screen: {0}. Is primary: {1}, bottom: {2}, left: {3}, right: {4}, top: {5}",
                        screen.DeviceName, screen.Primary,
                        screen.WorkingArea.Bottom, screen.WorkingArea.Left, screen.WorkingArea.Right,
                        screen.WorkingArea.Top);
                }

                // The chosen screen is only logged; slot coordinates come from
                // SystemParameters.WorkArea.
                var currentScreen = Screen.PrimaryScreen;
                if (currentScreen != null)
                {
                    m_logger.Info("Use 'Primary' screen {0} for pop ups", currentScreen.DeviceName);
                }
                else
                {
                    currentScreen = Screen.FromHandle(new WindowInteropHelper(this).Handle);
                    if (currentScreen != null)
                    {
                        m_logger.Info("Use 'Outlook' screen {0} for pop ups", currentScreen.DeviceName);
                    }
                }

                var workArea = SystemParameters.WorkArea;
                var virtualScreen = SystemInformation.VirtualScreen;

                m_logger.Info("Chosen screen: {0}. Is primary: {1}, left: {2}, top: {3}, right: {4}, bottom: {5}",
                    currentScreen.DeviceName, currentScreen.Primary, currentScreen.WorkingArea.Left,
                    currentScreen.WorkingArea.Top, currentScreen.WorkingArea.Right, currentScreen.WorkingArea.Bottom);
                m_logger.Info("Pop up height: {0}, width: {1}, margin: {2}", ActualHeight, ActualWidth,
                    MarginBetweenPopups);
                m_logger.Info("WorkArea from system parameters: left: {0}, top: {1}, right: {2}, bottom: {3}",
                    workArea.Left, workArea.Top, workArea.Right, workArea.Bottom);
                m_logger.Info(
                    "Virtual screen from system information: left: {0}, top: {1}, right: {2}, bottom: {3}",
                    virtualScreen.Left, virtualScreen.Top, virtualScreen.Right, virtualScreen.Bottom);

                // Example: work area bottom 1040, right 1920, popup 100 high and 300 wide, margin
                // 10 gives slot 0 at top 930, left 1610, then tops 820, 710 and so on down to 50
                // at index 8; index 9 gives -60 and ends the loop with 9 slots.
                while (true)
                {
                    var popupPosition = new PopupPosition
                    {
                        IsInUse = false,
                        Top = workArea.Bottom - ActualHeight - MarginBetweenPopups - index * (ActualHeight + MarginBetweenPopups),
                        Left = workArea.Right - ActualWidth - MarginBetweenPopups,
                    };

                    // Stops at the first slot that would start above y = 0; a slot whose top is
                    // exactly 0 is kept.
                    if (popupPosition.Top < 0)
                    {
                        break;
                    }

                    m_logger.Info("Position {0} top: {1}, left: {2}", index, popupPosition.Top, popupPosition.Left);
                    _popupPositions.Add(popupPosition);
                    index++;
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        private void CallPopup_OnClosing(object sender, CancelEventArgs e)
        {
            // The first close request starts the animation and cancels; the animation's completion
            // handler sets the flag and calls Close again, which then succeeds.
            if (!_hasCloseStoryBoardCompleted)
            {
                var storyBoard = (Storyboard)FindResource("HidePopupAnimation");
                storyBoard.Begin();
                e.Cancel = true;
            }
        }

        private void HidePopupAnimation_OnCompleted(object sender, EventArgs e)
        {
            _hasCloseStoryBoardCompleted = true;
            Close();
        }

        /// <summary>
        /// Goes through OnClosing, so the button also plays the hide animation before the window
        /// closes.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
