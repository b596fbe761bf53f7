/*
 * Loads a rundown from an XML file. It checks the extension, then scans the file for a Version
 * element starting with '3', and only then deserializes RundownDTO and maps it to Rundown through
 * the injected mapper. After mapping it resolves relative Google Slides and background paths
 * against the file's folder. It also shifts video brightness and contrast for files stamped before
 * 3.1.
 */
using AutoMapper;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Settings;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace DrareRa.ServiceList {

    public class ServiceListLoader {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private IMapper mapper;

        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceListLoader(IMapper mapper) {
            this.mapper = mapper;
        }

        /// <summary>
        /// Initiate the loading sequence from disk
        /// </summary>
        /// <param name="filename">Path to the service list on disk</param>
        /// <returns></returns>
        public Rundown OpenFromFile(string filename) {
            FileInfo fileInfo = new FileInfo(filename);
            // The comparison is case-sensitive, so ".FWS" is rejected. A wrong extension throws,
            // while a right extension with the wrong content logs a warning and returns null.
            if (fileInfo.Extension == ".fws" || fileInfo.Extension == ".xml") {
                if (fileIsFW3ServiceList(filename)) {
                    Rundown rundown;
                    FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    XmlSerializer serializer = new XmlSerializer(typeof(RundownDTO));
                    RundownDTO serviceDTO = (RundownDTO)serializer.Deserialize(fs);
                    rundown = mapper.Map<Rundown>(serviceDTO);
                    rundown.Filename = filename;
                    // Set after Filename so a freshly opened rundown starts unmodified.
                    rundown.SetModified(false);

                    fs.Close();

                    //Rebase paths
                    foreach (RundownItemDTO item in rundown.Items) {
                        if (item.GetType() == typeof(GoogleSlidesRundownItemDTO)) {
                            // For Google Slides items, Index holds a path that is rebased.
                            item.Index = FileSystemUtilities.RelativePathToAbsolutePath(item.Index, fileInfo.DirectoryName);
                        }
                        if (item.Background != null) {
                            if (item.Background.GetType() == typeof(ImageBackgroundSettings)) {
                                (item.Background as ImageBackgroundSettings).ImagePath = FileSystemUtilities.RelativePathToAbsolutePath((item.Background as ImageBackgroundSettings).ImagePath, fileInfo.DirectoryName);
                            } else if (item.Background.GetType() == typeof(VideoBackgroundSettings)) {
                                (item.Background as VideoBackgroundSettings).VideoPath = FileSystemUtilities.RelativePathToAbsolutePath((item.Background as VideoBackgroundSettings).VideoPath, fileInfo.DirectoryName);
                            }
                        }
                    }

                    // Unfortunate hack to ensure that the correct a data is loaded, since versions <3.1 used a different but similar brightness and contrast range
                    validateVideoBrightnessContrastRanges(rundown);

                    return rundown;
                } else {
                    logger.Warn("Invalid or legacy service list");
                    return null;
                }
            } else {
                throw new ArgumentException("Cannot open file as service list");
            }
        }

        private void validateVideoBrightnessContrastRanges (Rundown list) {
            // Only the text before the first space of the stored version is parsed; text that is
            // not a valid version makes the Version constructor throw.
            if (new Version(list.Version.Split(' ')[0]) < new Version(3, 1, 0, 0)) { // Revert this brightness and contrast back to original
                foreach (VideoRundownItemDTO video in list.Items.OfType<VideoRundownItemDTO>()) {
                    // Shifts each value down by 1.0, so a stored 1.0 becomes 0.0.
                    video.Brightness -= 1.0f;
                    video.Contrast -= 1.0f;
                }
            }
        }

        private static bool fileIsFW3ServiceList(string path) {
            // Opens its own read stream, separate from the one OpenFromFile uses later for
            // deserializing.
            XmlTextReader xr = new XmlTextReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            // DTDs are ignored and no resolver is set, so no external entities are fetched during
            // the scan.
            xr.DtdProcessing = DtdProcessing.Ignore;
            xr.XmlResolver = null;
            string version = "";
            try {
                // Reads the whole document, so if there are several Version elements, the last one
                // decides.
                while (xr.Read()) {
                    if (xr.IsStartElement() && xr.Name == "Version") {
                        version = xr.ReadElementContentAsString();
                    }
                }
            } finally {
                xr.Close();
            }
            // Any version whose first character is '3' passes, and a file without Version fails.
            return version != "" && version[0] == '3';
        }
    }
}
