/*
 * Defines the rows that lay out a wage cycle's accounting voucher. Each CWageDocItem holds a
 * calculation expression, an account nature and links to an account, a sub-ledger (SubSb), a cost
 * center, a project and a place. Each "Code" setter looks up its linked entity by code. Save
 * refuses items whose wage cycle is not editable. Static helpers swap two adjacent rows, insert a
 * copy directly after a row, and bulk-import CImportWageDocItem rows into the current wage cycle
 * inside a single DB session. WageDocItemComparer orders items by RowNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using System.Data.SqlClient;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.Person;
using Solvorio.Resource;
namespace Solvorio.Human
{
    //سطر تنظيم سند حساب و تفصيل
    public class CWageDocItem : CPersistable, ILoggable
    {
        //شرح  
        public string Dsc
        {
            get;
            set;
        }
        //عبارت حساب دار - بدهکار
        public string Expr
        {
            get;
            set;
        }
        //ترتیب
        public int RowNo
        {
            get;
            set;
        }
        //نوع تفصیل
        public EWageDocSubSbType WageDocSubSbType
        {
            get;
            set;
        }
        /// <summary>
        /// Static so that a title can be produced for any enum value, not only an instance's own;
        /// the text is the enum member's description read through CalrenorOther.
        /// </summary>
        public static string GetWageDocSubSbTypeTitle(EWageDocSubSbType xWageDocSubSbType)
        {
            return CalrenorOther.GetEnumDescription<EWageDocSubSbType>(xWageDocSubSbType);
        }
        //عنوان نوع تفصیل
        public string WageDocSubSbTypeTitle
        {
            get { return GetWageDocSubSbTypeTitle(WageDocSubSbType); }
        }
        //عنوان یا کد نوع تفصیل
        public string WageDocSubSbTypeTitleCode
        {
            // A concrete sub-ledger takes precedence over the type; for example, a linked SubSb
            // with code 1203 yields "1203" and not the type title.
            get { return SubSb == null ? WageDocSubSbTypeTitle : SubSbCode.ToString(); }
        }
        /////////////////// AccountNature
        //ماهیت حساب (یکی از حصه-حسن-حصن-حسم)
        public EAccountNature AccountNature
        {
            get;
            set;
        }
        //ماهیت حساب 
        public string AccountNatureTitle
        {
            get
            {
                return CalrenorOther.GetEnumDescription<EAccountNature>(AccountNature);
            }
        }
        //دوره حقوقی
        public CWageCycle WageCycle
        {
            get;
            set;
        }
        /////////////////// Account
        //حساب معين
        public CAccount Account
        {
            get;
            set;
        }
        //شماره حساب معين
        public int AccountID
        {
            // Gives 0 when no account is linked, and the other ID and Code pairs follow the same
            // rule; CopyFrom compares these IDs, so an unlinked field matches only another
            // unlinked one.
            get { return Account?.ID ?? 0; }
        }
        //کد حساب معين
        public long AccountCode
        {
            get { return Account?.Code ?? 0; }
            // Setting a code replaces Account with the result of the lookup; the code is not
            // stored on its own, so reading it back goes through the looked-up entity.
            set { Account = CAccount.GetByCode(value, false); }
        }
        /////////////////// SubSb
        //تفصيلي
        public CSubSb SubSb
        {
            get;
            set;
        }
        //شماره تفصيلي
        public int SubSbID
        {
            get { return SubSb?.ID ?? 0; }
        }
        //کد تفصيلي
        public long SubSbCode
        {
            get { return SubSb?.Code ?? 0; }
            set { SubSb = CSubSb.GetByCode(value, false); }
        }
        /////////////////// Center
        //يکي از مرکز هزينه هاي مناسب 
        public CCenter Center
        {
            get;
            set;
        }
        //شماره مرکز هزينه
        public int CenterID
        {
            get { return Center?.ID ?? 0; }
        }
        //کد مرکز هزينه
        public long CenterCode
        {
            get { return Center?.Code ?? 0; }
            set { Center = CCenter.GetByCode(value, false); }
        }
        /////////////////// Project
        //يکي از پروژه هاي مناسب
        public CProject Project
        {
            get;
            set;
        }
        //شماره پروژه
        public int ProjectID
        {
            get { return Project?.ID ?? 0; }
        }
        //کد پروژه
        public long ProjectCode
        {
            get { return Project?.Code ?? 0; }
            set { Project = CProject.GetByCode(value, false); }
        }
        //محل خدمت
        public CPlace Place
        {
            get;
            set;
        }
        //شماره محل خدمت
        public int PlaceID
        {
            get { return Place?.ID ?? 0; }
        }
        //کد محل خدمت
        public long PlaceCode
        {
            get { return Place?.Code ?? 0; }
            set { Place = CPlace.GetByCode(value, false); }
        }

        public override void Save()
        {
            // Only an item that belongs to a non-editable cycle is blocked; an item with no cycle
            // is saved without this check.
            if (WageCycle != null && !WageCycle.Editable)
                throw new CException(CHumanMgr.ReadOnlyMessage);

            // Every Save opens and commits its own session, so helpers that save several items
            // commit each one separately.
            var s = new DBSession(false, true);
            s.Save(this);
            s.Commit();
        }

        public static void SwapRowNo(int xID1, int xID2)
        {
            var l_Row1 = (CWageDocItem)Get(typeof(CWageDocItem), xID1);
            var l_Row2 = (CWageDocItem)Get(typeof(CWageDocItem), xID2);

            if (l_Row1 == null) throw new ArgumentNullException("آیتم جاری مشخص نیست!");
            if (l_Row2 == null) throw new ArgumentNullException("آیتم بعدی/قبلی مشخص نیست!");

            // Only neighbours can be swapped: RowNo 4 and 5 pass, while 4 and 6 are rejected.
            if (Math.Abs(l_Row1.RowNo - l_Row2.RowNo) != 1)
                throw new InvalidOperationException("جابه\u200Cجایی قابل انجام نیست!");

            int l_Tmp = l_Row1.RowNo;
            l_Row1.RowNo = l_Row2.RowNo;
            l_Row1.Save();

            // Row 2 is loaded again after row 1 is saved, and then takes row 1's old number; for
            // rows 4 and 5, row 1 ends at 5 and row 2 at 4.
            l_Row2 = (CWageDocItem)Get(typeof(CWageDocItem), xID2);
            l_Row2.RowNo = l_Tmp;
            l_Row2.Save();
        }

        public static void CopyOfACWageDocItem(int xID, IList<CWageDocItem> wageDocItems = null)
        {
            var l_Row = Get<CWageDocItem>(xID);
            CopyOfACWageDocItem(l_Row, wageDocItems);
        }

        public static void CopyOfACWageDocItem(CWageDocItem xWageDocItem, IList<CWageDocItem> wageDocItems = null)
        {
            // Without a list, the current cycle's DB-sorted items are used. Every item numbered
            // after the source moves up by one and is saved, which opens a gap at the source's
            // RowNo + 1.
            wageDocItems = wageDocItems ?? CHumanMgr.Instance().CurrentWageCycle.GetDBSortedDocItems();
            foreach (CWageDocItem docItem in wageDocItems)
            {
                if (docItem.RowNo > xWageDocItem.RowNo)
                {
                    docItem.RowNo++;
                    docItem.Save();
                }
            }

            // The passed instance itself becomes the copy, with ID and ObjVer cleared, and fills
            // the gap. For a source at 3 with items at 4 and 5, those move to 5 and 6 and the copy
            // takes 4.
            xWageDocItem.ID = 0;
            xWageDocItem.ObjVer = 0;
            xWageDocItem.RowNo = xWageDocItem.RowNo + 1;
            xWageDocItem.Save();
        }

        //اعتبار سنجي
        public void Validate()
        {
            // Rules are checked in order and the first failure throws a CException; after all
            // checks pass, the sub-ledger fields are normalised.
            if (CalrenorOther.Empty(Expr))
                throw new CException("عبارت محاسباتي نامشخص است");

            if (Account == null)
                throw new CException("حساب معين نامشخص است");

            // The account must have a parent and be a leaf.
            if (Account.Parent == null || !Account.IsLeaf)
                throw new CException("حساب معين نامعتبر است");
            if (SubSb != null && !SubSb.IsLeaf)
                throw new CException("تفصيلي نامعتبر است");

            if (SubSb != null && !Account.HasSubSb)
                throw new CException("حساب معين تفصيلي ندارد");

            // An account with sub-ledgers needs either a concrete SubSb or a type other than None.
            if (Account.HasSubSb && SubSb == null && WageDocSubSbType == EWageDocSubSbType.None)
                throw new CException("تفصيلي نامشخص است");

            // Only the counts of "(" and ")" are compared; for example, "(a+b))" with 1 and 2 is
            // rejected.
            if (CalrenorString.GetCount(Expr, "(") != CalrenorString.GetCount(Expr, ")"))
                throw new CException("تعداد پرانتزها نامتقارن است");

            // A concrete SubSb overrides the type, and an account without sub-ledgers clears both
            // fields.
            if (SubSb != null && WageDocSubSbType != EWageDocSubSbType.None)
                WageDocSubSbType = EWageDocSubSbType.None;
            if (!Account.HasSubSb)
            {
                SubSb = null;
                WageDocSubSbType = EWageDocSubSbType.None;
            }
        }
        public static void CopyFrom(List<CImportWageDocItem> xItems, bool xDeleteCurrentItems, bool xOverwrite)
        {
            // The current cycle is reloaded inside this method's own session so that the deletes
            // and additions below are committed together. Numbering continues after the highest
            // existing RowNo.
            var wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            var s = new DBSession(false, true);
            wageCycle = (CWageCycle)s.Get(typeof(CWageCycle), wageCycle.ID);
            int rowNo = wageCycle.GetMaxDocItemRowNo();
            if (xDeleteCurrentItems)
            {
                // The HQL delete removes the cycle's stored items, clearing DocItems keeps the
                // loaded collection in step, and numbering restarts at 1.
                s.Session.Delete($"from CWageDocItem f where f.WageCycle.ID = {wageCycle.ID}");
                wageCycle.DocItems.Clear();
                rowNo = 0;
            }

            foreach (var item in xItems)
            {
                // Overwrite applies only when items are kept. At most one stored item (ID other
                // than 0) per import row is removed, namely the first whose account, sub-ledger,
                // place, center and project IDs all equal the row's.
                if (xOverwrite && !xDeleteCurrentItems)
                {
                    CWageDocItem toBeDeleted = null;
                    foreach (var docItem in wageCycle.DocItems)
                    {
                        if (docItem.ID != 0 && docItem.AccountID == item.AccountID &&
                            docItem.SubSbID == item.SubSbID &&
                            docItem.PlaceID == item.PlaceID &&
                            docItem.CenterID == item.CenterID &&
                            docItem.ProjectID == item.ProjectID)
                        {
                            toBeDeleted = docItem;
                            break;
                        }
                    }
                    if (toBeDeleted != null)
                    {
                        wageCycle.DocItems.Remove(toBeDeleted);
                        toBeDeleted.Delete(s);
                    }
                }

                // Each import row becomes a new item numbered after the last; with a max of 7 and
                // two rows, they get 8 and 9. The import row's RowNo and Selected are not copied.
                var wageDocItem = new CWageDocItem();
                wageDocItem.Expr = item.Expr;
                wageDocItem.RowNo = ++rowNo;
                wageDocItem.AccountNature = item.AccountNature;
                wageDocItem.Dsc = item.Dsc;
                wageDocItem.Account = item.Account;
                wageDocItem.SubSb = item.SubSb;
                wageDocItem.Place = item.Place;
                wageDocItem.Center = item.Center;
                wageDocItem.Project = item.Project;
                wageCycle.AddWageDocItem(wageDocItem);
            }

            // One save and one commit cover every deletion and addition made above.
            wageCycle.Save(s);
            s.Commit();
        }

        #region ILoggable Members

        /// <summary>
        /// Log entries are grouped under "WAGE", numbered by the item's ID and described by Dsc,
        /// and carry no document date.
        /// </summary>
        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }
        public virtual string LogDocTitle
        {
            get { return "سطر تنظيم سند حقوق".Translate(); }
        }
        public string LogDocDate
        {
            get { return null; }
        }
        public virtual long LogDocNo
        {
            get { return ID; }
        }
        public override string LogDescription
        {
            get { return Dsc; }
        }

        #endregion
    }

    public class WageDocItemComparer : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(Object x, Object y)
        {
            // The result is negative when x comes first, for example 3 - 5 = -2. Arguments that
            // are not CWageDocItem fail the cast.
            return ((CWageDocItem)x).RowNo - ((CWageDocItem)y).RowNo;
        }
    }

    /// <summary>
    /// Carries rows to be imported by CopyFrom; each ID property is 0 when its link is null,
    /// matching CWageDocItem's rule so that rows can be compared field by field.
    /// </summary>
    public class CImportWageDocItem
    {
        public CAccount Account { get; set; }
        public int AccountID
        {
            get { return Account?.ID ?? 0; }
        }
        public long AccountCode
        {
            get { return Account?.Code ?? 0; }
        }

        public CSubSb SubSb { get; set; }
        public int SubSbID
        {
            get { return SubSb?.ID ?? 0; }
        }
        public long SubSbCode
        {
            get { return SubSb?.Code ?? 0; }
        }

        public CPlace Place { get; set; }
        public int PlaceID
        {
            get { return Place?.ID ?? 0; }
        }
        public long PlaceCode
        {
            get { return Place?.Code ?? 0; }
        }

        public CCenter Center { get; set; }
        public int CenterID
        {
            get { return Center?.ID ?? 0; }
        }
        public long CenterCode
        {
            get { return Center?.Code ?? 0; }
        }

        public CProject Project { get; set; }
        public int ProjectID
        {
            get { return Project?.ID ?? 0; }
        }
        public long ProjectCode
        {
            get { return Project?.Code ?? 0; }
        }

        public EAccountNature AccountNature { get; set; }
        public string Dsc { get; set; }
        public string Expr { get; set; }
        public int RowNo { get; set; }

        public bool Selected { get; set; }
    }
}
