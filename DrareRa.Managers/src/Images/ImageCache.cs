/*
 * Loads images and video thumbnails as WPF bitmaps and keeps them in one process-wide cache keyed
 * by file path or URL, so each source is decoded once. GetBitmapImage and GetBitmapSourceFromURL
 * check the cache first and then fall through to loadImage. loadImage resolves shortcuts, asks the
 * shell for a thumbnail when the path is a video, and otherwise decodes the file from a read-only
 * stream. A URL download is written to a temporary file and passes through the same loadImage
 * path. A failed load returns null and is never cached, so it is retried on the next request. The
 * other helpers convert between GDI+ bitmaps, WPF bitmap sources and encoded bytes or base-64
 * strings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Media.Imaging;
using NLog;
using DrareRa.Managers.Videos;
using Microsoft.WindowsAPICodePack.Shell;
using Image = System.Drawing.Image;
using System.Windows.Interop;
using System.Windows;
using Point = System.Drawing.Point;
using DrareRa.Core;
using DrareRa.Core.Utilities;

namespace DrareRa.Managers.Images
{
    // ImageCache is a thread-safe static store of BitmapImages
    public static class ImageCache
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by every caller and thread. Entries are only ever added with TryAdd and are never
        /// replaced or removed, so a cached image stays for the life of the process.
        /// </summary>
        private static ConcurrentDictionary<string, BitmapSource> images = new ConcurrentDictionary<string, BitmapSource>();
        /// <summary>
        /// Remembers the MIME type reported for each URL checked by IsImageURL, so that URL is
        /// queried over the network only once. A URL that returned no type is not stored and is
        /// queried again next time.
        /// </summary>
        private static Dictionary<string, string> mimeTypes = new Dictionary<string, string>();

        /// <summary>
        /// Semicolon-separated wildcard list. IsImage tests an extension by searching for it inside
        /// this string, so adding an extension here is enough for it to be recognised.
        /// </summary>
        public const string ImageFilterExtentsions = "*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff";
        public const string ImageFilter = "Image files|" + ImageFilterExtentsions; // RIP ico

        /// <summary>
        /// Null or empty names return null without touching the cache. If two threads miss the
        /// cache at once, both load the file. TryAdd keeps the first entry, and the other caller
        /// returns its own uncached copy.
        /// </summary>
        public static BitmapSource GetBitmapImage(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return null;

            if (images.ContainsKey(filename))
                return images[filename];

            BitmapSource image = loadImage(filename);
            if (image != null)
                images.TryAdd(filename, image);
            return image;
        }

        // Directly load the image from disk rather than pull it from the dictionary. This can be used for images such as application icons that are loaded multiple times
        private static BitmapSource loadImage(string filename)
        {
            // Shortcuts are followed first, so the video check and the image extension check see
            // the target's extension rather than the shortcut's.
            if (FileSystemUtilities.PathIsShortcut(filename))
            {
                filename = FileSystemUtilities.GetPathFromShortcut(filename);
            }
            if (VideoManager.IsVideo(filename))
            {
                try
                {
                    // Video files are not decoded here. The shell thumbnail provider supplies a
                    // GDI+ bitmap, which is converted to a WPF source, and any failure is logged
                    // and yields null.
                    ShellThumbnail sf = new ShellThumbnail();
                    BitmapSource videoThumbnail = ConvertBitmapToBitmapSource(sf.GetThumbnail(filename));
                    sf.Dispose();
                    return videoThumbnail;
                }
                catch (Exception ex)
                {
                    logger.Warn("Exception loading image", ex);
                    return null;
                }
            }
            else
            {
                // using stream ensures readonly and doesn't lock the file so you can modify it
                if (!IsImage(filename, ignoreExists: false))
                    return null;
                try
                {
                    BitmapImage empty = new BitmapImage(); // just to be on the safe side, initialize to empty BitmapImage

                    using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        empty.BeginInit();
                        // OnLoad makes EndInit read the whole stream into memory, so the using
                        // block can close the FileStream right after without breaking the bitmap.
                        empty.CacheOption = BitmapCacheOption.OnLoad;
                        empty.StreamSource = fs;
                        empty.EndInit();
                    }
                    // Freezing makes the bitmap immutable, which lets it be shared through the
                    // cache and read from other threads.
                    empty.Freeze();
                    return empty;
                }
                catch (Exception ex)
                {
                    logger.Warn("Could not generate bitmap image", filename, ex);

                    // Only an ArgumentException gets a second attempt. If the retry also fails, ex
                    // becomes the retry's exception, so the type test below judges that second
                    // failure.
                    if (ex is ArgumentException)
                    {
                        // Error from an unsupported colour profile. Try again without that setting.
                        try
                        {
                            BitmapImage empty = new BitmapImage(); // just to be on the safe side, initialize to empty BitmapImage

                            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                            {
                                empty.BeginInit();
                                empty.CacheOption = BitmapCacheOption.OnLoad;
                                empty.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                                empty.StreamSource = fs;
                                empty.EndInit();
                            }
                            empty.Freeze();
                            return empty;
                        }
                        catch (Exception ex2)
                        {
                            logger.Warn("Could not generate bitmap image without colour profile", nameof(filename), filename, ex2);
                            ex = ex2;
                        }
                    }

                    // Expected failures, such as a missing, unreadable or undecodable file, return
                    // null so the caller just shows no image. Anything else is rethrown. The bare
                    // throw rethrows the exception caught by the outer catch, which is the first
                    // one even when ex was replaced by the retry's exception.
                    if (ex is OutOfMemoryException || ex is FileNotFoundException || ex is NotSupportedException
                        || ex is DirectoryNotFoundException || ex is AccessViolationException || ex is IOException
                        )
                    {
                        logger.Warn("Could not generate bitmap image", filename, ex);
                        return null;
                    }

                    throw;

                }
            }
        }

        // Returns a base-64 encoded string of the image path. Intended for storing images in the database
        public static string GetImageString(string path)
        {
            // An empty string, not null, stands for no image, both for an empty path and for a
            // path that cannot be loaded.
            if (string.IsNullOrEmpty(path))
                return "";

            // Going through GetBitmapImage caches the image as a side effect of encoding it.
            BitmapSource bi = GetBitmapImage(path);
            if (bi == null)
                return "";
            byte[] image;

            JpegBitmapEncoder Image_Encoder = new JpegBitmapEncoder();
            Image_Encoder.Frames.Add(BitmapFrame.Create(bi));

            using (MemoryStream ms = new MemoryStream())
            {
                // JPEG at quality 80 of 100 keeps the stored string small, but it loses detail and
                // any alpha channel.
                Image_Encoder.QualityLevel = 80;
                Image_Encoder.Save(ms);
                image = ms.ToArray();
            }

            return Convert.ToBase64String(image);
        }

        // Takes the base-64 encoded image of an image and loads it into the thumbnail store
        public static void AddImageString(string filename, string imageString)
        {
            // Invalid base-64 makes FromBase64String throw a FormatException.
            if (imageString == null)
                throw new ArgumentNullException("imageString");

            byte[] image = Convert.FromBase64String(imageString);

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = new MemoryStream(image);
            // OnDemand keeps the MemoryStream as the source and decodes from it when pixels are
            // needed, so the stream is deliberately left open.
            bi.CacheOption = BitmapCacheOption.OnDemand;
            bi.EndInit();
            bi.Freeze();

            // TryAdd never overwrites. If the name is already cached, the decoded image is
            // discarded and the existing one stays.
            images.TryAdd(filename, bi);
        }

        /// <summary>
        /// allowShortcuts resolves a shortcut to its target before testing. ignoreExists skips the
        /// disk check, so a made-up name can be used just to test an extension, as IsImageURL and
        /// the URL download do.
        /// </summary>
        public static bool IsImage(string fileName, bool allowShortcuts = true, bool ignoreExists = false)
        {
            if (!FileSystemUtilities.IsValidPath(fileName))
                return false;
            if (allowShortcuts && FileSystemUtilities.PathIsShortcut(fileName))
            {
                fileName = FileSystemUtilities.GetPathFromShortcut(fileName);
            }
            // The extension includes the dot and is lower-cased, e.g. "Photo.PNG" gives ".png",
            // which is found inside the filter string.
            var ext = Path.GetExtension(fileName).ToLower();
            if (ext == "")
                return false;

            // specifically interested in knowing if image extension is recognized and the file exists
            return ImageFilterExtentsions.Contains(ext) && (File.Exists(fileName) || ignoreExists);
        }

        /// <summary>
        /// Determines if a Link is an Image by looking at the mime type in its response headers.
        /// </summary>
        public static bool IsImageURL(string fileName)
        {
            string mimeType = "";
            if (mimeTypes.ContainsKey(fileName))
                mimeType = mimeTypes[fileName];
            else
            {
                mimeType = WebUtilities.GetMimeType(fileName);
                if (string.IsNullOrEmpty(mimeType)) return false;
                mimeTypes.Add(fileName, mimeType);
            }
            // The MIME type is turned into an extension and tested on a dummy file name with
            // ignoreExists set, so only the extension decides and no file is touched.
            return IsImage("testExtenstion" + FileSystemUtilities.GetExtensionByContentType(mimeType), false, true);
        }

        // from https://stackoverflow.com/a/3081837
        public static BitmapSource ConvertBitmapToBitmapSource(Bitmap bitmap)
        {
            // GetHbitmap allocates a GDI bitmap handle that the garbage collector does not track.
            // The finally block frees it whether or not the conversion succeeds.
            var ptr = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(
                    ptr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally { Win32.DeleteObject(ptr); }
        }

        public static Bitmap ConvertBmpImageToBmp(BitmapSource source)
        {
            if (source == null)
                return null;

            // The output is 32-bit premultiplied ARGB at the source's pixel size. CopyPixels
            // writes straight into the locked GDI+ buffer of height × stride bytes, e.g. 100 rows
            // with a stride of 400 take 40000 bytes. The bits must be unlocked before the Bitmap
            // is used.
            var output = new Bitmap(source.PixelWidth, source.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            var data = output.LockBits(new System.Drawing.Rectangle(Point.Empty, output.Size), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            source.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            output.UnlockBits(data);
            return output;
        }

        public static BitmapSource CaptureStillFromWriteableBitmap(WriteableBitmap input)
        {
            // The back buffer is copied into a new stride × height array, so the returned source
            // is a still frame that does not change when the WriteableBitmap is drawn to later.
            byte[] backbufferBitmap = new byte[input.BackBufferStride * input.PixelHeight];
            input.CopyPixels(backbufferBitmap, input.BackBufferStride, 0);

            return BitmapSource.Create(input.PixelWidth, input.PixelHeight, input.DpiX, input.DpiY, input.Format,
                input.Palette, backbufferBitmap, input.BackBufferStride);
        }

        // UI images are currently loaded with GetBitmapSource method
        public static BitmapSource GetBitmapSourceFromURL(string url)
        {
            // URL results share the image cache with file paths. A failed download returns null
            // and is not cached, so it is attempted again on the next call.
            if (images.ContainsKey(url))
                return images[url];

            var returnImage = getBitmapSourceFromURL(url);
            if (returnImage == null)
                return null;
            images.TryAdd(url, returnImage);
            return images[url];
        }

        private static BitmapSource getBitmapSourceFromURL(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;

            BitmapSource returnImage = null;
            // GetTempFileName creates an empty .tmp file. The download is written to the same path
            // with the image's extension, so that loadImage's extension check passes, and both
            // paths are deleted in finally.
            string tempFile = Path.GetTempFileName();
            string createdTempFile = tempFile;
            HttpWebResponse response = null;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                // 30000 ms, i.e. 30 seconds, for the response.
                request.Timeout = 30000;

                response = (HttpWebResponse)request.GetResponse();
                // Only OK, Moved and Found responses with an image content type are written out.
                // In any other case nothing is written, the path keeps its .tmp extension, and
                // loadImage's extension check makes the result null.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Moved || response.StatusCode == HttpStatusCode.Found)
                {
                    if (response.ContentType.StartsWith("image", StringComparison.OrdinalIgnoreCase))
                    {
                        // download image into temp file
                        string ext = FileSystemUtilities.GetExtensionByContentType(response.ContentType);
                        // An image MIME type whose extension is not in the filter list gives up
                        // here. The finally block still closes the response and deletes the
                        // temporary file.
                        if (!IsImage("testExtenstion" + ext,false,true))
                            return null;

                        tempFile = Path.ChangeExtension(tempFile, ext);

                        using (Stream responseStream = response.GetResponseStream())
                        {
                            using (Stream targetStream = File.OpenWrite(tempFile))
                            {
                                byte[] buffer = new byte[4096];
                                int bytesRead;
                                // Copies in 4096-byte blocks until Read returns 0. The last Write
                                // then writes zero bytes.
                                do
                                {
                                    bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                                    targetStream.Write(buffer, 0, bytesRead);
                                } while (bytesRead != 0);
                            }
                        }
                    }
                }
                // Uses loadImage rather than GetBitmapImage, so the temporary path never enters
                // the cache. OnLoad has already read the whole file by the time it is deleted
                // below.
                returnImage = loadImage(tempFile);
            }
            catch (System.Exception ex)
            {
                // Network and decoding errors are logged and give null rather than propagating.
                logger.Warn(ex, "Error downloading file from URL");
            }
            finally
            {
                if (response != null)
                    response.Close();
                File.Delete(tempFile);
                if (createdTempFile != tempFile)
                    File.Delete(createdTempFile);
            }
            return returnImage;
        }


        /// <summary>
        /// PNG is lossless and keeps alpha, unlike the JPEG encoding in GetImageString.
        /// </summary>
        public static byte[] BitmapSourceAsArray(BitmapSource bitmapSource)
        {
            //convert image format
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
