/*
 * A slide set lives in its own folder as set.xml, written by XmlSerializer. Adding or removing a
 * slide, and any property change of a contained slide, marks the set modified and saves it at
 * once, because the collection handler hooks each new slide's PropertyChanged. Save does nothing
 * while FolderPath is empty, so the parameterless constructor and the deserializer inside Load
 * never write; Load then fills in FolderPath and the file times. Create makes a new folder, Delete
 * removes it, and ChangeName moves it.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.DataStructures.Database
{
	[Serializable]
	public class SlideSet : DatabaseItem, INotifyPropertyChanged
	{
		#region Fields
		public const string MetaDataFileName = "set.xml";

		private bool modified;

		[field: NonSerialized]
		private PropertyChangedEventHandler propertyChanged;
		#endregion

		#region Properties
		[XmlIgnore]
		public string FolderPath { get; private set; }

		[XmlIgnore]
		public override string Name
		{
			get
			{
				// The set's name is the last segment of FolderPath.
				return (new DirectoryInfo(FolderPath)).Name;
			}
		}

		[XmlIgnore]
		public DateTime ModifiedTime { get; private set; }

		[XmlIgnore]
		public DateTime CreatedTime { get; private set; }

		[XmlIgnore]
		public bool Modified
		{
			get { return modified; }
			private set
			{
				if (modified != value)
				{
					modified = value;
					RaisePropertyChanged("Modified");
				}
			}
		}

		public ObservableCollection<Slide> Slides { get; set; }
		#endregion

		#region Constructors
		public SlideSet()
		{
			CreatedTime = DateTime.Now;
			ModifiedTime = DateTime.Now;
			Slides = new ObservableCollection<Slide>();
			// Hooked before any slide is added, so every slide's changes reach Save.
			Slides.CollectionChanged += Slides_CollectionChanged;
		}

		public SlideSet(string folderPath)
			: this()
		{
			FolderPath = folderPath;
		}
		#endregion

		#region EventHandling/
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}

		public void RaisePropertyChanged(string propertyName)
		{
			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region Event Handlers
		private void Slides_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (Slide item in e.NewItems)
					item.PropertyChanged += item_PropertyChanged;
			}
			// Unhooking removed slides stops their later edits from saving a set they no longer
			// belong to.
			if (e.OldItems != null)
			{
				foreach (Slide item in e.OldItems)
					item.PropertyChanged -= item_PropertyChanged;
			}
			// Modified goes true here and back to false inside Save when FolderPath is set, so
			// listeners see both changes.
			Modified = true;
			Save();
		}

		private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Modified = true;
			Save();
		}
		#endregion

		#region Save / Load
		public void Save()
		{
			if (string.IsNullOrEmpty(this.FolderPath))
				return;

			ModifiedTime = DateTime.Now;

			if (!Directory.Exists(this.FolderPath))
				Directory.CreateDirectory(this.FolderPath);

			XmlSerializer serializer = new XmlSerializer(typeof(SlideSet));
			TextWriter writer = new StreamWriter(this.FolderPath + "\\" + SlideSet.MetaDataFileName);
			serializer.Serialize(writer, this);
			writer.Close();
			Modified = false;
		}

		public static SlideSet Load(string path)
		{
			if (File.Exists(path + "\\" + SlideSet.MetaDataFileName))
			{
				using (FileStream fs = new FileStream(path + "\\" + SlideSet.MetaDataFileName, FileMode.Open))
				{
					XmlSerializer ss = new XmlSerializer(typeof(SlideSet));
					XmlReaderSettings xrs = new XmlReaderSettings();
					// Character checking is off so characters that XML forbids do not abort the
					// read.
					xrs.CheckCharacters = false;
					XmlReader xr = XmlReader.Create(fs, xrs);
					SlideSet slideSet = (SlideSet)ss.Deserialize(xr);
					FileInfo fi = new FileInfo(path + "\\" + SlideSet.MetaDataFileName);
					slideSet.CreatedTime = fi.CreationTime;
					slideSet.ModifiedTime = fi.LastWriteTime;
					slideSet.FolderPath = path;
					slideSet.Modified = false;
					// Covers a file that leaves Slides null; the new collection needs the same
					// handler the constructor attaches.
					if (slideSet.Slides == null)
					{
						slideSet.Slides = new ObservableCollection<Slide>();
						slideSet.Slides.CollectionChanged += slideSet.Slides_CollectionChanged;
					}
					return slideSet;
				}
			}
			return null;
		}

		public static SlideSet Create(string path, bool overwrite)
		{
			// With overwrite, an existing folder is deleted with its contents; without it, an
			// existing folder makes Create return null.
			if (Directory.Exists(path) & overwrite)
			{
				Directory.Delete(path, true);
			}
			if (!Directory.Exists(path))
			{
				SlideSet slideSet = new SlideSet(path);
				slideSet.Save();
				return slideSet;
			}

			return null;
		}

		public void Delete()
		{
			if (Directory.Exists(FolderPath))
				Directory.Delete(FolderPath, true);
		}

		public void ChangeName(string newName)
		{
			// Cuts at the last occurrence of Name in FolderPath: for C:\Slides\Old and newName New
			// the target is C:\Slides\New.
			var newPath = FolderPath.Remove(FolderPath.LastIndexOf(Name)) + newName;
			if (File.Exists(newPath + "\\" + SlideSet.MetaDataFileName))
				throw new ArgumentException("SlideSet already exists", "newName");
			// A folder at the target that has no set.xml is deleted so the move can take its
			// place.
			if (Directory.Exists(newPath))
				Directory.Delete(newPath, true);
			Directory.Move(FolderPath, newPath);
			FolderPath = newPath;
			RaisePropertyChanged("Name");
			RaisePropertyChanged("FolderPath");
		}
		#endregion
	}
}
