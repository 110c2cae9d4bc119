// Working replacement for the SimpleJson library: JsonObject and JsonArray, parsed and written by
// System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonArray : List<object> { }

    public class JsonObject : Dictionary<string, object>
    {
        public int GetInt(string key) { return Convert.ToInt32(this[key]); }
        public long GetLong(string key) { return Convert.ToInt64(this[key]); }
        public JsonArray GetJsonArray(string key) { return (JsonArray)this[key]; }
        public JsonObject GetJsonObject(string key) { return (JsonObject)this[key]; }
        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    public static class SimpleJson
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static object DeserializeObject(string json) { return Read(JsonDocument.Parse(json).RootElement); }
        /// <summary>
        /// This cast works only when T is the shape the parse produced, such as JsonObject for a
        /// JSON object. SimpleJson's own generic version instead maps the JSON into any class
        /// through its serializer strategy.
        /// </summary>
        public static T DeserializeObject<T>(string json) { return (T)DeserializeObject(json); }
        public static string SerializeObject(object value) { return JsonSerializer.Serialize(value, options); }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject o = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) o[p.Name] = Read(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JsonArray a = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray()) a.Add(Read(item));
                    return a;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
