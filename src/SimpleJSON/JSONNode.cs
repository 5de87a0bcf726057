using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// The first byte of each node in the binary form.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
    }

    /// <summary>
    /// Base of every node; the members do nothing until a node kind overrides them.
    /// </summary>
    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }
        public virtual JSONNode this[string aKey] { get { return null; } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        public virtual string ToString(string aPrefix)
        {
            return ToString();
        }

        public virtual void Serialize(BinaryWriter aWriter)
        {
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        /// <summary>
        /// "true" or "false" in any case; any other non-empty value counts as true.
        /// </summary>
        public bool AsBool
        {
            get
            {
                bool v;
                return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value);
            }
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }
    }

    public static class JSON
    {
        /// <summary>
        /// Objects become JSONClass, arrays JSONArray, and every other value JSONData with its text.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
            {
                return Convert(doc.RootElement);
            }
        }

        static JSONNode Convert(JsonElement e)
        {
            JSONNode node;
            if (e.ValueKind == JsonValueKind.Object)
            {
                node = new JSONClass();
                foreach (JsonProperty p in e.EnumerateObject())
                    node.Add(p.Name, Convert(p.Value));
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                node = new JSONArray();
                foreach (JsonElement item in e.EnumerateArray())
                    node.Add("", Convert(item));
            }
            else
            {
                node = new JSONData(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText());
            }
            return node;
        }
    }
}
