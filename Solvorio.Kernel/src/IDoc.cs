/*
 * Describes a persisted business document that also carries currency data, identified by its date,
 * number and type. It builds SQL-style condition strings for its type, number range and user, and
 * steps to neighbouring documents by ID under a condition.
 */
using Solvorio.Common;

namespace Solvorio.Kernel
{
    public interface IDoc : IPersistable, IBizObject, ICurrencyable
	{
        CGenericDoc GenericDoc { get; set; }
		string DocDate { get; set; }
		int DocNo { get; set; }
		string DocDateNo { get; }
		string DocType { get; }
		string DocTypeTitle { get; }
		string DocTypeKindTitle { get; }
		string DocDescription { get;}
		string DocDescriptionDate { get;}
		/// <summary>
		/// The alias defaults to the literal "{0}", a composite-format placeholder, rather than to
		/// a concrete table alias.
		/// </summary>
		string GetDocTypeCondition(string alias = "{0}");
		string GetDocNoRangeCondition(string xDocDate);
		string DocNoRangeCondition {get;}
		int GetPrevDocID(string cnd);
		int GetNextDocID(string cnd);
		string GetUserCondition(string alias = "{0}", IUser usr =null);
    }
}
