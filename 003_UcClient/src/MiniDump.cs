/*
 * Writes a dump of the running process into a file the caller has already opened, through
 * dbghelp's MiniDumpWriteDump. ExceptionHelper.MINIDUMP_TYPE names the content flags; the caller
 * combines them with OR and passes the result to MiniDump.Write as a uint. Write chooses one of
 * two native overloads depending on whether the exception now being handled should be put into the
 * dump, and returns the native call's success flag. No state is kept between calls.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace UcClient
{
    public static class ExceptionHelper
    {
        /// <summary>The MiniDumpWriteDump content flags.</summary>
        [Flags]
        public enum MINIDUMP_TYPE : uint
        {
            /// <summary>
            /// Flags combine with OR, e.g. MiniDumpWithFullMemory | MiniDumpWithHandleData gives
            /// 0x6; MiniDumpNormal is zero, so it adds nothing to a combination.
            /// </summary>
            MiniDumpNormal = 0x00000000,
            MiniDumpWithHandleData = 0x00000004,
            MiniDumpWithFullMemory = 0x00000002,
            MiniDumpWithThreadInfo = 0x00001000,
            MiniDumpWithFullMemoryInfo = 0x00000800
        }
    }

    /// <summary>Writes a memory dump of this process (dbghelp MiniDumpWriteDump) into an open file.</summary>
    public static class MiniDump
    {
        /// <summary>
        /// Picks the overload in Write: None passes a null exception parameter.
        /// </summary>
        public enum ExceptionInfo
        {
            None,
            Present
        }

        /// <summary>
        /// Fields in declaration order with 4-byte packing, the layout the native call reads
        /// through the reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct MINIDUMP_EXCEPTION_INFORMATION
        {
            public uint ThreadId;
            public IntPtr ExceptionPointers;
            /// <summary>
            /// Zero tells dbghelp that ExceptionPointers is an address in this process.
            /// </summary>
            public int ClientPointers;
        }

        /// <summary>
        /// Overload that passes the exception record by reference.
        /// </summary>
        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType,
            ref MINIDUMP_EXCEPTION_INFORMATION exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        /// <summary>
        /// Overload that lets Write pass IntPtr.Zero when no exception information is wanted.
        /// </summary>
        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        /// <summary>With ExceptionInfo.Present the exception being handled on this thread goes into the dump.</summary>
        public static bool Write(SafeHandle fileHandle, uint dumpType, ExceptionInfo exceptionInfo)
        {
            // The dump is always of this process, with its own handle and id.
            Process process = Process.GetCurrentProcess();
            if (exceptionInfo == ExceptionInfo.Present)
            {
                var information = new MINIDUMP_EXCEPTION_INFORMATION
                {
                    ThreadId = GetCurrentThreadId(),
                    ExceptionPointers = Marshal.GetExceptionPointers(),
                    ClientPointers = 0
                };
                // On false, SetLastError = true lets the caller read the reason with
                // Marshal.GetLastWin32Error.
                return MiniDumpWriteDump(process.Handle, (uint)process.Id, fileHandle, dumpType, ref information, IntPtr.Zero, IntPtr.Zero);
            }
            return MiniDumpWriteDump(process.Handle, (uint)process.Id, fileHandle, dumpType, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
