/*
 * Holds an ordered list of service items that can be saved to and loaded from XML, and tracks
 * edits with a modified flag. Each mutating member goes through setModified, which raises the
 * static ModifiedChanged and Modified events; Save clears the flag again. Save writes media paths
 * relative to the target file's folder and restores them to absolute afterwards. FromFile reads
 * .fws or .xml files directly, or extracts .fwsx or .zip archives to a temporary folder that the
 * finalizer later deletes. ToFW3 builds a DrareRa.ServiceList.ServiceList from each item's own
 * ToFW3 result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using DrareRa.ServiceList;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.FW2;

namespace DrareRa.FW2
{
    /// <summary>
    /// XmlSerializer writes only ServiceItems of this class. The other public members are
    /// XmlIgnore, static, or get-only.
    /// </summary>
    [Serializable]
    public class ServiceList
    {
        List<ServiceItem> serviceItems;
        string filename;
        bool modified;
        bool exported;
        string exportedDir;

        /// <summary>
        /// This event is static, so one subscription hears changes from every ServiceList; the
        /// sender tells which list changed. It is raised only when the modified flag flips.
        /// </summary>
        [XmlIgnore]
        public static EventHandler ModifiedChanged;

        /// <summary>
        /// Raised on every change that leaves the list modified, even when it already was.
        /// </summary>
        [XmlIgnore]
        public static EventHandler Modified;


        /// <summary>
        /// Replacing the whole list marks it modified. Changes made directly to the returned List
        /// are not tracked.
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

        [XmlIgnore]
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        [XmlIgnore]
        public bool IsModified
        {
            get { return modified; }
        }

        [XmlIgnore]
        public bool Exported
        {
            get { return exported; }
            set { exported = value; }
        }

        [XmlIgnore]
        public string ExportedDirectory
        {
            get { return exportedDir; }
            set { exportedDir = value; }
        }

        /// <summary>
        /// Example: a saved list (flag false) gets an Add, so ModifiedChanged and Modified both
        /// fire. A second Add fires only Modified. Save then fires ModifiedChanged once, for the
        /// return to false.
        /// </summary>
        void setModified(bool value)
        {
            bool prev = modified;
            modified = value;
            if (modified != prev && ModifiedChanged != null)
            {
                ModifiedChanged(this, new EventArgs());
            }
            if (modified && Modified != null)
            {
                Modified(this, new EventArgs());
            }
        }

        /// <summary>
        /// Clear allocates the list and raises both events for this new instance. The flag is then
        /// reset directly, so no event reports its return to false.
        /// </summary>
        public ServiceList()
        {
            filename = "";
            Clear();
            modified = false;
        }

        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
        /// List.
        /// </summary>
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
        /// The file-name part of Filename, for example "sunday.fws" for a path ending in that name.
        /// It is empty for a new list, whose Filename is "".
        /// </summary>
        public string Title
        {
            get
            {
                return Path.GetFileName(filename);
            }
        }

        public void Add(ServiceItem item)
        {
            serviceItems.Add(item);
            setModified(true);
        }

        public void Insert(int index, ServiceItem serviceItem)
        {
            serviceItems.Insert(index, serviceItem);
            setModified(true);
        }

        /// <summary>
        /// The flag is set before the removal, so an out-of-range index raises the events and then
        /// throws.
        /// </summary>
        public void RemoveAt(int index)
        {
            setModified(true);
            serviceItems.RemoveAt(index);
        }

        /// <summary>
        /// Marks the list modified even when the item is not found and false is returned.
        /// </summary>
        public bool Remove(ServiceItem serviceItem)
        {
            setModified(true);
            return serviceItems.Remove(serviceItem);
        }

        /// <summary>
        /// Removes every item with this Index and Type. After each removal, i steps back so the
        /// element that shifted into slot i is also checked. For example, with matches at 0 and 1,
        /// removing slot 0 moves the second match into slot 0, and i returns to 0 to test it.
        /// Returns whether anything was removed.
        /// </summary>
        public bool Remove(ServiceItemTypes type, string index)
        {
            bool b = false;
            for (int i = 0; i < serviceItems.Count; i++)
            {
                if (serviceItems[i].Index == index && serviceItems[i].Type == type)
                {
                    RemoveAt(i);
                    i--;
                    b = true;
                    setModified(true);
                }
            }
            return b;
        }

        public void Clear()
        {
            serviceItems = new List<ServiceItem>();
            setModified(true);
        }

        /// <summary>
        /// Compares items with the == operator and stops at the first hit.
        /// </summary>
        public bool Contains(ServiceItem value)
        {
            bool b = false;
            for (int i = 0; i < Count; i++)
            {
                if (serviceItems[i] == value)
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// Matches on Index alone, whatever the item's type.
        /// </summary>
        public bool Contains(string index)
        {
            bool b = false;
            for (int i = 0; i < Count; i++)
            {
                if (serviceItems[i].Index == index)
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        public int IndexOf(ServiceItem value)
        {
            return serviceItems.IndexOf(value);
        }

        public int Count
        {
            get { return serviceItems.Count; }
        }

        /// <summary>
        /// Retitles every item whose Index equals the filename argument and whose Type matches.
        /// When nothing matches, the list is not marked modified.
        /// </summary>
        public void UpdateTitle(string filename, ServiceItemTypes type, ServiceItemTitle newTitle)
        {
            for (int i = 0; i < serviceItems.Count; i++)
            {
                if (serviceItems[i].Index == filename && type == serviceItems[i].Type)
                {
                    serviceItems[i].Title = newTitle;
                    setModified(true);
                }
            }
        }

        /// <summary>
        /// Unless exporting, the target path becomes Filename (except for backups). Video item
        /// indexes and image or video background paths are made relative to the target file's
        /// folder, the list is written, and those paths are then made absolute again, so the list
        /// in memory keeps absolute paths. When exporting, paths are written as they currently
        /// stand. A backup leaves both Filename and the modified flag untouched.
        /// </summary>
        public void Save(string filename, bool exporting = false, bool backup = false)
        {
            // GetFullPath first resolves a relative filename against the current directory. Saving
            // to "list.fws" therefore makes the current directory the base for relative paths.
            string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
            if (!exporting)
            {
                if (!backup) this.filename = filename;
                foreach (ServiceItem item in this.ServiceItems)
                {
                    if (item.Type == ServiceItemTypes.Video)
                        item.Index = FileSystemUtilities.AbsolutePathToRelativePath(item.Index, dir);
                    
                    if (item.Style != null)
                    {
                        switch (item.Style.Background.Type)
                        {
                            case BackgroundType.Image:
                                ((ImageBackgroundSettings)item.Style.Background).ImagePath = FileSystemUtilities.AbsolutePathToRelativePath(((ImageBackgroundSettings)item.Style.Background).ImagePath, dir);
                                break;
                            case BackgroundType.Video:
                                ((VideoBackgroundSettings)item.Style.Background).VideoPath = FileSystemUtilities.AbsolutePathToRelativePath(((VideoBackgroundSettings)item.Style.Background).VideoPath, dir);
                                break;
                        }
                    }
                }
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ServiceList));
            // Passing false for append overwrites any existing file; the text is written as UTF-8.
            TextWriter textWriter = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
            serializer.Serialize(textWriter, this);
            textWriter.Close();

            if (!exporting)
            {
                foreach (ServiceItem item in this.ServiceItems)
                {
                    if (item.Type == ServiceItemTypes.Video)
                        item.Index = FileSystemUtilities.RelativePathToAbsolutePath(item.Index, dir);
                    
                    if (item.Style != null)
                    {
                        switch (item.Style.Background.Type)
                        {
                            case BackgroundType.Image:
                                ((ImageBackgroundSettings)item.Style.Background).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath(((ImageBackgroundSettings)item.Style.Background).ImagePath, dir);
                                break;
                            case BackgroundType.Video:
                                ((VideoBackgroundSettings)item.Style.Background).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath(((VideoBackgroundSettings)item.Style.Background).VideoPath, dir);
                                break;
                        }
                    }
                }
            }
            
            
            if (!backup) setModified(false);
        }

        /// <summary>
        /// This public GetEnumerator lets foreach run over a ServiceList directly, as ToFW3 does,
        /// without the class implementing an interface.
        /// </summary>
        public List<ServiceItem>.Enumerator GetEnumerator()
        {
            return serviceItems.GetEnumerator();
        }

        /// <summary>
        /// The extension test is exact and case-sensitive, so ".FWS" falls through to the
        /// ArgumentException. In a plain file, relative paths are resolved against the file's own
        /// folder.
        /// </summary>
        public static ServiceList FromFile(string filename)
        {
            FileInfo file = new FileInfo(filename);
            if (file.Extension == ".fws" || file.Extension == ".xml")
            {
                XmlSerializer serializer2 = new XmlSerializer(typeof(ServiceList));
                ServiceList list;
            
                FileStream fileStream = new FileStream(filename, FileMode.Open);
                list = (ServiceList)serializer2.Deserialize(fileStream);
                list.Filename = filename;
            
                fileStream.Close();

                foreach (ServiceItem item in list.ServiceItems)
                {
                    if (item.Type == ServiceItemTypes.Video)
                        item.Index = FileSystemUtilities.RelativePathToAbsolutePath(item.Index, file.DirectoryName);
                    
                    if (item.Style != null)
                    {
                        switch (item.Style.Background.Type)
                        {
                            case BackgroundType.Image:
                                ((ImageBackgroundSettings)item.Style.Background).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath(((ImageBackgroundSettings)item.Style.Background).ImagePath, file.DirectoryName);
                                break;
                            case BackgroundType.Video:
                                ((VideoBackgroundSettings)item.Style.Background).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath(((VideoBackgroundSettings)item.Style.Background).VideoPath, file.DirectoryName);
                                break;
                        }
                    }
                }

                return list;
            }
            else if (file.Extension == ".fwsx" || file.Extension == ".zip")
            {
                // GetTempFileName creates a uniquely named empty file. Deleting it and creating a
                // directory under the same name gives a fresh folder to extract the archive into.
                string temp = Path.GetTempFileName();
                File.Delete(temp);
                Directory.CreateDirectory(temp);
                using (ZipArchive archive = ZipFile.OpenRead(filename))
                {
                    archive.ExtractToDirectory(temp);
                }

                // The archive must hold list.xml at its root; any other layout is rejected.
                if (!File.Exists(temp + "\\list.xml"))
                {
                    throw new ArgumentException("Cannot open file as service list");
                }
                else
                {
                    // The recursive call on the extracted list.xml takes the .xml branch, so its
                    // paths are first resolved against the extraction folder. Marking the list
                    // exported hands that folder to the finalizer for deletion. Filename is then
                    // pointed back at the archive, so Title shows the archive's name.
                    ServiceList list = FromFile(temp + "\\list.xml");
                    list.Exported = true;
                    list.ExportedDirectory = temp;
                    list.Filename = filename;

                    foreach (ServiceItem item in list.ServiceItems)
                    {
                        if (item.Type == ServiceItemTypes.Video)
                            item.Index = FileSystemUtilities.RelativePathToAbsolutePath(item.Index, temp);
                        
                        if (item.Style != null)
                        {
                            switch (item.Style.Background.Type)
                            {
                                case BackgroundType.Image:
                                    ((ImageBackgroundSettings)item.Style.Background).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath(((ImageBackgroundSettings)item.Style.Background).ImagePath, temp);
                                    break;
                                case BackgroundType.Video:
                                    ((VideoBackgroundSettings)item.Style.Background).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath(((VideoBackgroundSettings)item.Style.Background).VideoPath, temp);
                                    break;
                            }
                        }
                    }

                    return list;
                }
            }
            else
            {
                throw new ArgumentException("Cannot open file as service list");
            }
        }

        /// <summary>
        /// Deletes the extracted archive folder when the list is finalized. The garbage collector
        /// decides when that happens, not the point at which the list stops being used.
        /// </summary>
        ~ServiceList()
        {
            if (exported)
            {
                if (Directory.Exists(exportedDir))
                {
                    Directory.Delete(exportedDir, true);
                }
            }
        }

        /// <summary>
        /// Items whose own ToFW3 returns null are left out, so the result can hold fewer items than
        /// this list.
        /// </summary>
        internal DrareRa.ServiceList.ServiceList ToFW3()
        {
            DrareRa.ServiceList.ServiceList output = DrareRa.ServiceList.ServiceList.NewServiceList();
            foreach (ServiceItem item in this)
            {
                DrareRa.ServiceList.ServiceItem converted = item.ToFW3();
                if (converted != null) output.ServiceItems.Add(converted);
            }
            return output;
        }
    }
}
