// Stand-in for the JSON helper that the game ships (Json.Deserialize / Json.Serialize), over
// System.Text.Json: objects become Dictionary<string, object>, arrays List<object>, numbers long
// or double; text that is not JSON gives null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Json
{
    public static object Deserialize(string json)
    {
        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return ToObject(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object ToObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                return element.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
            case JsonValueKind.Array:
                return element.EnumerateArray().Select(ToObject).ToList();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long l;
                return element.TryGetInt64(out l) ? (object)l : element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    public static string Serialize(object obj)
    {
        return JsonSerializer.Serialize(obj);
    }
}
