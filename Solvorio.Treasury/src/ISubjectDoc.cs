using System.Collections.Generic;

using NHibernate;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.Treasury
{
	/// <summary>
	/// Allow instances of a class implement this interface to be translated to incoming / outgoing Documents 
	/// </summary>
	public interface ISubjectDoc : IPersistable, IBizObject
	{
		/// <summary>
		/// Supplies sub-ledger and place for the generated lines.
		/// </summary>
		CSubSb SubSb { get; }
		CPlace Place { get; }
		ISbjItem SbjItem { get; set; }
		double SbjAmount { get; }
		string SbjComments { get; }
		bool GetXOnLoadAsSubject { get; }

		/// <summary>
		/// Payed runs when posting and may throw to refuse it. UnPayed undoes the posting and
		/// returns an int result.
		/// </summary>
		void Payed(ISession s);
		int UnPayed(ISession s);
		/// <summary>
		/// Produces the ledger lines for this subject.
		/// </summary>
		List<CGenLdItem> GenerateSubjectGenLds(ISession s);
	}
}
