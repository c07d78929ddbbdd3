/*
 * Keeps update states as serialised text in a local storage list, one entry for each item key
 * built from a request. A read takes the last entry matching the key and deserialises it, or
 * returns null if none matches. A save drops every entry with that key, appends the new one, and
 * writes the whole list to disk.
 */
using System.Linq;
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public class UpdateStateStore : UpdateStateStoreBase
    {
        private readonly ILocalStorage<UpdateStateStoreItem> _storage;

        public UpdateStateStore(ILocalStorage<UpdateStateStoreItem> storage)
        {
            _storage = storage;
        }

        public override UpdateState GetState(UpdateRequest key)
        {
            var itemForKey = _storage.Items.LastOrDefault(t => Equals(t.Key, GetItemKey(key)));
            if (itemForKey == null)
            {
                return null;
            }
            return new JsonObjectConverter().Convert(itemForKey.Value);
        }

        public override void SaveState(UpdateRequest key, UpdateState updateState)
        {
            var itemKey = GetItemKey(key);
            // Filtering before appending leaves at most one entry per key, and puts the newly
            // saved one last.
            var items = _storage.Items.Where(t => !Equals(t.Key, itemKey)).ToList();

            var serialisedState = new JsonObjectConverter().Convert(updateState);
            items.Add(new UpdateStateStoreItem(itemKey, serialisedState));

            _storage.Items = items;
            _storage.SaveToDisk();
        }

        public override void ClearState(UpdateRequest key)
        {
            // Clearing stores the converter's text for a null state under the key, so the entry is
            // replaced rather than removed.
            SaveState(key, null);
        }
    }
}
