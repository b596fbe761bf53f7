using SQLite;
using System.Linq;
using System.IO;

namespace DrareRa.Managers.Images
{
	/// <summary>
	/// This version of the <see cref="ThumbnailCacheSQLite"/> icon cache is backed by an embedded sqlite database.
	/// </summary>
	public class ThumbnailCacheSQLite : IThumbnailCache
	{
		public const string DATABASE_FILENAME = "IconCache.sqlite3";

		private SQLiteConnection dbConnection;

		/// <summary>
		/// Create / open the database
		/// </summary>
		/// <param name="databasePath"></param>
		public ThumbnailCacheSQLite(string databasePath)
		{
			// This connection is held for the object's lifetime and shared by every lookup and
			// write.
			dbConnection = new SQLiteConnection(databasePath, true);

			// Creates the table only when it is missing, so rows cached in earlier runs survive
			// reopening.
			dbConnection.CreateTable<ThumbnailCacheItem>();
		}

		/// <summary>
		/// Attempt to get the icon for the specified filepath from the cache.
		/// </summary>
		/// <param name="path">The path to the file or folder whose icon we're interested in.</param>
		/// <returns>A <see cref="ThumbnailCacheItem"/> or <c>null</c> if the icon is not in the cache.</returns>
		public ThumbnailCacheItem GetThumbnail(string path)
		{
			// Path is the primary key, so at most one row matches. The comparison is exact, so
			// differently cased spellings of one path are separate entries.
			return this.dbConnection.Table<ThumbnailCacheItem>().FirstOrDefault(i => i.Path == path);
		}

		/// <summary>
		/// Update / Insert / Replace the icon in the cache for the specified filepath.
		/// </summary>
		/// <param name="icon">The new or updated icon. This doesn't necessarily have to have come from the <see cref="GetThumbnail(string)"/>
		/// function. It's ok to use this to completely replace an existing icon and this function should still work, note that it will replace
		/// all the existing data from the cache, overwriting it using the path of the icon you pass here.</param>
		public void UpdateThumbnail(ThumbnailCacheItem icon)
		{
			// Keyed on Path, so an existing row for that path is replaced whole, Timestamp
			// included.
			this.dbConnection.InsertOrReplace(icon);
		}
	}
}
