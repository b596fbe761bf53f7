using SQLite;
using System;

namespace DrareRa.Managers.Images
{
	/// <summary>
	/// Represents an cache entry of items we're caching
	/// </summary>
	public record ThumbnailCacheItem
	{
		/// <summary>
		/// The path to the item.
		/// </summary>
		[PrimaryKey]
		public string Path { get; set; } = "";

		/// <summary>
		/// The data associated with the item.
		/// </summary>
		public byte[] Data { get; set; } = new byte[0];

		/// <summary>
		/// When the item was last written to/added to the cache.
		/// </summary>
		public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.Now;
	}
}
