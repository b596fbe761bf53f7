/*
 * Keeps process-wide, per-path caches of images loaded from disk: GDI+ thumbnails at a fixed
 * height, faded GDI+ thumbnails at a caller-chosen height, WPF bitmaps, and yes/no results of
 * whether a file opens as an image. All caches are static dictionaries keyed by the path string
 * exactly as passed, so the same file under a differently written path gets a separate entry.
 * DeleteImage, RenamedImage and RefreshImage keep the thumbnail and bitmap caches in step with
 * file changes. When a file cannot be read, the getters return a placeholder image rather than
 * throwing, and that placeholder is not stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Interop;
using WPFMedia = System.Windows.Media;

namespace DrareRa.Images
{
    public static class ImageCache
    {
        /// <summary>
        /// Thumbnails at THUMBNAIL_HEIGHT, filled by GetThumbnail; the Image objects stay alive for
        /// as long as they remain in the dictionary.
        /// </summary>
        private static Dictionary<string, Image> imageThumbnails = new Dictionary<string, Image>();
        /// <summary>
        /// Faded thumbnails are keyed by path alone, so the height passed on the first request for
        /// a file decides the cached size.
        /// </summary>
        private static Dictionary<string, Image> imageThumbnailsFaded = new Dictionary<string, Image>();
        /// <summary>
        /// In the code shown, entries are added only through AddBitmapImage; GetBitmapImage only
        /// reads from this dictionary.
        /// </summary>
        private static Dictionary<string, BitmapImage> bitmapImages = new Dictionary<string, BitmapImage>();
        /// <summary>
        /// Caches both successes and failures, so a file is opened at most once per path by
        /// TestImage.
        /// </summary>
        private static Dictionary<string, Boolean> TestedImages = new Dictionary<string, Boolean>();

        public static Image GetThumbnail(string filename)
        {
            if (!imageThumbnails.ContainsKey(filename))
            {
                try
                {
                    using (Image originalImage = Image.FromFile(filename))
                    {
                        // Keeps the aspect ratio at a fixed height; for example, an 800x600 image
                        // gives (800/600)*150 = 200, so the thumbnail is 200x150.
                        Rectangle newSize = new Rectangle(0, 0, (int)((double)originalImage.Width / (double)originalImage.Height * THUMBNAIL_HEIGHT), THUMBNAIL_HEIGHT);
                        imageThumbnails.Add(filename, originalImage.GetThumbnailImage(newSize.Width, newSize.Height,new Image.GetThumbnailImageAbort(thumbnailCallback), IntPtr.Zero));
                    }
                }
                catch (Exception ex)
                {
                    //File wasn't an image, return an empty thumbnail.
                    if (ex is OutOfMemoryException || ex is FileNotFoundException || ex is DirectoryNotFoundException)
                    {
                        // Failures are not cached, so each later call tries the file again and
                        // returns a new blank 112x150 bitmap; Image.FromFile reports an unreadable
                        // format as OutOfMemoryException.
                        return new Bitmap(112, THUMBNAIL_HEIGHT);
                    }
                    throw;
                }
            }
            return imageThumbnails[filename];
        }

        public static void ClearThumbnails()
        {
            imageThumbnails.Clear();
        }

        /// <summary>
        /// Passed as the abort delegate that GetThumbnailImage requires; returning false means
        /// thumbnail creation is never cancelled.
        /// </summary>
        private static bool thumbnailCallback()
        {
            return false;
        }

        public static BitmapImage GetBitmapImage(string filename)
        {
            if (!bitmapImages.ContainsKey(filename))
            {
                try
                {
                    BitmapImage tempBitmap = new BitmapImage();
                    using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        tempBitmap.BeginInit();
                        // OnLoad decodes the whole stream during EndInit, which lets the using
                        // block close the file right afterwards without breaking the bitmap.
                        tempBitmap.CacheOption = BitmapCacheOption.OnLoad;
                        tempBitmap.StreamSource = stream;
                        tempBitmap.EndInit();
                    }
                    return tempBitmap;
                }
                catch (Exception ex)
                {
                    if (ex is OutOfMemoryException || ex is FileNotFoundException || ex is NotSupportedException  || ex is DirectoryNotFoundException)
                    {
                        //If it was an error, return a black bitmap.
                        BitmapSource source = BitmapSource.Create(10, 10, 96, 96, PixelFormats.Indexed1, BitmapPalettes.WebPalette, new byte[50], 2);

                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                        MemoryStream memoryStream = new MemoryStream();
                        BitmapImage bImg = new BitmapImage();

                        encoder.Frames.Add(BitmapFrame.Create(source));
                        encoder.Save(memoryStream);

                        bImg.BeginInit();
                        // The placeholder is decoded from a copy of the encoded JPEG bytes, which
                        // is why the first stream can be closed below.
                        bImg.StreamSource = new MemoryStream(memoryStream.ToArray());
                        bImg.EndInit();

                        memoryStream.Close();

                        return bImg;
                    }
                    throw;
                }
            }
            else
            {
                return bitmapImages[filename];
            }
        }

        public static void ClearCaches()
        {
            imageThumbnails.Clear();
            bitmapImages.Clear();
        }

        static public void DeleteImage(string filename)
        {
            bitmapImages.Remove(filename);
            imageThumbnails.Remove(filename);
        }

        static public void RenamedImage(string oldFilename, string newFilename)
        {
            if (oldFilename != newFilename)
            {
                // An entry already cached under the new name is kept, and the old entry is dropped
                // either way.
                if (bitmapImages.ContainsKey(oldFilename) && !bitmapImages.ContainsKey(newFilename)) bitmapImages.Add(newFilename, bitmapImages[oldFilename]);
                bitmapImages.Remove(oldFilename);

                if (imageThumbnails.ContainsKey(oldFilename) && !imageThumbnails.ContainsKey(newFilename)) imageThumbnails.Add(newFilename, imageThumbnails[oldFilename]);
                imageThumbnails.Remove(oldFilename);
            }
        }

        public static Image GetThumbnailFade(string filename, int imageHeight)
        {
            if (!imageThumbnailsFaded.ContainsKey(filename))
            {
                try
                {
                    using (Image originalImage = Image.FromFile(filename))
                    {
                        var newSize = new Rectangle(0, 0, (int)((double)originalImage.Width / (double)originalImage.Height * imageHeight), imageHeight);
                        var thumbnailImage = originalImage.GetThumbnailImage(newSize.Width, newSize.Height, new Image.GetThumbnailImageAbort(thumbnailCallback), IntPtr.Zero);

                        var g = System.Drawing.Graphics.FromImage(thumbnailImage);
                        // A pen twice the image width drawn along the diagonal covers every pixel,
                        // so the whole thumbnail is overlaid with partly transparent white (alpha
                        // 120 of 255).
                        var p = new System.Drawing.Pen(System.Drawing.Color.FromArgb(120, 255, 255, 255), thumbnailImage.Width * 2);
                        g.DrawLine(p, -1, -1, thumbnailImage.Width, thumbnailImage.Height);
                        g.Save();
                        g.Dispose();
                        
                        imageThumbnailsFaded.Add(filename, thumbnailImage);
                        
                    }
                }
                catch (Exception ex)
                {
                    //File wasn't an image, return an empty thumbnail.
                    if (ex is OutOfMemoryException || ex is FileNotFoundException || ex is DirectoryNotFoundException)
                    {
                        // The placeholder is three quarters as wide as it is tall; for example, a
                        // height of 200 gives a 150x200 blank bitmap.
                        return new Bitmap((int)(imageHeight * .75), imageHeight);
                    }
                    throw;
                }
            }
            return imageThumbnailsFaded[filename];
        }


        /// <summary>
        /// Drops the bitmap and thumbnail entries, then rebuilds only the thumbnail; the bitmap
        /// stays absent until it is added again.
        /// </summary>
        public static void RefreshImage(string filename)
        {
            DeleteImage(filename);
            GetThumbnail(filename);
        }

        public static void AddBitmapImage(BitmapImage tempBitmap, string videoPath)
        {
            // The first bitmap stored for a path wins, and later calls with the same path are
            // ignored.
            if (!bitmapImages.ContainsKey(videoPath)) bitmapImages.Add(videoPath, tempBitmap);
        }

        public static bool ContainImage(string videoPath)
        {
            return bitmapImages.ContainsKey(videoPath);
        }

        public static BitmapImage ConvertBmpToBmpImage(System.Drawing.Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                // Save leaves the stream at its end, so it must be rewound before the BitmapImage
                // reads it.
                memory.Position = 0;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // Frozen after an OnLoad decode, the image no longer depends on the disposed
                // stream and cannot be changed afterwards.
                bitmapImage.Freeze();

                return bitmapImage;
            }
        }

        public static bool TestImage(string filename)
        {
            if (TestedImages.ContainsKey(filename))
            {
                return TestedImages[filename];
            }
            try
            {
                using (Image originalImage = Image.FromFile(filename))
                {
                }
                TestedImages.Add(filename, true);
                return true;
            }
            catch (Exception)
            {
                TestedImages.Add(filename, false);
                return false;
            }
        }

        private const int THUMBNAIL_HEIGHT = 150;
    }
}
