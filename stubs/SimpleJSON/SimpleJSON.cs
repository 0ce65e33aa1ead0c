// Replacement for SimpleJSON over System.Text.Json: indexers, Value, AsInt, Count; a missing key compares equal to null.
using System;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        readonly bool missing;
        JSONNode() { missing = true; }
        /// <summary>
        /// A JSON null literal is folded into the missing state, so its Value is an empty string
        /// here, whereas SimpleJSON's null node gives the text null; both compare equal to null.
        /// </summary>
        internal JSONNode(JsonElement element) { this.element = element; missing = element.ValueKind == JsonValueKind.Null; }

        public JSONNode this[string key]
        {
            get { return !missing && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var v) ? new JSONNode(v) : new JSONNode(); }
        }
        public JSONNode this[int index]
        {
            get { return !missing && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength() ? new JSONNode(element[index]) : new JSONNode(); }
        }
        public int Count
        {
            get
            {
                if (missing) return 0;
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
            }
        }
        public string Value
        {
            get
            {
                if (missing) return "";
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }
        }
        public int AsInt { get { return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? (int)d : 0; } }

        public static implicit operator string(JSONNode n) { return n == null ? null : n.Value; }
        // As in SimpleJSON: null matches a missing node; anything else is reference equality.
        public static bool operator ==(JSONNode a, object b)
        {
            if (b is null) return a is null || a.missing;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override string ToString() { return missing ? "null" : element.GetRawText(); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            try { return new JSONNode(JsonDocument.Parse(aJSON).RootElement.Clone()); }
            catch (JsonException e) { throw new Exception("JSON Parse: " + e.Message); }
        }
    }
}
