using System;
using System.Linq;
using System.Threading.Tasks;
using HidSharp;
using HidSharp.Reports;
using HidSharp.Reports.Input;
using NLog;

namespace UccAPI.HidWrapper.Devices
{
    /// <summary>
    /// A USB HID telephony device: its hook switch and drop button become accept, reject and
    /// hangup events, and the client's call state is shown on its off-hook and ring LEDs.
    /// </summary>
    public class HidDevice : IDisposable
    {
        /// <summary>
        /// Each usage holds the usage page in its high 16 bits and the usage id in its low 16 bits,
        /// the form in which HidSharp reports usages.
        /// </summary>
        private const uint HookSwitch = 0x000B0020;
        private const uint Drop = 0x000B0026;
        private const uint OffHookLed = 0x00080017;
        private const uint RingLed = 0x00080018;

        private readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private readonly HidSharp.HidDevice m_device;
        private readonly ReportDescriptor m_descriptor;
        private readonly DeviceItemInputParser m_parser;
        private readonly object m_writeLock = new object();
        private HidStream m_stream;
        private HidDeviceInputReceiver m_receiver;
        private bool m_ringing;
        private bool m_offHook;

        public event Action AcceptEventReceived;
        public event Action RejectEventReceived;
        public event Action HangupEventReceived;

        internal HidDevice(HidSharp.HidDevice device, ReportDescriptor descriptor, DeviceItem telephonyItem)
        {
            m_device = device;
            m_descriptor = descriptor;
            m_parser = telephonyItem.CreateDeviceItemInputParser();
        }

        public string Name => m_device.GetFriendlyName();

        internal bool Open()
        {
            // If the device cannot be opened, nothing is started and the caller gets false.
            if (!m_device.TryOpen(out m_stream))
                return false;
            // An infinite timeout keeps the input receiver from stopping while the device is idle.
            m_stream.ReadTimeout = System.Threading.Timeout.Infinite;
            m_receiver = m_descriptor.CreateHidDeviceInputReceiver();
            m_receiver.Received += OnReceived;
            m_receiver.Start(m_stream);
            m_logger.Info("HID telephony device: " + Name);
            return true;
        }

        private void OnReceived(object sender, EventArgs e)
        {
            // The buffer is sized to the longest input report so that every report fits.
            var buffer = new byte[m_descriptor.MaxInputReportLength];
            while (m_receiver.TryRead(buffer, 0, out Report report))
            {
                // Reports that do not carry the telephony item are skipped.
                if (!m_parser.TryParseReport(buffer, 0, report))
                    continue;
                while (m_parser.HasChanged)
                {
                    int index = m_parser.GetNextChangedIndex();
                    var value = m_parser.GetValue(index);
                    foreach (var usage in value.Usages)
                        OnInput(usage, value.GetLogicalValue() != 0);
                }
            }
        }

        /// <summary>Lifting the hook answers a ringing call, putting it down ends the call; drop rejects a ringing call and ends any other.</summary>
        private void OnInput(uint usage, bool on)
        {
            if (usage == HookSwitch)
            {
                // Hook changes act only on the state last set through SetState: lifting the hook
                // while nothing rings does nothing, and putting it down ends a call only when off
                // hook.
                if (on && m_ringing)
                    AcceptEventReceived?.Invoke();
                else if (!on && m_offHook)
                    HangupEventReceived?.Invoke();
            }
            else if (usage == Drop && on)
            {
                if (m_ringing)
                    RejectEventReceived?.Invoke();
                else
                    HangupEventReceived?.Invoke();
            }
        }

        /// <summary>
        /// The HID write can block, so it runs on the thread pool.
        /// </summary>
        public Task SetHookOffAsync() => Task.Run(() => SetState(offHook: true, ringing: false));

        public Task SetRingerAsync() => Task.Run(() => SetState(offHook: false, ringing: true));

        public Task SetHookOnAsync() => Task.Run(() => SetState(offHook: false, ringing: false));

        /// <summary>Writes each output report that has the off-hook or ring LED.</summary>
        private void SetState(bool offHook, bool ringing)
        {
            // The lock keeps two state changes from interleaving their reports; OnInput reads the
            // flags without it.
            lock (m_writeLock)
            {
                // The flags are set before the writes, so input follows the requested state even
                // when the write fails.
                m_offHook = offHook;
                m_ringing = ringing;
                try
                {
                    foreach (var report in m_descriptor.OutputReports.Where(r => r.GetAllUsages().Any(u => u == OffHookLed || u == RingLed)))
                    {
                        var buffer = report.Write((bytes, bitOffset, dataItem, indexOffset) =>
                        {
                            for (int i = 0; i < dataItem.ElementCount; i++)
                            {
                                foreach (var usage in dataItem.Usages.GetValuesFromIndex(i))
                                {
                                    if (usage == OffHookLed)
                                        dataItem.WriteLogical(bytes, bitOffset, i, offHook ? 1 : 0);
                                    else if (usage == RingLed)
                                        dataItem.WriteLogical(bytes, bitOffset, i, ringing ? 1 : 0);
                                }
                            }
                        });
                        // After Dispose the stream is null and the write is skipped.
                        m_stream?.Write(buffer);
                    }
                }
                catch (Exception ex)
                {
                    // A write failure is only logged; the returned task still completes normally.
                    m_logger.Warn("HID output to " + Name + " failed: " + ex.Message);
                }
            }
        }

        public void Dispose()
        {
            var stream = m_stream;
            // The field is cleared before disposing, so a later SetState skips the write.
            m_stream = null;
            stream?.Dispose();
        }
    }
}
