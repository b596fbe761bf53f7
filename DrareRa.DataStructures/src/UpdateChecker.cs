using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;


namespace DrareRa.DataStructures
{
    public class UpdateChecker
    {
        /// <summary>
        /// Define all the results that may come out of the update check.
        /// </summary>
        public enum UpdateResult
        {
            Failed, NoUpdate, NewUpdate
        };

        /// <summary>
        /// Variable holding the most recent results from the update checker.
        /// </summary>
        private UpdateCheckResults latestUpdate;

        /// <summary>
        /// Gets the current version of DrareRa
        /// </summary>
        public string CurrentVersion
        {
            // This reports the version of the assembly that calls the property, not necessarily
            // this library's version.
            get { return Assembly.GetCallingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Gets the latest version of DrareRa.
        /// </summary>
        public string LatestVersion
        {
            get { return latestUpdate.Major.ToString() + "." + latestUpdate.Minor.ToString() + "." + latestUpdate.Build.ToString() + "." + latestUpdate.Revision.ToString(); }
        }

        /// <summary>
        /// Deletes the updater exe file
        /// </summary>
        public void DeleteUpdater()
        {
            // The relative path resolves against the process's current directory.
            if (File.Exists("./updater.exe")) {
                FileInfo file = new FileInfo("./updater.exe");
                file.Delete();
            }
        }

        /// <summary>
        /// Check with the server whether there are any newer version of DrareRa currently available.
        /// </summary>
        /// <returns>The outcome of the update check.</returns>
        public UpdateResult CheckforUpdates(string activationKey, string language)
        {
            // Any exception, including network and JSON errors, is reported as Failed rather than
            // thrown.
            try {
                Version currentVersion = Assembly.GetCallingAssembly().GetName().Version;
                string resposeString;

                using (WebClient client = new WebClient()) {
                    NameValueCollection formData = new NameValueCollection();
                    formData.Add("activationKey", activationKey);
                    formData.Add("version", currentVersion.ToString());
                    formData.Add("language", language);

                    // Returns a page containing JSON formatted data, regarding the latest update.
                    byte[] responseArray = client.UploadValues("http://www.updates.example/releases/latestReleaseInfo.php", formData);
                    // The text is decoded with the client's encoding and then re-encoded as UTF-8
                    // for the JSON serializer.
                    resposeString = client.Encoding.GetString(responseArray);
                }

                MemoryStream stream1 = new MemoryStream(Encoding.UTF8.GetBytes(resposeString));
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(UpdateCheckResults));
                // latestUpdate is overwritten only when parsing succeeds. A failed call keeps the
                // previous result.
                latestUpdate = (UpdateCheckResults)ser.ReadObject(stream1);

                stream1.Close();

                if (currentVersion.Major < latestUpdate.Major) {
                    return UpdateResult.NewUpdate;
                }
                else if ((currentVersion.Minor < latestUpdate.Minor) && (currentVersion.Major == latestUpdate.Major)) {
                    return UpdateResult.NewUpdate;
                }
                else if ((currentVersion.Build < latestUpdate.Build) && (currentVersion.Minor == latestUpdate.Minor) && (currentVersion.Major == latestUpdate.Major)) {
                    return UpdateResult.NewUpdate;
                }
                else if ((currentVersion.Revision < latestUpdate.Revision) && (currentVersion.Build == latestUpdate.Build) && (currentVersion.Minor == latestUpdate.Minor) && (currentVersion.Major == latestUpdate.Major)) {
                    return UpdateResult.NewUpdate;
                }
                else {
                    return UpdateResult.NoUpdate;
                }
            }
            catch (Exception) {
                return UpdateResult.Failed;
            }
        }

        /// <summary>
        /// Downloads the latest update from the DrareRa server and runs the update process.
        /// </summary>
        public void DownloadUpdate()
        {
            // This relies on the URLs stored by the last successful CheckforUpdates call.
            WebClient client = new WebClient();
            client.DownloadFile(latestUpdate.InstallerURL, "./updater.exe");
            // The data payload is saved beside the updater, using the extension supplied by the
            // server.
            client.DownloadFile(latestUpdate.DataPayloadURL, "./updateData." + latestUpdate.DataPayloadFileExt);
            int i = 0;
            while (client.IsBusy) { i++; }        //Wait for the downloads to finish before running the updater
            // The updater is started from the current directory, the same place DeleteUpdater
            // later removes it from.
            Process.Start(Directory.GetCurrentDirectory() + "/updater.exe");
        }
    }

    /// <summary>
    /// Data contract holding values from the update check.
    /// </summary>
    [DataContract]
    public struct UpdateCheckResults
    {
        [DataMember]
        public bool UpdateCheckSuccess;
        [DataMember]
        public string ErrorMessage;
        [DataMember]
        public int Major;
        [DataMember]
        public int Minor;
        [DataMember]
        public int Build;
        [DataMember]
        public int Revision;
        [DataMember]
        public string ReleaseDate;
        [DataMember]
        public string InstallerURL;
        [DataMember]
        public string DataPayloadURL;
        [DataMember]
        public string DataPayloadFileExt;
    }
}
