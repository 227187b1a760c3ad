/*
 * Base for report column and condition fields. It holds the name, titles, field type and
 * visibility flags that are serialized to JSON, plus an optional runtime delegate that cannot be
 * serialized directly. OnSerialize stores the delegate as text in RuntimeValue. Initialize
 * attaches the owning ReportBody and rebuilds the delegate from that text. So OnSerialize must run
 * before serialization and Initialize after deserialization.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    public abstract class AbstractField
    {
        private string name;
        [JsonProperty]
        public string Name { get => name; set => name = value; }

        private string title;
        [JsonProperty]
        public string Title { get => title; set => title = value; }

        [JsonProperty]
        public string TopTitle { get; set; }

        /// <summary>
        /// Joins the two titles when TopTitle is set, for example TopTitle "Sales" and Title "Q1"
        /// give "Sales - Q1"; otherwise Title is returned alone.
        /// </summary>
        public string FullTitle { get => CalrenorOther.Empty(TopTitle) ? Title : TopTitle + " - " + Title; }

        private EFieldType type;
        [JsonProperty]
        public EFieldType Type { get => type; set => type = value; }

        public Type ValueType =>
            Type switch
            {
                EFieldType.Boolean => (typeof(bool)),
                EFieldType.Enum => (typeof(Enum)),
                EFieldType.Numeric or EFieldType.Currency => (typeof(double)),
                EFieldType.Text or EFieldType.Date => (typeof(string)),
                _ => (typeof(object)),
            };

        private bool notVisible;
        [JsonProperty]
        public bool NotVisible { get => notVisible; set => notVisible = value; }

        /// <summary>
        /// Inverse view of the serialized notVisible flag, so a field whose flag keeps its default
        /// false is visible.
        /// </summary>
        [XmlIgnore]
        public bool Visible { get => !notVisible; set => notVisible = !value; }

        private bool freezed;
        [JsonProperty]
        public bool Freezed { get => freezed; set => freezed = value; }

        [JsonProperty]
        public string RuntimeValue { get; set; }

        [JsonProperty]
        public virtual bool IsCustom { get; set; }

        public Delegate GetRuntimeValue { get; set; }

        public void OnSerialize()
        {
            RuntimeValue = SerializeDelegate.Serialize(GetRuntimeValue);
        }

        public ReportBody Parent { get; private set; }
        /// <summary>
        /// Until this runs after loading, GetRuntimeValue stays null and AbstractReport.Execute
        /// skips the field's runtime values.
        /// </summary>
        public virtual void Initialize(ReportBody parent)
        {
            Parent = parent;
            GetRuntimeValue = SerializeDelegate.Derialize(RuntimeValue);
        }
    }
}
