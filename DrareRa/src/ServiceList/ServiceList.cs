/*
 * Manages an ordered, observable list of service items. It tracks unsaved changes and reports them
 * through static events. It reads lists from plain XML files (current or older format) or from zip
 * exports, and writes them back as XML. Export copies a list together with the song, bible,
 * slide-set and media files it refers to into one zip file, with paths rewritten relative to the
 * archive root. Opening an export unpacks it to a temporary folder, and the finalizer deletes that
 * folder. Change tracking stays off until a factory or open method sets serviceListLoaded, so
 * building or reading a list never flags it as modified.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DrareRa.DataStructures.Database;
using NLog;
using DrareRa.DataStructures.Database.Songs;
using System.Collections.Generic;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Settings;
using System.IO.Compression;
using System;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Contains information about the list of services
    /// </summary>
    [Serializable]
    public class ServiceList
    {
        /// <summary>
        /// Backing store for ServiceItems; every assignment goes through the property setter so the
        /// collection-changed handler is attached.
        /// </summary>
        private ObservableCollection<ServiceItem> serviceItems;
        /// <summary>
        /// Gate for setModified: false during construction and deserialization, set to true by
        /// NewServiceList and OpenFromFile once the list is fully built.
        /// </summary>
        private bool serviceListLoaded = false;
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region Properties
        /// <summary>
        /// All the serviceItems to be used in the list
        /// </summary>
        public ObservableCollection<ServiceItem> ServiceItems
        {
            get
            {
                return serviceItems;
            }
            set
            {
                // The new collection is hooked for later adds and removes only; items already
                // inside it get no PropertyChanged handler until they pass through
                // serviceItems_CollectionChanged.
                serviceItems = value;
                setModified(true);
                serviceItems.CollectionChanged += new NotifyCollectionChangedEventHandler(serviceItems_CollectionChanged);
            }
        }
        /// <summary>
        /// Title of the servicelist (not serialized)
        /// </summary>
        public string Title
        {
            get
            {
                // Derived from Filename on each call, so it is empty for a new list whose Filename
                // is "". Being read-only, XmlSerializer does not write it.
                return Path.GetFileName(Filename);
            }
        }

        /// <summary>
        /// Contains the filename of the service list
        /// </summary>
        [XmlIgnore()]
        public string Filename { get; set; }
        /// <summary>
        /// Version of the application that saved the service list
        /// </summary>
        public string Version { get; set; } = DrareRaApp.CurrentVersion;
        /// <summary>
        /// True if service list has been modified and not saved
        /// </summary>
        [XmlIgnore()]
        public bool IsModified { get; private set; }
        /// <summary>
        /// Indicates whether this service list is a service list stored in the database, or an export of a service list
        /// </summary>
        [XmlIgnore()]
        public bool IsExported { get; set; }
        /// <summary>
        /// If this service list is an export of one in the database, it contains the path of the exported temporary folder containing the data
        /// </summary>
        [XmlIgnore()]
        public string ExportedDirectory { get; set; }

        /// <summary>
        /// Static, so one subscription receives changes from every ServiceList instance; the sender
        /// argument identifies which list changed.
        /// </summary>
        public static event System.EventHandler ModifiedChanged;
        /// <summary>
        /// Service list has been modified, and not saved since.
        /// </summary>
        public static event System.EventHandler Modified;
        #endregion

        /// <summary>
        /// Default constructor, use NewServiceList() instead
        /// </summary>
        private ServiceList()
        {
            // These assignments run while serviceListLoaded is still false, so the setModified
            // call in the ServiceItems setter is ignored and no events fire.
            Filename = "";
            ServiceItems = new ObservableCollection<ServiceItem>();
            IsModified = false;
        }

        /// <summary>
        /// Creates a new, empty service list.
        /// </summary>
        /// <returns></returns>
        public static ServiceList NewServiceList()
        {
            // The flag is set after the constructor finishes, which turns change tracking on only
            // for the finished list.
            return new ServiceList() { serviceListLoaded = true };
        }

        /// <summary>
        /// Indexer of the service list
        /// </summary>
        /// <param name="index">Index of servicelist to return</param>
        /// <returns>Service item as specified by the index</returns>
        public ServiceItem this[int index]
        {
            get
            {
                return ServiceItems[index];
            }
            set
            {
                // Replacing an element also raises CollectionChanged, which swaps the
                // PropertyChanged subscription from the old item to the new one.
                ServiceItems[index] = value;
                setModified(true);
            }
        }

        /// <summary>
        /// Handles changings events in ServiceItems
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serviceItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Moves the item-level subscription along with membership, so removed items stop
            // marking this list as modified and added items start to.
            setModified(true);
            if (e.OldItems != null)
            {
                foreach (ServiceItem item in e.OldItems)
                {
                    item.PropertyChanged -= item_PropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (ServiceItem item in e.NewItems)
                {
                    item.PropertyChanged += item_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Handles changings events in ServiceItems
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property change except ItemExists counts as an edit.
            if (e.PropertyName != "ItemExists") setModified(true);
        }

        /// <summary>
        /// Sets the modified proberty and raises ModifiedChanged and Modified events.
        /// </summary>
        /// <param name="value"></param>
        private void setModified(bool value)
        {
            // Ignored before loading completes, so construction and XML deserialization neither
            // set IsModified nor raise events.
            if (!serviceListLoaded)
                return;

            bool oldValue = IsModified;
            IsModified = value;
            // ModifiedChanged fires only on a transition (false to true or true to false), while
            // Modified fires on every call with true, even when the list was already modified.
            if (IsModified != oldValue)
            {
                ModifiedChanged?.Invoke(this, new System.EventArgs());
            }

            if (IsModified)
            {
                Modified?.Invoke(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Removes all serviceItems from this list with the specified index and type.
        /// </summary>
        /// <param name="type">Type of ServiceItem to remove.</param>
        /// <param name="index">Index of ServiceItem to remove.</param>
        /// <returns></returns>
        public bool Remove(System.Type type, string index)
        {
            bool retVal = false;
            // Only exact type matches count; an item of a derived type is not removed. Removing
            // shifts later items down, so i is stepped back to re-check the same slot; for [A, A,
            // B] with A matching, both A's go and true is returned.
            for (int i = 0; i < ServiceItems.Count; i++)
            {
                if (ServiceItems[i].Index == index && ServiceItems[i].GetType() == type)
                {
                    ServiceItems.RemoveAt(i);
                    i--;
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Updates the title of all serviceitems of a particular type with a particular index.
        /// </summary>
        /// <param name="filename">Index of the serviceitem</param>
        /// <param name="type">Type of serviceitem</param>
        /// <param name="newTitle">New Title of serviceitem</param>
        public void UpdateTitle(string filename, System.Type type, string newTitle)
        {
            // Renames every matching item, not just the first, and marks the list modified once
            // per match.
            for (int i = 0; i < ServiceItems.Count; i++)
            {
                if (ServiceItems[i].Index == filename && type == ServiceItems[i].GetType())
                {
                    ServiceItems[i].Title = newTitle;
                    setModified(true);
                }
            }
        }

        #region Open service list
        /// <summary>
        /// Opens service list from a file
        /// </summary>
        /// <param name="filename">Filename of service list to open. Can be an exported .fwsx/.zip file, or an original .fws/.xml file</param>
        /// <returns>Service list object</returns>
        public static ServiceList OpenFromFile(string filename)
        {
            FileInfo info = new FileInfo(filename);

            // Plain XML list; the extension comparison is case-sensitive, so other casings fall
            // through to the final exception.
            if (info.Extension == ".fws" || info.Extension == ".xml")
            { // 3.00 format
                // Files whose Version element starts with '3' are deserialized directly; anything
                // else is handed to the older-format reader below.
                if (fileIsFW3ServiceList(filename))
                {
                    FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    XmlSerializer serializer = new XmlSerializer(typeof(ServiceList));
                    ServiceList newServiceList = (ServiceList)serializer.Deserialize(file);
                    newServiceList.Filename = filename;
                    file.Close();

                    //Change relative paths to absolute's if necessary
                    foreach (ServiceItem item in newServiceList.ServiceItems)
                    {
                        // Paths stored relative to the list file are resolved against the folder
                        // that holds it.
                        if (item.GetType() == typeof(VideoServiceItem))
                        {
                            item.Index = FileSystemUtilities.RelativePathToAbsolutePath(item.Index, info.DirectoryName);
                        }
                        //get all background relative values and set them to absolute values based on the current information
                        if (item.Background != null)
                        {
                            if (item.Background.GetType() == typeof(ImageBackgroundSettings))
                            {
                                ((ImageBackgroundSettings)item.Background).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath(((ImageBackgroundSettings)item.Background).ImagePath, info.DirectoryName);
                            }
                            else if (item.Background.GetType() == typeof(VideoBackgroundSettings))
                            {
                                ((VideoBackgroundSettings)item.Background).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath(((VideoBackgroundSettings)item.Background).VideoPath, info.DirectoryName);
                            }
                        }
                    }

                    // Must run after deserialization, because it reads the Version value loaded
                    // from the file.
                    newServiceList.validateVideoBrightnessContrastRanges();

                    // Enabled only now, so the deserializer's property sets and collection adds
                    // above left IsModified false.
                    newServiceList.serviceListLoaded = true;
                    return newServiceList;
                }

                // import a FW2 format list
                logger.Info("Reading FW2 ServiceList " + filename);
                // Older-format file converted to a ServiceList and returned with change tracking
                // on.
                ServiceList list = FW2.ServiceList.FromFile(filename).ToFW3();
                list.serviceListLoaded = true;
                return list;
            }

            if (info.Extension == ".fwsx" || info.Extension == ".zip")
            {
                // export format

                string tempDirectory = Path.GetTempFileName();
                // GetTempFileName creates a uniquely named empty file; deleting it and creating a
                // directory with the same name gives a fresh, unique extraction folder.
                File.Delete(tempDirectory);
                Directory.CreateDirectory(tempDirectory);

                string tempRoot = Path.GetFullPath(tempDirectory);
                // The trailing separator keeps the containment test exact: for a root of
                // "C:\t\tmp5\", a sibling like "C:\t\tmp55\x" does not pass StartsWith.
                if (!tempRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    tempRoot += Path.DirectorySeparatorChar;

                using (ZipArchive archive = ZipFile.OpenRead(filename))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string destinationPath = Path.GetFullPath(Path.Combine(tempDirectory, entry.FullName));
                        // Each entry's resolved full path must lie inside the extraction folder;
                        // an entry such as "..\x" makes the whole open fail with
                        // ArgumentException.
                        if (!destinationPath.StartsWith(tempRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new ArgumentException("Cannot open file as service list");
                        }
                        if (!Directory.Exists(Path.GetDirectoryName(destinationPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        }
                        entry.ExtractToFile(destinationPath, true);
                    }
                }

                // A valid export has list.xml at the archive root, as written by Export.
                if (!File.Exists(tempDirectory + "\\list.xml"))
                {
                    throw new ArgumentException("Cannot open file as service list");
                }

                // Recursion takes the .xml branch, so the returned list is already deserialized,
                // version-adjusted and tracking changes.
                ServiceList list = ServiceList.OpenFromFile(tempDirectory + "\\list.xml");
                list.IsExported = true;
                list.ExportedDirectory = tempDirectory;
                // Filename points at the archive, not at the extracted list.xml, while
                // ExportedDirectory keeps the temporary folder that the finalizer removes.
                list.Filename = filename;

                //Change all paths to absolute's...
                foreach (ServiceItem item in list.ServiceItems)
                {
                    // Media and PowerPoint items store paths relative to the archive root, for
                    // example .\Data\Media\name, so they are resolved against the extraction
                    // folder.
                    if (item.GetType() == typeof(VideoServiceItem) ||
                        item.GetType() == typeof(ImageServiceItem) || item.GetType() == typeof(PowerPointServiceItem))
                    {
                        item.Index = FileSystemUtilities.RelativePathToAbsolutePath(item.Index, tempDirectory);
                    }
                    else if (item.GetType() == typeof(SlidesServiceItem))
                    {
                        // Slide backgrounds inside a slide set are rewritten the same way.
                        foreach (Slide slide in (item as SlidesServiceItem).SlideSet.Slides)
                        {
                            if(slide.Background.GetType() == typeof(ImageBackgroundSettings))
                            {
                                ((ImageBackgroundSettings)slide.Background).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath(((ImageBackgroundSettings)slide.Background).ImagePath, tempDirectory);
                            }
                            else if(slide.Background.GetType() == typeof(VideoBackgroundSettings))
                            {
                                ((VideoBackgroundSettings)slide.Background).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath(((VideoBackgroundSettings)slide.Background).VideoPath, tempDirectory);
                            }
                        }
                    }

                    // Item backgrounds are resolved against the extraction folder as well.
                    if (item.Background != null)
                    {
                        if (item.Background.GetType() == typeof(ImageBackgroundSettings))
                        {
                            ((ImageBackgroundSettings)item.Background).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath(((ImageBackgroundSettings)item.Background).ImagePath, tempDirectory);
                        }
                        else if (item.Background.GetType() == typeof(VideoBackgroundSettings))
                        {
                            ((VideoBackgroundSettings)item.Background).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath(((VideoBackgroundSettings)item.Background).VideoPath, tempDirectory);
                        }
                    }
                }


                return list;
            }

            throw new ArgumentException("Cannot open file as service list");
        }

        private void validateVideoBrightnessContrastRanges()
        {
            string[] appVersion = Version.Split(' ');
            if (new Version(appVersion[0]) < new Version("3.1.0.0"))
            {
                foreach (VideoServiceItem item in this.ServiceItems.OfType<VideoServiceItem>())
                {
                    item.Brightness = item.Brightness - 1.0f;
                    item.Contrast = item.Contrast - 1.0f;
                }
            }
        }
        #endregion

        #region Save service list
        /// <summary>
        /// Saves the ServiceList to a file, and sets IsModified to false
        /// </summary>
        /// <param name="filename">Filename with path to save service list to</param>
        /// <param name="exporting">Indicates whether the list is being exported.</param>
        public void SaveToFile(string filename, bool exporting = false, bool backup = false)
        {   
            // The saved file is always stamped with the running version, so on later loads
            // validateVideoBrightnessContrastRanges leaves this list's values alone.
            Version = DrareRaApp.CurrentVersion;
            string serviceFolder = Path.GetDirectoryName(Path.GetFullPath(filename));

            //set the value of the filename and save to filename
            if(!backup && !exporting)
                Filename = filename;
            // Overwrites any existing file at filename and writes UTF-8.
            XmlSerializer ser = new XmlSerializer(typeof(ServiceList));
            TextWriter reader = new StreamWriter(filename, false, Encoding.UTF8);
            ser.Serialize(reader, this);
            reader.Close();

            // Backups and exports leave IsModified and Filename unchanged, so they don't count as
            // saving the user's list.
            if(!backup && !exporting)
                setModified(false);
        }

        /// <summary>
        /// This exports the service to a single file, containing the service list,
        /// and all additional background and song files
        /// </summary>
        /// <param name="filename">Filename to save export to</param>
        /// <param name="settings">Strong reference to global application settings, to know paths of songs, bibles and slidesets</param>
        public void Export(string filename, ApplicationSettings settings)
        {
            // ZipFile.Open in Update mode would add to an existing archive, so any old file is
            // removed first to start from an empty archive.
            if(File.Exists(filename))
            {
                File.Delete(filename);
            }

            // A unique temporary folder, built the same way as in OpenFromFile, stages copies of
            // files before they are zipped; it mirrors the Data layout used inside the archive.
            string tempDirectory = Path.GetTempFileName();
            File.Delete(tempDirectory);
            Directory.CreateDirectory(tempDirectory);
            Directory.CreateDirectory(tempDirectory + "\\Data");
            Directory.CreateDirectory(tempDirectory + "\\Data\\" + DrareRaApp.Model.SongDatabase.DatabaseSubFolder);
            Directory.CreateDirectory(tempDirectory + "\\Data\\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder);
            Directory.CreateDirectory(tempDirectory + "\\Data\\" + DrareRaApp.Model.BibleDatabase.DatabaseSubFolder);

            // One manager per target folder; the file name each AddFile returns is used both for
            // the archive entry and for the rewritten relative path.
            MultipleFilesToFolderManager filesManager = new MultipleFilesToFolderManager(tempDirectory + "\\Data\\Media\\");
            MultipleFilesToFolderManager filesManagerBackgrounds = new MultipleFilesToFolderManager(tempDirectory + "\\Data\\Media\\Backgrounds\\");
            MultipleFilesToFolderManager filesManagerPowerPoints = new MultipleFilesToFolderManager(tempDirectory + "\\Data\\PowerPoints\\");


            // Saved with exporting set, so this list's Filename and IsModified are untouched.
            SaveToFile(tempDirectory + "\\list.xml", true);
            // Reloading the saved XML yields an independent copy whose paths and defaults can be
            // rewritten without changing this list.
            ServiceList exportList = OpenFromFile(tempDirectory + "\\list.xml");

            // Disposing the archive at the end of the block writes the zip to disk, before the
            // temporary folder is deleted.
            using (var archive = ZipFile.Open(filename, ZipArchiveMode.Update))
            {
                foreach (ServiceItem item in exportList.ServiceItems)
                {
                    Type itemType = item.GetType();
                    // Song files are looked up by Index in the database song folder; the file is
                    // added once even if several items use the same song, and is skipped if
                    // missing.
                    if (itemType == typeof(SongServiceItem))
                    {
                        //Index = song name, so add a file with the song like "item.Index"

                        if (File.Exists(settings.DatabaseLocation + "\\" + DrareRaApp.Model.SongDatabase.DatabaseSubFolder + "\\" + item.Index) &&
                            !archive.Entries.Any(entry => entry.FullName == "Data\\" + DrareRaApp.Model.SongDatabase.DatabaseSubFolder + "\\" + item.Index))
                        {
                            archive.CreateEntryFromFile(settings.DatabaseLocation + "\\" + DrareRaApp.Model.SongDatabase.DatabaseSubFolder + "\\" + item.Index, "Data\\" + DrareRaApp.Model.SongDatabase.DatabaseSubFolder + "\\" + item.Index);
                        }
                        // Missing style and background are filled from the current settings, so
                        // the exported list.xml holds explicit values.
                        if (item.Style == null)
                            item.Style = settings.Songs.DefaultStyle;
                        if (item.Background == null)
                            item.Background = settings.Songs.DefaultBackground;
                    }
                    else if (itemType == typeof(ImageServiceItem))
                    {
                        // The media file is copied into the staging Media folder, zipped under
                        // Data\Media, and Index is rewritten to the matching relative path.
                        string oldPath = FileSystemUtilities.PathFromDatabaseRelative(item.Index, settings.DatabaseLocation);

                        try
                        {
                            string newFile = filesManager.AddFile(oldPath);

                            archive.CreateEntryFromFile(filesManager.Folder + newFile, "Data\\Media\\" + newFile);

                            item.Index = @".\Data\Media\" + newFile;
                        }
                        catch (ArgumentException exc)
                        {
                            // On ArgumentException the item keeps its original Index and the
                            // export continues without that file.
                            logger.Warn("File could not be added to exported service list '" + item.Index + "'", "Error", exc);
                        }


                        if (item.Style == null)
                            item.Style = settings.Media.DefaultImageStyle;
                        if (item.Background == null)
                            item.Background = settings.Media.DefaultImageBackground;
                    }
                    else if (itemType == typeof(VideoServiceItem))
                    {
                        string oldPath = FileSystemUtilities.PathFromDatabaseRelative(item.Index, settings.DatabaseLocation);

                        try
                        {
                            string newFile = filesManager.AddFile(oldPath);

                            archive.CreateEntryFromFile(filesManager.Folder + newFile, "Data\\Media\\" + newFile);

                            item.Index = @".\Data\Media\" + newFile;
                        }
                        catch (ArgumentException exc)
                        {
                            logger.Warn("File could not be added to exported service list '" + item.Index + "'", "Error", exc);
                        }

                        if (item.Style == null)
                            item.Style = settings.Media.DefaultVideoStyle;
                        if (item.Background == null)
                            item.Background = settings.Media.DefaultVideoBackground;
                    }
                    else if (itemType == typeof(BibleServiceItem))
                    {
                        // The bible comes from the item's own style if set, otherwise from the
                        // default style, and each bible file is added at most once.
                        string bibleName = settings.Bibles.DefaultStyle.BibleToUse;
                        if (item.Style != null)
                            bibleName = ((BibleStyle)(item.Style)).BibleToUse;

                        if (!archive.Entries.Any(entry => entry.FullName == "Data\\" + DrareRaApp.Model.BibleDatabase.DatabaseSubFolder + "\\" + bibleName) &&
                            File.Exists(settings.DatabaseLocation + "\\" + DrareRaApp.Model.BibleDatabase.DatabaseSubFolder + "\\" + bibleName))
                        {
                            archive.CreateEntryFromFile(settings.DatabaseLocation + "\\" + DrareRaApp.Model.BibleDatabase.DatabaseSubFolder + "\\" + bibleName, "Data\\" + DrareRaApp.Model.BibleDatabase.DatabaseSubFolder + "\\" + bibleName);
                        }
                        if (item.Style == null)
                            item.Style = settings.Bibles.DefaultStyle;
                        if (item.Background == null)
                            item.Background = settings.Bibles.DefaultBackground;
                    }
                    else if (itemType == typeof(SlidesServiceItem))
                    {
                        // A slide set used by several items is exported once; its presence is
                        // detected through its set.xml entry.
                        if (!archive.Entries.Any(entry => entry.FullName == "Data\\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\set.xml"))
                        {
                            string setFile = settings.DatabaseLocation + "\\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\set.xml";
                            string tempFolder = tempDirectory + "\\Data\\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\";

                            Directory.CreateDirectory(tempFolder);
                            // The set is loaded from the staging copy, so rewriting background
                            // paths and saving never touches the database copy.
                            File.Copy(setFile, tempFolder + "set.xml");
                            SlideSet set = SlideSet.Load(tempFolder);

                            MultipleFilesToFolderManager filesMan = new MultipleFilesToFolderManager(tempFolder);

                            foreach (Slide slide in set.Slides)
                            {
                                if (slide.Background.GetType() == typeof(ImageBackgroundSettings))
                                {
                                    ImageBackgroundSettings bg = slide.Background as ImageBackgroundSettings;
                                    string oldPath = FileSystemUtilities.PathFromDatabaseRelative(bg.ImagePath, settings.DatabaseLocation);

                                    try
                                    {
                                        string newFile = filesMan.AddFile(oldPath);
                                        bg.ImagePath = @".\Data\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\" + newFile;
                                    }
                                    catch (ArgumentException exc)
                                    {
                                        logger.Warn("File could not be added to exported service list '" + bg.ImagePath + "'", "Error", exc);
                                    }
                                }
                                else if (slide.Background.GetType() == typeof(VideoBackgroundSettings))
                                {
                                    VideoBackgroundSettings bg = slide.Background as VideoBackgroundSettings;
                                    string oldPath = FileSystemUtilities.PathFromDatabaseRelative(bg.VideoPath, settings.DatabaseLocation);

                                    try
                                    {
                                        string newFile = filesMan.AddFile(oldPath);
                                        bg.VideoPath = @".\Data\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\" + newFile;
                                    }
                                    catch (ArgumentException exc)
                                    {
                                        logger.Warn("File could not be added to exported service list '" + bg.VideoPath + "'", "Error", exc);
                                    }
                                }
                            }

                            // Saving writes the rewritten paths into the staging set.xml before
                            // the folder's files are zipped.
                            set.Save();

                            // Zips set.xml and every background copied into the set folder,
                            // skipping names already in the archive.
                            foreach (string setFiles in Directory.GetFiles(tempFolder))
                            {
                                FileInfo fileI = new FileInfo(setFiles);
                                if (!archive.Entries.Any(entry => entry.FullName == "Data\\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\" + fileI.Name))
                                    archive.CreateEntryFromFile(setFiles, "Data\\" + DrareRaApp.Model.SlideSetDatabase.DatabaseSubFolder + "\\" + item.Index + "\\" + fileI.Name);
                            }
                        }
                        if (item.Style == null)
                            item.Style = settings.Slides.DefaultStyle;
                    }
                    else if (itemType == typeof(VideoStreamServiceItem))
                    {
                        // Streams and time items carry no files; only their defaults are filled
                        // in.
                        if (item.Style == null)
                            item.Style = settings.Media.DefaultStreamStyle;
                        if (item.Background == null)
                            item.Background = settings.Media.DefaultStreamBackground;
                    }
                    else if (itemType == typeof(TimeServiceItem))
                    {
                        if (item.Style == null)
                            item.Style = settings.DefaultTimeStyle;
                        if (item.Background == null)
                            item.Background = settings.DefaultTimeBackground;
                    }
                    else if(itemType == typeof(PowerPointServiceItem))
                    {
                        // PowerPoint files go to Data\PowerPoints through their own manager; no
                        // default style or background is applied.
                        string oldPath = FileSystemUtilities.PathFromDatabaseRelative(item.Index, settings.DatabaseLocation);

                        try
                        {
                            string newFile = filesManagerPowerPoints.AddFile(oldPath);

                            archive.CreateEntryFromFile(filesManagerPowerPoints.Folder + newFile, "Data\\PowerPoints\\" + newFile);

                            item.Index = @".\Data\PowerPoints\" + newFile;
                        }
                        catch (ArgumentException exc)
                        {
                            logger.Warn("File could not be added to exported service list '" + item.Index + "'", "Error", exc);
                        }
                    }

                    // Any item's image or video background is copied to Data\Media\Backgrounds and
                    // its path rewritten, including the defaults just applied above.
                    if (item.Background != null)
                    {
                        if (item.Background.GetType() == typeof(ImageBackgroundSettings))
                        {
                            ImageBackgroundSettings bg = item.Background as ImageBackgroundSettings;
                            string oldPath = FileSystemUtilities.PathFromDatabaseRelative(bg.ImagePath, settings.DatabaseLocation);

                            try
                            {
                                string newFile = filesManagerBackgrounds.AddFile(oldPath);

                                archive.CreateEntryFromFile(filesManagerBackgrounds.Folder + newFile, "Data\\Media\\Backgrounds\\" + newFile);

                                bg.ImagePath = @".\Data\Media\Backgrounds\" + newFile;
                            }
                            catch (ArgumentException exc)
                            {
                                logger.Warn("File could not be added to exported service list '" + bg.ImagePath + "'", new Dictionary<string, object> { { "ImagePath", bg.ImagePath }, { "Error", exc } });
                            }
                        }
                        else if (item.Background.GetType() == typeof(VideoBackgroundSettings))
                        {
                            VideoBackgroundSettings bg = item.Background as VideoBackgroundSettings;
                            string oldPath = FileSystemUtilities.PathFromDatabaseRelative(bg.VideoPath, settings.DatabaseLocation);

                            try
                            {
                                string newFile = filesManagerBackgrounds.AddFile(oldPath);

                                archive.CreateEntryFromFile(filesManagerBackgrounds.Folder + newFile, "Data\\Media\\Backgrounds\\" + newFile);

                                bg.VideoPath = @".\Data\Media\Backgrounds\" + newFile;
                            }
                            catch (ArgumentException exc)
                            {
                                logger.Warn("File could not be added to exported service list '" + bg.VideoPath + "'", "Error", exc);
                            }
                        }
                    }
                }
                // The rewritten copy replaces the staged list.xml and is added at the archive
                // root, where OpenFromFile expects it.
                exportList.SaveToFile(tempDirectory + "\\list.xml", true);
                archive.CreateEntryFromFile(tempDirectory + "\\list.xml", "list.xml");

            }
            // Runs after the archive is closed, so all staged files have already been written into
            // the zip.
            Directory.Delete(tempDirectory, true);
        }
        #endregion

        /// <summary>
        /// Scans the whole document and keeps the content of the last Version element; XmlResolver
        /// is null, so no external resources are fetched while reading.
        /// </summary>
        private static bool fileIsFW3ServiceList(string path)
        {
            XmlTextReader reader = new XmlTextReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            reader.XmlResolver = null;
            string lastVersion = "";
            try
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        // ReadElementContentAsString moves past the element, and the loop carries
                        // on until the end of the file.
                        if (reader.Name == "Version")
                            lastVersion = reader.ReadElementContentAsString();
                    }
                }
            }
            finally
            {
                reader.Close();
            }
            return (lastVersion != "" && lastVersion[0] == '3');
        }

        /// <summary>
        /// Removes export temporary folder if it is an export copy
        /// </summary>
        ~ServiceList()
        {
            // Only exported copies own a temporary folder; if deletion fails with IOException, the
            // leftover files stay behind.
            if (IsExported)
            {
                //Remove ExportedDirectory
                if (Directory.Exists(ExportedDirectory))
                {
                    try
                    {
                        Directory.Delete(ExportedDirectory, true);
                    }
                    catch (IOException)
                    {
                        // Files still in use stay in the temporary folder.
                    }
                }
            }
        }
    }
}
