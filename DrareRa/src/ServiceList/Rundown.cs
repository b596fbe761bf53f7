/*
 * Holds the ordered items of one service list together with its file name, and tracks whether
 * anything has changed. Adding, removing or replacing items, and any property change on an item
 * except ItemExists, set IsModified and raise Modified. Items are matched by Index together with
 * their exact runtime type when removed or retitled. When an exported copy exists, the finalizer
 * deletes its directory once the object is collected.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using NLog;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using Ninject;
using DrareRa;

namespace DrareRa.ServiceList
{
    public class Rundown
    {
        #region Logger
        private static Logger logger = LogManager.GetCurrentClassLogger();
        #endregion
        //========================================
        #region Static Instance

        private Rundown() 
        {
            // Items is created by its initializer before this runs, so the handler is attached
            // from the start.
            Items.CollectionChanged += items_CollectionChanged;
            IsModified = false;
        }
        
        /// <summary>
        /// The constructor is private, so code outside the class creates a Rundown through this.
        /// </summary>
        public static Rundown NewServiceList() => new();

        #endregion
        //========================================
        #region Eventhandlers
        #endregion
        //========================================
        #region Properties

        public string Version { get; set; } = DrareRaApp.CurrentVersion;

        public ObservableCollection<RundownItemDTO> Items { get; } = new();

        public string Filename { get; set; } = "";

        /// <summary>
        /// Only the file name part of Filename, e.g. a Filename ending in \Sunday.xml gives
        /// Sunday.xml; empty while Filename is empty.
        /// </summary>
        public string Title => Path.GetFileName(Filename);

        public bool IsModified { get; private set; }
        /// <summary>
        /// Raised each time SetModified gets true, including repeated calls while the list is
        /// already modified.
        /// </summary>
        public event EventHandler Modified;

        public bool IsExported { get; set; }
        public string ExportedDirectory { get; set; }

        #endregion
        //========================================
        #region Accessors

        public RundownItemDTO this[int index]
        {
            get => Items[index];
            set
            {
                // The replace also raises CollectionChanged, which moves the item handler from the
                // old item to the new one.
                Items[index] = value;
                SetModified(true);
            }
        }

        #endregion
        //========================================
        #region Collection Change
        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetModified(true);
            // Handlers follow the items, so removed items stop marking this list modified and
            // added ones start doing so.
            if (e.OldItems != null)
                foreach (RundownItemDTO item in e.OldItems)
                    item.PropertyChanged -= item_PropertyChanged;
            if (e.NewItems != null)
                foreach (RundownItemDTO item in e.NewItems)
                    item.PropertyChanged += item_PropertyChanged;
        }

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A file appearing or disappearing changes ItemExists without marking the list
            // modified. Every other property does, including Style changes forwarded by
            // GenericRundownItemDTO.
            if (e.PropertyName != nameof(RundownItemDTO.ItemExists))
                SetModified(true);
        }

        public void resetModified()
        {
        }
        /// <summary>
        /// Setting false clears the flag without raising any event.
        /// </summary>
        public void SetModified(bool value)
        {
            IsModified = value;
            if (IsModified)
                this.Modified?.Invoke(this, new EventArgs());
        }
        #endregion
        //========================================
        #region Methods

        public bool Contains(string index) => Items.Count(item => item.Index == index) > 0;

        /// <summary>
        /// Removes every match, not only the first. The i-- rechecks the slot the next item shifts
        /// into, so in [A, A, B] with A matching, both copies go. The type must be equal exactly,
        /// so a subclass does not match.
        /// </summary>
        public bool Remove(Type type, string index)
        {
            bool result = false;

            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Index == index && Items[i].GetType() 
== type)
                {
                    Items.RemoveAt(i);
                    i--;
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Marks the list modified for each match, even when the item's Title setter drops the
        /// value, as BibleRundownItemDTO's does.
        /// </summary>
        public void UpdateTitle(string filename, Type type, string newTitle)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Index == filename && type == Items[i].GetType())
                {
                    Items[i].Title = newTitle;
                    SetModified(true);
                }
            }
        }

        internal void Reload(IDatabase databaseCollection)
        {
        }
        /// <summary>
        /// Runs on the finalizer thread at a time chosen by the garbage collector, and deletes the
        /// exported directory with all its contents.
        /// </summary>
        ~Rundown()
        {
            if (IsExported && Directory.Exists(ExportedDirectory))
                Directory.Delete(ExportedDirectory, true);
        }
        #endregion
    }
}
