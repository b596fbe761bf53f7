/*
 * Lets the user edit one video's playback options (trim start and end, loop, volume, mute) and
 * shows its media details and preview frames for both trim points. SetVideo first tries DirectShow
 * through VideoInfo and, if that throws UnsupportedVideoException, falls back to VLC data from
 * VideoThumbnailCache. The Compatible and CompatibleVLC flags record which source succeeded, and
 * the time setters, labels and preview code all branch on them. Dragging the slider updates the
 * times only in DirectShow mode, and releasing it starts a background thumbnail refresh. The
 * constructor checks the DirectX install level and shows the matching warning panel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DrareRa;
using DrareRa.DataStructures;
using DrareRa.Logging;
using DrareRa.Video;
using DrareRa.Resources;
using System.Threading.Tasks;

namespace DrareRa
{
    public partial class VideoControls : UserControl
    {
        public event Action previewApplyTriggered;
        public event EventHandler changePreview;
        /// <summary>
        /// Raised after the DirectX update dialog returns Yes, even when the re-check still finds
        /// DirectX incomplete.
        /// </summary>
        public event EventHandler DirectXChanged;
        /// <summary>
        /// Raised when repeat or mute toggles, when the volume bar gets a mouse-up, or when the
        /// slider is released in DirectShow mode.
        /// </summary>
        public event EventHandler VideoOptionsChanged;

        /// <summary>
        /// Set from video.Index by SetVideo; stays null until the first call.
        /// </summary>
        private string filename;
        public string Filename
        {
            get
            {
                return filename;
            }
        }

        public bool Loop
        {
            get
            {
                return chkRepeat.Checked;
            }
            
            set
            {
                chkRepeat.Checked = value;
            }
        }
        private TimeSpan startTime;
        public TimeSpan StartTime
        {
            get
            {
                return startTime;
            }

            set
            {
                startTime = value;
                // "mm" is the minutes component only, so a start of 1:05:00 shows as "05:00".
                lblStartTime.Text = StartTime.ToString(@"mm\:ss");
                // Stores the start as a fraction of the length: 30 s of a 120 s video gives Value1
                // = 0.25. If neither flag is set, the slider is left alone.
                if (Compatible)
                    DoubleSlider.Value1 = (float)(startTime.TotalSeconds / videoInfo.GetVideoLength().TotalSeconds);
                else if (CompatibleVLC)
                    DoubleSlider.Value1 = (float)(startTime.TotalSeconds / videoInfoVLC.Duration.TotalSeconds);
            }
        }

        private TimeSpan endTime;
        public TimeSpan EndTime
        {
            get
            {
                return endTime;
            }

            set
            {
                endTime = value;
                lblEndTime.Text = EndTime.ToString(@"mm\:ss");
                if (Compatible)
                    DoubleSlider.Value2 = (float)(endTime.TotalSeconds / videoInfo.GetVideoLength().TotalSeconds);
                else if (CompatibleVLC)
                    DoubleSlider.Value2 = (float)(endTime.TotalSeconds / videoInfoVLC.Duration.TotalSeconds);
            }
        }

        /// <summary>
        /// After SetVideo, at most one of the two flags is true, because the catch clears
        /// Compatible before CompatibleVLC can be set.
        /// </summary>
        public bool Compatible { get; set; }

        public bool CompatibleVLC { get; set; }

        /// <summary>
        /// The bar's range is 0 to 100 from the designer, and a TrackBar throws
        /// ArgumentOutOfRangeException for values outside it.
        /// </summary>
        public int Volume
        {
            get
            {
                return trkVolume.Value;
            }
            set
            {
                trkVolume.Value = value;
            }
        }

        public bool Mute
        {
            get
            {
                return chkMute.Checked;
            }

            set
            {
                chkMute.Checked = value;
            }        
        }
        //using 2 seperate decoders 
        private VideoInfo videoInfo = null;
        /// <summary>
        /// Non-null only while CompatibleVLC is true; SetVideo clears both info objects before
        /// probing.
        /// </summary>
        private VLCVideoInfo videoInfoVLC = null;

        /// <summary>
        /// Compared with filename by IsLive; set by SetLive and cleared by ClearPlaying.
        /// </summary>
        private string playingFilename;

        private bool updating = false;
        /// <summary>
        /// The times whose thumbnails were last rendered; updatePreviewImages compares against them
        /// to skip regenerating an unchanged frame.
        /// </summary>
        private TimeSpan oldStartTime = new TimeSpan();
        private TimeSpan oldEndTime = new TimeSpan();

        //Setting up warnings
        public VideoControls()
        {
            // Must run first, because the translated text below is written into controls created
            // here.
            InitializeComponent();

            //Set translations for text elements
            lbl_audioCodecTxt.Text = Videos.VideoControls_AudioCodec + " :";
            lbl_resolutionTxt.Text = Videos.VideoControls_Resolution + " :";
            lbl_videoCodecTxt.Text = Videos.VideoControls_VideoCodec + " :";
            lbl_aspectRatioTxt.Text = Videos.VideoControls_Aspect + " :";
            lbl_lengthTxt.Text = LangStrings.Word_Length + " :";
            toolTip1.SetToolTip(this.chkMute, Videos.VideoControls_Mute);
            toolTip1.SetToolTip(this.chkRepeat, Videos.VideoControls_Repeat);
            groupBox1.Text = Videos.VideoControls_VideoInfo;
            lbl_notSupported.Text = Videos.VideoControls_UnsupportedVideo;
            lbl_DxNotExists.Text = Videos.DirectX_NoDirectXWarning;
            lbl_dxUpdate.Text = Videos.DirectX_DirectXUpdateWarning;


            // Missing_MediaObj shows the update offer, NoDirectX or Directshow_DLLsNotFound shows
            // the install notice, and any other level shows neither panel.
            VideoInfo.DirectXInstallLevel directXinstallLevel = VideoInfo.RequiredDirectXExists();
            if (directXinstallLevel == VideoInfo.DirectXInstallLevel.Missing_MediaObj) //Missing media objects, but directshow exists
            {
                panel_DirectXUpdate.Visible = true;
            }
            else if (directXinstallLevel == VideoInfo.DirectXInstallLevel.NoDirectX || directXinstallLevel == VideoInfo.DirectXInstallLevel.Directshow_DLLsNotFound) //directX does not exist
            {
                panel_noDX.Visible = true;
            }

        }

        public void SetVideo(ServiceItem video)
        {
            // Resets every flag, panel and info object so nothing from the previously shown video
            // survives a failed probe.
            filename = video.Index;
            Compatible = true;
            CompatibleVLC = false;
            pnl_information.Visible = true;
            pnl_notSupported.Visible = false;
            DoubleSlider.Enabled = true;
            videoInfoVLC = null;
            videoInfo = null;
            
            //Test Directshow
            try
            {
                // Only UnsupportedVideoException is caught; any other exception from the probe
                // propagates to the caller.
                videoInfo = new VideoInfo(filename);            
            }
            catch (UnsupportedVideoException)
            {
                Logger.WriteLog(DrareRa.Logging.Logger.LogLevel.WARN, "The video " + filename + " is not fully suported. Preview images and video info disabled \n");
                Compatible = false;
                panStartPreview.BackgroundImage = null;
                panEndPreview.BackgroundImage = null;
                // The slider stays disabled even if VLC succeeds below, so only DirectShow videos
                // can be trimmed by dragging.
                DoubleSlider.Enabled = false;
                pnl_notSupported.Visible = true;

                //Test VLC
                VLCVideoInfo videoVLC = VideoThumbnailCache.GetVideoInfo(filename);
                if (videoVLC != null)
                {
                    videoInfoVLC = videoVLC;
                    CompatibleVLC = true;
                }
                else
                {
                    // Neither decoder can read the file: the backing fields are reset directly and
                    // the method returns, so the item's Loop and Volume are not loaded and the
                    // controls keep their previous values.
                    pnl_information.Visible = false;
                    startTime = TimeSpan.Zero;
                    lblStartTime.Text = "00:00";
                    DoubleSlider.Value1 = 0f;

                    endTime = TimeSpan.Zero;
                    lblEndTime.Text = "00:00";
                    DoubleSlider.Value2 = 1f;
                    
                    lblOverallEndTime.Text = "00:00";
                    return;
                }
            }

            //Set End Time
            if (Compatible)
            {
                // Clamps an end beyond the video length and writes the clamped value back into the
                // item's own options; an end of 10:00 on a 4:30 video becomes 4:30.
                if (video.VideoOptions.EndTime > videoInfo.GetVideoLength())
                {
                    video.VideoOptions.EndTime = videoInfo.GetVideoLength();
                }
            }
            else if (CompatibleVLC && video.VideoOptions.EndTime > videoInfoVLC.Duration)
            {
                video.VideoOptions.EndTime = videoInfoVLC.Duration;
            }

            //Set stuff
            StartTime = video.VideoOptions.StartTime;
            EndTime = video.VideoOptions.EndTime;
            oldStartTime = video.VideoOptions.StartTime;
            oldEndTime = video.VideoOptions.EndTime;
            // Setting Loop or Mute to a different value raises CheckedChanged, and therefore
            // VideoOptionsChanged, while the video is loading.
            Loop = video.VideoOptions.Loop;
            Volume = video.VideoOptions.Volume;
            // Both frames are forced because the old times were just set equal to the new ones. In
            // VLC mode this call does nothing, so the previews stay blank.
            updatePreviewImages(true, true);
            if (Compatible) //if is still supported
            {
                lbl_vidLength.Text = videoInfo.GetVideoLength().ToString();
                lbl_vidCodec.Text = videoInfo.GetFourCC();
                lbl_resolution.Text = videoInfo.GetResolution().Width + "x" + videoInfo.GetResolution().Height;
                lbl_aspectRatio.Text = videoInfo.GetAspectRatio();
                lbl_audioCodec.Text = videoInfo.GetAudioCodec();
            }
            else if (CompatibleVLC)
            {
                lbl_vidLength.Text = videoInfoVLC.Duration.ToString();
                lbl_vidCodec.Text = videoInfoVLC.VideoCodec;
                lbl_resolution.Text = videoInfoVLC.Width.ToString() + "x" + videoInfoVLC.Height.ToString();
                lbl_aspectRatio.Text = videoInfoVLC.GetAspectRatio();
                lbl_audioCodec.Text = videoInfoVLC.AudioCodec;
            }
            updateLabels();
        }

        //Clears the flag set when setting a video to live.
        public void ClearPlaying()
        {
            // Uses an empty string rather than null, so IsLive stays false unless filename is also
            // empty.
            playingFilename = "";
        }

        //Tests if a Filename of the current video is live
        public bool IsLive
        {
            get
            {
                return playingFilename == filename;
            }
        }

        //Updates the labels of the start/end timer
        private void updateLabels()
        {
            if (Compatible)
            {
                // Formats with minutes and seconds only, the same as the trim labels.
                lblOverallEndTime.Text = videoInfo.GetVideoLength().ToString(@"mm\:ss");
            }
            else if(CompatibleVLC)
            {
                lblOverallEndTime.Text = videoInfoVLC.Duration.ToString(@"mm\:ss");
            }
        }

        private void btn_mute_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to the repeat button's CheckedChanged.
        /// </summary>
        private void on_propertyChanged(object sender, EventArgs e)
        {
            if (VideoOptionsChanged != null)
                VideoOptionsChanged(this, new EventArgs());
        }

        //updates the time labels based on value of the double slider.
        private void DoubleSlider_ValuesChanging(object sender, EventArgs e)
        {
            // Fires repeatedly while a handle is dragged. It writes the backing fields rather than
            // the setters so the slider values are not pushed back into the slider during the
            // drag.
            if (Compatible)
            {
                // Rounds up to whole seconds: Value1 = 0.251 on 120 s gives 30.12, which becomes
                // 31 s.
                int startSeconds = (int)Math.Ceiling(DoubleSlider.Value1 * videoInfo.GetVideoLength().TotalSeconds);
                startTime = TimeSpan.FromSeconds(startSeconds);
                lblStartTime.Text = StartTime.ToString(@"mm\:ss");

                int endSeconds = (int)Math.Ceiling(DoubleSlider.Value2 * videoInfo.GetVideoLength().TotalSeconds);
                endTime = TimeSpan.FromSeconds(endSeconds);
                lblEndTime.Text = new TimeSpan(0, 0, endSeconds).ToString(@"mm\:ss");            
            }
        }

        private void DoubleSlider_ValuesChanged(object sender, EventArgs e)
        {
            if (Compatible)
            {
                // Not forced, so only the side whose time moved since the last render gets a new
                // thumbnail.
                updatePreviewImages(false, false);

                if (VideoOptionsChanged != null)
                    VideoOptionsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Does nothing unless Compatible. Otherwise it starts a task on the thread pool and
        /// returns at once, so callers continue before the frames arrive.
        /// </summary>
        private void updatePreviewImages(bool forceUpdateStart,  bool forceUpdateEnd)
        {
            if (Compatible)
            {
                Task _task;
                Action doTask = new Action(() =>
                    {
                        Bitmap startFrame = null;
                        Bitmap endFrame = null;

                        // A frame is grabbed only when its time differs from the last rendered
                        // time or the caller forces it; a null frame leaves the current preview in
                        // place.
                        if (startTime != oldStartTime || forceUpdateStart)
                            startFrame = videoInfo.GetThumbnail(startTime);
                        if (endTime != oldEndTime || forceUpdateEnd)
                            endFrame = videoInfo.GetThumbnail(endTime);


                        // From the pool thread this is normally true, and Invoke blocks until the
                        // UI thread has assigned the images.
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(delegate()
                            {
                                if (startFrame != null)
                                    panStartPreview.BackgroundImage = startFrame;
                                if (endFrame != null)
                                    panEndPreview.BackgroundImage = endFrame;
                            }), this);
                        }
                        else
                        {
                            if (startFrame != null)
                                panStartPreview.BackgroundImage = startFrame;
                            if (endFrame != null)
                                panEndPreview.BackgroundImage = endFrame;
                        }
                        // Recorded after the images are applied, so later non-forced calls compare
                        // against what is actually shown.
                        oldStartTime = startTime;
                        oldEndTime = endTime;
                    });

                _task = new Task(doTask);
                _task.Start(TaskScheduler.Default);
            }
        }

        /// <summary>
        /// Only a mouse release is reported, so volume changes made with the keyboard raise no
        /// event.
        /// </summary>
        private void trkVolume_MouseUp(object sender, MouseEventArgs e)
        {
            if (VideoOptionsChanged != null)
                VideoOptionsChanged(this, new EventArgs());
        }

        private void chkMute_CheckedChanged(object sender, EventArgs e)
        {
            // Swaps the icon and the tooltip so the button shows the action a click would take.
            if (chkMute.Checked)
            {
                chkMute.Image = ResourcesManager.VolumeDownIcon;
                toolTip1.SetToolTip(this.chkMute, Videos.VideoControls_Unmute);
            }
            else
            {
                chkMute.Image = ResourcesManager.VolumeUpIcon;
                toolTip1.SetToolTip(this.chkMute, Videos.VideoControls_Mute);
            }

            if (VideoOptionsChanged != null)
                VideoOptionsChanged(this, new EventArgs());
        }

        // resize the preview boxes while resizing
        private void VideoControls_SizeChanged(object sender, EventArgs e)
        {
            // The guard keeps the preview width positive. At Width 352, each preview gets (352 -
            // 100) / 2 = 126 and the end preview's X is 352 - 25 - 126 = 201.
            if (Width > 100)
            {
                SuspendLayout();
                panStartPreview.SuspendLayout();
                panEndPreview.SuspendLayout();
                panStartPreview.Width = (Width - 100) / 2;
                panEndPreview.Width = (Width - 100) / 2;
                panEndPreview.Location = new Point(Width - 25 - panEndPreview.Width, panEndPreview.Location.Y);

                panEndPreview.ResumeLayout();
                panStartPreview.ResumeLayout();
                ResumeLayout();
            }
        }

        //Marks the current video as live
        public void SetLive()
        {
            playingFilename = filename;
        }

        //shows the DirectX update dialog when the update DirectX button is clicked
        private void btn_updateDX_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the update window closes, and its DialogResult is read
            // afterwards.
            UpdateDX updateWindow = new UpdateDX();
            updateWindow.ShowDialog();
            if (updateWindow.DialogResult == DialogResult.Yes)
            {
                // The warning panel is hidden only if a fresh check reports Everything.
                if (VideoInfo.RequiredDirectXExists() == VideoInfo.DirectXInstallLevel.Everything)
                {
                    panel_DirectXUpdate.Visible = false;
                }
                if (DirectXChanged != null)
                    DirectXChanged(this, new EventArgs());
            }
        }
    }
}
