// Stand-in for the JSONObject asset: a JSON tree with lookups by key (null when missing) and index,
// built by hand or parsed through System.Text.Json. Text that is not JSON gives an empty object.
// Numbers are written in the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public double n;
    public bool b;

    public float f => (float)n;
    public long i => (long)n;
    public int Count => list.Count;

    public JSONObject() { type = Type.OBJECT; }
    public JSONObject(Type t) { type = t; }
    /// <summary>
    /// maxDepth, storeExcessLevels and strict are ignored here, whereas the asset's parser uses
    /// them to bound nesting depth and strictness.
    /// </summary>
    public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        type = Type.OBJECT;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(text ?? "");
            Fill(this, doc.RootElement);
        }
        catch (JsonException) { }
    }

    static void Fill(JSONObject o, JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                o.type = Type.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject()) o.AddField(p.Name, From(p.Value));
                break;
            case JsonValueKind.Array:
                o.type = Type.ARRAY;
                foreach (JsonElement x in e.EnumerateArray()) o.Add(From(x));
                break;
            case JsonValueKind.String: o.type = Type.STRING; o.str = e.GetString(); break;
            case JsonValueKind.Number: o.type = Type.NUMBER; o.n = e.GetDouble(); break;
            case JsonValueKind.True: case JsonValueKind.False: o.type = Type.BOOL; o.b = e.GetBoolean(); break;
            default: o.type = Type.NULL; break;
        }
    }

    static JSONObject From(JsonElement e)
    {
        var o = new JSONObject(Type.NULL);
        Fill(o, e);
        return o;
    }

    public JSONObject this[string key] => GetField(key);
    public JSONObject this[int index] => list[index];

    public bool HasField(string name) => keys.Contains(name);
    public JSONObject GetField(string name)
    {
        int k = keys.IndexOf(name);
        return k < 0 ? null : list[k];
    }

    public void Add(JSONObject obj)
    {
        if (type == Type.NULL) type = Type.ARRAY;
        list.Add(obj);
    }

    public void AddField(string name, JSONObject obj)
    {
        if (type != Type.ARRAY) type = Type.OBJECT;
        keys.Add(name);
        list.Add(obj);
    }
    public void AddField(string name, string val) => AddField(name, val == null ? new JSONObject(Type.NULL) : new JSONObject(Type.STRING) { str = val });
    public void AddField(string name, bool val) => AddField(name, new JSONObject(Type.BOOL) { b = val });
    public void AddField(string name, long val) => AddField(name, new JSONObject(Type.NUMBER) { n = val });
    public void AddField(string name, int val) => AddField(name, (long)val);
    public void AddField(string name, float val) =>
        AddField(name, new JSONObject(Type.NUMBER) { n = double.Parse(val.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) });

    /// <summary>Replaces the field of that name, or adds it where there is none.</summary>
    public void SetField(string name, bool val) { RemoveField(name); AddField(name, val); }
    public void SetField(string name, int val) { RemoveField(name); AddField(name, val); }
    void RemoveField(string name)
    {
        int k = keys.IndexOf(name);
        if (k >= 0) { keys.RemoveAt(k); list.RemoveAt(k); }
    }

    void Write(Utf8JsonWriter w)
    {
        switch (type)
        {
            case Type.OBJECT:
                w.WriteStartObject();
                for (int k = 0; k < list.Count; k++) { w.WritePropertyName(keys[k]); list[k].Write(w); }
                w.WriteEndObject();
                break;
            case Type.ARRAY:
                w.WriteStartArray();
                foreach (JSONObject x in list) x.Write(w);
                w.WriteEndArray();
                break;
            case Type.STRING: w.WriteStringValue(str); break;
            case Type.NUMBER: w.WriteNumberValue(n); break;
            case Type.BOOL: w.WriteBooleanValue(b); break;
            default: w.WriteNullValue(); break;
        }
    }

    public override string ToString()
    {
        using var ms = new MemoryStream();
        using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) Write(w);
        return System.Text.Encoding.UTF8.GetString(ms.ToArray());
    }
}
