/*
 * Four sealed layout and picture controls that differ from their base classes only by turning on
 * DoubleBuffered in the constructor, so they paint through an off-screen buffer and flicker less
 * when redrawn.
 */
using System.Windows.Forms;

namespace UcClient
{
    // Source:
    // http://stackoverflow.com/questions/76993/how-to-double-buffer-net-controls-on-a-form/952863#952863

    public sealed class MyDoubleBufferedFlowLayoutPanel : FlowLayoutPanel
    {
        /// <summary>
        /// DoubleBuffered is protected on Control, so a subclass is needed to set it.
        /// </summary>
        public MyDoubleBufferedFlowLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }

    public sealed class MyDoubleBufferedPanel : Panel
    {
        public MyDoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }

    public sealed class MyDoubleBufferedTableLayoutPanel : TableLayoutPanel
    {
        public MyDoubleBufferedTableLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }
    public sealed class MyDoubleBufferedPictureBox : PictureBox
    {
        public MyDoubleBufferedPictureBox()
        {
            DoubleBuffered = true;
        }
    }
}
