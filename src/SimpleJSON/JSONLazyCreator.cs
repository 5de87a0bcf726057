namespace SimpleJSON
{
    /// <summary>
    /// Stands for an element that its parent does not hold; its value is null.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }

        public override string Value
        {
            get { return null; }
        }

        public override string ToString()
        {
            return "";
        }
    }
}
