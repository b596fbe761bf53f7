/*
 * Contract for a cache that returns a ThumbnailCacheItem for a path and accepts updated items.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.WindowsAPICodePack.Shell;
using NLog;
using NLog.Targets;

namespace DrareRa.Managers.Images
{
    public interface IThumbnailCache
    {
        ThumbnailCacheItem GetThumbnail(string path);
        void UpdateThumbnail(ThumbnailCacheItem icon);
    }
}
