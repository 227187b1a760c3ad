/*
 * Holds a ledger document header: date, document kind, fiscal year, serial number and comments,
 * plus its set of CGenLdItem rows. The LoadByDate overloads all run through the ISession version,
 * which matches by date and a document-kind bit mask. GetSortedItems orders items with
 * GenLdItemComparer. GetUserCondition builds a query filter over a document's items using the
 * per-dimension user conditions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.AccessControl;

namespace Solvorio.Kernel
{
    public class CGenLd : CPersistable
    {
        #region Constructors
        public CGenLd()
        {
            // New documents start with an empty item set rather than null.
            this.Items = new BindingSet<CGenLdItem>();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Execution date of financial document.
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// Document kind.
        /// </summary>
        public EDocKind DocKind { get; set; }

        /// <summary>
        /// Fiscal year of the document.
        /// </summary>
        public CFYear FYear { get; set; }

        /// <summary>
        /// Debut-ledger serial number.
        /// </summary>
        public int GenLdNo { get; set; }

        /// <summary>
        /// A zero number counts as unnumbered and shows as empty text.
        /// </summary>
        public string GenLdNoTxt { get { return (GenLdNo != 0 ? GenLdNo.ToString() : ""); } }

        /// <summary>
        /// Additional comments.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// List of distinct items of the document.
        /// </summary>
        public ISet<CGenLdItem> Items { get; set; }
        #endregion

        #region public or overriden methods
        /// <summary>
        /// Loads an instance of this class by its Date.
        /// </summary>
        /// <param name="xDate">Date in Shamsi.</param>
        /// <returns></returns>
        public static CGenLd LoadByDate(string xDate, EDocKind xDocKind)
        {
            // Opens a session through RunWithDBISession and hands it to the ISession overload.
            return CalrenorOther.RunWithDBISession(s => LoadByDate(xDate, xDocKind, s), false);
        }

        public static CGenLd LoadByDate(string xDate, EDocKind xDocKind, DBSession dbs)
        {
            return LoadByDate(xDate, xDocKind, dbs.Session);
        }

        public static CGenLd LoadByDate(string xDate, EDocKind xDocKind, NHibernate.ISession s)
        {
            // An invalid date returns null without running a query.
            if (!xDate.ValidDate()) return null;

            // When the requested kind shares a bit with 5, the mask widens to 5 so both of those
            // kinds match. For example, kind 4 gives 4&5=4, so mask 5; kind 2 gives 2&5=0, so mask
            // 2.
            String condition = Condition.Merge(
                Condition.Make("{0}.Date", xDate),
                 /* temporary finance documents are also among permanents!*/
                Condition.MakeBitMask<EDocKind>("{0}.DocKind", ((int)xDocKind & 5) > 0 ? 5 : (int)xDocKind, true)
                );
            return CPersistable.Get<CGenLd>(s, condition);
        }

        public IList GetSortedItems()
        {
            // Sorting a copied ArrayList leaves the Items set untouched. Each call returns a new
            // sorted list.
            ArrayList list = new ArrayList(BindingSet<CGenLdItem>.ConvertFrom(this.Items));
            list.Sort(new GenLdItemComparer());
            return list;
        }

        public static string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            // Wraps, in NOT EXISTS, the item rows of a document matching any of the per-dimension
            // conditions combined with MergeOr. A document matches only when none of its items
            // does. Place, center and project conditions are empty strings when those features are
            // off in CKernelMgr.
            return Condition.NotExists<CGenLdItem>("{0}.GenLd", 
                Condition.MergeOr(
                    CKernelMgr.AccountFactory.GetUserCondition("{0}.Account", usr, false, true),
                    CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, false, true),
                    CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place", usr, false, true) : "",
                    CKernelMgr.Instance().UseCenter ? CKernelMgr.CenterFactory.GetUserCondition("{0}.Center", usr, false, true) : "",
                    CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetUserCondition("{0}.Project", usr, false, true) : ""
                    )
                , alias);
        }

        #endregion
    }

    /// <summary>
    /// Orders ledger items for display, by debit/credit side first, then by account code, then by
    /// sub-account code.
    /// </summary>
    public class GenLdItemComparer : IComparer, IComparer<IGenLdItem>
    {
        #region IComparer Members
        public int Compare(object x, object y)
        {
            return Compare(x as IGenLdItem, y as IGenLdItem);
        }

        public int Compare(IGenLdItem x, IGenLdItem y)
        {
            // false sorts before true, so debit items come ahead of credit items.
            int comp = x.IsCredit.CompareTo(y.IsCredit);
            if (comp == 0)
                comp = x.AccountCode.ToString().CompareTo(y.AccountCode.ToString());
            if (comp == 0)
                comp = x.SubSbCode.ToString().CompareTo(y.SubSbCode.ToString());
            return comp;
        }
        #endregion
    }
}
