using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using Ionic.Zip;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// This class is a multi-item datatype for saving the list of service items in an XML format
    /// </summary>
    [Serializable]
    public class ServiceList
    {
        /// <summary>
        /// A list of service items contained in this service list
        /// </summary>
        private List<ServiceItem> serviceItems;
        /// <summary>
        /// A string that asserts the filename of this service list
        /// </summary>
        private string filename;
        /// <summary>
        /// A bool to test if this list has been modified
        /// </summary>
        private bool modified;
        /// <summary>
        /// A bool to test if this list has been exported/imported
        /// </summary>
        private bool exported;

        private string exportedDir;

        /// <summary>
        /// An EventHandler that is raised when this value changes
        /// </summary>
        [XmlIgnore]
        public static EventTriggerHandler ModifiedChanged;

        // ======================================================== Class Properties
        #region class properties

        /// <summary>
        /// Gets or sets the service list to the list passed
        /// </summary>
        public List<ServiceItem> ServiceItems
        {
            get { return serviceItems; }
            set
            {
                serviceItems = value;
                setModified(true);
            }
        }
        /// <summary>
        /// Gets or sets the name of this list
        /// </summary>
        [XmlIgnore]
        public string Filename
        {
            get { return filename; }
            set
            {
                filename = value;
            }
        }
        /// <summary>
        /// Returns whether the list has been modified or not
        /// </summary>
        [XmlIgnore]
        public bool IsModified { get { return modified; } }
        /// <summary>
        /// Gets or sets whether this list is an exported (fwsx) version.
        /// </summary>
        [XmlIgnore]
        public bool Exported
        {
            get { return exported; }
            set 
            {
                exported = value;
            }
        }
        [XmlIgnore]
        public string ExportedDirectory
        {
            get { return exportedDir; }
            set
            {
                exportedDir = value;
            }
        }

        /// <summary>
        /// Sets the modified flag and raises ModifiedChanged when it changes
        /// </summary>
        /// <param name="value"></param>
        private void setModified(bool value)
        {
            bool mod = modified;
            modified = value;
            if (modified != mod && ModifiedChanged != null)
                ModifiedChanged.Invoke(this, new EventArgs() );
        }
        #endregion

        // ======================================================== Class constructors and methods
        #region constructors & methods

        /// <summary>
        /// Initializes an instance of <see cref="ServiceList"/>
        /// </summary>
        public ServiceList()
        {
            filename = "";
            Clear();
            modified = false;
        }

        public ServiceItem this[int index]
        { 
            get { return serviceItems[index]; }
            set
            {
                serviceItems[index] = value;
                setModified(true);
            }
        }

        /// <summary>
        /// Gets the title of this service list
        /// </summary>
        public string Title
        {
            get { return Path.GetFileName(filename); }
        }
        /// <summary>
        /// Adds the service item passed to the end of the list
        /// </summary>
        /// <param name="item">The service item to add to end of list</param>
        public void Add( ServiceItem item)
        {
            serviceItems.Add( item);
            setModified(true);
        }
        /// <summary>
        /// Inserts the service item into the list before the service item at the current index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="serviceItem"></param>
        public void Insert(int index, ServiceItem serviceItem)
        {
            serviceItems.Insert(index, serviceItem);
            setModified(true);
        }
        /// <summary>
        /// Removes the service item at the current index
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            setModified(true);
            serviceItems.RemoveAt(index);
        }
        /// <summary>
        /// Removes the service item passed
        /// </summary>
        /// <param name="serviceItem">The service item to remove from the list</param>
        /// <returns>True if removal was successful, false otherwise</returns>
        public bool Remove(ServiceItem serviceItem)
        {
            setModified(true);
            return serviceItems.Remove( serviceItem);
        }
        /// <summary>
        /// Removes the service item with the same type and index as the parameters passed
        /// </summary>
        /// <param name="type">The type of service item</param>
        /// <param name="index">The index of the service item</param>
        /// <returns>True if the service item was removed, false otherwise (incl. if no matching service item is present)</returns>
        public bool Remove(ServiceItemTypes type, string index)
        {
            bool found = false;
            for (int i = 0; i < serviceItems.Count; i++)
                if (serviceItems[i].Index == index && serviceItems[i].Type == type)
                {
                    RemoveAt(i);
                    i--;
                    found = true;
                    setModified(true);
                }
            return found;
        }
        /// <summary>
        /// Removes all service items from the list
        /// </summary>
        public void Clear()
        {
            serviceItems = new List<ServiceItem>();
            setModified(true);
        }
        /// <summary>
        /// Checks if the list contains the service item passed.
        /// </summary>
        /// <param name="value">The service item to check for containment</param>
        /// <returns>True if the list contains the service item, false if otherwise</returns>
        public bool Contains(ServiceItem value)
        {
            bool contains = false;
            for (int i = 0; i < Count; i++)
            {
                if (serviceItems[i] == value)
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }
        /// <summary>
        /// Checks if the list contains a service items with the index passed.
        /// </summary>
        /// <param name="index">The index of the service item</param>
        /// <returns>True if the list contains the service item, false if otherwise</returns>
        public bool Contains(string index)
        {
            bool contains = false;
            for (int i = 0; i < Count; i++)
            {
                if (serviceItems[i].Index == index)
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }
        /// <summary>
        /// Gets the index of the service item passed in the list
        /// </summary>
        /// <param name="value">The service item to find in the list</param>
        /// <returns>The index of the service item</returns>
        public int IndexOf(ServiceItem value)
        {
            return serviceItems.IndexOf(value);
        }
        /// <summary>
        /// Gets the number of Service Items in the list.
        /// </summary>
        public int Count
        {
            get { return serviceItems.Count; }
        }
        /// <summary>
        /// Updates a service item title
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="type"></param>
        /// <param name="newTitle"></param>
        public void UpdateTitle(string filename, ServiceItemTypes type, ServiceItemTitle newTitle)
        {
            for (int i = 0; i < serviceItems.Count; i++)
                if (serviceItems[i].Index == filename && type == serviceItems[i].Type)
                {
                    serviceItems[i].Title = newTitle;
                    setModified(true);
                }
        }
        /// <summary>
        /// Saves the list to the file in the position of the parameter passed
        /// </summary>
        /// <param name="filename">The filename to write to</param>
        /// <param name="exporting">Whether this is being called as an export function or not. If it is, we don't want to save to the filename variable, however</param>
        public void Save(string filename, bool exporting = false)
        {
            if (!exporting)
                this.filename = filename;
            XmlSerializer serializer = new XmlSerializer(typeof(ServiceList));
            TextWriter textWriter = new StreamWriter(filename, false, Encoding.UTF8);
            serializer.Serialize(textWriter, this);
            textWriter.Close();
            setModified(false);
        }
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The <see cref="List"/> enumerator.</returns>
        public List<ServiceItem>.Enumerator GetEnumerator()
        {
            return serviceItems.GetEnumerator();
        }
        /// <summary>
        /// Opens a service list file and returns the ServiceList object from it.
        /// </summary>
        /// <param name="filename">The filename of the list to open</param>
        /// <returns>A service list object w/ the parameters contained in the file</returns>
        public static ServiceList FromFile(string filename)
        {
            FileInfo file = new FileInfo(filename);
            Stream stream = null;
            if (file.Extension == ".fws" || file.Extension==".xml")
            {
                ServiceList list;
                XmlSerializer serializer = new XmlSerializer(typeof(ServiceList));
                stream = new FileStream(filename, FileMode.Open);
                list = (ServiceList)serializer.Deserialize(stream);
                list.Filename = filename;
                stream.Close();
                return list;
            }
            else if (file.Extension == ".fwsx" || file.Extension == ".zip")
            {
                ZipFile zip = new ZipFile(filename);
                string tempfilename = Path.GetTempFileName();
                File.Delete(tempfilename);
                Directory.CreateDirectory(tempfilename);
                zip.ExtractAll(tempfilename, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                if (!File.Exists(tempfilename + "\\list.xml"))
                    throw new ArgumentException("Cannot open file as service list");
                ServiceList list = ServiceList.FromFile(tempfilename + "\\list.xml");
                list.Exported = true;
                list.ExportedDirectory = tempfilename;
                list.Filename = filename;
                foreach (ServiceItem item in list.ServiceItems)
                {
                    switch (item.Type)
                    {
                        case ServiceItemTypes.Video:
                            item.Index = tempfilename + "\\" + item.Index;
                            break;
                    }
                    switch (item.Style.Background.Type)
                    {
                        case BackgroundType.Image:
                            ((ImageBackgroundSettings)item.Style.Background).ImagePath = tempfilename + "\\" + ((ImageBackgroundSettings)item.Style.Background).ImagePath;
                            break;
                        case BackgroundType.Video:
                            ((VideoBackgroundSettings)item.Style.Background).VideoPath = tempfilename + "\\" + ((VideoBackgroundSettings)item.Style.Background).VideoPath;
                            break;
                    }
                }
                return list;
            }
            else
                throw new ArgumentException("Cannot open file as service list");
        }
        /// <summary>
        /// Saves/exports the service list to a zip file with all the media contained within.
        /// </summary>
        /// <param name="filename">The path for where to save the exported file.</param>
        /// <param name="settings">The application settings</param>
        public void Export(string filename, ApplicationSettings settings)
        {
            if (File.Exists(filename))
                File.Delete(filename);
            ZipFile zip = new ZipFile(filename);
            string tempfilename = Path.GetTempFileName();
            File.Delete(tempfilename);
            Directory.CreateDirectory(tempfilename);
            Directory.CreateDirectory(tempfilename + "\\Data");
            Directory.CreateDirectory(tempfilename + "\\Data\\Songs");
            Directory.CreateDirectory(tempfilename + "\\Data\\Images");
            Directory.CreateDirectory(tempfilename + "\\Data\\Images\\Sets");
            Directory.CreateDirectory(tempfilename + "\\Data\\Images\\Backgrounds");
            Directory.CreateDirectory(tempfilename + "\\Data\\Bibles");
            Directory.CreateDirectory(tempfilename + "\\Data\\Videos");
            Dictionary<string, string> addedfilenames = new Dictionary<string, string>();
            Save(tempfilename + "\\list.xml", true);
            ServiceList list = ServiceList.FromFile(tempfilename + "\\list.xml");
            foreach (var item in list.ServiceItems)
            {
                switch (item.Type)
                {
                    case ServiceItemTypes.Song:
                        if (File.Exists(settings.DatabaseLocation + "\\Songs\\" + item.Index) && !zip.ContainsEntry("\\Data\\Songs\\" + item.Index))
                            zip.AddFile(settings.DatabaseLocation + "\\Songs\\" + item.Index, "\\Data\\Songs");
                        if (item.Style == null)
                            item.Style = settings.DefaultSongStyle;
                        break;
                    case ServiceItemTypes.Image:
                        if (Directory.Exists(settings.DatabaseLocation + "\\Images\\Sets\\" + item.Index))
                        {
                            string[] files = Directory.GetFiles(settings.DatabaseLocation + "\\Images\\Sets\\" + item.Index);
                            foreach (var file in files)
                            {
                                FileInfo loc = new FileInfo(file);
                                if (!zip.ContainsEntry("\\Data\\Images\\Sets\\" + item.Index + "\\" + loc.Name))
                                {
                                    zip.AddFile(file, "\\Data\\Images\\Sets\\" + item.Index + "\\");
                                }
                            }
                        }
                        if (item.Style == null)
                            item.Style = settings.DefaultImageStyle;
                        break;
                    case ServiceItemTypes.Video:
                        if (File.Exists(item.Index))
                        {
                            FileInfo info = new FileInfo(item.Index);
                            string exportedFileName = info.Name;
                            int i = 1;
                            while (addedfilenames.ContainsKey(exportedFileName) && addedfilenames[exportedFileName] != item.Index)
                                exportedFileName = info.Name.Remove(info.Name.Length - info.Extension.Length) + "(" + (++i) + ")" + info.Extension;
                            if (!addedfilenames.ContainsKey(exportedFileName) || !(addedfilenames[exportedFileName] == item.Index))
                            {
                                addedfilenames.Add(exportedFileName, item.Index);
                                File.Copy(item.Index, tempfilename + "\\Data\\Videos\\" + exportedFileName);
                                zip.AddItem(tempfilename + "\\Data\\Videos\\" + exportedFileName, "\\Data\\Videos");
                            }
                            item.Index = "\\Data\\Videos\\" + exportedFileName;
                        }
                        if (item.Style == null)
                            item.Style = settings.DefaultVideoStyle;
                        break;
                    case ServiceItemTypes.Bible:

                        string biblename = settings.DefaultBibleStyle.BibleToUse;
                        if (item.Style != null)
                            biblename = ((BibleStyle)item.Style).BibleToUse;
                        if (!zip.ContainsEntry("\\Data\\Bibles\\" + biblename) && File.Exists(settings.DatabaseLocation + "\\Bibles\\" + biblename))
                            zip.AddItem(settings.DatabaseLocation + "\\Bibles\\" + biblename, "\\Data\\Bibles");
                        if (item.Style == null)
                            item.Style = settings.DefaultBibleStyle;
                        break;
                    case ServiceItemTypes.Note:
                        if (item.Style == null)
                            item.Style = settings.DefaultNoteStyle;
                        break;
                }
                switch (item.Style.Background.Type)
                {
                    case BackgroundType.Image:
                        if (File.Exists(((ImageBackgroundSettings)item.Style.Background).ImagePath))
                        {
                            FileInfo info = new FileInfo(((ImageBackgroundSettings)item.Style.Background).ImagePath);
                            string exportedFileName = info.Name;
                            int i = 1;
                            while (addedfilenames.ContainsKey(exportedFileName) && addedfilenames[exportedFileName] != ((ImageBackgroundSettings)item.Style.Background).ImagePath)
                                exportedFileName = info.Name.Remove(info.Name.Length - info.Extension.Length) + "(" + (++i) + ")" + info.Extension;
                            if (!addedfilenames.ContainsKey(exportedFileName) || !(addedfilenames[exportedFileName] == ((ImageBackgroundSettings)item.Style.Background).ImagePath))
                            {
                                addedfilenames.Add(exportedFileName, ((ImageBackgroundSettings)item.Style.Background).ImagePath);
                                File.Copy(((ImageBackgroundSettings)item.Style.Background).ImagePath, tempfilename + "\\Data\\Images\\Backgrounds\\" + exportedFileName);
                                zip.AddItem(tempfilename + "\\Data\\Images\\Backgrounds\\" + exportedFileName, "\\Data\\Images\\Backgrounds");
                            }
                            ((ImageBackgroundSettings)item.Style.Background).ImagePath = "\\Data\\Images\\Backgrounds\\" + exportedFileName;
                        }
                        break;
                    case BackgroundType.Video:
                        if (File.Exists(((VideoBackgroundSettings)item.Style.Background).VideoPath))
                        {
                            FileInfo info = new FileInfo(((VideoBackgroundSettings)item.Style.Background).VideoPath);
                            string exportedFileName = info.Name;
                            int i = 1;
                            while (addedfilenames.ContainsKey(exportedFileName) && addedfilenames[exportedFileName] != ((VideoBackgroundSettings)item.Style.Background).VideoPath)
                                exportedFileName = info.Name.Remove(info.Name.Length - info.Extension.Length) + "(" + (++i) + ")" + info.Extension;
                            if (!addedfilenames.ContainsKey(exportedFileName) || !(addedfilenames[exportedFileName] == ((VideoBackgroundSettings)item.Style.Background).VideoPath))
                            {
                                addedfilenames.Add(exportedFileName, ((VideoBackgroundSettings)item.Style.Background).VideoPath);
                                File.Copy(((VideoBackgroundSettings)item.Style.Background).VideoPath, tempfilename + "\\Data\\Videos\\" + exportedFileName);
                                zip.AddItem(tempfilename + "\\Data\\Videos\\" + exportedFileName, "\\Data\\Videos");
                            }
                            ((VideoBackgroundSettings)item.Style.Background).VideoPath = "\\Data\\Videos\\" + exportedFileName;
                        }
                        break;
                    case BackgroundType.Solid:
                        break;
                    case BackgroundType.Gradient:
                        break;
                }
            }
            list.Save(tempfilename + "\\list.xml", true);
            zip.AddFile(tempfilename + "\\list.xml", "\\");
            zip.Save();
            Directory.Delete(tempfilename, true);
        }
        /// <summary>
        /// Deconstructor that deletes the directory if the list is of type fwsx
        /// </summary>
        ~ServiceList()
        {
            try
            {
                if (exported && Directory.Exists(exportedDir))
                    Directory.Delete(exportedDir, true);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        #endregion
    }
    /// <summary>
    /// A class for holding the application settings that can be toggled by the user.
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>
        /// A class to hold Search settings for only the library, at the moment.
        /// </summary>
        public class SearchSettings
        {
            /// <summary>
            /// Gets or sets whether the search of songs should include sing name matches
            /// </summary>
            public bool Titles { get; set; }
            /// <summary>
            /// Gets or sets whether the search of songs should include lyrical matches
            /// </summary>
            public bool Lyrics { get; set; }
            /// <summary>
            /// Gets or sets whether the search of songs should include author matches
            /// </summary>
            public bool Authors { get; set; }
            /// <summary>
            /// Gets or sets whether the search of songs should include theme matches
            /// </summary>
            public bool Themes { get; set; }
            /// <summary>
            /// Gets or sets whether the search of songs should include songbook matches
            /// </summary>
            public bool Songbooks { get; set; }
            /// <summary>
            /// Gets or sets whether the search of songs should include web matches.
            /// </summary>
            public bool Web { get; set; }
            
            public SearchSettings()
            {
                Titles = true;
                Lyrics = false;
                Authors = false;
                Themes = false;
                Songbooks = false;
                Web = false;
            }
        }
        /// <summary>
        /// Gets or sets a string representing the database store location on the computer.
        /// </summary>
        public string DatabaseLocation
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the monitor location to display the singing window in.
        /// </summary>
        public string DisplayMonitor
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the default song style.
        /// </summary>
        public SongStyle DefaultSongStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the default Bible passage style
        /// </summary>
        public BibleStyle DefaultBibleStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the default note style
        /// </summary>
        public NoteStyle DefaultNoteStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the default image style
        /// </summary>
        public ImageStyle DefaultImageStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the default video style
        /// </summary>
        public VideoStyle DefaultVideoStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the basic transition settings
        /// </summary>
        public BasicTransition BasicTransition
        {
            get;
            set;
            
        }
        /// <summary>
        /// Gets or sets the advanced transition settings
        /// </summary>
        public TransitionSettings AdvancedTransition
        {
            get;
            set;
            
        }
        /// <summary>
        /// Gets or sets the time in seconds to fade to black when certain functions are called
        /// </summary>
        public float FadeToBlack
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the time in seconds to fade the screen after pressing certain buttons
        /// </summary>
        public float FadeScreen
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the search settings for the library
        /// </summary>
        public SearchSettings Search
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets whether the application should start maximised
        /// </summary>
        public bool StartMaximised
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets whether the application should start with the Transitions panel pinned open
        /// </summary>
        public bool StartTransitionsOpen
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets whether to save the song when the window loses focus, or on clicking Ok.
        /// </summary>
        public bool SaveSongOnQuickEdit
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the default number of bibles to select after the primary bible panel
        /// </summary>
        public int BibleSelectNum
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets an instance of type <see cref="LicenceSettings"/> for the user.
        /// </summary>
        public LicenceSettings Licence
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets whether to display the copyright
        /// </summary>
        public bool DisplayCopyright
        {
            get;
            set;
        }
        public string SongCopyrightToken
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the logo path
        /// </summary>
        public string LogoPath
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or Sets the <see cref="ImageFillType"/> for the logo. This only works when the image isn't a default type.
        /// </summary>
        public ImageFillType logoFillType
        {
            get;
            set;
        }
        /// <summary>
        /// True if we should initially skip registration
        /// </summary>
        public bool SkipRegistration
        {
            get;
            set;
        }
        /// <summary>
        /// True if we should use verse order in the lyrics list in the navigation tool.
        /// </summary>
        public bool UseVerseOrderForLyricsList
        {
            get;
            set;
        }
        /// <summary>
        /// The spacing from the screen to the singing window on all sides.
        /// </summary>
        public System.Windows.Thickness ScreenMargins
        {
            get;
            set;
        }
        /// <summary>
        /// The language to show in the resource manager - used for the next-time start.
        /// </summary>
        public string Language
        {
            get;
            set;
        }
        /// <summary>
        /// Whether to us the Right-to-Left mode.
        /// </summary>
        public bool UseRTL
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes an instance of <see cref="ApplicationSettings"/> and initialized them to their default values.
        /// </summary>
        public ApplicationSettings()
        {
            DatabaseLocation = "./Data/";
            FadeToBlack = 1;
            FadeScreen = 1;
            Search = new SearchSettings();
            StartMaximised = false;
            StartTransitionsOpen = true;
            SaveSongOnQuickEdit = true;
            Licence = new LicenceSettings();
            DisplayCopyright = true;
            SongCopyrightToken = "";
            BibleSelectNum = 3;
            LogoPath = "Default";
            logoFillType = ImageFillType.Center;
            SkipRegistration = false;
            UseVerseOrderForLyricsList = true;
            ScreenMargins = new System.Windows.Thickness();
            UseRTL = false;
            CheckForNulls();
        }

        /// <summary>
        /// Checks if the application settings are null, and instantiates them to their defaults if they are.
        /// </summary>
        public void CheckForNulls()
        {
            if (Licence == null)
                Licence = new LicenceSettings();
            if (DefaultSongStyle == null)
            {
                DefaultSongStyle = new SongStyle();
                DefaultSongStyle.Margins = new System.Windows.Thickness(2);
                DefaultSongStyle.Font.FontAlignment = "Center";
                DefaultSongStyle.Font.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                GradientBackgroundSettings back = new GradientBackgroundSettings();
                back.Colour1 = System.Windows.Media.Color.FromRgb(0, 83, 231);
                back.Colour2 = System.Windows.Media.Color.FromRgb(0, 29, 81);
                back.Point1 = new System.Windows.Point(0.5, 0);
                back.Point2 = new System.Windows.Point(0.5, 1);
                DefaultSongStyle.Background = back;
            }
            if (DefaultBibleStyle == null)
            {
                DefaultBibleStyle = new BibleStyle();
                DefaultBibleStyle.Margins = new System.Windows.Thickness(2);
                DefaultBibleStyle.NamePosition = PassageNamePosition.Bottom;
                DefaultBibleStyle.VerseNums = true;
                DefaultBibleStyle.Name = PassageName.Current;
                DefaultBibleStyle.Font.FontFamily = "Papyrus";
                DefaultBibleStyle.Font.FontSize = 20;
                DefaultBibleStyle.Font.FontColour = System.Windows.Media.Color.FromRgb( 102, 51, 14);
                DefaultBibleStyle.Font.Shadow.Blur = 10;
                DefaultBibleStyle.Font.Shadow.Size = 0;
                DefaultBibleStyle.Background = new SolidBackgroundSettings();
                ((SolidBackgroundSettings)DefaultBibleStyle.Background).Colour = System.Windows.Media.Colors.OldLace;
            }
            if (DefaultBibleStyle.BibleToUse == null)
                DefaultBibleStyle.BibleToUse = "";
            if (DefaultNoteStyle == null)
            {
                DefaultNoteStyle = new NoteStyle();
                DefaultNoteStyle.Margins = new System.Windows.Thickness(15);
                DefaultNoteStyle.Font.FontAlignment = "Center";
                DefaultNoteStyle.Font.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                DefaultNoteStyle.Font.FontSize = 28;
                DefaultNoteStyle.Font.FontWeight = "Bold";
                DefaultNoteStyle.Font.FontColour = System.Windows.Media.Colors.Red;
                DefaultNoteStyle.Font.Shadow.Blur = 8;
                DefaultNoteStyle.Font.Shadow.Size = 2;
                GradientBackgroundSettings back = new GradientBackgroundSettings();
                back.Colour1 = System.Windows.Media.Color.FromRgb(99, 231, 0);
                back.Colour2 = System.Windows.Media.Color.FromRgb(46, 108, 0);
                back.Point1 = new System.Windows.Point(0.5, 0.5);
                back.Point2 = new System.Windows.Point(1, 1);
                back.TypeOfGradient = GradientType.Radial;
                DefaultNoteStyle.Background = back;
            }
            if (DefaultImageStyle == null)
                DefaultImageStyle = new ImageStyle();
            if (DefaultVideoStyle == null)
                DefaultVideoStyle = new VideoStyle();
            if (DisplayMonitor == "" || DisplayMonitor  == null)
            {
                int monitors = System.Windows.Forms.SystemInformation.MonitorCount;
                if (monitors > 1)
                {
                    if (System.Windows.Forms.Screen.AllScreens[0].Primary)
                        DisplayMonitor = System.Windows.Forms.Screen.AllScreens[1].DeviceName;
                    else
                        DisplayMonitor = System.Windows.Forms.Screen.AllScreens[0].DeviceName;
                    if (DisplayMonitor.Contains('\0'))
                        DisplayMonitor = DisplayMonitor.Substring(0, DisplayMonitor.IndexOf('\0')).Trim();
                }
                else
                    DisplayMonitor = "";
            }
            if (BibleSelectNum == 0)
                BibleSelectNum = 3;
            if (Language == null || Language == "")
            {
                string tmp = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DrareRa\", "InstallerLanguage", "");
                if (tmp != null && tmp != "")
                {
                    System.Globalization.CultureInfo created = new System.Globalization.CultureInfo(int.Parse(tmp));
                    var set = new System.Resources.ResourceManager(typeof(DrareRa.Resources.LangStrings)).GetResourceSet(created, true, false);
                    if (set != null)
                    {
                        Language = created.Name;
                    }
                    else
                        Language = "en";
                }
                else
                    Language = "en";
            }
            if (BasicTransition == null)
                BasicTransition = new BasicTransition();
            if (AdvancedTransition == null)
            {
                AdvancedTransition = new TransitionSettings();
                AdvancedTransition.Duration = 1;
                AdvancedTransition.TransitionInBack = TransitionType.Fade;
                AdvancedTransition.TransitionInFore = TransitionType.Fade;
                AdvancedTransition.TransitionOutBack = TransitionType.Fade;
                AdvancedTransition.TransitionOutFore = TransitionType.Fade;
            }
            if (Search == null)
                Search = new SearchSettings();
        }
    }
}
