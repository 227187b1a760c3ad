/*
 * Describes a report grouping field by a name, a title, a SQL expression, a title expression and a
 * summary flag, and only its JsonProperty members are persisted. The name/title constructor uses
 * the name for both expressions. SqlExpression falls back to Name while it is unset, but
 * TitleExpression has no fallback and stays null after the parameterless constructor.
 */
namespace Solvorio.Report
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class GroupField : AbstractField
    {
        private string sqlExpression;
        private string titleExpression;

        public GroupField() { }

        public GroupField(string name, string title)
        {
            Name = name;
            Title = title;
            sqlExpression = name;
            titleExpression = name;
        }

        public GroupField(string name, string title, string titleExpresstion, string sqlExpression) : this(name, title)
        {
            this.sqlExpression = sqlExpression;
            titleExpression = titleExpresstion;
        }

        [Newtonsoft.Json.JsonProperty]
        public string SqlExpression
        {
            get
            {
                return sqlExpression == null ? Name : sqlExpression;
            }
            set { sqlExpression = value; }
        }

        [Newtonsoft.Json.JsonProperty]
        public string TitleExpression { get { return titleExpression; } set { titleExpression = value; } }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSummary { get; set; }

    }
}
