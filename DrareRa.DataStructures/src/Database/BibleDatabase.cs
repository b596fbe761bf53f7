/*
 * Keeps Bibles as plain files in the Bibles subfolder, on top of BaseDatabase. Files enter only
 * through ImportBible, which copies them in and registers them with AddItem. Creating and renaming
 * throw NotSupportedException, and deleting just removes the file. Loading goes through
 * Bible.Read, and each caught read, format or web error is logged and becomes a null result.
 */
using System.IO;
using System.Net;
using System.Xml;
using System.Text;
using System.Collections.Generic;

using NLog;
using DrareRa.Core.Utilities;

namespace DrareRa.DataStructures.Database
{
	public class BibleDatabase : BaseDatabase<Bible>
	{
		#region BibleDatabase Overrides
		private static Logger logger = LogManager.GetCurrentClassLogger();

		public override string DatabaseSubFolder => "Bibles";

		public BibleDatabase()
		{
		}

		public override bool ItemExistsOnDisk(string filename)
		{
			return File.Exists(Path.Combine(FullDatabasePath, filename));
		}

		protected override string createNewItem()
		{
			throw new System.NotSupportedException();
		}

		protected override bool renameItem(string name, string newName)
		{
			throw new System.NotSupportedException();
		}

		protected override bool deleteItem(string filename)
		{
			File.Delete(Path.Combine(FullDatabasePath, filename));
			return true;
		}

		protected override Bible loadItemFromDisk(string filename)
		{
			try
			{
				logger.Info("loading bible " + filename);
				return Bible.Read(FullDatabasePath, filename);
			}
			catch (XmlException e)
			{
				// XmlException line numbers start at 1, so the file is reread as UTF-16 and the
				// line at LineNumber - 1 is logged only when that index lies inside the file.
				string[] lines = File.ReadAllLines(FullDatabasePath + filename, Encoding.Unicode);
				if (lines.Length >= e.LineNumber && e.LineNumber > 0)
				{
					logger.Info("Bible contains xml error '" + e.SourceUri + "'. Offending line:\n" + lines[e.LineNumber - 1].ToString());
				}
				else
				{
					logger.Info("Bible contains xml error '" + e.SourceUri + "'.");
				}
				logger.Warn("XMLException reading bible");
			}
			catch (FileLoadException we)
			{
				logger.Warn(we, "Could not load bible ");
			}
			catch (FileFormatException we)
			{
				logger.Warn(we, "Bible in an invalid format ");
			}
			catch (IOException we)
			{
				logger.Warn(we, "Bible file could not be accessed ");
			}
			catch (System.FormatException fe)
			{
				logger.Warn(fe, "Could not load bible, incorrect value found");
			}
			catch (WebException we)
			{
				logger.Warn(we, "Could not load bible ");
			}

			// Every caught error path falls through to here, so null tells the caller the Bible
			// could not be loaded.
			return null;
		}

		public bool ImportBible(string filename)
		{
			FileInfo fi = new FileInfo(filename);
			if (fi.Exists)
			{
				// Strips the extension: for fi.Name 'kjv.xml' and Extension '.xml' the base name
				// is 'kjv', which GenerateUniqueFileName then checks against the database folder.
				var name = fi.Name.Remove(fi.Name.LastIndexOf(fi.Extension));
				name = FileSystemUtilities.GenerateUniqueFileName(FullDatabasePath, name, fi.Extension);
				File.Copy(fi.FullName, FullDatabasePath + name);
				// If registration fails, the copied file is removed again so no unregistered copy
				// stays in the folder.
				if (!AddItem(name))
				{
					File.Delete(FullDatabasePath + name);
					return false;
				}
			}
			else
				return false;

			return true;
		}

		protected override IEnumerable<FileSystemInfo> getListCompatibleFiles()
		{
			DirectoryInfo dir = new DirectoryInfo(FullDatabasePath);
			// Every file in the folder is listed, whatever its extension.
			return dir.GetFiles("*.*");
		}
		#endregion
	}
}
