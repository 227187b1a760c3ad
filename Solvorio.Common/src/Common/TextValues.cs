/*
 * Holds a text with an array of values, serialised under the short names "t" and "vs" in both XML
 * and JSON. Tag is excluded from both formats, and with opt-in JSON only these two marked members
 * are written.
 */
using System.Xml.Serialization;
using NHibernate;
using Solvorio.Resource;
using Newtonsoft.Json;
namespace Solvorio.Common
{
    // A class of TextValues
    [XmlType("tvs")]
    [JsonObject(MemberSerialization.OptIn)]
    public class TextValues
    {
        private string text;
        private object[] values;

        public TextValues()
        {
        }
        public TextValues(string Text, object[] Values)
        {
            text = Text;
            values = Values;
        }

        [XmlAttribute("t")]
        [JsonProperty("t")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        [XmlElement("vs")]
        [JsonProperty("vs")]
        public object[] Values
        {
            get { return values; }
            set { values = value; }
        }
        [XmlIgnore]
        [JsonIgnore]
        public object Tag { get; set; }
    }
}
