namespace AccountRight.UpdateServices
{
    /// <summary>
    /// One saved entry of the update state store: the request's key and its state as JSON text.
    /// </summary>
    public class UpdateStateStoreItem
    {
        public UpdateStateStoreItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }
        public string Value { get; private set; }
    }
}
