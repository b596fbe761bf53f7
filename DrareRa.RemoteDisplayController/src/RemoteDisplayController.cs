/*
 * Drives one remote display over TCP. A background thread connects to the display's endpoint,
 * sends queued messages and reads replies, while the public handlers turn display, logo, alert,
 * margin and stage settings into messages and add them to a shared queue. Every frame in both
 * directions is an 8-byte BitConverter length followed by that many bytes, and outgoing bodies are
 * the message's serialized string encoded as UTF-16. The loop sends only when no incoming data is
 * waiting, pings the display after a stretch of silence, and drops the connection if the ping also
 * goes unanswered. Disconnect lets the loop drain the queue before it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using DrareRa.ScreenController;
using System.Net.Sockets;
using System.Threading;
using DrareRa.DataStructures;
using System.IO;
using DrareRa.Resources;
using DrareRa.Logging;
using DrareRa.Video;
using DrareRa.PowerPoint;
using System.Windows.Media.Imaging;
using System.Windows;

namespace DrareRa.RemoteDisplayController
{
    /// <summary>
    /// Every display and stage-display call is forwarded as a queued message; no public method
    /// writes to the socket itself.
    /// </summary>
    public class RemoteDisplayController : IDisplay, IDisposable, IStageDisplay
    {
        public IPEndPoint IpPoint;
        private Point presentationDisplaySize;
        /// <summary>
        /// Last info reported by the display. The loop compares each DisplayInformation reply
        /// against its IP and port, and replaces it when the host name, user name or size change.
        /// </summary>
        public DisplayInfoMessage DisplayInfo;

        private TcpClient client;
        /// <summary>
        /// Passed to the constructor of every outgoing message.
        /// </summary>
        public int DisplayListenPort;
        /// <summary>
        /// Written by the loop thread: true once the connect succeeds, false if it fails or when
        /// the loop ends.
        /// </summary>
        public bool Connected;

        /// <summary>
        /// Raised on the loop thread when the connection ends while keepAlive is still true. It is
        /// not raised after Disconnect, or when the first connect fails.
        /// </summary>
        public event EventHandler Disconnected;

        public event DisplayInfoEventHandler DisplayInfoUpdated;

        public RemoteDisplayController(DisplayInfoMessage display)
        {
            IpPoint = new IPEndPoint(display.IpAddress, display.Port);
            DisplayInfo = display;
            DisplayListenPort = 3001;

            messageQueue = new Queue<Message>();
            // Connecting and blocking reads run on this thread, so callers only ever enqueue.
            loopThread = new Thread(DisplayLoop);
            loopThread.Start();
            keepAlive = true;
        }

        private bool keepAlive;
        private Thread loopThread;
        /// <summary>
        /// Shared by callers and the loop thread; enqueue and dequeue both lock on it.
        /// </summary>
        private Queue<Message> messageQueue;
        private void DisplayLoop()
        {
            client = new TcpClient();
            try
            {
                client.Connect(IpPoint);
                Connected = true;
            }
            catch (SocketException e)
            {
                Connected = false;
                // Returns without raising Disconnected, and anything already queued is never sent.
                return;
            }

            NetworkStream ns = client.GetStream();
            // Counts idle 50 ms passes since data last arrived or since the last ping was queued.
            int noResponseCount = 0;
            bool waitingForResponse = false;
            byte[] b = new byte[1024];
            long bytesToRead;
            byte[] sizeBuffer = new byte[8];
            byte[] readBuffer = new byte[8192];
            // After Disconnect the loop keeps running until the queue is empty, so messages queued
            // just before it still go out.
            while (keepAlive || messageQueue.Count > 0)
            {
                if (client.Connected && noResponseCount < 100)
                {
                    // Incoming data takes priority; queued messages wait until nothing is pending
                    // to read.
                    if (ns.DataAvailable)
                    {
                        // Any incoming frame, whatever its type, counts as a reply to a pending
                        // ping.
                        noResponseCount = 0;
                        waitingForResponse = false;
                        try
                        {
                            int sizeRead = 0;
                            // Read may return fewer bytes than asked, so the 8-byte prefix is
                            // filled in a loop; a zero read means the peer closed.
                            while (sizeRead < 8)
                            {
                                int n = ns.Read(sizeBuffer, sizeRead, 8 - sizeRead);
                                if (n <= 0)
                                    throw new IOException();
                                sizeRead += n;
                            }
                            // The length is read in this machine's byte order, the same way the
                            // send side writes it with BitConverter.GetBytes.
                            bytesToRead = BitConverter.ToInt64(sizeBuffer, 0);
                            // A negative length or one above int.MaxValue ends the connection
                            // rather than attempting the read.
                            if (bytesToRead < 0 || bytesToRead > int.MaxValue)
                                break;
                            using (MemoryStream received = new MemoryStream())
                            {
                                while (bytesToRead > 0)
                                {
                                    // Reads at most 8192 bytes per call; for example, a 20000-byte
                                    // body takes at least three reads (8192, 8192, 3616).
                                    int readSize = ns.Read(readBuffer, 0, (int) Math.Min(bytesToRead, readBuffer.Length));
                                    if (readSize <= 0)
                                        throw new IOException();
                                    received.Write(readBuffer, 0, readSize);
                                    bytesToRead -= readSize;
                                }
                                b = received.ToArray();
                            }
                        }
                        catch
                        {
                            // Any read failure, including the peer closing mid-frame, ends the
                            // loop and closes the connection.
                            break;
                        }
                        MessageType messageType;
                        try
                        {
                            // Only the type is read from a base Message first, and the body is
                            // parsed again as the specific type below. A body that cannot be
                            // parsed is skipped and the connection stays open.
                            messageType = Message.Deserialise(typeof(Message), b).MessageType;
                        }
                        catch
                        {
                            continue;
                        }
                        // Only DisplayInformation replies are acted on; frames of any other type
                        // are dropped.
                        switch (messageType)
                        {
                            case MessageType.DisplayInformation:
                                DisplayInfoMessage info;
                                try
                                {
                                    info = DisplayInfoMessage.Deserialise(b);
                                }
                                catch
                                {
                                    break;
                                }
                                if (info.IpAddress != DisplayInfo.IpAddress || info.Port != DisplayInfo.Port)
                                    client.Close();
                                if (info.HostName != DisplayInfo.HostName || info.UserName != DisplayInfo.UserName || info.DisplayHeight != DisplayInfo.DisplayHeight || info.DisplayWidth != DisplayInfo.DisplayWidth)
                                {
                                    // Raised on the loop thread before DisplayInfo is replaced, so
                                    // handlers still see the previous values through DisplayInfo.
                                    if(DisplayInfoUpdated != null)
                                        DisplayInfoUpdated(this, new DisplayInfoEventArgs(info));
                                    DisplayInfo = info;
                                }
                                break;
                        }
                    }
                    else if (messageQueue.Count > 0)
                    {
                        try
                        {
                            Message next;
                            lock (messageQueue)
                                next = messageQueue.Dequeue();
                            // The length prefix is the byte count, not the character count: a
                            // three-character string becomes 6 UTF-16 bytes and is sent with a
                            // prefix of 6.
                            byte[] buffer = Encoding.Unicode.GetBytes(next.Serialize());
                            ns.Write(BitConverter.GetBytes(buffer.LongLength), 0, 8);
                            ns.Write(buffer, 0, buffer.Length);
                            ns.Flush();
                            Thread.Sleep(20);
                        }
                        catch (SocketException e)
                        {
                            break;
                        }
                        catch (IOException e)
                        {
                            break;
                        }
                    }
                    else if (noResponseCount > 40 && !waitingForResponse)
                    {
                        Message message = new Message();
                        message.MessageType = MessageType.Ping;
                        SendMessage(message);
                        waitingForResponse = true;
                        noResponseCount = 0;
                    }
                    else
                    {
                        // While a ping is outstanding, another 41 idle passes without any incoming
                        // data end the connection.
                        if (noResponseCount > 40)
                        {
                            break;
                        }
                        else
                        {
                            noResponseCount++;
                            Thread.Sleep(50);
                        }
                    }
                }
                else
                    break;
            }
            // Reached on every exit from the loop except a failed first connect.
            client.Close();
            Connected = false;
            if (Disconnected != null && keepAlive)
                Disconnected(this, new EventArgs());
        }

        /// <summary>
        /// Only enqueues; the loop thread does the sending, so once the loop has ended, anything
        /// queued here stays unsent.
        /// </summary>
        private void SendMessage(Message message)
        {
            lock (messageQueue)
                messageQueue.Enqueue(message);
        }

        public void Disconnect()
        {
            // Does not close the socket; the loop finishes the queue, then closes without raising
            // Disconnected.
            keepAlive = false;
        }

        public Point GetPresentationDisplaySize()
        {
            return presentationDisplaySize;
        }

        public void SetPresentationDisplaySize(object sender, SetPresentationDisplayScreenArgs args)
        {
            // The size is stored before the message is queued, so GetPresentationDisplaySize
            // returns the last requested size, not one confirmed by the display.
            presentationDisplaySize = new Point(args.ScreenWidth, args.ScreenHeight);
            SetPresentationDisplayScreenMessage message = new SetPresentationDisplayScreenMessage(DisplayListenPort);
            message.DisplayScreenWidth = args.ScreenWidth;
            message.DisplayScreenHeight = args.ScreenHeight;

            SendMessage(message);
        }

        public void ApplySettings(object sender, ApplySettingsArgs args)
        {
            DisplayLayersMessage message = new DisplayLayersMessage(DisplayListenPort);
            // The layers are copied into a new list so that replacing entries below leaves the
            // caller's Layers unchanged.
            LayerSettings[] sLayers = new LayerSettings[args.Display.Layers.Count];
            args.Display.Layers.CopyTo(sLayers);
            message.Display = new DisplaySettings();
            message.Display.BackgroundColor = args.Display.BackgroundColor;
            message.Display.SubTitle = args.Display.SubTitle;
            message.Display.Title = args.Display.Title;
            message.Display.Layers = sLayers.ToList();

            for (int i = 0; i < message.Display.Layers.Count; i++)
            {
                // A video layer is sent as an image layer holding the video's cached thumbnail,
                // keeping its border, background, depth, level, margin, fill type, opacity and
                // visibility.
                if (message.Display.Layers[i].Type == DataStructures.LayerType.Video)
                {
                    // Casts the caller's layer at the same index, since the copy holds the same
                    // objects in the same order.
                    VideoLayerSettings vLayer = (VideoLayerSettings) args.Display.Layers[i];
                    ImageLayerSettings iLayer = new ImageLayerSettings(VideoThumbnailCache.getThumbnail(vLayer.VideoLocation));
                    iLayer.BorderColor = vLayer.BorderColor;
                    iLayer.BorderWidth = vLayer.BorderWidth;
                    iLayer.BackgroundColor = vLayer.BackgroundColor;
                    iLayer.Depth = vLayer.Depth;
                    iLayer.Level = vLayer.Level;
                    iLayer.Margin = vLayer.Margin;
                    iLayer.FillType = vLayer.FillType;
                    iLayer.Opacity = vLayer.Opacity;
                    iLayer.Visible = vLayer.Visible;
                    message.Display.Layers[i] = iLayer;
                }
                // A PowerPoint layer is sent as an image layer drawn from its thumbnail path at
                // its current step.
                if (message.Display.Layers[i].Type == DataStructures.LayerType.PowerPoint)
                {
                    PowerPointLayerSettings pLayer = (PowerPointLayerSettings)args.Display.Layers[i];
                    BitmapImage img = PowerpointController.DrawOnStep(pLayer.ThumbnailPath, pLayer.Step);
                    ImageLayerSettings iLayer = new ImageLayerSettings(img);
                    iLayer.Margin = pLayer.Margin;
                    iLayer.BorderColor = pLayer.BorderColor;
                    iLayer.BorderWidth = pLayer.BorderWidth;
                    iLayer.BackgroundColor = pLayer.BackgroundColor;
                    iLayer.Depth = pLayer.Depth;
                    iLayer.Level = pLayer.Level;
                    iLayer.Margin = pLayer.Margin;
                    iLayer.Opacity = pLayer.Opacity;
                    iLayer.Visible = pLayer.Visible;
                    message.Display.Layers[i] = iLayer;
                }
            }
            message.Transition = args.Transition;
            message.DisplayType = args.Type;
            
            SendMessage(message);
        }

        public void SetDisplayState(object sender, SetDisplayStateArgs args)
        {
            SetDisplayStateMessage message = new SetDisplayStateMessage(DisplayListenPort);
            message.State = args.State;
            message.Seconds = args.Seconds;

            SendMessage(message);
        }

        public void SetLogo(object sender, SetLogoArgs args)
        {
            SetLogoMessage message = new SetLogoMessage(DisplayListenPort);
            try
            {
                // If the file cannot be loaded as an image, the error is ignored and the message
                // is still sent with its fill type but no image data.
                message.ImageStream = Helper.ImageToString(new System.Windows.Media.Imaging.BitmapImage(new Uri(args.FilePath)));
            }
            catch (Exception e)
            {
            }
            message.FillType = args.FillType;

            SendMessage(message);
        }

        public void RefreshDisplay()
        {
            Message message = new Message(DisplayListenPort);
            // A plain base message carrying only its type and the listen port.
            message.MessageType = MessageType.RefreshDisplay;

            SendMessage(message);
        }

        public void SetMargins(object sender, SetMarginsArgs args)
        {
            SetMarginsMessage message = new SetMarginsMessage(DisplayListenPort);
            message.Margins = args.Margins;

            SendMessage(message);
        }

        public void DisplayAlert(object sender, DisplayAlertArgs args)
        {
            DisplayAlertMessage message = new DisplayAlertMessage(DisplayListenPort);
            message.Settings = args.Alert;
            message.Type = args.Type;
            SendMessage(message);
        }

        public void ConfigureStageDisplay(object sender, StageConfigArgs args)
        {
            ConfigureStageDisplayMessage message = new ConfigureStageDisplayMessage(DisplayListenPort);
            message.Configuration = args.Configuration;

            SendMessage(message);
        }


        public void Dispose()
        {
            // Returns at once without waiting for the loop thread, which keeps sending queued
            // messages before it closes.
            Disconnect();
        }



        public void HideAllAlertBars(object sender, EventArgs e)
        {
            HideAllAlertBarsMessage message = new HideAllAlertBarsMessage(DisplayListenPort);

            SendMessage(message);
        }
    }
}
