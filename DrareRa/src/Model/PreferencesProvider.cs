using DrareRa.Core.Config;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Dialogs;
using DrareRa.Languages;
using DrareRa.ViewModel;
using NLog;
using System;
using System.IO;
using System.IO.Abstractions;
using System.Xml;
using System.Xml.Serialization;

namespace DrareRa.Model
{
    /// <summary>
    /// Owns loading and saving the user settings file, keeping a backup copy beside it so that a
    /// corrupt main file can be replaced on the next load.
    /// </summary>
    public class PreferencesProvider : IPreferencesProvider
    {
        /// <summary> The designated logger for this class </summary>
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IFileSystem fileSystem;
        private IPathProvider pathProvider;
        /// <summary>
        /// Stays null until Load assigns it, so reads through the Preferences property throw until
        /// then.
        /// </summary>
        private Preferences? preferences;

        /// <summary> Application settings loaded in from file. Exposes control over the
        /// settings that comprise the application state and are expected to persist
        /// beyond each running instance. You must have run the preferences Load method beforehand.</summary>
        public Preferences Preferences
        {
            // Throws instead of returning null so that code running before Load fails at the point
            // of use rather than later.
            get => this.preferences ?? throw new InvalidOperationException($"Property {nameof(Preferences)} cannot be accessed prior to running the {nameof(Load)} method");
            set => this.preferences = value;
        }

        public PreferencesProvider(IPathProvider pathProvider, IFileSystem fileSystem)
        {
            this.pathProvider = pathProvider;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Load the application preferences
        /// </summary>
        public void Load()
        {
            // Check if the support directory already exists and contains sufficient and relevant information
            try
            {
                // Create support directory if it doesn't exist
                this.fileSystem.Directory.CreateDirectory(this.pathProvider.StorageFolder);
                this.fileSystem.DirectoryInfo.New(this.pathProvider.StorageFolder);
            }
            catch (UnauthorizedAccessException unauthorised)
            {
                // Execution carries on after this warning, so the steps below still run against
                // the same storage folder.
                logger.Warn("Could not load settings", "Error", unauthorised);

                ViewModelLocator.DialogService.ShowMessageBox(MessageBoxes.MsgBx_SettingsDenied, MessageBoxes.MsgBx_PermissionDenied, MessageBoxButtons.OK, MessageBoxImage.Error);
            }

            // Both files live in the same storage folder, so the move and copy below stay within
            // one directory.
            string preferencesPath = this.fileSystem.Path.Combine(this.pathProvider.StorageFolder, "settings.xml");
            string preferencesPathBackup = this.fileSystem.Path.Combine(this.pathProvider.StorageFolder, "settings-backup..xml");
            bool preferencesBackupExists;

            // The main file decides the path taken. A backup on its own is never looked at when
            // the main file is missing, and fresh defaults are written instead.
            if (this.fileSystem.File.Exists(preferencesPath))
            {
                // Apply saved settings file
                do
                {
                    // Each pass tries the current main file. If it fails and a backup exists, the
                    // backup becomes the main file and the loop runs again. When no backup is
                    // left, defaults are created and saved and the loop ends.
                    try
                    {
                        // InvalidOperationException is what XmlSerializer raises for malformed
                        // content, which is why it is caught below together with XmlException.
                        this.Preferences = this.Load(preferencesPath);
                        logger.Info("Loaded preferences", "Preferences", this.Preferences);

                        // Backup settings in case of a problem next time
                        this.fileSystem.File.Delete(preferencesPathBackup);
                        // The backup is only refreshed from a file that has just deserialised, so
                        // it always holds the last settings known to load.
                        this.fileSystem.File.Copy(preferencesPath, preferencesPathBackup);

                        // Leaves the loop directly, before preferencesBackupExists is checked,
                        // because that flag is only assigned in the failure branch.
                        break;
                    }
                    catch (Exception ex) when (ex is InvalidOperationException || ex is XmlException)
                    {
                        // Failed to load the preferences file
                        logger.Warn(ex, "Could not open settings file {preferencesPath}. FW will try to load the backup settings file", preferencesPath);

                        // Delete broken settings file
                        this.fileSystem.File.Delete(preferencesPath);

                        // Check if backup settings are present
                        if (this.fileSystem.File.Exists(preferencesPathBackup))
                        {
                            logger.Info("Renaming backup settings file to become main settings file");

                            // Copy backup file to main settings file name, and try to load again
                            this.fileSystem.File.Move(preferencesPathBackup, preferencesPath);

                            // The backup has been moved, not copied, so the next pass can succeed
                            // at most once more from it. After another failure no backup is left
                            // and the loop stops.
                            preferencesBackupExists = true;
                        }
                        else
                        {
                            logger.Info("No backup file");
                            this.Preferences = new Preferences(this.pathProvider);
                            this.Save();
                            // Ends the retry loop. The broken main file has already been deleted.
                            preferencesBackupExists = false;
                        }
                    }
                }
                while (preferencesBackupExists);
            }
            else
            {
                // First run, or the file was removed. Defaults are built from the path provider
                // and saved straight away, so the next start finds a main file.
                logger.Warn("Could not locate preferences file {preferencesPath}. Creating new file", preferencesPath);

                this.Preferences = new Preferences(this.pathProvider);
                this.Save();
            }
        }

        /// <summary>
        /// Load the application preferences from the given path
        /// </summary>
        public Preferences Load(string path)
        {
            Preferences appPreferences;
            // FileMode.Open throws if the file vanished between the existence check and this call.
            using (var fileStream = this.fileSystem.FileStream.New(path, FileMode.Open))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Preferences));
                // CheckCharacters is off so that settings text containing control characters still
                // reads back instead of raising an XmlException.
                XmlReader xmlReader = XmlReader.Create(fileStream, new XmlReaderSettings { CheckCharacters = false });
                // The result is assumed non-null. An empty document would raise an exception
                // inside Deserialize rather than return null.
                appPreferences = (Preferences)xmlSerializer.Deserialize(xmlReader)!;
            }

            // Line feeds can be saved now (20.11) if needed
            appPreferences.ReloadLineFeeds();

            return appPreferences;
        }

        /// <summary>
        /// Save the application preferences
        /// </summary>
        public void Save()
        {
            // Serialises the backing field, not the property, so this method itself never raises
            // the not-loaded exception.
            XmlSerializer xs = new XmlSerializer(typeof(Preferences));
            // File.Create truncates any existing settings.xml, so the whole document is rewritten
            // on every save.
            TextWriter tw = new StreamWriter(this.fileSystem.File.Create(this.fileSystem.Path.Combine(this.pathProvider.StorageFolder, "settings.xml")));
            xs.Serialize(tw, this.preferences);
            tw.Close();
        }
    }
}
