using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace UcClient
{
    /// <summary>
    /// Clipboard and global hotkey helpers of the client: registers the configured hotkeys
    /// (WM_HOTKEY then reaches FormMain with the hotkey id), sends the fake hotkey that brings a
    /// window to the front, and reads or writes the clipboard text.
    /// </summary>
    public static class KeyboardHelper
    {
        private const int ERROR_HOTKEY_ALREADY_REGISTERED = 1409;

        /// <summary>Registered hotkey ids with the window that receives them.</summary>
        private static readonly Dictionary<int, IntPtr> RegisteredHotkeys = new Dictionary<int, IntPtr>();

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int virtualKey);

        /// <summary>
        /// Registers key + modifier (bit mask: 1 Alt, 2 Control, 4 Shift) under the id. Returns 0
        /// on success, 1409 when another application holds the combination, -1 on other failures.
        /// </summary>
        public static int RegisterHotkey(int keyChar, int modifier, IntPtr windowHandle, int hotkeyId)
        {
            try
            {
                if (GlobalHotkeys.RegisterHotKey(windowHandle, hotkeyId, modifier, keyChar))
                {
                    lock (RegisteredHotkeys)
                        RegisteredHotkeys[hotkeyId] = windowHandle;
                    return 0;
                }
                int error = Marshal.GetLastWin32Error();
                return error == ERROR_HOTKEY_ALREADY_REGISTERED ? error : -1;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return -1;
            }
        }

        public static void UnregisterHotkey(int hotkeyId)
        {
            IntPtr windowHandle;
            lock (RegisteredHotkeys)
            {
                if (!RegisteredHotkeys.TryGetValue(hotkeyId, out windowHandle))
                    return;
                RegisteredHotkeys.Remove(hotkeyId);
            }
            GlobalHotkeys.UnregisterHotKey(windowHandle, hotkeyId);
        }

        public static void UnregisterAllHotkeys()
        {
            List<int> ids;
            lock (RegisteredHotkeys)
                ids = new List<int>(RegisteredHotkeys.Keys);
            foreach (int id in ids)
                UnregisterHotkey(id);
        }

        /// <summary>Presses Ctrl+Shift+key, the combination FormMain registered as its fake hotkey.</summary>
        public static void SendFakeHotey(Keys key)
        {
            SendKeys.SendWait("^+{" + key + "}");
        }

        /// <summary>Whether the key with this virtual-key code (16 Shift, 17 Control, 18 Alt, ...) is down.</summary>
        public static bool IsKeyPressed(int virtualKey)
        {
            switch (virtualKey)
            {
                case 16: return (Control.ModifierKeys & Keys.Shift) != 0;
                case 17: return (Control.ModifierKeys & Keys.Control) != 0;
                case 18: return (Control.ModifierKeys & Keys.Alt) != 0;
            }
            return (GetAsyncKeyState(virtualKey) & 0x8000) != 0;
        }

        /// <summary>
        /// The clipboard text as a dial string (trimmed, line breaks removed). With
        /// copyFromForegroundApplication the selection of the foreground application is copied
        /// first (Ctrl+C).
        /// </summary>
        public static string GetDialstringFromClipboard(bool copyFromForegroundApplication)
        {
            if (copyFromForegroundApplication)
            {
                SendKeys.SendWait("^c");
                Thread.Sleep(100);
            }
            string text = GetClipboardText();
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return text.Replace("\r", " ").Replace("\n", " ").Trim();
        }

        public static string GetClipboardText()
        {
            return Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
        }

        public static void PutClipboardText(string text)
        {
            if (string.IsNullOrEmpty(text))
                Clipboard.Clear();
            else
                Clipboard.SetText(text);
        }
    }

    /// <summary>The Win32 global hotkey calls.</summary>
    public static class GlobalHotkeys
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }

    /// <summary>Flashes a window's caption and taskbar button to draw attention.</summary>
    public static class FlashWindow
    {
        private const uint FLASHW_ALL = 3;

        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        public static bool Flash(Form form, uint count)
        {
            var info = new FLASHWINFO
            {
                cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO)),
                hwnd = form.Handle,
                dwFlags = FLASHW_ALL,
                uCount = count,
                dwTimeout = 0
            };
            try
            {
                return FlashWindowEx(ref info);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Mono: no user32, the window does not flash
                return false;
            }
        }
    }
}
