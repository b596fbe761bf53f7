/*
 * Wraps a WPF VLC control with plain playback calls and with "guaranteed" variants that issue a
 * command and then block the calling thread until the matching VLC event arrives. Each event
 * handler at the end sets one AutoResetEvent and each guaranteed method waits on it, so the two
 * halves must stay paired. Static members find VLC through the registry or a plugins folder beside
 * the application, store its location and version, and configure and start the shared VLC context.
 * State folds the control's flags into the simpler VideoState enum.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Vlc.DotNet.Core.Medias;
using Vlc.DotNet.Wpf;
using Microsoft.Win32;
using System.Threading;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops.Signatures.LibVlc.MediaPlayer;
using Vlc.DotNet.Core.Events;
using System.IO;
using Vlc.DotNet.Core.Interops.Signatures.LibVlc.Media;
using System.Windows.Threading;
using Vlc.DotNet.Core.Interops;
using System.Windows.Interop;
using Vlc.DotNet.Core.Interops.Signatures;
using Vlc.DotNet.Core.Interops.Signatures.LibVlc.AudioOutput;
using Vlc.DotNet.Core.Interops.Signatures.LibVlc.Logging;
using System.Drawing;
using DrareRa.Images;

namespace DrareRa.Video
{
    public enum VideoState
    {
        Playing,
        Paused,
        Stopped,
        Loaded
    }

    /// <summary>
    /// Interaction logic for VlcVideoPlayer.xaml
    /// </summary>
    public partial class VlcVideoPlayer : UserControl
    {
        /// <summary>
        /// One auto-reset event per guaranteed operation; a Set with no waiter stays pending, so
        /// the next wait on that handle returns at once.
        /// </summary>
        AutoResetEvent guaranteedPlayWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedSetPositionWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedSetVideoWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedPauseWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedStopWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedTakeSnapshotWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedSetTimeWaitHandle = new AutoResetEvent(false);
        AutoResetEvent guaranteedSeekToLastFrameWaitHandle = new AutoResetEvent(false);

        /// <summary>
        /// Switches the control's playback mode between looping the media list and the default
        /// single pass.
        /// </summary>
        public bool AutoLoop
        {
            get { return autoLoop; }
            set
            {
                autoLoop = value;
                if (autoLoop)
                    myVlcControl.PlaybackMode = Vlc.DotNet.Core.Interops.Signatures.LibVlc.MediaListPlayer.PlaybackModes.Loop;
                else
                    myVlcControl.PlaybackMode = Vlc.DotNet.Core.Interops.Signatures.LibVlc.MediaListPlayer.PlaybackModes.Default;                
            }
        }
        bool autoLoop;
        /// <summary>
        /// Filled by VlcExists from the registry or the startup folder, and read by Initialize to
        /// build the library and plugin paths.
        /// </summary>
        private static string VLCLocation;
        public static string VLCVersion { get; set; }

        public VlcVideoPlayer()
        {
            InitializeComponent();

            myVlcControl.SnapsToDevicePixels = true;

            AutoLoop = false;
        }

        /// <summary>
        /// Returns true when the registry holds an install directory whose version passes the check
        /// below, or when plugins.dat exists under the application's plugins folder; errors in
        /// either step are printed and treated as not found.
        /// </summary>
        public static bool VlcExists()
        {
            //Get the path from the registry
            try
            {
                VLCLocation = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\VideoLAN\\VLC\\", "InstallDir", "");
                VLCVersion = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\VideoLAN\\VLC\\", "Version", "");

                if (VLCLocation != "" && VLCLocation != null)
                {
                    string[] versionInfo = VLCVersion.Split(new char[] { '.' });
                    // Passes when the major or the minor number exceeds 1: "2.0.0" passes on its
                    // major part, "1.1.0" fails on both and moves on to the folder check.
                    if (int.Parse(versionInfo[0]) > 1.0 || int.Parse(versionInfo[1]) > 1.0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                Console.Error.WriteLine(exp.Message);
            }

            // Try to search in the subddirectories
            try
            {
                // Looks for a VLC copy shipped beside the application; VLCLocation then points at
                // the startup folder.
                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\plugins\\plugins.dat"))
                {
                    VLCLocation = System.Windows.Forms.Application.StartupPath;
                    return true;
                }
            }
            catch (Exception exp) 
            {
                Console.Error.WriteLine(exp.Message);
            }

            return false;
        }


        /// <summary>
        /// Reruns VlcExists for its stored location, then points the VLC context at the libraries
        /// and plugins there; nothing is configured when VLC is absent.
        /// </summary>
        public static void Initialize()
        {
            if (VlcExists())
            {
                // Set libvlc.dll and libvlccore.dll directory path
                VlcContext.LibVlcDllsPath = VLCLocation + "\\";
                // Set the vlc plugins directory path
                VlcContext.LibVlcPluginsPath = VLCLocation + "\\plugins\\";
                // Ignore the vlc configuration
                VlcContext.StartupOptions.IgnoreConfig = true;
                // By default is false, you can ask it to be logged in a file
                VlcContext.StartupOptions.LogOptions.LogInFile = false;

                VlcContext.StartupOptions.LogOptions.ShowLoggerConsole = false;
                VlcContext.StartupOptions.LogOptions.Verbosity = VlcLogVerbosities.None;

                // Add extra vlc options : no video title will be displayed when playing a video
                VlcContext.StartupOptions.AddOption("--no-video-title-show");
                // Start vlc context!
                VlcContext.Initialize();
            }
        }

        public static void DisposeVideoHandlers()
        {
            // If there are active video playing, there will be a crash when closing the app
            // Therefore I need to dispose all video before the app closes
            try
            {
                // Exceptions from closing are swallowed so shutdown continues.
                VlcContext.CloseAll();
            }
            catch (Exception)
            {
            }
        }
        public void Dispose()
        {
            myVlcControl.Dispose();
        }
        
        /// <summary>
        /// Stops and hides the control, swaps in the new file as the only media, then stops again
        /// so it stays idle until played.
        /// </summary>
        public void SetVideo(string filename)
        {
            this.Stop();

            myVlcControl.Medias.Clear();
            myVlcControl.Medias.Add(new PathMedia(filename));

            this.Stop();
        }
        public void PlayPauseToggle()
        {
            // With nothing playing or paused, the sequence Play, Next, Play starts playback from
            // the media list; a paused video resumes with Play, and a playing one pauses.
            if (!myVlcControl.IsPlaying && !myVlcControl.IsPaused)
            {
                myVlcControl.Play();
                myVlcControl.Next();
                myVlcControl.Play();
            }
            else if (!myVlcControl.IsPlaying)
            {
                myVlcControl.Play();
            }
            else
            {
                myVlcControl.Pause();
            }

            // Every branch leaves the control visible, undoing the hiding done by Stop.
            this.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Blocks the caller until the Playing event sets its handle; if that event never comes,
        /// WaitOne waits forever.
        /// </summary>
        public void guaranteedPlay()
        {
            myVlcControl.Play();
            guaranteedPlayWaitHandle.WaitOne();
        }
        public void guaranteedPause()
        {
            myVlcControl.Pause();
            guaranteedPauseWaitHandle.WaitOne();
        }
        public void guaranteedStop()
        {
            myVlcControl.Stop();
            guaranteedStopWaitHandle.WaitOne();
        }
        /// <summary>
        /// Waits on both the position and the time handles, so it returns only after VLC reports
        /// each change.
        /// </summary>
        public void guaranteedSetPosition(float position)
        {
            myVlcControl.Position = position;
            guaranteedSetPositionWaitHandle.WaitOne();
            guaranteedSetTimeWaitHandle.WaitOne();
        }
        public void guaranteedSetTime(TimeSpan newTime)
        {
            // A paused player is resumed before the seek and paused again once TimeChanged
            // arrives, restoring its former state.
            Boolean wasPaused = myVlcControl.IsPaused;
            if (wasPaused)
            {
                guaranteedPlay();
            }

            myVlcControl.Time = newTime;
            guaranteedSetTimeWaitHandle.WaitOne();

            if (wasPaused)
            {
                guaranteedPause();
            }
        }

        public void guaranteedTakeSnapshot(string path, int width)
        {
            // Height keeps the video's aspect ratio by scaling the width by height over width,
            // then flooring the result.
            int height = (int)Math.Floor(width * (myVlcControl.VideoProperties.Size.Height / myVlcControl.VideoProperties.Size.Width));
            myVlcControl.TakeSnapshot(path, (uint)width, (uint)height);
            guaranteedTakeSnapshotWaitHandle.WaitOne();
        }
        
        /// <summary>
        /// Next starts the single media, then the loop spins with Thread.Yield while VLC is still
        /// idle or opening; the result is true only when the state settles on Playing, and false on
        /// Error or any other state.
        /// </summary>
        public /* Blocking */ bool guaranteedSetVideo(string filename)
        {
            myVlcControl.Medias.Clear();
            myVlcControl.Medias.Add(new PathMedia(filename));

            //Tells player to move to the next track in the list.
            myVlcControl.Next();

            while (myVlcControl.State == States.NothingSpecial || myVlcControl.State == States.Opening)
            {
                System.Threading.Thread.Yield();
            }

            if (myVlcControl.State == States.Error)
            {
                return false;
            }
            else if (myVlcControl.State == States.Playing)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the list, removes a first item if Clear left one, then spins until the count
        /// reaches zero.
        /// </summary>
        public void guaranteedClearSingleMedia()
        {
            myVlcControl.Medias.Clear();
            if (myVlcControl.Medias.Count > 0)
                myVlcControl.Medias.RemoveAt(0);

            while (myVlcControl.Medias.Count != 0)
            {
                System.Threading.Thread.Yield();
            }
        }

        public void guaranteedSeekToLastFrame()
        {
            System.Console.WriteLine("Time before " + myVlcControl.Time);
            TimeSpan fullTime = myVlcControl.Duration;
            // Targets 500 ms before the end; for a 60-second video the seek goes to 59.5 seconds.
            TimeSpan shortedTime = new TimeSpan(0, 0, 0, 0, 500);

            guaranteedSetTime(fullTime - shortedTime);
            System.Console.WriteLine("Time after " + myVlcControl.Time);
            System.Console.WriteLine("");

            
            if (myVlcControl.IsPaused)
                guaranteedPlay();

            // Spins and prints the time on each pass until the reported time reaches the full
            // duration.
            while (myVlcControl.Time < fullTime)
            {
                System.Console.WriteLine("PLaying and waiting. CUrrent posision is " + myVlcControl.Time);
            }
            System.Console.WriteLine("Out of loop. Current time is now " + myVlcControl.Time);
        }

        public void Play()
        {            
            myVlcControl.Play();
        }
        public void Pause()
        {
            myVlcControl.Pause();
        }

        public void Stop()
        {
            myVlcControl.Stop();

            // Hidden while stopped; PlayPauseToggle makes it visible again.
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        public float Position
        {
            get { return myVlcControl.Position; }
            set { myVlcControl.Position = value; }
        }

        public TimeSpan Duration
        {
            get { return myVlcControl.Duration; }
        }


        /// <summary>
        /// Paused is checked before Playing, and Playing before Loaded, so the first flag set in
        /// that chain wins; Stopped is the fallback when none is set.
        /// </summary>
        public VideoState State
        {
            get
            {
                if (myVlcControl.IsPaused)
                    return VideoState.Paused;
                if (myVlcControl.IsPlaying)
                    return VideoState.Playing;
                if (myVlcControl.IsLoaded)
                    return VideoState.Loaded;
                return VideoState.Stopped;
            }
        }

        /// <summary>
        /// Raw VLC state, including Opening and Error, which VideoState does not distinguish.
        /// </summary>
        public States ActualState
        {
            get
            {
                return myVlcControl.State;
            }
        }

        public int Volume
        {
            get { return myVlcControl.AudioProperties.Volume; }
            set { myVlcControl.AudioProperties.Volume = value; }
        }
        public Boolean IsMute
        {
            get { return myVlcControl.AudioProperties.IsMute; }
            set { myVlcControl.AudioProperties.IsMute = value; }
        }

        public Boolean WillPlay
        {
            get { return myVlcControl.WillPlay; }
        }

        public void TakeSnapshot(string path)
        {
            // Snapshot at the source's own width and height, without waiting for SnapshotTaken.
            myVlcControl.TakeSnapshot(path, Convert.ToUInt32(myVlcControl.VideoSource.Width), Convert.ToUInt16(myVlcControl.VideoSource.Height));
        }

        /// <summary>
        /// Each handler below only releases the wait handle of its guaranteed method; EndReached
        /// sets the handle for seeking to the last frame.
        /// </summary>
        private void myVlcControl_SnapshotTaken(VlcControl sender, VlcEventArgs<string> e)
        {
            guaranteedTakeSnapshotWaitHandle.Set();
        }

        private void myVlcControl_Playing(VlcControl sender, VlcEventArgs<EventArgs> e)
        {
            guaranteedPlayWaitHandle.Set();
        }

        private void myVlcControl_Paused(VlcControl sender, VlcEventArgs<EventArgs> e)
        {
            guaranteedPauseWaitHandle.Set();
        }

        private void myVlcControl_PositionChanged(VlcControl sender, VlcEventArgs<float> e)
        {
            guaranteedSetPositionWaitHandle.Set();
        }

        private void myVlcControl_Stopped(VlcControl sender, VlcEventArgs<EventArgs> e)
        {
            guaranteedStopWaitHandle.Set();
        }

        private void myVlcControl_TimeChanged(VlcControl sender, VlcEventArgs<TimeSpan> e)
        {
            guaranteedSetTimeWaitHandle.Set();
        }

        private void myVlcControl_EndReached(VlcControl sender, VlcEventArgs<EventArgs> e)
        {
            guaranteedSeekToLastFrameWaitHandle.Set();
        }

        /// <summary>
        /// Errors are only printed with VLC's message; no wait handle is released here.
        /// </summary>
        private void myVlcControl_EncounteredError(VlcControl sender, VlcEventArgs<EventArgs> e)
        {
            System.Console.WriteLine("Encountered error:" + VlcContext.ErrorHandling.GetErrorMessage());
        }
    }
}
