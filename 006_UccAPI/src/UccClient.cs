/*
 * Mirrors the Win32 INPUT structure: an int type tag plus an explicitly laid-out union whose
 * mouse, keyboard and hardware views all start at offset 0.
 */
using System.Collections.Concurrent;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace UccAPI
{
    [StructLayout(LayoutKind.Sequential)]
    public struct INPUT
    {
        /// <summary>
        /// In Win32 this tag selects the valid view: 0 for mouse, 1 for keyboard, 2 for hardware.
        /// </summary>
        public int type;
        public INPUT_UNION input;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct INPUT_UNION
    {
        [FieldOffset(0)]
        public MOUSEINPUT mouse;
        [FieldOffset(0)]
        public KEYBDINPUT keyboard;
        [FieldOffset(0)]
        public HARDWAREINPUT hardware;
    }

    public struct HARDWAREINPUT
    {
        /// <summary>
        /// uMsg followed by two 16-bit shorts, matching the Win32 DWORD and two WORDs.
        /// </summary>
        public int uMsg;
        public short wParamL;
        public short wParamH;
    }
}
