using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solar.Core.Utilities;
using Solar.Standalone.Classes;

namespace Solar.Core
{
    /// <summary>
    /// The work of a catalogue window: the entries of one kind, which the user adds to, edits in
    /// place and deletes from, and which are saved back into the catalogue they came from.
    /// </summary>
    public class DatabaseEditor<T> where T : IPriradorDataBaseEntry
    {
        private readonly StorageContainer _storage;
        private readonly List<T> _entries;

        /// <param name="entries">the catalogue's list of this kind, which Save fills</param>
        public DatabaseEditor(StorageContainer storage, List<T> entries)
        {
            _storage = storage;
            _entries = entries;
            Items = new ObservableCollection<T>(entries);
        }

        public ObservableCollection<T> Items { get; }

        /// <summary>
        /// The new entry is marked as the user's own.
        /// </summary>
        public T Add(T entry)
        {
            entry.IsUserCreated = true;
            Items.Add(entry);
            return entry;
        }

        public void Delete(T entry)
        {
            Items.Remove(entry);
        }

        /// <summary>
        /// An entry equal to an earlier one in every property the catalogue compares is dropped and
        /// reported; the rest are saved. Returns how many were dropped.
        /// </summary>
        public int Save()
        {
            var duplicates = Items.Where((entry, index) => Items.Take(index).Any(e => DatabaseUtility.GetComparer(entry).Equals(e, entry))).ToList();
            foreach (var duplicate in duplicates)
            {
                Items.Remove(duplicate);
            }

            if (duplicates.Count > 0)
            {
                Logger.Error(ErrorMessages.DuplicateItemFound(typeof(T).Name, true, duplicates.Count));
            }

            _entries.Clear();
            _entries.AddRange(Items);
            _storage.Save();
            return duplicates.Count;
        }
    }
}
