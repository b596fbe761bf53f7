/*
 * Drives a PowerPoint instance through NetOffice to open one presentation file and save its slides
 * as JPG images. The constructor starts the application and takes its presentation collection,
 * Load must run before Export, and Dispose closes the opened presentation.
 */
using System;
using NetOffice.PowerPointApi;
using NetOffice.OfficeApi.Enums;

namespace DrareRa.PowerPoint
{
    public class ImportPowerpoint : IDisposable
    {
        private Application ppApp;
        private Presentations ppPresSet;
        private Presentation ppPres;

        public ImportPowerpoint()
        {
            ppApp = new Application();
            ppPresSet = ppApp.Presentations;
        }

        public void Load(string filename)
        {
            // The three false flags open the file writable, not as an untitled copy, and without a
            // document window.
            ppPres = ppPresSet.Open(filename, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
        }

        /// <summary>
        /// Export a loaded powerpoint presentation as images
        /// </summary>
        /// <param name="directory">Save Location</param>
        /// <returns>True is successful, false if not.</returns>
        public bool Export(string directory)
        {
            try
            {
                // Returns false instead of throwing when Load has not run or the export fails.
                if (ppPres != null)
                {
                    ppPres.Export(directory, "jpg");
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }


        public void Dispose()
        {
            try
            {
                // Any error here, including a null presentation when Load never ran, is swallowed
                // so Dispose itself does not throw.
                ppPres.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
