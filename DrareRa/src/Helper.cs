using DrareRa.Logging;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using DrareRa.Resources;
using System.Xml.Serialization;
using System.Drawing;
using Drawing = System.Drawing;

namespace DrareRa
{
    /// <summary>
    /// Static helpers shared across the app: colour conversion, registry lookup, XML cloning, path
    /// shortening and clamping.
    /// </summary>
    public class Helper
    {
        #region - Public Properties -
        /// <summary>
        /// Built on each read, so the version is that of whichever assembly calls the getter, not
        /// always this one.
        /// </summary>
        public static String AssemblyString
        {
            get
            {
                String strFullAssemblyName = ResourcesManager.FullAssemblyName;
                Version appVersion = Assembly.GetCallingAssembly().GetName().Version;

                return strFullAssemblyName + " V" + appVersion.ToString();
            }
        }
        #endregion

        #region - Public Static Methods -
        /// <summary>
        /// Converts a Drawing.Color to a Media.Color
        /// </summary>
        /// <param name="color">The color to convert</param>
        /// <returns>Returns Converted Color</returns>
        public static System.Windows.Media.Color ConvertDrawingColorToMediaColor(Drawing.Color color)
        {
            // Copies the four 8-bit channels straight across, so alpha and colour values are
            // unchanged.
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Converts a Media.Color to a Drawing.Color
        /// </summary>
        /// <param name="color">Color to Convert</param>
        /// <returns>Converted Color</returns>
        public static Drawing.Color ConvertMediaColorToDrawingColor(System.Windows.Media.Color color)
        {
            // The reverse of the conversion above; the channels match one to one.
            return Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Gets the current set browser's path
        /// </summary>
        /// <returns>Browser Path</returns>
        public static String GetDefaultBrowserPath()
        {
            // Reads the default shell command for http links under HKEY_CLASSES_ROOT.
            String key = "http\\shell\\open\\command";
            Microsoft.Win32.RegistryKey registrykey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(key, false);
            // Takes the text between the first pair of double quotes. A missing key, a missing
            // default value or a command with no quotes makes this line throw.
            String appPath = ((String)registrykey.GetValue(null, null)).Split('"')[1];
            return appPath;
        }

        /// <summary>
        /// Deep copy made by XML serialization, so T must be serializable by XmlSerializer and only
        /// its public read/write members carry over.
        /// </summary>
        public static T Clone<T>(T source)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            System.IO.Stream memoryStream = new MemoryStream();
            serializer.Serialize(memoryStream, source);

            // Rewinds to the start so that deserializing reads back what was just written.
            memoryStream.Position = 0;


            return (T)serializer.Deserialize(memoryStream);
        }
        /// <summary>
        /// Reduces the length of a file path
        /// </summary>
        /// <param name="path">A string containing the file path</param>
        /// <param name="length">The max length for the file path</param>
        /// <returns>The file path with a small enough length</returns>
        public static String TrimPath(String path, int length)
        {
            // Builds "parent...dir...\file..." so the result fits within length. Any
            // ArgumentException while splitting the path is logged and the path is returned as it
            // was.
            try
            {
                // Check if we need to trim the path
                if (path.Length > length)
                {
                    // Get the directory and it's parent
                    String directory = Path.GetDirectoryName(path);
                    // A path with no directory part makes the DirectoryInfo constructor throw, and
                    // that falls to the catch below.
                    DirectoryInfo info = new DirectoryInfo(directory);
                    DirectoryInfo parentDir = info.Parent;
                    // Get the fileName and foldername
                    String fileName = Path.GetFileName(path);
                    // The leading backslash counts in dirName's length when space is shared out.
                    String dirName = "\\" + info.Name;

                    // The format at which to put the file path in
                    String format = "{0}...{1}\\{2}";

                    // Determines the length of the directory's parent
                    int parentDirLength = length - fileName.Length - dirName.Length - 4;
                    // Clamped at zero so Substring never gets a negative length. For example,
                    // length 30, file 20 and dir 8 give -2, which becomes 0.
                    parentDirLength = (parentDirLength > 0) ? parentDirLength : 0;

                    // Determines the length of the directory
                    int dirLength = length - parentDirLength - fileName.Length - 4;
                    dirLength = (dirLength > 0) ? dirLength : 0;
                    // Only a shortened directory part needs room for its "..." plus some text, so
                    // it is kept to at least 6 characters.
                    if (dirLength != dirName.Length && dirLength > 0)
                    {
                        // Make sure we don't have a string that's too short
                        dirLength = (dirLength > 6) ? dirLength : 6;
                    }

                    // Determines the length of the filename
                    int fileLength = length - parentDirLength - dirLength - 4;
                    // When the file name doesn't fit its share, three characters go to the
                    // trailing "..." appended to the format.
                    if (fileLength != fileName.Length)
                    {
                        fileLength -= 3;
                        format += "...";
                    }

                    // Create the truncated directory name
                    if (dirLength != dirName.Length)
                    {
                        if (dirLength > 0)
                        {
                            // Leaves room for the "..." that takes the place of the cut
                            // characters.
                            dirLength -= 3;
                            dirName = dirName.Substring(0, dirLength) + "...";
                        }
                        else
                        {
                            dirName = "";
                        }
                    }

                    // Format into the string and return
                    return String.Format(format, (parentDir != null) ? parentDir.FullName.Substring(0, parentDirLength) : "",
                        dirName, fileName.Substring(0, fileLength));
                }
                else
                {
                    // Paths already within the limit come back unchanged.
                    return path;
                }
            }
            catch (ArgumentException error) // Note: Arguments needed to be don't have those errors
            {
                // Logs the path together with the message so the bad input can be found.
                Logger.WriteLog(Logger.LogLevel.Errors, "There was an error with timming path \n" + path + "\n" + error.Message);
                return path;
            }
        }

        /// <summary>
        /// Clamps a value to a minimum and max
        /// </summary>
        /// <param name="value">The value you want clamped</param>
        /// <param name="min">The minimum</param>
        /// <param name="max">The maxinum</param>
        /// <returns>The clamped value</returns>
        public static Double Clamp(Double value, Double min, Double max)
        {
            // The bounds are not checked for order. If min is greater than max, a value below min
            // returns min.
            if (value < min)
            {
                return min;
            }
            else if (value > max)
            {
                return max;
            }

            return value;
        }

        #endregion
    }
}
