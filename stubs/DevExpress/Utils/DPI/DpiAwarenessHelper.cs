// Stand-in for DevExpress (DevExpress.Utils.DPI): reports the process DPI awareness (this platform: none, not per monitor).
namespace DevExpress.Utils.DPI
{
    public enum DpiAwareness { Unaware, SystemAware, PerMonitorAware }

    public class DpiAwarenessHelper
    {
        public static DpiAwarenessHelper Default { get; } = new DpiAwarenessHelper();
        public DpiAwareness DpiAwareness { get; internal set; } = DpiAwareness.Unaware;
        public bool IsPerMonitor() { return DpiAwareness == DpiAwareness.PerMonitorAware; }
    }
}
