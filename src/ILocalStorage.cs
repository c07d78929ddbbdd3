/*
 * Declares a list of items that can be written to disk and reloaded from it.
 */
using System.Collections.Generic;

namespace AccountRight.UpdateServices
{
    public interface ILocalStorage<T>
    {
        List<T> Items { get; set; }

        void SaveToDisk();
        void LoadFromDisk();
    }
}
