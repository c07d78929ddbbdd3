/*
 * Reads and writes UpdateState as JSON with Json.NET, using the same settings in both directions.
 */
using AccountRight.UpdateServices.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AccountRight.UpdateServices
{
    public class JsonObjectConverter : IJsonObjectConverter
    {
        public UpdateState Convert(string textToConvert)
        {
            return JsonConvert.DeserializeObject<UpdateState>(textToConvert, JsonSerializerSettings());
        }

        private static JsonSerializerSettings JsonSerializerSettings()
        {
            // A fresh settings object is built on each call. Nulls are left out when writing, null
            // JSON values are not assigned when reading, and enums are written as their declared
            // names instead of numbers.
            return new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore, Converters = new[] {new StringEnumConverter {CamelCaseText = false}}};
        }

        public string Convert(UpdateState stateToConvert)
        {
            return JsonConvert.SerializeObject(stateToConvert, JsonSerializerSettings());
        }
    }
}
