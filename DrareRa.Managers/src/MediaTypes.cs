using System;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace DrareRa.Managers
{
    [TypeConverter(typeof(MediaTypeConverter))]
    public enum MediaTypes
    {
        /// <summary>
        /// File and Network tell consumers whether the value is a path or a URI.
        /// </summary>
        File, // Typically used for direct filepath specification - in this case, the value specified should be an absolute filepath in String form
        Network, // Typically used for network stream of video and/or audio - in this case, the value specified should be an absolute URI in String form
        // Other names the media view models and service items gave File (FileSystem, Video) and
        // Network (HTTP, MediaStream); they now use File and Network.
        FileSystem,
        HTTP,
        Video,
        MediaStream
    }


}
