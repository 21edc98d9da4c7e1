/*
 * Shows one outgoing fax as a small card in the call manager. The card has a caption row with the
 * state text and an elapsed-time clock. Below it sits a details panel with the destination number
 * and either one icon per page or a progress bar. The constructor builds the child controls in
 * code and passes the first fax event to UpdateFaxInfos, and later events go through the same
 * method to refresh progress, state text and the one-second duration timer. On load the card runs
 * CalculateLayout and then ApplySkin, which paints a bordered background bitmap. RemoveFaxControl
 * starts a five-second timer whose tick removes the card and has the call manager readjust its
 * height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using NLog;

using UccAPI;

namespace UcClient
{
   /// <seealso cref="DevExpress.XtraEditors.XtraUserControl" />
   /// <seealso cref="UcClient.InterfaceWidget" />
   public class WidgetFax : XtraUserControl, InterfaceWidget
   {
      private static Logger m_logger = LogManager.GetCurrentClassLogger();
      /// <summary>
      /// Used both as the pen width and as the inset of the background rectangle in DrawBackground.
      /// CalculateLayout recomputes it so it follows the current scaling.
      /// </summary>
      private int m_borderWidth = UccSkinManager.UpScale(1);
      private UccServerConnection m_serverConnection;
      private FormMain m_mainForm;
      private BarManager m_barManager;
      private WidgetCallmanager m_callManager;
      private System.ComponentModel.IContainer components;
      private Timer timerCallDuration;
      private Timer timerAutoRemove;
      private FlowLayoutPanel m_flowLayoutPanel;
      private Panel m_panelCaption;
      private LabelControl m_labelCallState;
      private LabelControl m_labelCallDuration;
      private LabelControl m_labelFaxInfo;
      private LabelControl m_labelFaxProgress;

      /// <summary>
      /// These formats are read at construction and read again in ApplySkin, so a later ApplySkin
      /// call picks up changed skin values.
      /// </summary>
      UccSkinFormat m_formatCallControl = UccSkinManager.GetFormat("CallManager", "CallControl");
      UccSkinFormat m_formatFaxEgg = UccSkinManager.GetFormat("CallManager", "FaxEgg");
      UccSkinFormat m_formatFaxEggSeparator = UccSkinManager.GetFormat("CallManager", "FaxEggSeparator");
      UccSkinFormat m_formatFaxPage = UccSkinManager.GetFormat("CallManager", "FaxPage");
      Image m_callStateImage;
      Panel m_panelFaxDetails;
      LabelControl m_separatorLine1;
      LabelControl m_separatorLine2;
      /// <summary>
      /// Rendered in ApplySkin and null before that; UpdateFaxInfos assigns them to the page icons
      /// as background images.
      /// </summary>
      Bitmap m_bmpFaxPageToDo;
      Bitmap m_bmpFaxPageDone;
      /// <summary>
      /// Filled only when the fax has at most ten pages; larger faxes use m_progressBar instead.
      /// </summary>
      List<PictureBox> m_faxPages;
      DevExpress.XtraEditors.ProgressBarControl m_progressBar;
      /// <summary>
      /// Latest event passed to UpdateFaxInfos. ShowCallDuration reads its State without a null
      /// check, so it has to be set first.
      /// </summary>
      UccFax m_lastFaxEvent;
      /// <summary>
      /// Start of the elapsed-time clock. It is reset when the state changes to sending, so until
      /// then it holds the construction time.
      /// </summary>
      DateTime m_connectedTimestamp = DateTime.Now;

      /// <summary>
      /// Initializes a new instance of the <see cref="WidgetFax"/> class.
      /// </summary>
      /// <param name="newFaxEventParams">The new fax event parameters.</param>
      /// <param name="serverConnection">The server connection.</param>
      /// <param name="mainWindow">The main window.</param>
      /// <param name="barManager">The bar manager.</param>
      /// <param name="callManager">The call manager.</param>
      public WidgetFax(UccFax newFaxEventParams, UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager, WidgetCallmanager callManager)
      {
         m_serverConnection = serverConnection;
         m_mainForm = mainWindow;
         m_barManager = barManager;
         m_callManager = callManager;
         //
         this.InitializeComponent();
         // The flow panel stacks the caption panel above the details panel. Both use zero margins,
         // so their heights add up exactly as CalculateLayout assumes.
         m_flowLayoutPanel = new FlowLayoutPanel() { Anchor = AnchorStyles.Top | AnchorStyles.Left, Width = this.Width, BackColor = Color.Transparent, Location = new Point(0, 0) };
         this.Controls.Add(m_flowLayoutPanel);
         m_panelCaption = new Panel() { Width = this.Width, Height = UccSkinManager.UpScale(21), Margin = new Padding(0), BackColor = Color.Transparent };
         m_flowLayoutPanel.Controls.Add(m_panelCaption);
         m_labelCallState = new LabelControl() { Anchor = AnchorStyles.Top | AnchorStyles.Left, Location = UccSkinManager.UpScalePoint(29, 3) };
         m_labelCallState.Appearance.BackColor = Color.Transparent;
         m_panelCaption.Controls.Add(m_labelCallState);
         // Hidden until the state is sending or sent. ShowCallDuration replaces its X position to
         // right-align it.
         m_labelCallDuration = new LabelControl() { Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = UccSkinManager.UpScalePoint(29, 3), Visible = false };
         m_labelCallDuration.Appearance.BackColor = Color.Transparent;
         m_panelCaption.Controls.Add(m_labelCallDuration);
         m_panelFaxDetails = new Panel() { Width = this.Width, Height = UccSkinManager.UpScale(50), Margin = new Padding(0) };
         m_flowLayoutPanel.Controls.Add(m_panelFaxDetails);
         m_labelFaxInfo = new LabelControl() { Anchor = AnchorStyles.Top | AnchorStyles.Left, Location = UccSkinManager.UpScalePoint(10, 6) };
         m_labelFaxInfo.Appearance.BackColor = Color.Transparent;
         m_panelFaxDetails.Controls.Add(m_labelFaxInfo);
         // Hidden until the sending state. UpdateFaxInfos moves it to the right edge of the
         // details panel.
         m_labelFaxProgress = new LabelControl() { Anchor = AnchorStyles.Top | AnchorStyles.Left, Location = UccSkinManager.UpScalePoint(265, 31), Visible = false };
         m_labelFaxProgress.Appearance.BackColor = Color.Transparent;
         m_panelFaxDetails.Controls.Add(m_labelFaxProgress);
         //
         m_separatorLine1 = new LabelControl() { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, AutoSizeMode = LabelAutoSizeMode.None, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, Height = UccSkinManager.UpScale(1), Width = m_panelFaxDetails.Width - UccSkinManager.UpScale(12), Location = UccSkinManager.UpScalePoint(6, 24) };
         m_panelFaxDetails.Controls.Add(m_separatorLine1);
         m_separatorLine2 = new LabelControl() { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, AutoSizeMode = LabelAutoSizeMode.None, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, Height = UccSkinManager.UpScale(1), Width = m_panelFaxDetails.Width - UccSkinManager.UpScale(12), Location = UccSkinManager.UpScalePoint(6, 25) };
         m_panelFaxDetails.Controls.Add(m_separatorLine2);
         //
         this.Disposed += WidgetFax_Disposed;
         //
         m_faxPages = new List<PictureBox>();
         UpdateFaxInfos(newFaxEventParams);
      }

      /// <summary>
      /// Handles the Disposed event of the WidgetFax control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void WidgetFax_Disposed(Object sender, EventArgs e)
      {
         // Both timers are stopped so that no tick handler runs against the disposed control.
         this.Disposed -= WidgetFax_Disposed;
         this.timerCallDuration.Stop();
         this.timerAutoRemove.Stop();
         this.DestroyHandle();
      }

      /// <summary>
      /// Handles the Load event of the WidgetFax control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void WidgetFax_Load(object sender, EventArgs e)
      {
         // Layout comes first so that ClientSize has its final height before DrawBackground
         // creates a bitmap of that size.
         this.CalculateLayout();
         this.ApplySkin();
      }


      /// <summary>
      /// Updates the fax infos.
      /// </summary>
      /// <param name="faxInfo">The fax information.</param>
      public void UpdateFaxInfos(UccFax faxInfo)
      {
         // The first event always counts as a state change. Later events count only when State
         // differs, so repeated events in the same state do not restart the timer or reset the
         // timestamp.
         bool stateChanged = false;
         if (m_lastFaxEvent == null)
         {
            stateChanged = true;
         }
         else
         {
            stateChanged = faxInfo.State != m_lastFaxEvent.State;
         }
         m_lastFaxEvent = faxInfo;
         //
         String infoText = String.Format(UccUtils.GetString("MessageFaxDestination"), m_lastFaxEvent.CalledNumber);
         m_labelFaxInfo.Text = infoText;
         int progress = 0;
         // Checking SentPages == 0 first means 0 of 0 pages gives 0 rather than 100.
         if (m_lastFaxEvent.SentPages == 0)
         {
            progress = 0;
         }
         else if (m_lastFaxEvent.SentPages == m_lastFaxEvent.TotalPages)
         {
            progress = 100;
         }
         else if (m_lastFaxEvent.TotalPages != 0)
         {
            // Divides by one percent of the total. For 3 of 8 pages, 8 / 100.0 = 0.08 and 3 / 0.08
            // = 37.5, which the cast truncates to 37.
            progress = (int)(m_lastFaxEvent.SentPages / (m_lastFaxEvent.TotalPages / 100.0f));
         }
         else
         {
            progress = 0;
         }
         m_labelFaxProgress.Text = string.Format("{0} %", progress);
         m_labelFaxProgress.AutoSizeMode = LabelAutoSizeMode.Horizontal;
         try
         {
            // The width is measured from a fixed template string, so it stays constant whatever
            // percentage is shown. The label is then placed 9 pixels from the panel's right edge.
            float textWidth = GraphicsInfo.Default.AddGraphics(null).MeasureString("99:99:99", m_labelFaxProgress.Appearance.Font).Width;
            m_labelFaxProgress.Width = (int)Math.Ceiling(textWidth);
            m_labelFaxProgress.Location = new Point(m_panelFaxDetails.Width - m_labelFaxProgress.Width - 9, m_labelFaxProgress.Location.Y);
         }
         catch (Exception x)
         {
            m_logger.ErrorException("", x);
         }
         finally
         {
            // Release sits in finally so it runs even when measuring throws.
            GraphicsInfo.Default.ReleaseGraphics();
         }
         //
         if (m_lastFaxEvent.TotalPages <= 10)
         {
            if (m_faxPages.Count == 0) //erstellen
            {
               for (int p = 0; p < m_lastFaxEvent.TotalPages; p++)
               {
                  PictureBox pb = new PictureBox() { Width = UccSkinManager.UpScale(16), Height = UccSkinManager.UpScale(16) };
                  m_panelFaxDetails.Controls.Add(pb);
                  m_faxPages.Add(pb);
                  // x = 8 + p × 15 (scaled) with icons 16 wide, so neighbours overlap by one
                  // pixel. At 100% scale the tenth icon starts at 143 and ends at 159.
                  pb.Location = new Point((UccSkinManager.UpScale(8) + (p * UccSkinManager.UpScale(15))), UccSkinManager.UpScale(31));
               }
            }
            for (int i = 0; i < m_faxPages.Count; i++)//fortschritt anzeigen
            {
               // Icons with an index below SentPages show the done image. With SentPages 3, pages
               // 0–2 are done and the rest are pending.
               if (i >= m_lastFaxEvent.SentPages)
               {
                  m_faxPages[i].BackgroundImage = m_bmpFaxPageToDo;
               }
               else
               {
                  m_faxPages[i].BackgroundImage = m_bmpFaxPageDone;
               }
            }
         }
         else
         {
            if (m_progressBar == null)
            {
               // Created only once, on the first event with more than ten pages. Its width leaves
               // 60 scaled pixels on the right for the percentage label.
               m_progressBar = new ProgressBarControl();
               m_progressBar.Properties.Minimum = 0;
               m_progressBar.Properties.Maximum = 100;
               m_progressBar.Height = UccSkinManager.UpScale(12);
               m_progressBar.Width = m_panelFaxDetails.Width - UccSkinManager.UpScale(60);
               m_panelFaxDetails.Controls.Add(m_progressBar);
               m_progressBar.Location = UccSkinManager.UpScalePoint(8, 33);
            }
            if (m_progressBar != null)
            {
               m_progressBar.Position = progress;
            }
         }
         //
         if (stateChanged)
         {
            // Only the sending state starts the timer and shows the percentage. Sent,
            // no-fax-device and failed stop the timer, and the remaining states only change the
            // text, leaving the timer as it was.
            switch (m_lastFaxEvent.State)
            {
               case UccFaxState.FaxWating:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateWaiting");
                  break;
               case UccFaxState.FaxProceeding:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateProceeding");
                  break;
               case UccFaxState.FaxSending:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateSending");
                  m_labelFaxProgress.Visible = true;
                  // The timestamp is taken at this transition, so the clock counts from the start
                  // of sending.
                  m_connectedTimestamp = DateTime.Now;
                  this.timerCallDuration.Start();
                  break;
               case UccFaxState.FaxSent:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateSent");
                  this.timerCallDuration.Stop();
                  break;
               case UccFaxState.FaxNoFile:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateNoFile");
                  break;
               case UccFaxState.FaxBusy:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateBusy");
                  break;
               case UccFaxState.FaxNoAnswer:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateNoAnswer");
                  break;
               case UccFaxState.FaxNoFaxDevice:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateNoFaxDevice");
                  this.timerCallDuration.Stop();
                  break;
               case UccFaxState.FaxFailed:
                  m_labelCallState.Text = UccUtils.GetString("FaxStateFailed");
                  this.timerCallDuration.Stop();
                  break;
               default:
                  break;
            }
         }
         // Runs on every update, not only on a state change, so the duration label appears or
         // hides as soon as the state allows it.
         this.ShowCallDuration();
      }


      /// <summary>
      /// Gets the type of the widget.
      /// </summary>
      /// <value>
      /// The type of the widget.
      /// </value>
      public WidgetTypes WidgetType
      {
         get { return WidgetTypes.WidgetFax; }
      }

      public UccFax LastFaxEvent
      {
         get { return m_lastFaxEvent; }
      }
      
      /// <summary>
      /// Calculates the control layout.
      /// </summary>
      public void CalculateLayout()
      {
         m_borderWidth = UccSkinManager.UpScale(1);
         // The height is the caption plus the details panel, 21 + 50 = 71 at 100% scale. It
         // replaces the designer height of 100.
         int height = m_panelCaption.Height + m_panelFaxDetails.Height;
         m_flowLayoutPanel.Height = height;
         this.Height = height;
      }

      /// <summary>
      /// Applies the skin.
      /// </summary>
      public void ApplySkin()
      {
         m_formatCallControl = UccSkinManager.GetFormat("CallManager", "CallControl");
         m_formatFaxEgg = UccSkinManager.GetFormat("CallManager", "FaxEgg");
         m_formatFaxEggSeparator = UccSkinManager.GetFormat("CallManager", "FaxEggSeparator");
         m_formatFaxPage = UccSkinManager.GetFormat("CallManager", "FaxPage");
         //
         m_panelFaxDetails.BackColor = m_formatFaxEgg.BackColor;
         //
         m_labelFaxInfo.Appearance.Font = new Font(m_formatFaxEgg.Font, m_formatFaxEgg.FontSize, m_formatFaxEgg.FontUnit);
         m_labelFaxInfo.Appearance.ForeColor = m_formatFaxEgg.ForeColor;
         //
         m_separatorLine1.Appearance.BorderColor = m_formatFaxEggSeparator.ForeColor;
         m_separatorLine2.Appearance.BorderColor = m_formatFaxEggSeparator.BorderColor;
         // The same SVG is rendered twice: ForeColor gives the pending-page icon and
         // HighLightColor the sent-page icon.
         m_bmpFaxPageToDo = UccSkinManager.RenderSvg("Fax", "icon_page.svg", UccSkinManager.UpScaleSize(16, 16), m_formatFaxPage.ForeColor, false);
         m_bmpFaxPageDone = UccSkinManager.RenderSvg("Fax", "icon_page.svg", UccSkinManager.UpScaleSize(16, 16), m_formatFaxPage.HighLightColor, false);
         // The call-state image has to exist before DrawBackground paints it into the bitmap.
         this.CalculateCallStateVisualization();
         this.DrawBackground();

         this.ShowCallDuration();
      }

      private void ShowCallDuration()
      {
         // The clock is visible only while sending or after the fax was sent. In any other state
         // the label is hidden and no text is computed.
         UccFaxState state = m_lastFaxEvent.State;
         if (state == UccFaxState.FaxSending || state == UccFaxState.FaxSent)
         {
            m_labelCallDuration.Visible = true;
         }
         else
         {
            m_labelCallDuration.Visible = false;
            return;
         }
         TimeSpan ts = DateTime.Now - m_connectedTimestamp;
         // Under an hour, 75 seconds shows as "01:15". From one hour on, hours are added, so 1 h 2
         // min 3 s shows as "1:02:03".
         if (ts.Hours == 0)
         {
            m_labelCallDuration.Text = ts.ToString(@"mm\:ss");
         }
         else
         {
            m_labelCallDuration.Text = ts.ToString(@"h\:mm\:ss");
         }
         m_labelCallDuration.AutoSizeMode = LabelAutoSizeMode.Horizontal;
         try
         {
            // Measured from the fixed "99:99:99" template so the label width does not change as
            // the seconds tick.
            float textWidth = GraphicsInfo.Default.AddGraphics(null).MeasureString("99:99:99", m_labelCallDuration.Appearance.Font).Width;
            m_labelCallDuration.Width = (int)Math.Ceiling(textWidth);
         }
         catch (Exception x)
         {
            m_logger.ErrorException("", x);
         }
         finally
         {
            GraphicsInfo.Default.ReleaseGraphics();
         }
         // Right-aligns the clock 9 pixels from the caption's right edge, using the width measured
         // above.
         m_labelCallDuration.Location = new Point(m_panelCaption.Width - m_labelCallDuration.Width - 9, m_labelCallDuration.Location.Y);
      }

      /// <summary>
      /// Handles the Tick event of the timerCallDuration control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void timerCallDuration_Tick(object sender, EventArgs e)
      {
         this.ShowCallDuration();
      }


      /// <summary>
      /// Calculates the call state visualization.
      /// </summary>
      private void CalculateCallStateVisualization()
      {
         // Always renders the outgoing-call icon, whatever the fax state is.
         m_callStateImage = UccSkinManager.RenderSvg("CallManager", "callm_icon_outgoing.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccFillColorSelected, false);
      }

      /// <summary>
      /// Draws the background.
      /// </summary>
      private void DrawBackground()
      {
         try
         {
            Size s = this.ClientSize;
            Color backColor = m_formatCallControl.BackColor;
            Color borderColor = m_formatCallControl.BorderColor;
            // The bitmap matches the client size. A zero width or height makes the Bitmap
            // constructor throw, and the empty catch then leaves the previous background in place.
            Bitmap bmp = new Bitmap(s.Width, s.Height);
            {
               using (Graphics g = Graphics.FromImage(bmp))
               {
                  using (Pen pen = new Pen(borderColor, m_borderWidth))
                  {
                     Brush callColor = UccSkinManager.GetSolidColorBrush(backColor);
                     // The rectangle is shrunk by the border width because DrawRectangle paints
                     // one pixel past its width and height. This keeps the right and bottom edges
                     // inside the bitmap.
                     Rectangle rect = new Rectangle(0, 0, s.Width - m_borderWidth, s.Height - m_borderWidth);
                     g.SmoothingMode = SmoothingMode.None;
                     {
                        g.FillRectangle(callColor, rect);
                        g.DrawRectangle(pen, rect);
                     }
                     g.SmoothingMode = SmoothingMode.AntiAlias;
                     if (m_callStateImage != null)
                     {
                        // The state icon sits at (6, 1) scaled, in the caption row to the left of
                        // the state label at x 29.
                        g.DrawImage(m_callStateImage, UccSkinManager.UpScale(6), UccSkinManager.UpScale(1));
                     }
                  }
               }
            }
            this.BackgroundImageLayout = ImageLayout.None;
            // The old image is disposed only after the new one is assigned, so the control never
            // holds a disposed background.
            Image oldImage = this.BackgroundImage;
            this.BackgroundImage = bmp;
            if (oldImage != null)
            {
               oldImage.Dispose();
               oldImage = null;
            }
         }
         catch (Exception)
         { }
      }

      public System.Drawing.Image GetPanelIcon()
      {
         return null;
      }

      public string GetPanelTitle()
      {
          return String.Empty;
      }

      /// <summary>
      /// Called when new UcClient Event arrived.
      /// </summary>
      /// <param name="uccEvent">The UCC event arguments.</param>
      public void OnUccEvent(UccEventBase uccEvent)
      {

      }


      internal void RemoveFaxControl()
      {
         // Five seconds becomes the 5000 ms timer interval.
         const int CALLSTATE_TIMEOUT = 5;//5sec
         this.timerAutoRemove.Interval = (CALLSTATE_TIMEOUT * 1000);
         this.timerAutoRemove.Start();
      }

      private void timerAutoRemove_Tick(object sender, EventArgs e)
      {
         this.timerAutoRemove.Stop();
         // Removal is posted through the main form's BeginInvoke, so it runs on that form's thread
         // after this tick handler has returned.
         this.RemoveActiveFaxControlAsync();
      }

      private void RemoveActiveFaxControlAsync()
      {
         m_mainForm.BeginInvoke(new Action(this.RemoveActiveFaxControl));
      }

      private void RemoveActiveFaxControl()
      {
         this.timerAutoRemove.Stop();
         // Requires a non-null Parent. After the card is removed, the call manager recomputes its
         // own height.
         this.Parent.Controls.Remove(this);
         m_callManager.AdjustHeight();
      }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         // The components container owns both timers created in InitializeComponent, so disposing
         // it disposes them as well.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }


      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.timerCallDuration = new System.Windows.Forms.Timer(this.components);
         this.timerAutoRemove = new System.Windows.Forms.Timer(this.components);
         this.SuspendLayout();
         // 
         // timerCallDuration
         // 
         this.timerCallDuration.Interval = 1000;
         this.timerCallDuration.Tick += new System.EventHandler(this.timerCallDuration_Tick);
         // 
         // timerAutoRemove
         // 
         this.timerAutoRemove.Tick += new System.EventHandler(this.timerAutoRemove_Tick);
         // 
         // WidgetFax
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "WidgetFax";
         this.Size = new System.Drawing.Size(304, 100);
         this.Load += new System.EventHandler(this.WidgetFax_Load);
         this.ResumeLayout(false);
      }
   }
}
