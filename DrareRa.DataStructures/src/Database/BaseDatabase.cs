/*
 * Keeps an in-memory dictionary of items mirrored from the files in one folder, and each subclass
 * supplies how to list, load, create, rename and delete those files. UpdateDatabaseLocation sets
 * the folder and triggers RefreshDatabase. A refresh stamps every file it sees with one shared
 * timestamp and then drops any dictionary entry whose stamp differs. Each add, update, rename or
 * delete that changes the dictionary is reported through the ItemChanged event.
 */
using System.Collections.Concurrent;
using NLog;

namespace DrareRa.DataStructures.Database;

public class DatabaseItemEventArgs : EventArgs
{
    public string Index { get; }
    /// <summary>
    /// Only renames pass a new name, so for other events this stays empty.
    /// </summary>
    public string NewIndex { get; set; }
    public EditEventType EventType { get; }

    public DatabaseItemEventArgs(string index, EditEventType editEventType, string newIndex="")
    {
        Index = index;
        EventType = editEventType;
        NewIndex = newIndex;
    }
}

public abstract class BaseDatabase<T> where T: DatabaseItem
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    public abstract string DatabaseSubFolder { get; }

    public string FullDatabasePath { get; set; } = null!;
    
    public Dictionary<string, T> Items { get; set; } = new();
    /// <summary>
    /// Returns null instead of throwing when the name is not loaded.
    /// </summary>
    public T this[string name] => ItemExists(name) ? Items[name] : null!;

    /// <summary>
    /// Names of files that failed to load in the most recent refresh; cleared at the start of each
    /// refresh.
    /// </summary>
    public List<string> ErrorFiles { get; set; } = new();

    public BaseDatabase()
    {
    }
    
    public void UpdateDatabaseLocation(string directory)
    {
        // Builds a Windows-style path with a trailing separator, e.g. directory "root" and
        // subfolder "Sub" give "root\Sub\".
        FullDatabasePath = $"{directory}\\{DatabaseSubFolder}\\";
        RefreshDatabase();
    }

    public virtual bool DatabaseExists() => Directory.Exists(FullDatabasePath);

    protected void createDatabase()
    {
        if (Directory.Exists(FullDatabasePath)) return;
        Directory.CreateDirectory(FullDatabasePath);
    }

    protected abstract string createNewItem();

    public abstract bool ItemExistsOnDisk(string name);

    public bool ItemExists(string name) => Items.ContainsKey(name);

    protected abstract T loadItemFromDisk(string name);

    public void RefreshDatabase()
    {
        // Does nothing until a location has been set.
        if (String.IsNullOrEmpty(FullDatabasePath)) return;
        if (!DatabaseExists()) createDatabase();
        
        ErrorFiles.Clear();
        
        DateTime refreshTime = DateTime.Now;
        // Reloading must run before the deletion sweep, because the sweep treats any item without
        // this exact timestamp as gone from disk.
        reloadAllItemsIfNeeded(refreshTime);
        
        checkForDeletedItems(refreshTime);
        
        logger.Info($"{DatabaseSubFolder} Database loaded with {Items.Count} items");
    }

    protected virtual void reloadAllItemsIfNeeded(DateTime refreshTime)
    {
        foreach (FileSystemInfo item in getListCompatibleFiles())
        {
            // Entries are keyed by FileSystemInfo.Name, which is the file name without its
            // directory.
            if (ItemExists(item.Name))
            {
                //item already exists, check last modified
                if (Items[item.Name].LastChecked > item.LastWriteTime)
                {
                    Items[item.Name].LastChecked = refreshTime;
                }
                else
                {
                    T reloadedItem= loadItemFromDisk(item.Name);
                    if (reloadedItem != null)
                    {
                        Items[item.Name] = reloadedItem;
                        Items[item.Name].LastChecked = refreshTime;
                        NotifyItemChanged(item.Name,EditEventType.Update);
                    }
                    else ErrorFiles.Add(item.Name);
                }
            }
            else //item does not exist
            {
                if (AddItem(item.Name))
                {
                    Items[item.Name].LastChecked = refreshTime;
                }
                else ErrorFiles.Add(item.Name);
            }
        }
    }

    protected abstract IEnumerable<FileSystemInfo> getListCompatibleFiles();

    private void checkForDeletedItems(DateTime refreshTime)
    {
        // Keys are collected first because removing from a Dictionary while enumerating it throws.
        List<string> deletionList = new();
        foreach (KeyValuePair<string, T> keyValuePair in Items)
        {
            // Items flagged OverrideRefresh survive a refresh even when no file stamped them.
            if (!keyValuePair.Value.OverrideRefresh && keyValuePair.Value.LastChecked != refreshTime)
            {
                deletionList.Add(keyValuePair.Key);
            }
        }
        foreach (string key in deletionList)
        {
            Items.Remove(key);
            NotifyItemChanged(key, EditEventType.Delete);
        }
    }

    public bool AddItem(string name)
    {
        // Returns false without raising an event when the file is missing or the loader returns
        // null. Dictionary.Add throws if the name is already loaded.
        if (ItemExistsOnDisk(name))
        {
            T item = loadItemFromDisk(name);
            if (item != null)
            {
                Items.Add(name, item);
                NotifyItemChanged(name,EditEventType.Add);
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Adds to memory only. Unless the item sets OverrideRefresh, the next refresh removes it when
    /// no file stamps it.
    /// </summary>
    public bool AddItem(string name, T item)
    {
        if (item == null)
        {
            logger.Warn($"Attempted to add null item to {typeof(T)} database");
            return false;
        }

        if (Items.ContainsKey(name))
        {
            logger.Warn($"Attempted to add duplicate key {name} to {typeof(T)} database");
            return false;
        }

        Items.Add(name, item);
        NotifyItemChanged(name,EditEventType.Add);
        return true;
    }
    
    public bool DeleteItem(string name)
    {
        // The entry is removed only after the subclass deletion succeeds, so a failed delete
        // leaves Items unchanged.
        if (deleteItem(name))
        {
            Items.Remove(name);
            NotifyItemChanged(name, EditEventType.Delete);
            return true;
        }
        
        return false;
    }

    protected abstract bool renameItem(string name, string newName);
    protected abstract bool deleteItem(string name);

    public bool RenameItem(string oldName, string newName)
    {
        if (oldName == newName) return true;
        
        // Refuses a target name that already exists on disk. The dictionary is re-keyed only after
        // the disk rename succeeds.
        if (ItemExistsOnDisk(newName)) return false;
        if (!renameItem(oldName, newName)) return false;

        T item = Items[oldName];
        Items.Remove(oldName);
        Items.Add(newName, item);
        
        // Raised with the old name as Index and the new name as NewIndex.
        NotifyItemChanged(oldName, EditEventType.Rename, newName);
        return true;
    }

    public T CreateNewItem()
    {
        string newItemName = createNewItem();
        AddItem(newItemName);
        return Items[newItemName];

    }

    public event EventHandler<DatabaseItemEventArgs> ItemChanged;

    public void NotifyItemChanged(string index, EditEventType type, string newIndex = "") =>
        ItemChanged?.Invoke(this,new DatabaseItemEventArgs(index,type){NewIndex = newIndex});
}
