/*
 * Keeps an in-memory catalogue of Bible files from a Bibles subfolder, keyed by file name. The
 * constructor fixes the folder and then scans it. RefreshDatabase rebuilds the dictionary by
 * passing each file to AddBible, which drops any file Bible.Read rejects after showing a message.
 * ImportBible copies an outside file in under a free name and registers it. DeleteBible removes
 * both the entry and the file once the user confirms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DrareRa.Resources;
using System.Windows;

namespace DrareRa.DataStructures
{
    public class BibleDatabase
    {
        /// <summary>
        /// Always ends with a backslash, set by UpdateDatabaseLocation, so file names are appended
        /// to it directly.
        /// </summary>
        private string directory;

        public Dictionary<string, Bible> BibleList { get; set; }

        public BibleDatabase(string directory)
        {
            UpdateDatabaseLocation(directory);

            RefreshDatabase();
        }

        /// <summary>
        /// Returns null rather than throwing for a name not in the catalogue.
        /// </summary>
        public Bible this[string filename]
        {
            get
            {
                if (BibleList.ContainsKey(filename)) {
                    return BibleList[filename];
                }
                return null;
            }
        }

        private void CreateDatabase()
        {
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Replaces the dictionary, so entries from earlier loads are dropped. Every file in the
        /// folder is tried, whatever its extension.
        /// </summary>
        public void RefreshDatabase()
        {
            BibleList = new Dictionary<string, Bible>();

            if (!Directory.Exists(directory)) {
                CreateDatabase();
            }

            DirectoryInfo di = new DirectoryInfo(directory);
            var files = di.GetFiles("*.*");

            foreach (var file in files) {
                AddBible(file.Name);
            }
        }

        public bool DeleteBible(string filename)
        {
            // BibleList[filename] throws for an unknown name before any prompt appears.
            MessageBoxResult result = MessageBox.Show(String.Format(DrareRa.Resources.MessageBoxes.MsgBx_DeleteBible, BibleList[filename].Name), DrareRa.Resources.MessageBoxes.MsgBx_DeleteBibleTitle, MessageBoxButton.YesNo);

            switch (result)
            {
                case MessageBoxResult.Yes:
                    BibleList.Remove(filename);
                    File.Delete(directory + filename);
                    return true;
                case MessageBoxResult.No:
                default:
                    return false;
            }
        }

        public Boolean AddBible(string filename)
        {
            // Dictionary.Add throws on a name already present, so a duplicate is rejected before
            // the file is read. Only the two load and format exceptions are caught; each one
            // removes the entry and returns false.
            BibleList.Add(filename, new Bible());
            try
            {
                BibleList[filename] = Bible.Read(directory, filename);
                return true;
            }
            catch (FileLoadException)
            {
                MessageBox.Show(String.Format(DrareRa.Resources.MessageBoxes.MsgBx_ErrorReading, filename));
                BibleList.Remove(filename);
                return false;
            }
            catch (FileFormatException)
            {
                MessageBox.Show(String.Format(DrareRa.Resources.MessageBoxes.MsgBx_ValidBible, filename));
                BibleList.Remove(filename);
                return false;
            }
        }

        /// <summary>
        /// Does not reload; call RefreshDatabase afterwards. Example: C:\Data becomes
        /// C:\Data\Bibles\.
        /// </summary>
        public void UpdateDatabaseLocation(string directory)
        {
            this.directory = directory + "\\Bibles\\";
        }

        public Boolean ImportBible(string filename)
        {
            FileInfo fileInfo = new FileInfo(filename);
            if (fileInfo.Exists) {
                // Strips the extension, so kjv.xml gives kjv.
                string newFilename = fileInfo.Name.Remove(fileInfo.Name.LastIndexOf(fileInfo.Extension));
                string newFilenameExtra = "";
                // The counter is pre-incremented, so the first alternative tried is kjv(2).xml,
                // then kjv(3).xml, until a free name is found.
                int i = 1;
                while (new FileInfo(directory + newFilename + newFilenameExtra + fileInfo.Extension).Exists) {
                    newFilenameExtra = "(" + (++i) + ")";
                }
                File.Copy(fileInfo.FullName, directory + newFilename + newFilenameExtra + fileInfo.Extension);

                // A copied file that fails to load is deleted again, so only files AddBible
                // accepted stay in the folder.
                if (!AddBible(newFilename + newFilenameExtra + fileInfo.Extension)) {
                    File.Delete(directory + newFilename + newFilenameExtra + fileInfo.Extension);
                    return false;
                }
            } else {return false;}
            return true;
        }
    }
}
