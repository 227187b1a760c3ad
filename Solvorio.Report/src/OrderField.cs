/*
 * Describes a report sort field: a name and title, a direction that defaults to ascending, and a
 * SQL expression. SqlExpression returns Name while no expression is set, so the shorter
 * constructor sorts by the name itself: new OrderField("Date", "Title", true) yields "Date"
 * descending.
 */
using System;

namespace Solvorio.Report
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class OrderField : AbstractField
    {
        private bool descending;
        private string sqlExpression;

        // Serializable.
        public OrderField() { }

        public OrderField(string name, string title, bool descending = false)
        {
            Name = name;
            Title = title;
            this.descending = descending;
        }

        public OrderField(string name, string title, string sqlExpression, bool descending = false) : this(name, title, descending)
        {
            this.sqlExpression = sqlExpression;
        }

        [Newtonsoft.Json.JsonProperty]
        public bool Descending { get { return descending; } set { descending = value; } }

        [Newtonsoft.Json.JsonProperty]
        public string SqlExpression { get { return sqlExpression == null ? Name : sqlExpression; } set { sqlExpression = value; } }
    }
}
