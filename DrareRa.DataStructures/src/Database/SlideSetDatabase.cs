/*
 * Keeps slide sets as subfolders of the Slides folder, one SlideSet per folder, each known by its
 * folder name. Loading, renaming and deleting are handed to SlideSet. reloadAllItemsIfNeeded
 * compares each folder's set.xml write time with the item's LastChecked to decide whether to
 * reload it, register it as new, or only stamp it as checked.
 */
using System;
using NLog;
using System.IO;
using System.Net;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers;
using DrareRa.Core.Utilities;

namespace DrareRa.DataStructures.Database
{
	public class SlideSetDatabase : BaseDatabase<SlideSet>
	{
		#region Database Management
		private static Logger logger = LogManager.GetCurrentClassLogger();

		public override string DatabaseSubFolder => "Slides";

		public SlideSetDatabase()
		{
		}

		public override bool ItemExistsOnDisk(string name)
		{
			return File.Exists(FullDatabasePath + "\\" + name + "\\" + SlideSet.MetaDataFileName);
		}

		/// <summary>
		/// A null result means set.xml was missing, since SlideSet.Load returns null then, or that
		/// one of the caught errors occurred; InvalidOperationException is how XmlSerializer
		/// reports bad content.
		/// </summary>
		protected override SlideSet loadItemFromDisk(string name)
		{
			try
			{
				logger.Info("Loading slideset " + name);
				return SlideSet.Load(FullDatabasePath + "\\" + name);
			}
			catch (XmlException ex)
			{
				// The file is reread as UTF-16 to log the line that broke parsing, guarded because
				// LineNumber starts at 1 and may be 0.
				string[] lines = File.ReadAllLines(FullDatabasePath + "\\" + name + "\\" + SlideSet.MetaDataFileName, Encoding.Unicode);
				if (lines.Length >= ex.LineNumber && ex.LineNumber > 0)
				{
					logger.Info("SlideSet contains xml error '" + ex.SourceUri + "'. Offending line:\n" + lines[ex.LineNumber - 1].ToString());
				}
				else
				{
					logger.Info("SlideSet contains xml error '" + ex.SourceUri + "'.");
				}
				logger.Warn(ex, "Slideset contains xml error");
			}
			catch (FileLoadException we)
			{
				logger.Warn(we, "Could not load SlideSet ");
			}
			catch (FileFormatException we)
			{
				logger.Warn(we, "SlideSet in an invalid format ");
			}
			catch (IOException we)
			{
				logger.Warn(we, "SlideSet file could not be accessed ");
			}
			catch (FormatException fe)
			{
				logger.Warn(fe, "Could not load SlideSet, incorrect value found");
			}
			catch (WebException we)
			{
				logger.Warn(we, "Could not load SlideSet " + name);
			}
			catch (InvalidOperationException we)
			{
				logger.Warn(we, "Could not load SlideSet " + name);
			}
			return null;
		}


		protected override bool renameItem(string name, string newName)
		{
			// Items[name] must already hold the set; the folder move itself happens in
			// SlideSet.ChangeName.
			Items[name].ChangeName(newName);
			return true;
		}

		protected override bool deleteItem(string name)
		{
			Items[name].Delete();
			return true;
		}

		protected override string createNewItem()
		{
			// The current short date, culture formatted, with slashes changed to dashes so it can
			// serve as a folder name.
			var name = DateTime.Now.ToString("d").Replace('/', '-');

			name = FileSystemUtilities.GenerateUniqueDirectoryName(FullDatabasePath, name);

			SlideSet.Create(FullDatabasePath + "\\" + name, true);

			return name;
		}

		protected override IEnumerable<FileSystemInfo> getListCompatibleFiles()
		{
			DirectoryInfo dir = new DirectoryInfo(FullDatabasePath);
			// Only subfolders count as items; loose files in the folder are ignored.
			return dir.GetDirectories();
		}

		protected override void reloadAllItemsIfNeeded(DateTime refreshTime)
		{
			foreach (var item in getListCompatibleFiles())
			{
				FileInfo fi = new FileInfo(Path.Combine(item.FullName, SlideSet.MetaDataFileName));
				if (ItemExists(item.Name))
				{
					// Reload only when set.xml was written at or after the last check; a folder
					// without set.xml reports the earliest possible write time and is not
					// reloaded.
					if (Items[item.Name].LastChecked > fi.LastWriteTime)
					{
						Items[item.Name].LastChecked = refreshTime;
					}
					else
					{
						var slideset = loadItemFromDisk(item.Name);
						if (slideset != null)
						{
							Items[item.Name] = slideset;
							Items[item.Name].LastChecked = refreshTime;
							NotifyItemChanged(item.Name, EditEventType.Update, "");
						}
						else
						{
							// A failed reload leaves the previous item in place and records the
							// name in ErrorFiles.
							this.ErrorFiles.Add(item.Name);
						}
					}
				}
				else
				{
					if (AddItem(item.Name))
						Items[item.Name].LastChecked = refreshTime;
					else
					{
						this.ErrorFiles.Add(item.Name);
					}
				}
			}
		}
		#endregion
	}
}
