// Stand-in for DevExpress XtraBars: a namespace that the client's files import (using line)
// without calling into it; it holds the basic type of its area so that the namespace exists.
namespace DevExpress.XtraBars.Utils
{
    /// <summary>Helpers of the bar controls.</summary>
    public static class BarUtilities { }
}
