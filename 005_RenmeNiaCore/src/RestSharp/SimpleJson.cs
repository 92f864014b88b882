using System.Collections.Generic;
using System.Text.Json;

namespace RestSharp
{
    /// <summary>
    /// The JSON reader of the older RestSharp API (SimpleJson), handed on to System.Text.Json.
    /// Objects come back as <see cref="JsonObject"/>, arrays as <see cref="JsonArray"/>, numbers as
    /// long or double, and strings, booleans and null as they are.
    /// </summary>
    public static class SimpleJson
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true
        };

        public static object DeserializeObject(string json)
        {
            using (var document = JsonDocument.Parse(json))
            {
                return ToObject(document.RootElement);
            }
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }

        public static string SerializeObject(object json)
        {
            return JsonSerializer.Serialize(json, Options);
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonObject();
                    foreach (var property in element.EnumerateObject())
                    {
                        obj[property.Name] = ToObject(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    var array = new JsonArray();
                    foreach (var item in element.EnumerateArray())
                    {
                        array.Add(ToObject(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.TryGetInt64(out var l) ? l : (object)element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// A JSON object read by <see cref="SimpleJson"/>; its text form is the JSON it holds.
    /// </summary>
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString() => SimpleJson.SerializeObject(this);
    }

    /// <summary>
    /// A JSON array read by <see cref="SimpleJson"/>; its text form is the JSON it holds.
    /// </summary>
    public class JsonArray : List<object>
    {
        public override string ToString() => SimpleJson.SerializeObject(this);
    }
}
