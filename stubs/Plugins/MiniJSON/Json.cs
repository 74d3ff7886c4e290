// Stands in for MiniJSON's global Json class (Json.Deserialize / Json.Serialize).
// The text itself is read and written by System.Text.Json; this class only turns it into MiniJSON's
// shapes: objects as Dictionary<string, object>, arrays as List<object>, integers as long, other
// numbers as double, plus string, bool and null.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

public static class Json
{
    /// <summary>
    /// Parses a JSON string. Returns null for null or malformed text, as MiniJSON does.
    /// </summary>
    public static object Deserialize(string json)
    {
        if (json == null)
        {
            return null;
        }

        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToObject(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// Writes dictionaries, lists, strings, numbers, bools and null as JSON text; any other value is
    /// written as the string of its ToString().
    /// </summary>
    public static string Serialize(object obj)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
            {
                WriteValue(writer, obj);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    private static object ToObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> table = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    table[property.Name] = ToObject(property.Value);
                }
                return table;
            case JsonValueKind.Array:
                List<object> array = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    array.Add(ToObject(item));
                }
                return array;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long integer;
                if (element.TryGetInt64(out integer))
                {
                    return integer;
                }
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    private static void WriteValue(Utf8JsonWriter writer, object value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
        }
        else if (value is string)
        {
            writer.WriteStringValue((string)value);
        }
        else if (value is bool)
        {
            writer.WriteBooleanValue((bool)value);
        }
        else if (value is IDictionary)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                writer.WritePropertyName(entry.Key.ToString());
                WriteValue(writer, entry.Value);
            }
            writer.WriteEndObject();
        }
        else if (value is IList)
        {
            writer.WriteStartArray();
            foreach (object item in (IList)value)
            {
                WriteValue(writer, item);
            }
            writer.WriteEndArray();
        }
        else if (value is char)
        {
            writer.WriteStringValue(value.ToString());
        }
        else if (value is float)
        {
            writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture));
        }
        else if (value is double || value is decimal)
        {
            writer.WriteRawValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
        }
        else if (value is sbyte || value is byte || value is short || value is ushort || value is int
                 || value is uint || value is long || value is ulong)
        {
            writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else
        {
            writer.WriteStringValue(value.ToString());
        }
    }
}
