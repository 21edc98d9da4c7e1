/*
 * Shows a compact player strip for one recording, identified by an entry id and a file type, with
 * play/pause, stop and rewind buttons, elapsed and total time labels and a progress bar. Button
 * clicks go to the server connection's phone client, which does the playback; the control learns
 * what happened only from playback state events passed to OnUccEvent. Each event updates the
 * stored state, the times and the heard flag, and UpdateButtonStates then works out which buttons
 * are enabled, whether the time display is visible and whether the first button shows play or
 * pause. ServerConnection must be set before any button is used, and changing the entry or file
 * type resets the playback bookkeeping.
 */
namespace UcClient
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Data;
  using System.Windows.Forms;
  using DevExpress.XtraEditors;
  using NLog;
  using UccAPI;

  public class VisualWavePlayer : XtraUserControl
  {
    private UccServerConnection m_serverConnection;

    private UccRecordingFileType m_fileType = UccRecordingFileType.None;

    private String m_entryId = String.Empty;

    /// <summary>
    /// Decides whether a click on the first button plays or pauses; UpdateButtonStates keeps it in
    /// step with the icon that is shown.
    /// </summary>
    private bool m_isPlayButton = true;

    private Color m_disabledOverlayColor;

    private Color m_normalOverlayColor;

    private Color m_highlightOverlayColor;

    private bool m_archiveAfterPlayback;

    /// <summary>
    /// Last state reported by any playback event, not only by events for this entry, so it can
    /// describe another recording.
    /// </summary>
    private UccWavePlaybackState m_state;

    /// <summary>
    /// True when the last playback event matched both this control's entry id and its file type.
    /// </summary>
    private bool m_isOwnFilePlaying;

    private TimeSpan m_totalTime;

    private TimeSpan m_currentTime;

    private Bitmap m_bmpPlayDisabled;

    private Bitmap m_bmpPlayEnabled;

    private Bitmap m_bmpPlayMouseOver;

    private Bitmap m_bmpPauseDisabled;

    private Bitmap m_bmpPauseEnabled;

    private Bitmap m_bmpPauseMouseOver;

    private IContainer components;

    private PictBoxButton pictureBoxPlay;

    private PictBoxButton pictBoxButtonStop;

    private PictBoxButton pictBoxButtonBack;

    private LabelControl labelControlCurrentTime;

    private LabelControl labelControlTotalTime;

    private ProgressBarControl progressBarControlDuration;

    private PanelControl panelControlWidgetBackground;
    
    private static Logger m_logger = LogManager.GetCurrentClassLogger();
    internal UccServerConnection ServerConnection
    {
      get { return m_serverConnection; }
      set { m_serverConnection = value; }
    }

    internal UccRecordingFileType CurrentFileType
    {
      get { return m_fileType; }
      // Switching to another recording drops the heard flag and any pending archive request, so a
      // message heard earlier is not archived on behalf of the new one, and clears the times
      // before the buttons are refreshed.
      set
      {
        m_fileType = value;
        WasHeared = false;
        m_archiveAfterPlayback = false;
        ResetDuration();
        UpdateButtonStates();
      }
    }

    internal String CurrentEntryId
    {
      get { return m_entryId; }
      set
      {
        // Same reset as for the file type, since either change means a different recording.
        m_entryId = value;
        WasHeared = false;
        m_archiveAfterPlayback = false;
        ResetDuration();
        UpdateButtonStates();
      }
    }

    internal bool WasHeared { get; set; }

    internal bool ArchiveAfterPlayback
    {
      get { return m_archiveAfterPlayback; }
      set { m_archiveAfterPlayback = value; }
    }

    internal VisualWavePlayer()
    {
      this.WasHeared = false;
      InitializeComponent();

      // Until ApplySkin runs from the Load handler, all three overlay colors fall back to the
      // control's fore color.
      m_disabledOverlayColor = this.Appearance.ForeColor;
      m_normalOverlayColor = this.Appearance.ForeColor;
      m_highlightOverlayColor = this.Appearance.ForeColor;

      pictureBoxPlay.PictBoxButtonClicked += pictureBoxPlay_PictBoxButtonClicked;
      pictBoxButtonStop.PictBoxButtonClicked += pictBoxButtonStop_PictBoxButtonClicked;
      pictBoxButtonBack.PictBoxButtonClicked += pictBoxButtonBack_PictBoxButtonClicked;
    }

    private void pictBoxButtonBack_PictBoxButtonClicked(Object sender, EventArgs e)
    {
      Back();
    }

    private void pictBoxButtonStop_PictBoxButtonClicked(Object sender, EventArgs e)
    {
      Stop();
    }

    private void pictureBoxPlay_PictBoxButtonClicked(Object sender, EventArgs e)
    {
      // The one button toggles: m_isPlayButton is false only while this entry is reported as
      // playing, so a click then pauses.
      if (m_isPlayButton)
      {
        Play();
      }
      else
      {
        Pause();
      }
    }

    private void VisualWavePlayer_Load(Object sender, EventArgs e)
    {
      this.ApplySkin();
      this.pictBoxButtonStop.SetTooltipText(UccUtils.GetString("TooltipWaveplayerStop"));
      this.pictBoxButtonBack.SetTooltipText(UccUtils.GetString("TooltipWaveplayerRewind"));
      this.pictureBoxPlay.SetTooltipText(UccUtils.GetString("TooltipWaveplayerPlay"));
    }

    /// <summary>
    /// Renders every button image from SVG in three tints, normal, mouse over and disabled, at 16
    /// by 16 scaled by the skin manager. The pause bitmaps are only stored here; UpdateButtonStates
    /// swaps them onto the first button when this entry starts playing.
    /// </summary>
    internal void ApplySkin()
    {
      m_highlightOverlayColor = UccSkinManager.GetColor(UccColors.UccFillColorMouseOver);
      m_normalOverlayColor = UccSkinManager.GetColor(UccColors.UccTextColorHeaders);
      m_disabledOverlayColor = UccSkinManager.GetColor(UccColors.UccTextColorHeadersDisabled);

      Size size = UccSkinManager.UpScaleSize(16, 16);

      m_bmpPlayEnabled = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_play.svg", size, this.m_normalOverlayColor);
      m_bmpPlayDisabled = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_play.svg", size, this.m_disabledOverlayColor);
      m_bmpPlayMouseOver = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_play.svg", size, this.m_highlightOverlayColor);

      pictureBoxPlay.RegularImage = m_bmpPlayEnabled;
      pictureBoxPlay.MouseOverImage = m_bmpPlayMouseOver;
      pictureBoxPlay.DisabledImage = m_bmpPlayDisabled;

      m_bmpPauseEnabled = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_pause.svg", size, this.m_normalOverlayColor);
      m_bmpPauseDisabled = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_pause.svg", size, this.m_disabledOverlayColor);
      m_bmpPauseMouseOver = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_pause.svg", size, this.m_highlightOverlayColor);

      pictBoxButtonStop.RegularImage = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_stop.svg", size, this.m_normalOverlayColor);
      pictBoxButtonStop.MouseOverImage = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_stop.svg", size, this.m_highlightOverlayColor);
      pictBoxButtonStop.DisabledImage = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_stop.svg", size, this.m_disabledOverlayColor);

      pictBoxButtonBack.RegularImage = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_back.svg", size, this.m_normalOverlayColor);
      pictBoxButtonBack.MouseOverImage = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_back.svg", size, this.m_highlightOverlayColor);
      pictBoxButtonBack.DisabledImage = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_back.svg", size, this.m_disabledOverlayColor);
    }

    internal void Play()
    {
      // Nothing is requested until both a file type and an entry id are set.
      if (m_fileType == UccRecordingFileType.None)
      {
        return;
      }

      if (String.IsNullOrEmpty(m_entryId))
      {
        return;
      }

      m_serverConnection.PhoneClient.PlayRecording(m_entryId, m_fileType);
    }

    private void Pause()
    {
      m_serverConnection.PhoneClient.PauseVoicemailPlayback();
    }

    private void Stop()
    {
      // The archive check follows the stop, so stopping a heard message with archiving requested
      // moves it at once instead of waiting for the stopped event.
      m_serverConnection.PhoneClient.StopVoicemailPlayback(false);
      this.DoArchiveAfterPlayback();
    }

    private void Back()
    {
      // Rewind is a stop followed by a fresh play from the start; because it goes through Stop, it
      // also runs the archive check.
      Stop();
      Play();
    }

    private void UpdateButtonStates()
    {
      // Play depends only on the file type. Stop is enabled whenever any recording is reported as
      // playing, and rewind only when this entry is current and not at its end, for example at
      // 00:00:40 of 00:01:35.
      bool playButtonEnabled = (m_fileType != UccRecordingFileType.None);

      pictureBoxPlay.EnableButton(playButtonEnabled);
      pictBoxButtonStop.EnableButton(m_state == UccWavePlaybackState.Playing);
      pictBoxButtonBack.EnableButton(m_isOwnFilePlaying && (m_currentTime != m_totalTime));
      
      // The times and the progress bar show only for this entry, and only once a positive total
      // length has been reported.
      bool showSlider = (m_isOwnFilePlaying && (m_totalTime.TotalSeconds > 0));
      labelControlCurrentTime.Visible = showSlider;
      labelControlTotalTime.Visible = showSlider;
      progressBarControlDuration.Visible = showSlider;

      // Remembers the previous mode so the images and tooltip are replaced only when play and
      // pause actually switch.
      var isPlayButton = m_isPlayButton;
      if (m_isOwnFilePlaying)
      {
        switch (m_state)
        {
          case UccWavePlaybackState.Playing:
            m_isPlayButton = false;
            break;

          case UccWavePlaybackState.PlaybackStopped:
          case UccWavePlaybackState.Paused:
          default:
            m_isPlayButton = true;
            break;
        }
      }
      else
      {
        // Default to play
        m_isPlayButton = true;
      }

      pictBoxButtonStop.SetTooltipText(UccUtils.GetString("TooltipWaveplayerStop"));
      pictBoxButtonBack.SetTooltipText(UccUtils.GetString("TooltipWaveplayerRewind"));
      if (isPlayButton != m_isPlayButton)
      {
        if (m_isPlayButton)
        {
          pictureBoxPlay.RegularImage = m_bmpPlayEnabled;
          pictureBoxPlay.MouseOverImage = m_bmpPlayMouseOver;
          pictureBoxPlay.DisabledImage = m_bmpPlayDisabled;
          pictureBoxPlay.SetTooltipText(UccUtils.GetString("TooltipWaveplayerPlay"));
        }
        else
        {
          pictureBoxPlay.RegularImage = m_bmpPauseEnabled;
          pictureBoxPlay.MouseOverImage = m_bmpPauseMouseOver;
          pictureBoxPlay.DisabledImage = m_bmpPauseDisabled;
          pictureBoxPlay.SetTooltipText(UccUtils.GetString("TooltipWaveplayerPause"));
        }
      }
    }

    /// <summary>
    /// Zero times with a stopped state make UpdateButtonStates hide the time display and disable
    /// stop until a new event arrives.
    /// </summary>
    private void ResetDuration()
    {
      m_currentTime = new TimeSpan(0);
      m_totalTime = new TimeSpan(0);
      m_state = UccWavePlaybackState.PlaybackStopped;
    }

    public void OnUccEvent(UccEventBase uccEvent)
    {
      // Only wave playback state events are handled; any other event type is ignored.
      switch (uccEvent.EventType)
      {
        case UccEventType.UccWavePlaybackStateEvent:
          {
            var playbackStateEvent = uccEvent as UccWavePlaybackStateEvent;
            if (playbackStateEvent == null)
            {
              return;
            }

            // An event belongs to this control only when both the file type and the entry id
            // match. Events for other recordings still overwrite state and times, but leave the
            // heard and finished flags alone.
            m_isOwnFilePlaying = ((playbackStateEvent.FileType == this.m_fileType) && (playbackStateEvent.EntryId == this.m_entryId));

            m_state = playbackStateEvent.State;
            m_totalTime = playbackStateEvent.TotalTime;
            m_currentTime = playbackStateEvent.CurrentTime;

            bool finished = false;
            if (m_isOwnFilePlaying && (playbackStateEvent.State == UccWavePlaybackState.Playing))
            {
              this.WasHeared = true;
            }

            // Any stopped event for this entry counts as finished, which runs the archive check
            // once the display is updated.
            if (m_isOwnFilePlaying && (playbackStateEvent.State == UccWavePlaybackState.PlaybackStopped))
            {
              finished = true;
            }

            labelControlCurrentTime.Text = m_currentTime.ToString("hh\\:mm\\:ss");
            labelControlTotalTime.Text = m_totalTime.ToString("hh\\:mm\\:ss");

            // Without a known length the bar is reset to an empty range from 0 to 100. Otherwise
            // seconds are truncated to whole numbers: 95.7 s total and 40.9 s played give Maximum
            // 95 and Position 40.
            if (m_totalTime.TotalSeconds <= 0)
            {
              progressBarControlDuration.Properties.Minimum = 0;
              progressBarControlDuration.Properties.Maximum = 100;
              progressBarControlDuration.Position = 0;
            }
            else
            {
              progressBarControlDuration.Properties.Minimum = 0;
              progressBarControlDuration.Properties.Maximum = (int)m_totalTime.TotalSeconds;
              progressBarControlDuration.Position = (int)m_currentTime.TotalSeconds;
            }

            this.UpdateButtonStates();

            // Archiving is left until last, after the labels, bar and buttons already reflect the
            // stopped state.
            if (finished)
            {
              this.DoArchiveAfterPlayback();
            }

            break;
          }
      }
    }

    /// <summary>
    /// Moves the entry to the backup folder, but only if archiving was requested and the message
    /// was heard. A stop on something never played never archives. The request is carried out
    /// once: the stopped event that follows a stop moves nothing again.
    /// </summary>
    private void DoArchiveAfterPlayback()
    {
      if (!m_archiveAfterPlayback)
      {
        return;
      }

      if (!this.WasHeared)
      {
        return;
      }

      m_archiveAfterPlayback = false;
      this.m_serverConnection.MoveVoicemailListEntry(this.m_entryId, UccVoicemailFolder.VoicemailOld);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the fixed 397 by 18 layout: three 16 pixel buttons at the left, then the current
    /// time, a progress bar that stretches with the width, and the total time anchored right, all
    /// inside a borderless panel that fills the control. It also hooks up the Load handler that
    /// applies the skin and sets the tooltips.
    /// </summary>
    private void InitializeComponent()
    {
      this.pictBoxButtonBack = new PictBoxButton();
      this.pictBoxButtonStop = new PictBoxButton();
      this.pictureBoxPlay = new PictBoxButton();
      this.labelControlCurrentTime = new LabelControl();
      this.labelControlTotalTime = new LabelControl();
      this.progressBarControlDuration = new ProgressBarControl();
      this.panelControlWidgetBackground = new PanelControl();
      ((ISupportInitialize)(this.pictBoxButtonBack)).BeginInit();
      ((ISupportInitialize)(this.pictBoxButtonStop)).BeginInit();
      ((ISupportInitialize)(this.pictureBoxPlay)).BeginInit();
      ((ISupportInitialize)(this.progressBarControlDuration.Properties)).BeginInit();
      ((ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
      this.SuspendLayout();
      // 
      // pictBoxButtonBack
      // 
      this.pictBoxButtonBack.Location = new Point(42, 1);
      this.pictBoxButtonBack.Name = "pictBoxButtonBack";
      this.pictBoxButtonBack.Size = new Size(16, 16);
      this.pictBoxButtonBack.TabIndex = 3;
      this.pictBoxButtonBack.TabStop = false;
      // 
      // pictBoxButtonStop
      // 
      this.pictBoxButtonStop.Location = new Point(22, 1);
      this.pictBoxButtonStop.Name = "pictBoxButtonStop";
      this.pictBoxButtonStop.Size = new Size(16, 16);
      this.pictBoxButtonStop.TabIndex = 2;
      this.pictBoxButtonStop.TabStop = false;
      // 
      // pictureBoxPlay
      // 
      this.pictureBoxPlay.Location = new Point(2, 1);
      this.pictureBoxPlay.Name = "pictureBoxPlay";
      this.pictureBoxPlay.Size = new Size(16, 16);
      this.pictureBoxPlay.TabIndex = 0;
      this.pictureBoxPlay.TabStop = false;
      // 
      // labelControlCurrentTime
      // 
      this.labelControlCurrentTime.Location = new Point(64, 2);
      this.labelControlCurrentTime.Name = "labelControlCurrentTime";
      this.labelControlCurrentTime.Size = new Size(44, 13);
      this.labelControlCurrentTime.TabIndex = 4;
      this.labelControlCurrentTime.Text = "00:00:00";
      // 
      // labelControlTotalTime
      // 
      this.labelControlTotalTime.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.labelControlTotalTime.Location = new Point(350, 2);
      this.labelControlTotalTime.Name = "labelControlTotalTime";
      this.labelControlTotalTime.Size = new Size(44, 13);
      this.labelControlTotalTime.TabIndex = 5;
      this.labelControlTotalTime.Text = "00:00:00";
      // 
      // progressBarControlDuration
      // 
      this.progressBarControlDuration.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.progressBarControlDuration.Location = new Point(114, -1);
      this.progressBarControlDuration.Name = "progressBarControlDuration";
      this.progressBarControlDuration.Size = new Size(230, 18);
      this.progressBarControlDuration.TabIndex = 6;
      // 
      // panelControlWidgetBackground
      // 
      this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControlWidgetBackground.Dock = DockStyle.Fill;
      this.panelControlWidgetBackground.Location = new Point(0, 0);
      this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
      this.panelControlWidgetBackground.Size = new Size(397, 18);
      this.panelControlWidgetBackground.TabIndex = 7;
      // 
      // VisualWavePlayer
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.panelControlWidgetBackground.Controls.Add(this.progressBarControlDuration);
      this.panelControlWidgetBackground.Controls.Add(this.labelControlTotalTime);
      this.panelControlWidgetBackground.Controls.Add(this.labelControlCurrentTime);
      this.panelControlWidgetBackground.Controls.Add(this.pictBoxButtonBack);
      this.panelControlWidgetBackground.Controls.Add(this.pictBoxButtonStop);
      this.panelControlWidgetBackground.Controls.Add(this.pictureBoxPlay);
      this.Controls.Add(this.panelControlWidgetBackground);
      this.Name = "VisualWavePlayer";
      this.Size = new Size(397, 18);
      this.Load += new EventHandler(this.VisualWavePlayer_Load);
      ((ISupportInitialize)(this.pictBoxButtonBack)).EndInit();
      ((ISupportInitialize)(this.pictBoxButtonStop)).EndInit();
      ((ISupportInitialize)(this.pictureBoxPlay)).EndInit();
      ((ISupportInitialize)(this.progressBarControlDuration.Properties)).EndInit();
      ((ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
