using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using DrareRa.Resources;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Read only object lazy-loaded to mimic a database.
    /// </summary>
    public class SongDatabase
    {
        private string directory;

        public Dictionary<string, Song> songList;

        public SongDatabase(string directory)
        {
            UpdateDatabaseLocation(directory);

            songList = new Dictionary<string, Song>();

            if (!Directory.Exists(this.directory)) {
                CreateDatabase();
            }

            DirectoryInfo folder = new DirectoryInfo(this.directory);

            var xmllist = folder.GetFiles("*.xml");

            foreach (FileInfo file in xmllist) {
                if (!AddSong(file.Name)) {
                    MessageBox.Show(string.Format(MessageBoxes.MsgBx_ErrorReading, file.Name));
                }
            }
        }

        /// <summary>
        /// Access the song data stored for a song if it is already loaded.
        /// </summary>
        /// <param name="filename">File name of the song</param>
        /// <returns>Song object with the song data.</returns>
        public Song this[string filename]
        {
            get {
                if (songList.ContainsKey(filename)) {
                    return songList[filename];
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Create a directory if it doesn't already exist.
        /// </summary>
        private void CreateDatabase()
        {
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Reload the database from disk, checking what songs have changed since it was last re-loaded.
        /// </summary>
        public void RefreshDatabase()
        {
            DirectoryInfo folder = new DirectoryInfo(directory);
            System.DateTime timestamp = System.DateTime.Now;

            if (folder.Exists) {
                var xmllist = folder.GetFiles("*.xml");
                foreach (FileInfo file in xmllist) {
                    if (songList.ContainsKey(file.Name)) {
                        if (songList[file.Name].DateModified == file.LastWriteTime) {
                            songList[file.Name].LastChecked = timestamp;
                        }
                        else {
                            songList.Remove(file.Name);
                            if (!AddSong(file.Name)) {
                                MessageBox.Show(string.Format(MessageBoxes.MsgBx_ErrorReading, file.Name));
                            }
                            else {
                                songList[file.Name].LastChecked = timestamp;
                            }
                        }
                    }
                    else {
                        if (!AddSong(file.Name)) {
                            MessageBox.Show(string.Format(MessageBoxes.MsgBx_ErrorReading, file.Name));
                        }
                        else {
                            songList[file.Name].LastChecked = timestamp;
                        }
                    }
                }
            }
            List<String> keysToBeDeleted = new List<String>();
            foreach (KeyValuePair<String, Song> song in songList) {
                if (song.Value.LastChecked != timestamp) {
                    // This song has been deleted outside of DrareRa.
                    keysToBeDeleted.Add(song.Key);
                }
            }

            foreach (String key in keysToBeDeleted) {
                songList.Remove(key);
            }
        }

        /// <summary>
        /// Deletes a song from the database and its file from disk.
        /// </summary>
        /// <param name="filename">File name of the song to be deleted</param>
        /// <param name="showMsg">Not used.</param>
        /// <returns>Returns true if the song was deleted</returns>
        public bool DeleteSong(string filename, bool showMsg)
        {
            songList.Remove(filename);
            File.Delete(directory + filename);
            return true;
        }

        /// <summary>
        /// Adds song data for a specified songfile.
        /// </summary>
        /// <param name="filename">File name of the song to be added</param>
        public bool AddSong(string filename)
        {
            songList.Add(filename, new Song());
            try {
                if (songList[filename].Read(directory, filename)) {
                    songList[filename].LastChecked = System.DateTime.Now;
                    return true;
                }
            }
            catch (System.Xml.XmlException) { }
            songList.Remove(filename);
            return false;
        }

        public void UpdateDatabaseLocation(string directory)
        {
            this.directory = directory + "\\Songs\\";
        }

        public bool ImportSong(string filename)
        {
            FileInfo file = new FileInfo(filename);
            if (file.Exists) {
                // Findout if there are any duplcate songs names, if so add a number.
                string name = file.Name.Remove(file.Name.LastIndexOf(file.Extension));
                string num = "";
                int i = 1;
                while (new FileInfo(directory + name + num + ".xml").Exists) {
                    num = "(" + (i = i + 1) + ")";
                }

                // Import the Song
                File.Copy(file.FullName, directory + name + num + ".xml");
                if (!AddSong(name + num + ".xml")) {
                    // Failed to read song file type.
                    File.Delete(directory + name + num + ".xml");
                    return false;
                }
            }
            else {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Contains static helper functions for handling string enums.
    /// </summary>
    public static class StringEnum
    {
        public static string GetStringValue(Enum value)
        {
            // Get the type
            string output = null;
            Type type = value.GetType();

            // Get fieldinfo for this type
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());

            // Get the stringvalue attributes
            StringValue[] attrs = fi.GetCustomAttributes(typeof(StringValue), false) as StringValue[];

            // Return the first if there was a match.
            if (attrs.Length > 0) {
                output = attrs[0].Value;
            }
            return output;
        }

        /// <summary>
        /// Takes a possitive string type of enum and converts it to friendly case
        /// </summary>
        /// <param name="EnumString"></param>
        /// <returns></returns>
        public static string ToFriendlyCase(this string EnumString)
        {
            return System.Text.RegularExpressions.Regex.Replace(EnumString, "(?!^)([A-Z])", " $1");
        }

        /// <summary>
        /// Gets the enumerator from its string value, where the value is defined
        /// in the StringValue attribute.
        /// </summary>
        /// <param name="enumType"></param>
        /// <param name="value"></param>
        /// <returns>Returns an enumerator.</returns>
        public static object GetEnumFromString(Type enumType, string value)
        {
            string[] names = Enum.GetNames(enumType);
            foreach (string name in names) {
                if (GetStringValue((Enum)Enum.Parse(enumType, name)).Equals(value))
                    return Enum.Parse(enumType, name);
            }
            throw new ArgumentException(
            "The string is not a description or value of the specified enum.");
        }
    }

    /// <summary>
    /// This class holds the readable string value.
    /// </summary>
    public class StringValue : Attribute
    {
        private string _defaultValue;
        private string _resourceName;

        public StringValue(string value, string resourceName)
        {
            _defaultValue = value;
            _resourceName = resourceName;
        }

        public string Value
        {
            get
            {
                try
                {
                    string result = Resources.Enums.ResourceManager.GetString(_resourceName, Resources.Enums.Culture);
                    return result != null ? result : _defaultValue;
                }
                catch (System.Resources.MissingManifestResourceException)
                {
                    return _defaultValue;
                }
            }
        }
    }
}
