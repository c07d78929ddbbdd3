/*
 * Base class for state stores that builds the storage key shared by every derived store from a
 * request.
 */
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public abstract class UpdateStateStoreBase : IUpdateStateStore
    {
        public abstract UpdateState GetState(UpdateRequest key);

        public abstract void SaveState(UpdateRequest key, UpdateState updateState);

        public abstract void ClearState(UpdateRequest key);

        public string GetItemKey(UpdateRequest key)
        {
            // Example: country AU, product AR, version 1.0 and a blank serial give
            // "AU/AR/1.0/non-activated"; any non-blank serial gives "activated", so all activated
            // serials share one key.
            return string.Format("{0}/{1}/{2}/{3}", key.CountryCode, key.ProductCode, key.FileVersion, string.IsNullOrWhiteSpace(key.SerialNumber) ? "non-activated" : "activated");
        }
    }
}
