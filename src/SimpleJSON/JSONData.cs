using System.IO;

namespace SimpleJSON
{
    /// <summary>
    /// A value, kept as text and printed as a quoted string.
    /// </summary>
    public class JSONData : JSONNode
    {
        private string m_Data;

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public override string ToString()
        {
            return "\"" + m_Data.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            // Layout: tag byte, then the length-prefixed text.
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(m_Data);
        }
    }
}
