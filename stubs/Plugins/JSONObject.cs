// Stands in for the JSONObject library (global JSONObject class). Parsing is handed on to
// System.Text.Json (JsonDocument); printing uses Utf8JsonWriter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// A JSON value: null, bool, number, string, array or object. Text that does not parse becomes
/// the JSON null.
/// </summary>
public class JSONObject
{
    private enum Type
    {
        NULL,
        BOOL,
        NUMBER,
        STRING,
        ARRAY,
        OBJECT
    }

    private Type type = Type.NULL;

    /// <summary>
    /// Array elements; for an object, its values in key order. Null for other values.
    /// </summary>
    public List<JSONObject> list;

    /// <summary>
    /// Object keys, parallel to list. Null for non-objects.
    /// </summary>
    private List<string> keys;

    /// <summary>
    /// String value without quotes. Null for non-strings.
    /// </summary>
    public string str;

    private bool b;

    private double number;

    /// <summary>
    /// Number value; 0 for non-numbers.
    /// </summary>
    public float n
    {
        get { return (float)number; }
    }

    private JSONObject()
    {
    }

    /// <summary>
    /// Parses JSON text.
    /// </summary>
    public JSONObject(string text)
    {
        Parse(text);
    }

    /// <summary>
    /// Parses JSON text; the other arguments are accepted and not used. Callers pass a number's
    /// text (for example "3"), which parses to that number.
    /// </summary>
    public JSONObject(string text, int maxDepth, bool storeExcessLevels, bool strict)
    {
        Parse(text);
    }

    public JSONObject(float value)
    {
        type = Type.NUMBER;
        number = value;
    }

    /// <summary>
    /// An object holding the given entries, in the dictionary's order.
    /// </summary>
    public JSONObject(Dictionary<string, JSONObject> dictionary)
    {
        type = Type.OBJECT;
        keys = new List<string>();
        list = new List<JSONObject>();
        foreach (KeyValuePair<string, JSONObject> pair in dictionary)
        {
            keys.Add(pair.Key);
            list.Add(pair.Value);
        }
    }

    /// <summary>
    /// The value under key, or null when this is not an object or has no such key.
    /// </summary>
    public JSONObject this[string key]
    {
        get
        {
            if (type != Type.OBJECT)
            {
                return null;
            }
            int index = keys.IndexOf(key);
            if (index < 0)
            {
                return null;
            }
            return list[index];
        }
    }

    private void Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        try
        {
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                CopyFrom(document.RootElement);
            }
        }
        catch (JsonException)
        {
            type = Type.NULL;
            list = null;
            keys = null;
            str = null;
        }
    }

    private void CopyFrom(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                keys = new List<string>();
                list = new List<JSONObject>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    JSONObject child = new JSONObject();
                    child.CopyFrom(property.Value);
                    keys.Add(property.Name);
                    list.Add(child);
                }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                list = new List<JSONObject>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    JSONObject child = new JSONObject();
                    child.CopyFrom(item);
                    list.Add(child);
                }
                break;
            case JsonValueKind.String:
                type = Type.STRING;
                str = element.GetString();
                break;
            case JsonValueKind.Number:
                type = Type.NUMBER;
                number = element.GetDouble();
                break;
            case JsonValueKind.True:
                type = Type.BOOL;
                b = true;
                break;
            case JsonValueKind.False:
                type = Type.BOOL;
                b = false;
                break;
            default:
                type = Type.NULL;
                break;
        }
    }

    /// <summary>
    /// Compact JSON text; "null" for the JSON null.
    /// </summary>
    public override string ToString()
    {
        JsonWriterOptions options = new JsonWriterOptions();
        options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
        using (MemoryStream stream = new MemoryStream())
        {
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
            {
                Write(writer);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    private void Write(Utf8JsonWriter writer)
    {
        switch (type)
        {
            case Type.OBJECT:
                writer.WriteStartObject();
                for (int i = 0; i < list.Count; i++)
                {
                    writer.WritePropertyName(keys[i]);
                    if (list[i] == null)
                    {
                        writer.WriteNullValue();
                    }
                    else
                    {
                        list[i].Write(writer);
                    }
                }
                writer.WriteEndObject();
                break;
            case Type.ARRAY:
                writer.WriteStartArray();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                    {
                        writer.WriteNullValue();
                    }
                    else
                    {
                        list[i].Write(writer);
                    }
                }
                writer.WriteEndArray();
                break;
            case Type.STRING:
                writer.WriteStringValue(str);
                break;
            case Type.NUMBER:
                writer.WriteNumberValue(number);
                break;
            case Type.BOOL:
                writer.WriteBooleanValue(b);
                break;
            default:
                writer.WriteNullValue();
                break;
        }
    }
}
