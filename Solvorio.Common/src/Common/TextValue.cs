/*
 * Text/value pairs with short XML names for compact serialization, plus a list that can find an
 * entry by its value.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Solvorio.Common
{
    [XmlType("tv")]
    public class TextValue
    {
        public TextValue() { }
        public TextValue(string Text, object Value) { this.Text = Text; this.Value = Value; }
        [XmlAttribute("t")]
        public string Text { get; set; }
        [XmlElement("v")]
        public object Value { get; set; }
    }

    public class TextValueList : List<TextValue>
    {
        public TextValueList() { }
        public TextValueList(int capacity) : base(capacity) { }
        public TextValueList(IEnumerable<TextValue> collection) : base(collection) { }
        /// <summary>
        /// Linear search with object.Equals, so boxed numbers match by value and null matches a
        /// null Value; returns null when nothing matches. C# prefers this indexer over List's int
        /// one for any argument, so list[2] finds Value 2, not the third item.
        /// </summary>
        public TextValue this[object Value]
        {
            get
            {
                foreach (var v in this)
                    if (object.Equals(v.Value, Value))
                        return v;
                return null;
            }
        }
    }
}
