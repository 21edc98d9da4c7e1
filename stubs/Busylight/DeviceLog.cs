// Part of the device stand-ins (the Busylight here; JabraSDK, YealinkUsbSDK and Plantronics compile this file
// too): appends a line to device-standins.log in the temp folder. The devices write from the client's threads,
// often at the same moment, so every line is written under one named mutex that all of them share.
using System;
using System.IO;
using System.Threading;

namespace DeviceStandIns
{
    internal static class DeviceLog
    {
        private static readonly Mutex Writer = new Mutex(false, "device-standins.log");

        public static void Record(string line)
        {
            Writer.WaitOne();
            try
            {
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "device-standins.log"), DateTime.Now.ToString("HH:mm:ss.fff") + " " + line + Environment.NewLine);
            }
            finally
            {
                Writer.ReleaseMutex();
            }
        }
    }
}
