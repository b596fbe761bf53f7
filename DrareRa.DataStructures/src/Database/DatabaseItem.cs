/*
 * Base for database items: Name comes from the subclass, LastChecked starts at construction time,
 * and no property here is XML-serialized.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Database
{
	[Serializable]
	public abstract class DatabaseItem
	{
		[XmlIgnore]
		public abstract string Name { get; }

		[XmlIgnore]
		public DateTime LastChecked { get; internal set; }

		[XmlIgnore]
		public bool OverrideRefresh { get; set; }

		public DatabaseItem()
		{
			LastChecked = System.DateTime.Now;
			OverrideRefresh = false;
		}
	}
}
