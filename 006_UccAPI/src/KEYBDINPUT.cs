/*
 * Win32 KEYBDINPUT layout; sequential layout marshals the fields in declared order.
 */
using System;
using System.Runtime.InteropServices;

namespace UccAPI
{ 
  [StructLayout(LayoutKind.Sequential)]
  public struct KEYBDINPUT
  {
    public short wVk;
    public short wScan;
    public int dwFlags;
    public int time;
    public IntPtr dwExtraInfo;
  }
}
