/*
 * Shows a dialog in which the user picks one video source from a list passed in by the caller.
 * Load turns each screen-capture device into a live thumbnail of its screen area and each other
 * device into a camera icon with its name, and puts a number on every tile. Both kinds of tile
 * share one counter, so numbers follow list order. Clicking a tile stores its device and sets
 * DialogResult to OK, which closes the modal dialog; the caller then reads SelectedSipVideoDevice
 * and AlwaysUseSelectedSource. FormClosing removes the tiles from the panel and disposes their
 * bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UccAPI;
using UccSipPhone;
using System.Drawing;
using DevExpress.XtraEditors;

namespace UcClient
{
    public partial class FormSelectMonitor : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Devices to offer, in display order; the first entry also decides whether the camera
        /// texts replace the screen-sharing texts from the resources.
        /// </summary>
        private readonly List<UccSipVideoDevice> m_videoDevices;
        /// <summary>
        /// Supplies the font family and style for the large tile numbers.
        /// </summary>
        private readonly UccSkinFormat m_overlayFormat = UccSkinManager.GetFormat("Default", "Default");

        /// <summary>
        /// Set only by a tile click; stays null when the dialog is cancelled.
        /// </summary>
        internal UccSipVideoDevice SelectedSipVideoDevice { get; private set; }

        /// <summary>
        /// Reads and writes the check box directly, so a value set before showing is what the user
        /// sees, and the value read after closing is the user's choice.
        /// </summary>
        internal bool AlwaysUseSelectedSource
        {
            get { return checkEditAlwaysShareSelectedScreen.Checked; }
            set { checkEditAlwaysShareSelectedScreen.Checked = value; }
        }

        public FormSelectMonitor()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        public FormSelectMonitor(List<UccSipVideoDevice> videoDevices)
        {
            // Stored before InitializeComponent; it is only read later, in Load.
            m_videoDevices = videoDevices;
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        private void FormSelectMonitor_Load(object sender, EventArgs e)
        {
            // Add controls. 
            var monitorNumber = 1;
            // The counter is passed by ref and each Add method advances it only after its tile was
            // added, so a device whose tile fails does not use up a number.
            foreach (var videoDevice in m_videoDevices)
            {
                if (videoDevice.IsScreenCaptureDevice)
                {
                    AddMonitorSelectionButton(videoDevice, ref monitorNumber);
                }
                else
                {
                    AddCameraSelectionButton(videoDevice, ref monitorNumber);
                }
            }
            // With an empty list no tiles are added and the screen-sharing texts from the
            // resources stay in place.
            if (m_videoDevices.Count == 0)
            {
                return;
            }
            // Only the first device is checked: a list that starts with a screen keeps the screen
            // texts even if cameras follow.
            if (m_videoDevices[0].IsScreenCaptureDevice)
            {
                return;
            }
            Text = UccUtils.GetString("TitleVideoDeviceSelection");
            labelControlMonitorSelectionHint.Text = UccUtils.GetString("LabelVideoDeviceSelectionHint");
            checkEditAlwaysShareSelectedScreen.Text = UccUtils.GetString("LabelVideoDeviceSelectionAlwaysUseChosenCamera");
        }

        private void AddMonitorSelectionButton(UccSipVideoDevice uccSipVideoDevice, ref int monitorNumber)
        {
            var hdc = IntPtr.Zero;
            // Any exception in this block drops the tile silently; monitorNumber is advanced only
            // at the end, so the next tile gets the same number.
            try
            { 
                // The last entry of VideoFormats gives the size of the source rectangle; an empty
                // list throws here and the tile is skipped.
                var sourceWidth = uccSipVideoDevice.VideoFormats[uccSipVideoDevice.VideoFormats.Count-1].Width;
                var sourceHeight = uccSipVideoDevice.VideoFormats[uccSipVideoDevice.VideoFormats.Count-1].Height;
                var captureRectangleHeight = UccSkinManager.UpScale(200, true);
                // Width follows the source aspect ratio, multiplied before dividing to keep
                // integer precision: a 1920x1080 source at a scaled height of 200 gives
                // 200*1920/1080 = 355 after truncation. A zero height throws and the tile is
                // skipped.
                var captureRectangleWidth = captureRectangleHeight * sourceWidth / sourceHeight;
                Size screenshotImageSize = new Size { Width = captureRectangleWidth, Height = captureRectangleHeight };

                // The offsets locate this monitor on the desktop, so the copy below reads only its
                // area.
                var screenshotX = uccSipVideoDevice.XOffset;
                var screenshotY = uccSipVideoDevice.YOffset;

                var screenshotBitmap = new Bitmap(captureRectangleWidth, captureRectangleHeight);

                // A device context for the whole display, which allows StretchBlt to read from
                // desktop coordinates; it is released in the finally block.
                hdc = InteropUtils.CreateDC("DISPLAY", null, null, IntPtr.Zero);
                using (var screenshotGraphics = Graphics.FromImage(screenshotBitmap))
                {
                    // Shrinks the monitor area of sourceWidth x sourceHeight into the thumbnail
                    // bitmap in a single copy.
                    InteropUtils.StretchBlt(screenshotGraphics.GetHdc(), 0, 0, captureRectangleWidth, captureRectangleHeight,
                            hdc, screenshotX, screenshotY, sourceWidth, sourceHeight,
                            InteropUtils.TernaryRasterOperations.SRCCOPY);
                }

                // Both overlays match the thumbnail size and differ only in the fill colour of the
                // number.
                var regularImage = new Bitmap(screenshotImageSize.Width, screenshotImageSize.Height);
                var mouseOverImage = new Bitmap(screenshotImageSize.Width, screenshotImageSize.Height);

                var displayName = monitorNumber.ToString();
                // Font height is 80 percent of the tile height in pixels, for example 160 px for a
                // 200 px tile.
                using (var font = new Font(m_overlayFormat.Font, screenshotImageSize.Height * 80 / 100f, m_overlayFormat.Style, GraphicsUnit.Pixel))
                {
                    using (var regularGraphics = Graphics.FromImage(regularImage))
                    {
                        using (var mouseOverGraphics = Graphics.FromImage(mouseOverImage))
                        {
                            // set text rendering hints
                            regularGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                            regularGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            regularGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            regularGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                            mouseOverGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                            mouseOverGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            mouseOverGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            mouseOverGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                            // Measured with the overlay font so the number can be centred in the
                            // tile.
                            var textSizeInfo = regularGraphics.MeasureString(displayName, font);

                            // Centres the text box: a 355x200 tile and a 90x180 text box give the
                            // point (132.5, 10).
                            var displayPoint = new PointF((screenshotImageSize.Width - textSizeInfo.Width) / 2, (screenshotImageSize.Height - textSizeInfo.Height) / 2);

                            // draw border around text
                            var graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                            // The path uses the same text, font, size and point as DrawString, so
                            // its outline sits on the drawn number.
                            graphicsPath.AddString(
                                    displayName,
                                    font.FontFamily,
                                    (int)font.Style,
                                    font.Size,
                                    displayPoint,
                                    new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near });

                            // draw text
                            regularGraphics.DrawString(displayName,
                                    font,
                                    UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccTextColorSelected)),
                                    displayPoint);
                            // The hover overlay draws the same number in the selected fill colour
                            // instead of the selected text colour.
                            mouseOverGraphics.DrawString(displayName,
                                    font,
                                    UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccFillColorSelected)),
                                    displayPoint);
                            // draw thin colored border around text
                            using (var pen = new Pen(UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccTextColor))))
                            {
                                // The outline is drawn after the fill so it stays visible on top
                                // of it.
                                regularGraphics.DrawPath(pen, graphicsPath);
                                mouseOverGraphics.DrawPath(pen, graphicsPath);
                            }
                        }
                    }
                }

                // Zoom keeps the aspect ratio of the screenshot; Tag carries the device to the
                // click handler.
                var pictureBox = new PictBoxButton
                {
                    BackgroundImage = screenshotBitmap,
                    BackgroundImageLayout = ImageLayout.Zoom,
                    Width = screenshotImageSize.Width,
                    Height = screenshotImageSize.Height,
                    RegularImage = regularImage,
                    MouseOverImage = mouseOverImage,
                    Tag = uccSipVideoDevice,
                    Margin = new Padding(0, 0, 5, 5)
                };
                pictureBox.Click += PictBoxButton_Click;

                // Added only after every image is built, so a failure earlier leaves no half-built
                // tile in the panel.
                flowLayoutPanelScreens.Controls.Add(pictureBox);

                monitorNumber++;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Runs even when an earlier step threw, so the display device context is released
                // whenever one was created.
                if (hdc != IntPtr.Zero)
                {
                    try
                    {
                        InteropUtils.DeleteDC(hdc);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                hdc = IntPtr.Zero;
            }
        }

        private void FormSelectMonitor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Buttons are collected first because Clear below changes the collection being walked.
            // Only direct children of the panel match, which are the monitor tiles; camera tiles
            // sit inside their own Panel.
            var pictBoxButtons = new List<PictBoxButton>();
            foreach (var control in flowLayoutPanelScreens.Controls)
            {
                if (control is PictBoxButton pictBoxButton)
                {
                    pictBoxButtons.Add(pictBoxButton);
                }
            }
            // Tiles leave the panel before their images are disposed, so the panel no longer holds
            // them when their bitmaps go away.
            flowLayoutPanelScreens.Controls.Clear();
            foreach (var pictBoxButton in pictBoxButtons)
            {
                // Each button has its own try, so a failure on one does not stop cleanup of the
                // rest.
                try
                {
                    pictBoxButton.Click -= PictBoxButton_Click;
                    pictBoxButton.BackgroundImage.Dispose();
                    pictBoxButton.RegularImage.Dispose();
                    pictBoxButton.MouseOverImage.Dispose();
                    pictBoxButton.Tag = null;
                    pictBoxButton.Dispose();
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Builds a camera tile: the icon is centred in a tile twice its width, the number sits at
        /// the right, and the device name is shown below in a label.
        /// </summary>
        private void AddCameraSelectionButton(UccSipVideoDevice uccSipVideoDevice, ref int monitorNumber)
        {
            try
            {
                // Render Bitmap
                var screenshotBitmap = UccSkinManager.RenderSvg(
                        "Screensharing",
                        "icon_cameraselection.svg",
                        UccSkinManager.UpScaleSize(170, 170, true), false);

                // For a 170x170 icon the tile is 340x170 and the font is 136 px high.
                var pictureBoxHeight = screenshotBitmap.Height;
                var pictureBoxWidth = screenshotBitmap.Width * 2;
                var regularImageSize = new Size { Width = pictureBoxWidth, Height = pictureBoxHeight };

                var regularImage = new Bitmap(regularImageSize.Width, regularImageSize.Height);
                var mouseOverImage = new Bitmap(regularImageSize.Width, regularImageSize.Height);

                var displayName = monitorNumber.ToString();
                using (var font = new Font(m_overlayFormat.Font, regularImageSize.Height * 80 / 100f, m_overlayFormat.Style, GraphicsUnit.Pixel))
                {
                    using (var regularGraphics = Graphics.FromImage(regularImage))
                    {
                        using (var mouseOverGraphics = Graphics.FromImage(mouseOverImage))
                        {
                            // set text rendering hints
                            regularGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                            regularGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            regularGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            regularGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                            mouseOverGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                            mouseOverGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            mouseOverGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            mouseOverGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                            var textSizeInfo = regularGraphics.MeasureString(displayName, font);

                            // Right-aligns the number 10 px from the right edge and centres it
                            // vertically, so it sits beside the centred icon.
                            var displayPoint = new PointF(regularImageSize.Width - textSizeInfo.Width - 10, (regularImageSize.Height - textSizeInfo.Height) / 2);

                            // draw border around text
                            var graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                            graphicsPath.AddString(
                                    displayName,
                                    font.FontFamily,
                                    (int)font.Style,
                                    font.Size,
                                    displayPoint,
                                    new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near });

                            // draw text
                            regularGraphics.DrawString(displayName,
                                    font,
                                    UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccTextColorSelected)),
                                    displayPoint);
                            mouseOverGraphics.DrawString(displayName,
                                    font,
                                    UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccFillColorSelected)),
                                    displayPoint);
                            // draw thin colored border around text
                            using (var pen = new Pen(UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccTextColor))))
                            {
                                regularGraphics.DrawPath(pen, graphicsPath);
                                mouseOverGraphics.DrawPath(pen, graphicsPath);
                            }
                        }
                    }
                }

                var pictureBox = new PictBoxButton
                {
                    BackgroundImage = screenshotBitmap,
                    BackgroundImageLayout = ImageLayout.Center,
                    Width = regularImageSize.Width,
                    Height = regularImageSize.Height,
                    RegularImage = regularImage,
                    MouseOverImage = mouseOverImage,
                    Tag = uccSipVideoDevice,
                    Location = new Point(0, 0),
                    Margin = new Padding(0, 0, 5, 5)
                };
                pictureBox.Click += PictBoxButton_Click;

                // The caption takes the cancel button's height so it lines up with the dialog's
                // other text controls.
                LabelControl lblCaption = new LabelControl() { Height = simpleButtonCancel.Height, Text = uccSipVideoDevice.Name };
                // The panel is wide enough for both the tile and the caption and tall enough to
                // stack them.
                Panel panel = new Panel() { Height = pictureBox.Height + lblCaption.Height, Width = Math.Max(pictureBox.Width, lblCaption.Width) };
                panel.Controls.Add(pictureBox);
                panel.Controls.Add(lblCaption);

                flowLayoutPanelScreens.Controls.Add(panel);
                // The caption is centred under the tile by using the panel's final width.
                lblCaption.Location = new Point((panel.Width - lblCaption.Width) / 2, pictureBox.Height);

                monitorNumber++;
            }
            catch (Exception ex)
            {
            }
        }

        private void PictBoxButton_Click(object sender, EventArgs e)
        {
            // Senders without a device in Tag are ignored; setting DialogResult on the modal form
            // closes it, which runs FormClosing.
            if ((sender as Control)?.Tag is UccSipVideoDevice videoDevice)
            {
                SelectedSipVideoDevice = videoDevice;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
