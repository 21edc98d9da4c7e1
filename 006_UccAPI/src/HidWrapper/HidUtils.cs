using System;
using System.Collections.Generic;
using System.Linq;
using HidSharp;
using HidSharp.Reports;
using NLog;

namespace UccAPI.HidWrapper
{
    /// <summary>Finds the USB HID telephony devices (handsets and headsets) attached to this machine.</summary>
    public static class HidUtils
    {
        /// <summary>HID usage page Telephony Device.</summary>
        internal const uint TelephonyUsagePage = 0x000B;

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>One opened device per HID device with a telephony top-level collection.</summary>
        public static List<Devices.HidDevice> SearchSupportedHidDevices()
        {
            var result = new List<Devices.HidDevice>();
            foreach (var device in DeviceList.Local.GetHidDevices())
            {
                try
                {
                    var descriptor = device.GetReportDescriptor();
                    var telephonyItem = descriptor.DeviceItems.FirstOrDefault(item => item.Usages.GetAllValues().Any(usage => usage >> 16 == TelephonyUsagePage));
                    if (telephonyItem == null)
                        continue;
                    var handset = new Devices.HidDevice(device, descriptor, telephonyItem);
                    if (handset.Open())
                        result.Add(handset);
                }
                catch (Exception ex)
                {
                    m_logger.Trace("HID device skipped: " + ex.Message);
                }
            }
            return result;
        }
    }
}
