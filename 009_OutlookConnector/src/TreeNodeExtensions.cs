using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OutlookConnector
{
    public static class TreeNodeExtensions
    {
        private const int TVIF_STATE = 0x8;
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TVM_SETITEM = 0x1100 + 63;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)] public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        /// <summary>
        /// Removes the node's checkbox in a tree view with CheckBoxes by clearing its state image.
        /// Without the native tree view (no handle yet, or no user32 as under Mono) the box stays.
        /// </summary>
        public static void HideCheckBox(this TreeNode node)
        {
            if (node.TreeView == null || !node.TreeView.IsHandleCreated)
                return;
            var item = new TVITEM { hItem = node.Handle, mask = TVIF_STATE, stateMask = TVIS_STATEIMAGEMASK, state = 0 };
            try
            {
                SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ref item);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }
    }
}
