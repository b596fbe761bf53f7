using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using WPFMediaKit.DirectShow.MediaPlayers;
using System.Threading;
using System.Collections;

namespace DrareRa.Video
{
    /// <summary>
    /// Interaction logic for WPFVideoPlayer.xaml
    /// </summary>
    public partial class WPFVideoPlayer : UserControl
    {
        #region Private members

        Thread commandThread;
        Queue rawCommandQueue;
        /// <summary>
        /// Commands and positions travel in two queues: each setPosition command consumes exactly
        /// one value from setPositionQueue, in the same order.
        /// </summary>
        Queue commandQueue;
        Queue rawSetPositionQueue;
        Queue setPositionQueue;


        TimeSpan startTime = new TimeSpan();
        TimeSpan endTime = new TimeSpan();
        AutoResetEvent commandWaitEvent = new AutoResetEvent(false);

        DispatcherTimer stopTimer = new DispatcherTimer();
        long oldMediaPosition = -1;

        VideoInfo videoInfo;
        
        #endregion //Private members

        #region Properties

        public Boolean AutoLoop
        {
            get { return videoElement.Loop; }
            set { videoElement.Loop = value; }
        }
        
        /// <summary>
        /// Used when the media opens and on every loop restart. A new value takes effect only at
        /// the next restart.
        /// </summary>
        public void SetStartTime(TimeSpan startTime)
        {
            this.startTime = startTime;
        }

        /// <summary>
        /// The stop timer is armed only when this is after startTime and before the media duration.
        /// The default of zero never arms it.
        /// </summary>
        public void SetEndTime(TimeSpan endTime)
        {
            this.endTime = endTime;
        }

        DispatcherTimer dispatcherTimer = new DispatcherTimer();

        

        /// <summary>
        /// Volume follows a fifth-power curve: setting 50 stores 0.5^0.2, about 0.871, and reading
        /// gives 0.871^5 * 100, about 50. The int cast truncates, so a read-back can come out one
        /// lower than the value set. Both accessors go through the dispatcher, so any thread may
        /// call them.
        /// </summary>
        public int Volume
        {
            get
            {
                int currVolume = (int)videoElement.Dispatcher.Invoke(new Func<int>(() =>
                {
                    return (int)(Math.Pow(videoElement.Volume, 5) * 100);
                }));
                return currVolume;
            }
            set
            {
                videoElement.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    videoElement.Volume = Math.Pow(value / 100.0, 1 / 5.0);
                }));
            }
        }
        
        

        #endregion //Properties

        #region Constructors

        /// <summary>
        /// If VideoInfo rejects the file, the constructor returns early: no source, queues or
        /// command thread are set up, and the control stays empty.
        /// </summary>
        public WPFVideoPlayer(string videoPath)
        {
            InitializeComponent();
            try {
                videoInfo = new VideoInfo(videoPath);
            } catch (UnsupportedVideoException e) {
                //This file is not supported
                return;
            }

            // Set up the command queues and command thread
            this.rawCommandQueue = new Queue();
            // The Synchronized wrappers are needed because callers enqueue from their own threads
            // while the command thread dequeues.
            this.commandQueue = Queue.Synchronized(this.rawCommandQueue);
            this.rawSetPositionQueue = new Queue();
            this.setPositionQueue = Queue.Synchronized(this.rawSetPositionQueue);
            this.commandThread = new Thread(commandLoop);
            this.commandThread.Name = "Command thread for " + videoPath;
            // A background thread does not keep the process alive once the windows close.
            this.commandThread.IsBackground = true;
            this.commandThread.Start();

            stopTimer.Tick += stopTimerTick;

            videoElement.BeginInit();

            //After some testing, I found this to be the most consistent way to load video without a delay
            videoElement.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;

            //Use the enhanced video renderer unless running Windows XP
            if (Environment.OSVersion.Version.Major > 5) {
                // Major version 5 covers XP; later versions use the enhanced renderer.
                videoElement.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.EnhancedVideoRenderer;
            } else { //Without this you can't see video in Windows XP
                videoElement.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
            }
            // MediaTime positions use 100 ns units, the same as TimeSpan ticks, which is why
            // startTime.Ticks is passed straight in as a media position.
            videoElement.PreferedPositionFormat = MediaPositionFormat.MediaTime;

            videoElement.HorizontalAlignment = HorizontalAlignment.Center;
            videoElement.VerticalAlignment = VerticalAlignment.Center;

            videoElement.Source = new Uri(videoPath);

            videoElement.EndInit();
        }

        #endregion //Constructors

        #region User Controls Methods

        public void SetVideoFill(Stretch fillType) {

            videoElement.Stretch = fillType;

        }

        #region Media Controls

        /// <summary>
        /// Commands to be used with the command queue
        /// </summary>
        private enum VideoCommand
        {
            play,
            pause,
            setPosition
        };

        public void Play()
        {
            if (commandQueue == null) return;
            // Enqueue comes before Set so that the woken thread finds the command.
            commandQueue.Enqueue(VideoCommand.play);
            Console.WriteLine("Placed a play command into the queue");

            // Essentially pulse the command thread
            commandWaitEvent.Set();
        }

        public void Pause()
        {
            if (commandQueue == null) return;
            commandQueue.Enqueue(VideoCommand.pause);
            Console.WriteLine("Placed a pause command in the queue");

            // Essentially pulse the command thread
            commandWaitEvent.Set();
        }

        public void SetMediaPosition(long newMediaPosition)
        {
            if (commandQueue == null) return;
            setPositionQueue.Enqueue(newMediaPosition);
            commandQueue.Enqueue(VideoCommand.setPosition);
            Console.WriteLine("Placed a setMediaPosition command to the queue");

            // Essentially pulse the command thread
            commandWaitEvent.Set();
        }

        #endregion //Media Controls

        #endregion //User Controls Methods

        #region Command Thread Methods

        /// <summary>
        /// Runs one command at a time. Each command polls every 40 ms until the element reports the
        /// change, so the next command starts from settled state.
        /// </summary>
        private void commandLoop()
        {
            while (true)
            {
                // Check to see if there's anything in the command queue
                if (commandQueue.Count > 0)
                {
                    VideoCommand command = (VideoCommand)commandQueue.Dequeue();
                
                    switch (command)
                    {
                        case VideoCommand.play:
                            oldMediaPosition = (long)videoElement.Dispatcher.Invoke(new getMediaPositionDelegate(getMediaPosition), null);
                            videoElement.Play();

                            while (oldMediaPosition == (long)videoElement.Dispatcher.Invoke(new getMediaPositionDelegate(getMediaPosition), null))
                            {
                                Thread.Sleep(40);
                            }
                            // With start 10 s, end 30 s and a 60 s duration, if playback reads
                            // 10.04 s once it starts moving, the timer interval is 19.96 s.
                            if (endTime < new TimeSpan((long)videoElement.Dispatcher.Invoke(new getMediaDurationDelegate(getMediaDuration), null)) && endTime.Ticks > startTime.Ticks)
                            {
                                TimeSpan timeUntilStop = endTime - new TimeSpan((long)videoElement.Dispatcher.Invoke(new getMediaPositionDelegate(getMediaPosition), null)) ;
                                if (timeUntilStop < TimeSpan.Zero) timeUntilStop = TimeSpan.Zero;
                                stopTimer.Interval = timeUntilStop;
                                stopTimer.Start();
                            }
                            Console.WriteLine("Play command executed");
                            break;
                        case VideoCommand.setPosition:
                            long newPosition = (long)setPositionQueue.Dequeue();
                            // Skips the seek when already there, since the wait loop below needs
                            // an exact match to finish.
                            if (newPosition == (long)videoElement.Dispatcher.Invoke(new getMediaPositionDelegate(getMediaPosition), null)) {
                                // We already got to the requested position
                                break;
                            }
                            videoElement.Dispatcher.Invoke(new setMediaPositionDelegate(setMediaPosition), newPosition);
                            // A playing video moves on past the new position at once, so only a
                            // paused one is waited for.
                            while (newPosition != (long)videoElement.Dispatcher.Invoke(new getMediaPositionDelegate(getMediaPosition), null)
                                && !(bool)videoElement.Dispatcher.Invoke(new getIsPlayingDelegate(getIsPlaying), null))
                            {
                                Thread.Sleep(40);
                            }
                            Console.WriteLine("Set position command execuuted");
                            break;
                        case VideoCommand.pause:
                            videoElement.Dispatcher.Invoke(
                                new pauseMediaElementDelegate(pauseMediaElement), null);
                            while ((bool)videoElement.Dispatcher.Invoke(new getIsPlayingDelegate(getIsPlaying), null))
                            {
                                Thread.Sleep(40);
                            }
                            // Stops the end timer so that a pending tick does not fire after a
                            // pause.
                            stopTimer.Stop();
                            Console.WriteLine("Pause command executed");
                            break;
                    }
                }
                else
                {
                    //The command queue is empty so suspend your job
                    Console.WriteLine("There are no more commands in the queue, so this thread will now suspend");
                    commandWaitEvent.Reset();
                    // Sleeps until Play, Pause or SetMediaPosition signals the event.
                    if (commandQueue.Count == 0) commandWaitEvent.WaitOne();
                }
            }
        }

        /// <summary>
        /// The following methods exist to access a delegate method that is not suspended by the command
        /// thread. By putting these calls in a method, we can call the method asynchronously so that it doesn't
        /// interfere with the command queue thread.
        /// </summary>
        /// <returns>Returns the current media position</returns>
        private long getMediaPosition()
        {
            // These helpers are called through Dispatcher.Invoke, because the element may only be
            // read or changed on its own thread.
            return videoElement.MediaPosition;
        }

        private void setMediaPosition(long position)
        {
            videoElement.MediaPosition = position;
        }

        private void pauseMediaElement()
        {
            // Asynchronously calls MediaUriElement.Pause()
            videoElement.Pause();
        }

        private bool getIsPlaying()
        {
            return videoElement.IsPlaying;
        }

        private long getMediaDuration()
        {
            return videoElement.MediaDuration;
        }
        

        // These are all delegate methods that will allow other methods to run asynchronously
        private delegate long getMediaPositionDelegate();
        private delegate void setMediaPositionDelegate(long position);
        private delegate void pauseMediaElementDelegate();
        private delegate bool getIsPlayingDelegate();
        private delegate long getMediaDurationDelegate();

        #endregion //Command Thread Methods

        #region Media Events

        // Methods that trigger upon certain events throughout playing the media file

        private void stopTimerTick(Object sender, EventArgs e)
        {
            // The seek runs immediately on this thread, while Pause and Play are only queued for
            // the command thread.
            if (AutoLoop)
            {
                Pause();
                setMediaPosition(startTime.Ticks);
                Play();
            }
            else
            {
                Pause();
            }
            // Stopping here makes the timer fire once per pass; the queued Play arms it again.
            stopTimer.Stop();
        }

        private void Element_MediaFailed(object sender, EventArgs e)
        {
            Console.WriteLine("Could not play selected video");
        }

        private void videoElement_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine(videoElement.CurrentPositionFormat);

        }
        
        private void videoElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (startTime != TimeSpan.Zero)
            {
                // All of these are queued, so the command thread runs play, pause, seek, play in
                // that order.
                if (videoInfo.GetFourCC() == "DIV3")
                {
                    // There was a really wierd bug with XVID encoded DIV3 avi files
                    // that caused the video to not play, even though the start and stop
                    // buttons changed. This line of code fixed it, but I have no idea why
                    // I did when I wrote this code. It fixes problems with null video stream
                    // renderers that did not effect the MJPG files.
                    Play();
                    Pause();
                }
                SetMediaPosition(startTime.Ticks);
            }
            Play();
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("-------------------------------------------------------------");
            if (videoElement.MediaPosition == startTime.Ticks)
            {
                Console.WriteLine("Not started yet");
            }
            else if (videoElement.MediaPosition < startTime.Ticks) //Just got into playing for the first time
            {
                Console.WriteLine("video just started playing so set to the requested position");
                videoElement.MediaPosition = startTime.Ticks;
            }
            else // All normal
            {
                Console.WriteLine("Video playing as normal");
            }


            Console.WriteLine("Video renderer : " + videoElement.VideoRenderer);
            Console.WriteLine("Position format : " + videoElement.CurrentPositionFormat);
            Console.WriteLine("Position timer : " + videoElement.MediaPosition);
            Console.WriteLine("-------------------------------------------------------------");
        }

        #endregion //Media Events

        #region Cleanup

        public void Dispose()
        {
            if (commandThread != null)
            {
                // Null when the constructor returned early for an unsupported file.
                commandThread.Abort();
            }
            videoElement.Stop();
            videoElement.Close();    
        }

        #endregion
    }
}
