/*
 * Abstract base for user controls that show a live video stream. Subclasses must supply Dispose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DrareRa.WPFMediaKit.DirectShow.Controls;
using System.Windows.Media.Animation;
using DirectShowLib;
using DrareRa.WPFMediaKit.DirectShow.MediaPlayers;

namespace DrareRa.Video
{
	public abstract class VideoStreamPlayer : UserControl, IDisposable
    {
        protected VideoStreamPlayer()
        {
        }
        public abstract void Dispose();
	}
}
