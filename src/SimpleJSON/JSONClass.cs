using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    /// <summary>
    /// A JSON object; members keep the order they were added in.
    /// </summary>
    public class JSONClass : JSONNode
    {
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                return m_Dict.TryGetValue(aKey, out node) ? node : new JSONLazyCreator(this);
            }
            set
            {
                m_Dict[aKey] = value;
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_Dict[aKey] = aItem;
        }

        /// <summary>
        /// {"key":value, "key2":value}: a comma and a space between members.
        /// </summary>
        public override string ToString()
        {
            string tmp = "{";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                if (tmp.Length > 1)
                    tmp += ", ";
                tmp += "\"" + N.Key + "\":" + N.Value.ToString();
            }
            tmp += "}";
            return tmp;
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            // Layout: tag byte, 4-byte count, then each key and its node.
            aWriter.Write((byte)JSONBinaryTag.Class);
            aWriter.Write(m_Dict.Count);
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                aWriter.Write(N.Key);
                N.Value.Serialize(aWriter);
            }
        }
    }
}
