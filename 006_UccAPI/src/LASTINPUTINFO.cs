/*
 * Win32 LASTINPUTINFO layout; cbSize must hold the struct size before use.
 */
using System.Runtime.InteropServices;

namespace UccAPI
{
  [StructLayout(LayoutKind.Sequential)]
  internal struct LASTINPUTINFO {
    public uint cbSize;
    public uint dwTime;
  }
}
