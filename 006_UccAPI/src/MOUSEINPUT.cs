/*
 * Win32 MOUSEINPUT layout; dwExtraInfo is pointer-sized on both 32-bit and 64-bit.
 */
using System;
using System.Runtime.InteropServices;

namespace UccAPI
{
  [StructLayout(LayoutKind.Sequential)]
  public struct MOUSEINPUT {
    public int dx;
    public int dy;
    public int mouseData;
    public int dwFlags;
    public int time;
    public IntPtr dwExtraInfo;
  }
}
