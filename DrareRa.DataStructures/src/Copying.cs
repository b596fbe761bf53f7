/*
 * Moves objects and files between the application and the Windows clipboard or drag-and-drop data.
 * Objects travel as JSON that embeds .NET type names, and reading them back first checks every
 * named type against the application's root namespace and a few framework collection namespaces.
 * Files go onto the clipboard as a drop list plus a small drop-effect stream marking cut or copy.
 * Pasting accepts text (paths or URLs), a bitmap, or a drop list, in that order of preference. It
 * copies, moves, downloads or saves into a target directory, renaming on name clashes, and returns
 * the paths it created.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Media.Imaging;
using DrareRa.Core.Utilities;

namespace DrareRa.DataStructures
{
    public static class Copying
    {
        static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These bytes are written as the first byte of the "Preferred DropEffect" stream. On paste
        /// only cut_identifier is tested, so any other value counts as a copy.
        /// </summary>
        const byte cut_identifier = 0x02; // STX - start of text
        const byte copy_identifier = 0x05; // ENQ - enquiry 
        /// <summary>
        /// Performs a full serialisation with type names and discards the result. Any failure is
        /// logged at Error level and reported as false.
        /// </summary>
        public static bool IsSerializable(object obj)
        {
            try
            {
                _ = JsonConvert.SerializeObject(obj, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.All });
                return true;
            }
            catch (Exception e)
            {
                logger.Error("Object cannot be serialized. " + e.ToString());
                return false;
            }
        }
        /// <summary>
        /// TypeNameHandling.All writes "$type" entries, which GetObjectFromClipboard later checks
        /// before deserialising. Failures are logged, not thrown.
        /// </summary>
        public static void CopyObjectToClipboard<T>(T obj) where T : class
        {
            try
            {
                Clipboard.SetDataObject(JsonConvert.SerializeObject(obj, new JsonSerializerSettings() { Formatting = Formatting.Indented, TypeNameHandling = TypeNameHandling.All }));
            }
            catch (Exception e)
            {
                logger.Warn("Unable to serialise object to clipboard", "", null, e);
            }
        }
        /// <summary>
        /// Returns null when the clipboard text is not valid JSON (the parse exception is caught),
        /// names an unaccepted type, or deserialises to something other than T. The type check must
        /// come first, because with TypeNameHandling.All the deserialiser instantiates whatever
        /// types the text names.
        /// </summary>
        public static T? GetObjectFromClipboard<T>() where T : class
        {
            try
            {
                string text = Clipboard.GetText();
                if (!ContainsOnlyKnownTypes(text))
                {
                    logger.Debug("Clipboard object contains types outside the application");
                    return null;
                }
                return JsonConvert.DeserializeObject(text, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.All }) as T;
            }
            catch (Exception e)
            {
                logger.Debug("Unable to deserialise object from clipboard", "ClipboardText", Clipboard.GetText(), e);
                return null;
            }
        }
        private static bool ContainsOnlyKnownTypes(string json)
        {
            // Takes the first namespace segment, e.g. "DrareRa" from "DrareRa.DataStructures".
            string rootNamespace = typeof(Copying).Namespace.Split('.')[0];
            // A bare JSON value such as a string or number has no properties and so no type names;
            // it is accepted.
            if (JToken.Parse(json) is not JContainer container)
                return true;
            foreach (JProperty property in container.Descendants().OfType<JProperty>())
            {
                if (property.Name != "$type")
                    continue;
                // Passing false makes GetType return null instead of throwing. A non-string or
                // unresolvable "$type" therefore rejects the whole text.
                Type type = property.Value.Type == JTokenType.String ? Type.GetType((string)property.Value, false) : null;
                if (type == null || !IsKnownType(type, rootNamespace))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Arrays are judged by their element type. Generic types need every type argument
        /// accepted, and then their generic definition is checked. Example:
        /// List&lt;BibleVerseDTO&gt; passes, because the argument is under DrareRa and List`1 is in
        /// System.Collections.Generic. A dictionary whose value type is in System.Diagnostics
        /// fails.
        /// </summary>
        private static bool IsKnownType(Type type, string rootNamespace)
        {
            if (type.IsArray)
                return IsKnownType(type.GetElementType(), rootNamespace);
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                    if (!IsKnownType(argument, rootNamespace))
                        return false;
                type = type.GetGenericTypeDefinition();
            }
            // Any value type and string are accepted regardless of namespace.
            if (type.IsValueType || type == typeof(string))
                return true;
            string ns = type.Namespace ?? "";
            // The added "." stops a namespace such as "DrareRaX" from matching the root "DrareRa".
            return ns == rootNamespace || ns.StartsWith(rootNamespace + ".") ||
                ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel";
        }
        public static void CopyFilesToClipboard(List<string> files, bool cut)
        {
            StringCollection paths = new StringCollection();
            paths.AddRange(files.ToArray());
            // A four-byte value whose first byte is the cut or copy marker and whose remaining
            // bytes are zero, e.g. 02 00 00 00 for a cut.
            byte[] moveEffect = new byte[] { cut ? cut_identifier : copy_identifier, 0x00, 0x00, 0x00 };

            MemoryStream dropEffect = new MemoryStream();
            dropEffect.Write(moveEffect, 0, moveEffect.Length);

            DataObject data = new DataObject();
            data.SetFileDropList(paths);
            data.SetData("Preferred DropEffect", dropEffect);

            Clipboard.Clear();
            // Passing true keeps the data on the system clipboard after the application exits.
            Clipboard.SetDataObject(data, true);
        }
        /// <summary>
        /// Only the first available format is used: text, then image, then drop list. Text is split
        /// on quotes, pipes and line breaks, so "\"C:\a.txt\"|\"C:\b\"" gives two paths. Each token
        /// is copied if it is an existing file or directory, and otherwise downloaded as a URL.
        /// Failed downloads return "" and are left out of the result.
        /// </summary>
        public static List<string> PasteFilesFromClipboard(string targetDir)
        {
            List<string> addedFiles = new List<string>();
            if (Clipboard.ContainsText())
                foreach (string filepath in Clipboard.GetText().Split(new char[] { '"', '|', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string copiedFilename;
                    if (File.Exists(filepath))
                        copiedFilename = CopyFile(filepath, targetDir);
                    else if (Directory.Exists(filepath))
                        copiedFilename = CopyDirectory(filepath, targetDir);
                    else
                        copiedFilename = PasteURL(filepath, targetDir);
                    if (!string.IsNullOrEmpty(copiedFilename))
                        addedFiles.Add(copiedFilename);
                }
            else if (Clipboard.ContainsImage())
            {
                string copiedFilename = PasteImage(Clipboard.GetImage(), targetDir);
                if (!string.IsNullOrEmpty(copiedFilename))
                    addedFiles.Add(copiedFilename);
            }
            else if (Clipboard.ContainsFileDropList())
            {
                MemoryStream dropEffect = Clipboard.GetData("Preferred DropEffect") as MemoryStream;
                // It counts as a cut only when the stream exists and its first byte equals
                // cut_identifier; a missing stream means copy.
                bool cut = dropEffect != null && dropEffect.ReadByte() == cut_identifier;
                foreach (string filepath in Clipboard.GetFileDropList())
                    if (File.Exists(filepath) || Directory.Exists(filepath))
                    {
                        string copiedFilename;
                        if (File.GetAttributes(filepath).HasFlag(FileAttributes.Directory))
                            copiedFilename = CopyDirectory(filepath, targetDir, cut);
                        else
                            copiedFilename = CopyFile(filepath, targetDir, cut);
                        if (!string.IsNullOrEmpty(copiedFilename))
                            addedFiles.Add(copiedFilename);
                    }
            }
            return addedFiles;
        }
        /// <summary>
        /// Handles drag-and-drop data in the same format order as the clipboard version. Text is
        /// split on quotes and pipes only, not line breaks. Drop-list items are always copied,
        /// never moved.
        /// </summary>
        public static List<string> PasteFilesFromDataObject(IDataObject data, string targetDir)
        {
            List<string> addedFiles = new List<string>();
            if (data.GetDataPresent(DataFormats.Text))
                foreach (string filepath in ((string)data.GetData(DataFormats.Text)).Split(new char[] { '"', '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string copiedFilename;
                    if (File.Exists(filepath))
                        copiedFilename = CopyFile(filepath, targetDir);
                    else if (Directory.Exists(filepath))
                        copiedFilename = CopyDirectory(filepath, targetDir);
                    else
                        copiedFilename = PasteURL(filepath, targetDir);
                    if (!string.IsNullOrEmpty(copiedFilename))
                        addedFiles.Add(copiedFilename);
                }
            else if (data.GetDataPresent(DataFormats.Bitmap))
            {
                string copiedFilename = PasteImage((BitmapSource)data.GetData(DataFormats.Bitmap), targetDir);
                if (!string.IsNullOrEmpty(copiedFilename))
                    addedFiles.Add(copiedFilename);
            }
            else if (data.GetDataPresent(DataFormats.FileDrop))
            {
                foreach (string filepath in (string[])data.GetData(DataFormats.FileDrop))
                {
                    string copiedFilename;
                    if (File.GetAttributes(filepath).HasFlag(FileAttributes.Directory))
                        copiedFilename = CopyDirectory(filepath, targetDir);
                    else
                        copiedFilename = CopyFile(filepath, targetDir);
                    if (!string.IsNullOrEmpty(copiedFilename))
                        addedFiles.Add(copiedFilename);
                }
            }
            return addedFiles;
        }
        /// <summary>
        /// GetTempFileName creates an empty file; deleting it leaves a unique unused name to
        /// download into. When targetDir is exactly Path.GetTempPath(), the downloaded temp file
        /// itself is the result and is kept. Otherwise it is copied into targetDir and deleted in
        /// the finally block. Any error is logged at Info level and returns "".
        /// </summary>
        public static string PasteURL(string url, string targetDir)
        {
            string tmpFilename = Path.GetTempFileName();
            File.Delete(tmpFilename);
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, tmpFilename);
                    // Replaces the ".tmp" extension with the one the helper derives from the
                    // response's Content-Type header.
                    string newFilename = Path.ChangeExtension(tmpFilename, FileSystemUtilities.GetExtensionByContentType(client.ResponseHeaders["Content-Type"]));
                    File.Move(tmpFilename, newFilename);
                    tmpFilename = newFilename;
                }
                if (targetDir != Path.GetTempPath())
                    return CopyFile(tmpFilename, targetDir);
                return tmpFilename;
            }
            catch (Exception ex)
            {
                logger.Info(ex, "Error downloading file from URL");
                return "";
            }
            finally
            {
                if (targetDir != Path.GetTempPath())
                    File.Delete(tmpFilename);
            }
        }
        public static string PasteImage(BitmapSource image, string targetDir)
        {
            string tmpFilename = Path.GetTempFileName();
            File.Delete(tmpFilename);
            // Drops the final three characters of the temp name and appends ".png" so the file
            // carries an image extension.
            tmpFilename = tmpFilename.Remove(tmpFilename.Length - 3) + ".png";
            using (FileStream stream = new FileStream(tmpFilename, FileMode.Create))
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                encoder.Save(stream);
            }
            // Passing cut moves the PNG out of the temp folder rather than leaving a second copy
            // behind.
            return CopyFile(tmpFilename, targetDir, true);
        }
        /// <summary>
        /// On a name clash, "a.txt" becomes "a - Copy.txt", then "a - Copy(1).txt", "a -
        /// Copy(2).txt", and so on. A cut onto its own path returns "" because nothing needs to
        /// move. A copy onto itself produces a " - Copy" duplicate. targetDir is created if
        /// missing.
        /// </summary>
        public static string CopyFile(string original, string targetDir, bool cut = false)
        {
            FileInfo fileInfo = new FileInfo(original);
            string baseFilename = FileSystemUtilities.PathCombine(targetDir, fileInfo.Name);
            int duplicateNumber = 0;
            string copyFilename = baseFilename;
            if (copyFilename == original && cut)
                return "";
            while (File.Exists(copyFilename))
            {
                copyFilename = baseFilename.Substring(0, baseFilename.Length - Path.GetExtension(baseFilename).Length) +
                    " - Copy" + (duplicateNumber > 0 ? "(" + duplicateNumber + ")" : "") + Path.GetExtension(baseFilename);
                duplicateNumber++;
            }
            if (!Directory.Exists(targetDir))
                Directory.CreateDirectory(targetDir);
            if (cut)
                File.Move(original, copyFilename);
            else
                File.Copy(original, copyFilename);
            return copyFilename;
        }
        /// <summary>
        /// Uses the same clash naming without an extension: "Photos" becomes "Photos - Copy", then
        /// "Photos - Copy(1)". Unlike CopyFile, this method does not create targetDir.
        /// </summary>
        public static string CopyDirectory(string original, string targetDir, bool cut = false)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(original);
            string baseFilename = FileSystemUtilities.PathCombine(targetDir, dirInfo.Name);
            int duplicateNumber = 0;
            string copyFilename = baseFilename;
            if (copyFilename == original && cut)
                return "";
            while (Directory.Exists(copyFilename))
            {
                copyFilename = baseFilename +
                    " - Copy" + (duplicateNumber > 0 ? "(" + duplicateNumber + ")" : "");
                duplicateNumber++;
            }
            if (cut)
                Directory.Move(original, copyFilename);
            else
                FileSystemUtilities.CopyDirectory(original, copyFilename);
            return copyFilename;
        }
    }
}
