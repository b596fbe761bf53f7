/*
 * Shares live capture devices, keyed by device path. The first request for a path builds a
 * VideoCaptureElement and places it in one static InvisibleWindow so it renders. Every request,
 * including the first, records the owner and returns a cloned D3D renderer of that element. Owners
 * are held as weak references, and DropReference removes an owner; when none are left, the element
 * leaves the window and the dictionary. The static constructor creates a WPF window, so the first
 * access must happen on a thread that can create WPF windows.
 */
using DrareRa.Managers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WPFMediaKit.DirectShow.Controls;

namespace DrareRa.Managers.Videos
{
    /// <summary>
    /// <para>Used to Handle streams such as cameras, Capture cards and other easy to access live media</para>
    /// <para>Singleton Object to manage the loading of D3DRenderer instances</para>
    /// <para>if this is not accessed the stream sizes cannot be set. Automatically loads the necessary VideoCaptureElement etc</para>
    /// <para>Each stream is kept loaded and reused when a new request is made</para>
    /// </summary>
    public static class StreamManager
    {
        /// <summary>
        /// Pairs a capture element with its owners. The owners are held as weak references, so an
        /// owner that is garbage-collected without calling DropReference drops out the next time
        /// the list is cleaned.
        /// </summary>
        private class streamInfo
        {
            public readonly VideoCaptureElement Element;
            public readonly List<WeakReference> Users;
            public streamInfo(VideoCaptureElement element)
            {
                Element = element;
                Users = new List<WeakReference>();
            }
            public void RemoveReference(object obj)
            {
                // Stepping the index back after RemoveAt re-checks the entry that shifted into
                // that slot. This removes every entry for the object, so an owner added twice is
                // removed by a single call.
                for (int i = 0; i < Users.Count; i++)
                {
                    if (Users[i].Target == obj)
                    {
                        Users.RemoveAt(i);
                        i -= 1;
                    }
                }
                // Also purges owners that have been collected, so the Users.Count check in
                // DropReference counts only live owners.
                cleanReferences();
            }
            public void AddReference(object obj)
            {
                // Duplicates are allowed; the same owner registered twice gets two entries.
                Users.Add(new WeakReference(obj));
                cleanReferences();
            }
            private void cleanReferences()
            {
                for (int i = 0; i < Users.Count; i++)
                {
                    if (Users[i].Target == null)
                    {
                        Users.RemoveAt(i);
                        i -= 1;
                    }
                }
            }
        }
        /// <summary>
        /// Maps each device path to its single shared element and owners; entries are added by
        /// GetStream and removed by DropReference.
        /// </summary>
        private static readonly Dictionary<string, streamInfo> initialisedStreams;
        private static readonly InvisibleWindow window;
        static StreamManager()
        {
            initialisedStreams = new Dictionary<string, streamInfo>();
            // One hidden window hosts every capture element, so the elements are in a visual tree
            // and keep running.
            window = new InvisibleWindow
            {

                Visibility = System.Windows.Visibility.Visible,
            };
        }

        public static D3DRenderer GetStream(string path, object owner)
        {
            if (initialisedStreams.ContainsKey(path))
            {
                initialisedStreams[path].AddReference(owner);
                // Each caller gets its own renderer clone, while the single capture element
                // underneath is shared.
                return (D3DRenderer)initialisedStreams[path].Element.CloneD3DRenderer();
            }
            VideoCaptureElement element = new();
            // BeginInit/EndInit set the source as a single initialisation rather than as a
            // property change on a running element.
            element.BeginInit();
            element.VideoCaptureSource = path;
            element.EndInit();
            initialisedStreams.Add(path, new streamInfo(element));
            // Without being hosted in a window the element would not be part of a visual tree.
            window.AddContent(element);
            // The path is now in the dictionary, so the recursive call takes the first branch,
            // records the owner and returns a clone; the recursion is one level deep.
            return GetStream(path, owner);
        }
        public static void SetStreamSize(string path, int width, int height)
        {
            // Paths with no entry are ignored, so a size can only be applied after GetStream has
            // created the stream.
            if (!initialisedStreams.ContainsKey(path))
            {
                return;
            }
            initialisedStreams[path].Element.DesiredPixelWidth = width;
            initialisedStreams[path].Element.DesiredPixelHeight = height;
        }

        public static void ShowStreamProperies(string path)
        {
            if (!initialisedStreams.ContainsKey(path))
            {
                return;
            }
            initialisedStreams[path].Element.ShowPropertyPage();
        }

        public static List<string> GetAvaliableStreams()
        {

            // The device paths returned here are the keys that GetStream and the other methods
            // expect.
            return MultimediaUtil.VideoInputDevices.Select((device) => device.DevicePath).ToList();
        }
        /// <summary>
        /// Used to remove an owner from streams.
        /// If no owners exists then the stream is disposed of
        /// </summary>
        /// <param name="path">path to the stream</param>
        /// <param name="owner">Owner to remove from the list</param>
        public static void DropReference(string? path, object owner)
        {
            if (path == null)
            {
                return;
            }
            if (!initialisedStreams.ContainsKey(path))
            {
                return;
            }
            initialisedStreams[path].RemoveReference(owner);
            // The count is read after RemoveReference has purged collected owners, so a stream
            // whose owners were all garbage-collected is also removed here.
            if (initialisedStreams[path].Users.Count == 0)
            {
                window.RemoveContent(initialisedStreams[path].Element);
                initialisedStreams.Remove(path);
            }
        }

        public static Size GetStreamSize(string path)
        {
            if (!initialisedStreams.ContainsKey(path))
            {
                // An unknown path gives a 0×0 size.
                return new Size();
            }
            return new Size(initialisedStreams[path].Element.NaturalVideoWidth, initialisedStreams[path].Element.NaturalVideoHeight);
        }

        public static string GetStreamName(string path)
        {
            // Looks the name up again from the current device list, and returns an empty string
            // when no device has this path.
            return MultimediaUtil.VideoInputDevices.Where(device => device.DevicePath == path).Select(device => device.Name).FirstOrDefault() ?? "";
        }

    }
}
