/*
 * Holds the settings models used to compose displayed slides, and manages image sets on disk.
 * DisplaySettings collects an ordered list of image and text layers over a background colour,
 * while FontSettings and ShadowSettings describe how text is drawn and compared. ImageSet mirrors
 * a folder under a database location as an ordered list of ImageData. SaveImageSetToDatabase
 * writes list changes back by renumbering every file, so each file's prefix follows list order.
 * ImageData tracks one file's path, display name and extension, and reports each path change to
 * Images.ImageCache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using DrareRa.Resources;

namespace DrareRa.DataStructures
{
    public class DisplaySettings
    {
        public Color BackgroundColor;
        /// <summary>
        /// Layers are appended in the order the Add methods are called; each layer's Level and
        /// Depth record where it sits.
        /// </summary>
        public List<LayerSettings> Layers;

    #region Constructor

        public DisplaySettings()
        {
            Layers = new List<LayerSettings>();
            BackgroundColor = Colors.Black;
        }

    #endregion

    #region Standard Functions

        /// <summary>
        /// Background images keep the layer's default fill and margins.
        /// </summary>
        public void AddBackgroundImage(string filename)
        {
            ImageLayerSettings imageLayer = new ImageLayerSettings(filename);
            imageLayer.Level = LayerLevel.Background;
            Layers.Add(imageLayer);
        }

        public void AddForegroundImage(string filename, ImageStyle style, Thickness margins)
        {            
            ImageLayerSettings imageLayer = new ImageLayerSettings(filename);
            imageLayer.FillType = style.FillType;
            imageLayer.Margin = margins;
            imageLayer.Level = LayerLevel.Foreground;
            Layers.Add(imageLayer);
        }

        public void AddTextLayer(string lyrics, TextStyle style, Thickness margins)
        {
            // The font comes from style.Font through BuildTextLayer, and Wrap and AutoSize come
            // from the style.
            TextLayerSettings textLayer = BuildTextLayer(lyrics, style.Font, margins);
            textLayer.Wrap = style.Wrap;
            textLayer.AutoSize = style.AutoSize;
            Layers.Add(textLayer);
        }

        /// <summary>
        /// Static, so a text layer can be built without a DisplaySettings instance. The layer is
        /// built with a fresh default FontSettings, then given the caller's font object itself.
        /// </summary>
        public static TextLayerSettings BuildTextLayer(string text, FontSettings fontSettings, Thickness margins)
        {
            TextLayerSettings lyricTextLayer = new TextLayerSettings(text, new FontSettings());
            lyricTextLayer.TextFont = fontSettings;
            lyricTextLayer.Level = LayerLevel.Foreground;
            lyricTextLayer.Margin = margins;
            return lyricTextLayer;
        }

        public void AddCopyrightInformation(Song song, Song.Verse verse, LicenceSettings licence, FontSettings fontSettings, Thickness margins, string token)
        {
            // The token is expanded in stages: song fields first, then verse fields, then the
            // custom key settings-licence, filled with the licence's string form. Leading and
            // trailing line breaks and spaces are trimmed off the result.
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("settings-licence", licence.ToString());
            string contents = TokenManager.FormatCustom(TokenManager.FormatForVerse(TokenManager.FormatForSong(token, song), verse), args).Trim(new char[] { '\r', '\n', ' ' });

            TextLayerSettings copyrightTextLayer = new TextLayerSettings(contents, fontSettings);
            copyrightTextLayer.Level = LayerLevel.Background;
            copyrightTextLayer.Depth = 1;
            copyrightTextLayer.Margin = margins;

            Layers.Add(copyrightTextLayer);
        }
    #endregion
    }

    public class FontSettings
    {
    #region Properties

        public string FontFamily { get; set; }
        public string FontWeight { get; set; }
        public string FontStyle { get; set; }
        public float FontSize { get; set; }
        public string FontAlignment { get; set; }
        public Color FontColour { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Color OutlineColour { get; set; }
        public bool HasOutline { get; set; }
        public double OutlineSize { get; set; }

        public ShadowSettings Shadow { get; set; }

    #endregion
    #region Constructors

        /// <summary>
        /// Defaults: white 24-point Calibri, aligned left and top, no outline, and a default
        /// shadow.
        /// </summary>
        public FontSettings()
        {
            FontFamily = "Calibri";
            FontWeight = System.Windows.FontWeights.Normal.ToString();
            FontStyle = System.Windows.FontStyles.Normal.ToString();
            FontSize = 24f;
            FontAlignment = TextAlignment.Left.ToString();
            FontColour = Colors.White;
            HasOutline = false;
            Shadow = new ShadowSettings();
            OutlineColour = Colors.Black;
            OutlineSize = 3;
            VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Converts a System.Drawing font. The family name and the size in points carry over, and
        /// the Bold and Italic flags map to the WPF weight and style names. Outline and shadow get
        /// the same defaults as the parameterless constructor.
        /// </summary>
        public FontSettings(System.Drawing.Font font, string alignment, Color color, VerticalAlignment verticalAlignment)
        {
            FontFamily = font.FontFamily.Name;
            FontSize = font.SizeInPoints;
            FontStyle = System.Windows.FontStyles.Normal.ToString();
            FontWeight = System.Windows.FontWeights.Normal.ToString();

            if ((font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
            {
                FontWeight = System.Windows.FontWeights.Bold.ToString();
            }
            if ((font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
            {
                FontStyle = System.Windows.FontStyles.Italic.ToString();
            }

            FontAlignment = alignment;
            FontColour = color;

            HasOutline = false;
            OutlineColour = Colors.Black;
            OutlineSize = 3;
            Shadow = new ShadowSettings();

            VerticalAlignment = verticalAlignment;
        }

    #endregion
    #region Standard Functions

        /// <summary>
        /// Value equality over every property, with the shadow compared through
        /// ShadowSettings.Equals. An object of any other runtime type is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            FontSettings settings = (FontSettings)obj;
            if (settings.FontFamily == this.FontFamily
                && settings.FontWeight == this.FontWeight
                && settings.FontStyle == this.FontStyle
                && settings.FontSize == this.FontSize
                && settings.FontAlignment == this.FontAlignment
                && settings.FontColour.Equals(this.FontColour)
                && settings.VerticalAlignment == this.VerticalAlignment
                && settings.OutlineColour.Equals(this.OutlineColour)
                && settings.HasOutline == this.HasOutline
                && settings.OutlineSize == this.OutlineSize
                && settings.Shadow.Equals(this.Shadow))
            {
                return true;
            }
            return false;
        }

    #endregion
    }

    public class ShadowSettings
    {
        public bool Enabled { get; set; }
        public Color Colour { get; set; }
        public double Size { get; set; }
        public double Blur { get; set; }
        public int Direction { get; set; }

    #region Constructors

        /// <summary>
        /// Defaults: an enabled black shadow with size 3, blur 5 and direction -35.
        /// </summary>
        public ShadowSettings()
        {
            Size = 3;
            Blur = 5;
            Colour = Colors.Black;
            Direction = -35;
            Enabled = true;
        }
    #endregion

    #region Standard Functions

        /// <summary>
        /// Equal only when both objects have exactly the same type and all five properties match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            ShadowSettings settings = (ShadowSettings)obj;
            if (settings.Enabled != this.Enabled ||
                !settings.Colour.Equals(this.Colour) ||
                settings.Size != this.Size ||
                settings.Blur != this.Blur ||
                settings.Direction != this.Direction)
            {
                return false;
            }
            return true;
        }
    #endregion
    }

    public class ImageSet
    {
    #region Definitions

        /// <summary>
        /// One image file. A name of the form digits - name.ext carries the sort number, the
        /// display name and the extension.
        /// </summary>
        public class ImageData 
        {
            /// <summary>
            /// Changes whenever the file is copied, moved, renamed or replaced; each change is
            /// reported to Images.ImageCache with the old and new paths.
            /// </summary>
            private string filePath;
            private string name;
            private string extension;

            public string FilePath
            {
                get
                {
                    return filePath;
                }
            }

            public string Name
            {
                get
                {
                    return name;
                }
            }

            public string Extension
            {
                get
                {
                    return extension;
                }
            }

    #region Constructor

            public ImageData(string filePath)
            {
                this.filePath = filePath;

                // Matches a last path segment of at least two digits, then space-dash-space, the
                // name and an optional extension. Example: Images\Set\030 - Sunset.jpg gives name
                // Sunset and extension .jpg.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\\/]([0-9][0-9][0-9]*) - ([^\\/:]+?)(\.[^\\/:\.]+)?$");

                if (regex.IsMatch(filePath)) {
                    System.Text.RegularExpressions.Match match = regex.Match(filePath);
                    name = match.Groups[2].Value;
                    extension = match.Groups[3].Value;
                } else {
                    // A name without the numbered prefix, such as Slide007.png, falls back to the
                    // file name without its extension: Slide007 and .png.
                    FileInfo file = new FileInfo(filePath);
                    name = file.Name.Remove(file.Name.Length - Helper.Clamp(file.Extension.Length, 1, 100));
                    extension = file.Extension;
                }
            }

    #endregion
    #region Internal Functions

            internal void CopyTo(string targetDirectory, int num, int numLength)
            {
                // The number is padded to numLength digits and followed by a 0, so num 3 with
                // length 2 gives 030 - Sunset.jpg, which the constructor's pattern reads back. The
                // path and cache entry change only when FileManager.CopyTo reports success.
                string filename = targetDirectory + num.ToString("d" + numLength.ToString()) + "0 - " + Name + Extension;
                if (FileManager.CopyTo(new FileInfo(FilePath), filename, false)) {
                    Images.ImageCache.RenamedImage(FilePath, filename);
                    filePath = filename;
                }  
            }

            internal bool Delete()
            {
                return FileManager.Delete(new FileInfo(FilePath));
            }

    #endregion
    #region Standard Functions

            public bool Rename(string newName)
            {
                FileInfo file = new FileInfo(filePath);
                // Keeps the first six characters, the NN0 - prefix that CopyTo writes with
                // two-digit numbering, and appends the new name: 030 - Sunset.jpg renamed to Dawn
                // gives 030 - Dawn.jpg.
                String fileNameNoBase = file.Name.Remove(6) + newName;
                String filename = file.DirectoryName + "//" + fileNameNoBase + file.Extension;
                // An existing target returns false at once. Name and path change only if the move
                // succeeds.
                if (System.IO.File.Exists(filename)) { return false; }

                FileInfo fi = new FileInfo(FilePath);
                if (FileManager.MoveTo(fi, filename)) {
                    Images.ImageCache.RenamedImage(FilePath, filename);
                    filePath = filename;
                    this.name = newName;
                }

                return true;
            }

            /// <summary>
            /// Rewrites only the in-memory path by replacing the parent folder segment:
            /// Images\Old\030 - A.jpg with New becomes Images\New\030 - A.jpg. The file itself is
            /// not touched, because ImageSet.Rename moves the folder first.
            /// </summary>
            public void FolderChanged(string newName)
            {
                String[] foldersInName = filePath.Split(new Char[] { '/', '\\' });
                foldersInName[foldersInName.Length-2] = newName;
                String newPath = String.Join("\\", foldersInName);
                Images.ImageCache.RenamedImage(FilePath, newPath);
                filePath = newPath;
            }

            /// <summary>
            /// Replaces the image content with another file, keeping the numbered base name but
            /// taking the new file's extension: 030 - A.jpg updated from x.png becomes 030 - A.png,
            /// copied with overwrite. If the extension differs (compared case-insensitively), the
            /// old file is deleted. The cache entry for the old path is dropped either way.
            /// </summary>
            public void Update(string filename)
            {
                string renamedFile = filePath.Remove(filePath.Length - this.extension.Length) + new FileInfo(filename).Extension;
                if (FileManager.CopyTo(new FileInfo(filename), renamedFile, true)) {
                    if (!string.Equals(renamedFile, filePath, StringComparison.OrdinalIgnoreCase)) {
                        FileManager.Delete(new FileInfo(filePath));
                    }
                    Images.ImageCache.DeleteImage(filePath);
                    filePath = renamedFile;
                }
            }

    #endregion
        }

        /// <summary>
        /// Result of IndexOf: the matching item or null, and the position where the search stopped.
        /// </summary>
        public struct ItemLocationResults
        {
            public ImageData Item;
            public int Index;
        }
    #endregion
    #region Properties

        /// <summary>
        /// Name of the set's folder under databaseLocation; it also serves as the service item
        /// index and as the basis for equality.
        /// </summary>
        public string FolderName;
        public int LoopSpeed;
        private string databaseLocation;
        public List<ImageData> ImagesList;
        /// <summary>
        /// Set by the constructors from whether the folder exists, and cleared by DeleteSet.
        /// </summary>
        public Boolean Exists;
        /// <summary>
        /// When false, SaveImageSetToDatabase does nothing, so reorders and removals change only
        /// the in-memory list.
        /// </summary>
        public Boolean Saving;

    #endregion
    #region Constructors

        /// <summary>
        /// Images are loaded only when the folder already exists; otherwise the list stays empty.
        /// </summary>
        public ImageSet(string folderName, string databaseLocation, bool save)
        {
            this.databaseLocation = databaseLocation;
            this.FolderName = folderName;
            Saving = save;
            ImagesList = new List<ImageData>();
            Exists = CheckExists(FolderName, databaseLocation);

            if (Exists)
            {
                LoadImagesFromFolder();
            }
        }

        /// <summary>
        /// Takes the folder name from the service item's index and the loop speed from its image
        /// options.
        /// </summary>
        public ImageSet(ServiceItem serviceItem, string databaseLocation, bool save)
        {
            this.databaseLocation = databaseLocation;
            Saving = save;
            ImagesList = new List<ImageData>();
            this.FolderName = serviceItem.Index;
            this.LoopSpeed = serviceItem.ImageOptions.LoopTime;
            Exists = CheckExists(FolderName, databaseLocation);

            if (Exists)
            {
                LoadImagesFromFolder();
            }
        }

    #endregion

    #region Standard Functions

        /// <summary>
        /// Renumbers the folder to match list order in two passes. First each image is copied into
        /// .\temp\ numbered from 0, which also points its tracked path there. Then the set folder
        /// is emptied, except Thumbs.db, and each temp copy is copied back numbered from 1. Staging
        /// in temp keeps the sources while the folder is cleared, and it avoids clashes between old
        /// and new numbers.
        /// </summary>
        public void SaveImageSetToDatabase()
        {
            if (Saving)
            {
                int i = 0;

                if (System.IO.Directory.Exists(@".\temp\")) {
                    System.IO.Directory.Delete(@".\temp\", true);
                }
                System.IO.Directory.CreateDirectory(@".\temp\");

                foreach (ImageData item in ImagesList)
                {
                    item.CopyTo(@".\temp\", i, 2);
                    ++i;
                }
                {
                    string folder = databaseLocation + FolderName + @"\";
                    {
                        if (System.IO.Directory.Exists(folder)) {
                            DirectoryInfo di = new DirectoryInfo(folder);
                            foreach (FileInfo fi in di.GetFiles()) {
                                if (fi.Name != "Thumbs.db") {
                                    FileManager.Delete(fi);
                                }
                            }
                        } else {
                            System.IO.Directory.CreateDirectory(folder);
                        }
                        i = 0;
                        {
                            // The width is the digit count of the image count, with bounds 2 and
                            // 10 passed to Helper.Clamp. For example, 5 images give 1, raised to
                            // 2, and 120 images give 3.
                            int numberLength = Helper.Clamp((int)Math.Floor(Math.Log10(ImagesList.Count)) + 1, 2, 10);
                            foreach (ImageData item in ImagesList)
                            {
                                ++i;
                                item.CopyTo(folder, i, numberLength);
                            }
                            System.IO.Directory.Delete(@".\temp\", true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames files called SlideN to three-digit numbers, so Slide7.png becomes Slide007.png,
        /// unless that name is taken. The folder is listed again afterwards so renamed files are
        /// picked up, and every file but Thumbs.db becomes an ImageData with a relative path. The
        /// list is cleared first, so a repeat call reloads rather than appends.
        /// </summary>
        public void LoadImagesFromFolder()
        {
            DirectoryInfo di = new DirectoryInfo(databaseLocation + FolderName);
            ImagesList.Clear();

            FileInfo[] files = di.GetFiles();
            foreach (FileInfo f in files) {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\\/]Slide([0-9]*)(\.[^\\/:\.]+)?$");

                if (regex.IsMatch(Helper.AbsolutePathToRelativePath(f.FullName))) {
                    System.Text.RegularExpressions.Match match = regex.Match(Helper.AbsolutePathToRelativePath(f.FullName));

                    int num = Int32.Parse(match.Groups[1].Value);

                    string newname = f.DirectoryName + "//Slide" + num.ToString("d3") + f.Extension;

                    if (!System.IO.File.Exists(newname)) {
                        DrareRa.Resources.FileManager.MoveTo(f, newname);
                    }
                }
            }
            foreach (FileInfo f in di.GetFiles()) {
                if (f.Name != "Thumbs.db") {
                    ImagesList.Add(new ImageData(Helper.AbsolutePathToRelativePath(f.FullName)));
                }
            }
        }

        /// <summary>
        /// True when databaseLocation + folder + backslash names an existing directory.
        /// </summary>
        public static Boolean CheckExists(string folder, string databaseLocation)
        {
            string imageSetFolder = databaseLocation + folder + @"\";
            return System.IO.Directory.Exists(imageSetFolder);
        }

        /// <summary>
        /// Fails only when the target folder exists and alreadyRenamed is false. Otherwise the old
        /// folder is moved if it exists, and each image's path is repointed to the new folder.
        /// </summary>
        public bool Rename(string newName, bool alreadyRenamed)
        {
            if (CheckExists(newName, databaseLocation) && !alreadyRenamed) { return false; }

            if (CheckExists(FolderName, databaseLocation)) {
                System.IO.Directory.Move(databaseLocation + FolderName + @"\", databaseLocation + newName + @"\");
            }

            foreach (ImageData data in ImagesList) {
                data.FolderChanged(newName);
            }

            this.FolderName = newName;
            return true;
        }

        /// <summary>
        /// Accepts only files that Images.ImageCache.TestImage approves, and returns null
        /// otherwise. The new image is copied into the set folder and numbered by the new count, so
        /// the 12th image becomes 120 - name.ext.
        /// </summary>
        public ImageData AddImage(string filename)
        {
            if (Images.ImageCache.TestImage(filename)) {
                this.ImagesList.Add(new ImageData(filename));
                string folder = databaseLocation + FolderName + @"\";
                ImagesList.Last().CopyTo(folder, ImagesList.Count, Helper.Clamp((int)Math.Floor(Math.Log10(ImagesList.Count)) + 1, 2, 100));
                return ImagesList.Last();
            } else { return null; }
        }

        /// <summary>
        /// Appends through AddImage, then moves the item to the requested position, bounded to the
        /// list range. The save afterwards makes the file numbers follow the new order.
        /// </summary>
        public ImageData InsertImage(string filename, int index)
        {
            ImageData data = AddImage(filename);

            if (data != null) {
                ImagesList.Remove(data);
                ImagesList.Insert(Helper.Clamp(index, 0, ImagesList.Count), data);

                SaveImageSetToDatabase();
            }

            return data;
        }

        /// <summary>
        /// The cache entry is dropped before the list changes; the save then renumbers the
        /// remaining files.
        /// </summary>
        public void RemoveImage(ImageData imageData)
        {
            Images.ImageCache.DeleteImage(imageData.FilePath);
            ImagesList.Remove(imageData);
            SaveImageSetToDatabase();
        }

        /// <summary>
        /// Stops at the first file that exists but cannot be deleted, which leaves the folder and
        /// Exists unchanged. Otherwise the folder is removed recursively and Exists is cleared.
        /// </summary>
        public void DeleteSet()
        {
            foreach (ImageData data in ImagesList)
            {
                if (File.Exists(data.FilePath) && !FileManager.Delete(new FileInfo(data.FilePath))) {
                    return;
                }
                Images.ImageCache.DeleteImage(data.FilePath);
            }
            if (System.IO.Directory.Exists(databaseLocation + FolderName)) {
                System.IO.Directory.Delete(databaseLocation + FolderName, true);
            }
            Exists = false;
        }

    #endregion

    #region Overrides
        /// <summary>
        /// Two sets are equal when both are exactly ImageSet and share a FolderName.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj != null && obj.GetType() == typeof(ImageSet) && ((ImageSet) obj).FolderName == this.FolderName);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    #endregion

        /// <summary>
        /// The index is taken before removal. For the first item, -1 is bounded to 0, so it stays
        /// first.
        /// </summary>
        public void MoveUp(ImageData imageData)
        {
            int currentIndex = ImagesList.IndexOf(imageData);
            ImagesList.Remove(imageData);
            ImagesList.Insert(Helper.Clamp(currentIndex - 1, 0, ImagesList.Count), imageData);

            SaveImageSetToDatabase();
        }

        /// <summary>
        /// After removal the list is one shorter, so the last item's new index is bounded to the
        /// end and it stays last.
        /// </summary>
        public void MoveDown(ImageData imageData)
        {
            int currentIndex = ImagesList.IndexOf(imageData);
            ImagesList.Remove(imageData);
            ImagesList.Insert(Helper.Clamp(currentIndex + 1, 0, ImagesList.Count), imageData);

            SaveImageSetToDatabase();
        }

        public string BuildServiceItemIndex()
        {
            return FolderName;
        }

        /// <summary>
        /// Throws for an index outside the list; the image keeps its slot in the list.
        /// </summary>
        public void ChangeImage(int index, string filename)
        {
            ImagesList[index].Update(filename);
        }


        /// <summary>
        /// Walks the list with a case-sensitive, culture-aware string.Compare. It stops at an exact
        /// path match or at the first path that sorts after filename, so it relies on the list
        /// being in ascending path order. Without a match, Item is null and Index is where the
        /// search stopped, up to Count.
        /// </summary>
        public ItemLocationResults IndexOf(string filename)
        {
            ItemLocationResults results = new ItemLocationResults();
            {
                results.Index = 0;
                while (results.Index < ImagesList.Count)
                {
                    int compare = string.Compare(ImagesList[results.Index].FilePath, filename, false);
                    {
                        if (compare == 0)
                        {
                            results.Item = ImagesList[results.Index];
                            break;
                        }
                        else if (compare > 0)
                        {
                            break;
                        }
                    }
                    ++results.Index;
                }
            }
            return results;
        }
    }
}
