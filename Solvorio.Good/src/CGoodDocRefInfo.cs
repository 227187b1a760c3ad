/*
 * Describes one kind of document that refers to goods: its type, document type code, description,
 * an optional type condition and a callback that lists such documents for a date range. GetDocList
 * only forwards its arguments to ListMethod, so ListMethod must be set before it is called; the
 * single-argument constructor leaves it null.
 */
using System;
using System.Collections;
using Solvorio.Common;

namespace Solvorio.Good
{
    public class CGoodDocRefInfo
    {
        public delegate IList GetDocListCallback(string StartDate, string EndDate, string exCnd = "");

        public CGoodDocRefInfo(Type Type, string DocType, string Dsc, GetDocListCallback ListMethod)
        {
            this.Type = Type;
            this.DocType = DocType;
            this.Dsc = Dsc;
            this.ListMethod = ListMethod;
        }

        public CGoodDocRefInfo(Type Type, string DocType, string Dsc, GetDocListCallback ListMethod, string DocTypeCondition)
            : this(Type, DocType, Dsc, ListMethod)
        {
            this.DocTypeCondition = DocTypeCondition;
        }

        public Type Type { get; set; }

        public string DocType { get; set; }

        public CGoodDocRefInfo(string docType)
        {
            DocType = docType;
        }

        public string Dsc { get; set; }

        public GetDocListCallback ListMethod { get; set; }

        public string DocTypeCondition { get; set; }

        public IList GetDocList(string StartDate, string EndDate, string exCnd = "")
        {
            return ListMethod(StartDate, EndDate, exCnd);
        }
    }
}
