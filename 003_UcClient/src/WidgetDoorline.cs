/*
 * Shows an image fetched from a configurable URL and refreshes it on a timer. Each tick starts a
 * background download unless the previous one is still running, and the result is posted to the UI
 * thread through the main form. The new image replaces the old one, which is disposed. The first
 * differing image size in a floating dock window grows or shrinks that window. m_valid and
 * IsDisposed stop late downloads from touching the control after disposal, and credentials found
 * in the URL are split off and passed separately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using NLog;

using UccAPI;

namespace UcClient
{
    public class WidgetDoorline : XtraUserControl, InterfaceWidget
    {
        #region Constructor

        /// <summary>
        /// The timer is not started here; it starts in the Load handler.
        /// </summary>
        public WidgetDoorline(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;

            InitializeComponent();

            Disposed += WidgetDoorline_Disposed;
        }

        /// <summary>
        /// Clearing m_valid makes downloads already in flight drop their result instead of setting
        /// it.
        /// </summary>
        void WidgetDoorline_Disposed(object sender, EventArgs e)
        {
            Disposed -= WidgetDoorline_Disposed;

            m_valid = false;
            timerRefresh.Stop();

            DestroyHandle();
        }

        #endregion

        private void WidgetDoorline_Load(object sender, EventArgs e)
        {
            m_valid = true;

            // Apply colors and images
            ApplySkin();

            // start refresh the image
            timerRefresh.Start();
        }

        #region Interface properties

        /// <summary>
        /// The getter returns the URL as set, credentials included. If no credentials can be
        /// extracted, the raw value is downloaded with empty credentials. The next timer tick uses
        /// the new value.
        /// </summary>
        public string DoorlineUrl
        {
            get => m_doorlineUrl;
            set
            {
                if (UccUtils.ExtractAuthParameters(value, out var doorlineUrlClean, out var doorlineUsername,
                    out var doorlinePassword))
                {
                    m_doorlineUrl = value;
                    m_doorlineUrlClean = doorlineUrlClean;
                    m_doorlineUsername = doorlineUsername;
                    m_doorlinePassword = doorlinePassword;
                }
                else
                {
                    m_doorlineUrl = value;
                    m_doorlineUrlClean = value;
                    m_doorlineUsername = string.Empty;
                    m_doorlinePassword = string.Empty;
                }
            }
        }

        public string ContentGuid { get; set; }

        public string FavoriteName { get; set; }

        #endregion

        #region Implementation of InterfaceWidget

        public WidgetTypes WidgetType => WidgetTypes.WidgetDoorline;

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        public void CalculateLayout()
        {
        }

        public void ApplySkin()
        {
        }

        public Image GetPanelIcon()
        {
            Image icon = UccSkinManager.RenderSvg("Panels", "window_option_webcam.svg", UccSkinManager.UpScaleSize(44, 22));
            return ImageUtils.EnlargeCanvas(icon, UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        /// <summary>
        /// Falls back to a localized default title when no favorite name is set.
        /// </summary>
        public string GetPanelTitle()
        {
            return string.IsNullOrEmpty(FavoriteName) ? UccUtils.GetString("TitleDoorlinePanel") : FavoriteName;
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        #endregion

        /// <summary>
        /// Guards m_downloadTask so a new download is started only after the previous one has
        /// completed.
        /// </summary>
        private readonly object m_locker = new object();
        /// <summary>
        /// Set again in Load and cleared on dispose; checked before and after posting each image.
        /// </summary>
        private bool m_valid = true;

        #region Member variables
        
        private UccServerConnection m_serverConnection;
        private BarManager m_barManager;
        private readonly FormMain m_mainForm;
        private string m_doorlineUrl;
        private string m_doorlineUrlClean;
        private string m_doorlineUsername;
        private string m_doorlinePassword;

        private Task m_downloadTask;
        /// <summary>
        /// Ensures the floating window is resized at most once per widget.
        /// </summary>
        private bool m_resizedFloatFormOnce = false;

        #endregion

        /// <summary>
        /// At most one download runs at a time: a completed task is cleared and replaced, while a
        /// running one makes the tick return. Download errors are logged, so a failing URL is
        /// simply tried again on the next tick.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // skip if there is not Url set
            if (String.IsNullOrEmpty(m_doorlineUrlClean))
                return;

            lock (m_locker)
            {
                // Start new download only if previous has finished
                if (m_downloadTask != null)
                {
                    if (m_downloadTask.IsCompleted)
                        m_downloadTask = null;
                    else
                        return;
                }

                // Start new download
                m_downloadTask = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        var img = ImageUtils.GetImageFromUrl(m_doorlineUrlClean, m_doorlineUsername, m_doorlinePassword);

                        // A null result leaves the current image on screen.
                        if (img == null) return;

                        SetImageAsync(img);
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("GetImageFromUrl", ex);
                    }
                });
            }
        }

        /// <summary>
        /// Runs on the worker thread and marshals the image to the UI thread through the main form;
        /// exceptions from BeginInvoke are ignored.
        /// </summary>
        private void SetImageAsync(System.Drawing.Image img)
        {
            if (IsDisposed) return;
            if (!m_valid) return;

            try
            {
                m_mainForm.BeginInvoke((MethodInvoker)(() => { SetImage(img); }));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The checks are repeated because the widget can be disposed between posting and running.
        /// The old image is disposed only if it is a different object. Resizing needs the widget
        /// inside a ControlContainer whose parent DockPanel is floating. For a 250x265 picture box
        /// and a 320x240 image, the float form grows by 70 in width and shrinks by 25 in height.
        /// </summary>
        private void SetImage(System.Drawing.Image img)
        {
            if (IsDisposed) return;
            if (!m_valid) return;

            try
            {
                var oldImg = pictureBoxDoorcam.BackgroundImage;
                pictureBoxDoorcam.BackgroundImage = img;
                if (oldImg != null && !ReferenceEquals(oldImg, img))
                    oldImg.Dispose();

                // Resize container to fit image size
                if (!(this.Parent is ControlContainer cc)) return;
                if (!(cc.Parent is DockPanel dp)) return;
                if (!(dp.FloatForm is FloatForm ff)) return;

                // Returns before setting the flag, so a later image of a different size can still
                // trigger the one resize.
                if (pictureBoxDoorcam.Size == img.Size) return;
                if (m_resizedFloatFormOnce) return;

                m_resizedFloatFormOnce = true;

                int x_outer_padding = img.Width - pictureBoxDoorcam.Width;
                int y_outer_padding = img.Height - pictureBoxDoorcam.Height;
                ff.Size = new System.Drawing.Size(ff.Width + x_outer_padding, ff.Height + y_outer_padding);

                return;
            }
            catch (Exception)
            { 

            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBoxDoorcam;
        private System.Windows.Forms.Timer timerRefresh;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zoom layout keeps the image's aspect ratio, and the timer fires every 750 ms once
        /// started.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pictureBoxDoorcam = new PictureBox();
            timerRefresh = new System.Windows.Forms.Timer(components);
            ((System.ComponentModel.ISupportInitialize)pictureBoxDoorcam).BeginInit();
            SuspendLayout();
            // 
            // pictureBoxDoorcam
            // 
            pictureBoxDoorcam.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBoxDoorcam.Dock = DockStyle.Fill;
            pictureBoxDoorcam.ErrorImage = null;
            pictureBoxDoorcam.Location = new Point(0, 0);
            pictureBoxDoorcam.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            pictureBoxDoorcam.Name = "pictureBoxDoorcam";
            pictureBoxDoorcam.Size = new Size(250, 265);
            pictureBoxDoorcam.TabIndex = 0;
            pictureBoxDoorcam.TabStop = false;
            // 
            // timerRefresh
            // 
            timerRefresh.Interval = 750;
            timerRefresh.Tick += timerRefresh_Tick;
            // 
            // WidgetDoorline
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pictureBoxDoorcam);
            Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            Name = "WidgetDoorline";
            Size = new Size(250, 265);
            Load += WidgetDoorline_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBoxDoorcam).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
