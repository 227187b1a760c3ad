/*
 * Defines the generic account base that tree-shaped ledger dimensions derive from, plus plain row
 * classes that reports fill. CAccount<TNode> adds display texts built from Code and Name to its
 * tree node, checks that Code and Name are unique during validation, and answers balance queries
 * that sum Debit minus Credit over CGenLdItem rows. The GetRemain overloads form a chain: the
 * session-less ones open a DBSession through RunWithDBSession, the date and status overloads merge
 * extra conditions, and every path ends in the ISession overload that runs the sum. The report
 * classes only hold values, except CBilanItem, whose CalcRemains derives its netted columns from
 * the old and current turnovers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Common;
using Solvorio.Resource;



namespace Solvorio.Kernel
{
    [Solvorio.Common.GetOrNewAttribute("Code", "Name", EGetOrNewConflictOptions.UpdateCode, EGetOrNewMatchOptions.CaseInsensitive)]
    public abstract class CAccount<TNode> : CTree<TNode>, IGenericAccount where TNode : Solvorio.Common.IPersistable
    {
        #region "Properties, Methods"

        /// <summary>
        /// The kind of account as readable text. Each subclass supplies it, and it appears in
        /// validation messages and as LogDocTitle.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>The account whose code begins the text "code - name" (a code-name column's text); null when none.</summary>
        public static TNode GetFromCodeName(string xCodeName) =>
            GetByCode(CalrenorOther.Val64((xCodeName ?? "").Split('-')[0].Trim()));


        public double Balance
        {
            get
            {
                return 0;
            }
        }

        public string BriefDsc { get; set; }


        /// <summary>
        /// Code 12 with Name "Cash" gives "12- Cash". A Code of zero or below shows only the name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (Code > 0)
                    return Code + "- " + Name;
                else
                    return Name;
            }
        }
        /// <summary>
        /// Walks up recursively while the parent is an account, joining names with " - ". A child
        /// "Cash" under a root account "Assets" gives "Assets - Cash". A root node, or a node under
        /// a parent that is not an account, returns just its Name.
        /// </summary>
        public string FullName
        {
            get
            {
                if (Parent is IGenericAccount)
                    return (Parent as IGenericAccount).FullName + " - " + Name;
                else
                    return Name;
            }
        }
        /// <summary>
        /// Code 0 returns default(TNode) without touching the database. Any other code queries the
        /// first TNode row with that Code in its own DBSession, which is closed before the method
        /// returns.
        /// </summary>
        public static TNode LoadByCodeX(long xCode)
        {
            if (0 == xCode)
                return default(TNode);
            string _hql = "From " + typeof(TNode) + " as acc Where acc.Code = " + xCode;
            DBSession _dbs = new DBSession(true, true);
            TNode _acc = (TNode)_dbs.Session.CreateQuery(_hql).SetMaxResults(1).UniqueResult();
            // Touches the Childs enumerator while the session is still open, so this step must
            // stay before the Close call.
            if (_acc != null)
                (_acc as CAccount<TNode>).Childs.GetEnumerator().Reset();
            _dbs.Close();
            return _acc;
        }

        /// <summary>
        /// Code uniqueness: true when another TNode row, with an ID different from this one, has
        /// the same Code. Excluding this.ID keeps a saved record from matching itself. Every
        /// overload funnels into the ISession version, and this one passes a null session.
        /// </summary>
        private bool existCode()
        {
            return existCode((NHibernate.ISession)null);
        }
        private bool existCode(DBSession dbs)
        {
            return existCode(dbs?.Session);
        }
        private bool existCode(NHibernate.ISession s)
        {
            return Exist(s, typeof(TNode), Condition.Merge(Condition.MakeNumericNotEqual("{0}", this.ID), Condition.MakeNumeric("{0}.Code", Code)));
        }

        /// <summary>
        /// Opens a DBSession through RunWithDBSession and runs the session-based name check inside
        /// it.
        /// </summary>
        protected bool existName()
        {
            return CalrenorOther.RunWithDBSession(delegate (DBSession dbs) { return existName(dbs); });
        }
        /// <summary>
        /// Compares the database names, trimmed on both sides, against this Name trimmed, so " Cash
        /// " and "Cash" collide. Name must not be null here. The method is virtual, so subclasses
        /// can change the match.
        /// </summary>
        protected virtual bool existName(DBSession dbs)
        {
            return Exist(dbs, typeof(TNode), Condition.Merge(Condition.MakeNumericNotEqual("{0}", this.ID), Condition.Make("ltrim(rtrim({0}.Name))", this.Name.Trim())));
        }

        /// <summary>
        /// Runs the base checks first. It then reports a duplicate Code and a duplicate Name
        /// through ValidateExistByField. Finally it refuses to let a saved account that already has
        /// ledger items become a group.
        /// </summary>
        public override void OnValidate(NHibernate.ISession s)
        {
            base.OnValidate(s);
            string condition = "";
            // For bank accounts under this access setting, both duplicate checks are limited to
            // rows whose BankAccountOwner equals the current person's economical code. With no
            // current person the condition stays empty and the checks cover all rows.
            if (AccessControl.AccessMgr.UseMarketAsVasetUserIsTaxPayer && this is CBankAccount)
            {
                var user = CBasePerson.GetCurrent();
                if (user != null)
                    condition = Condition.Make("{0}.BankAccountOwner", user.EconomicalCode);
            }
            AddValidationException(ValidateExistByField(s, this, "كد".Translate(), "Code", true, true, true, condition));
            AddValidationException(ValidateExistByField(s, this, "شرح".Translate(), "Name", true, false, true, condition));
            // New records and leaves skip this check. A group is rejected only when CGenLdItem
            // rows point at this account's ID.
            if (!IsNew && !IsLeaf)
            {
                if (Exist<CGenLdItem>(s, Condition.MakeNumeric<TNode>("{0}", this.ID)))
                    AddValidationException("{0} گردش دارد و نمي تواند به صورت گروه تعريف شود".Translate(Title + " " + Name));
            }
        }
        /// <summary>
        /// Builds the condition that selects this account's postings. A leaf matches by ID. A group
        /// matches by Path prefix: Path "0102" gives "{0}.Path like '0102%'", which takes in the
        /// group and every node whose Path starts with it. alias is the property expression the
        /// condition applies to.
        /// </summary>
        public string PathCnd(string alias = "{0}")
        {
            if(IsLeaf)
                return Condition.MakeNumeric(alias, ID);
            else
                return alias + ".Path like '" + this.Path + "%'";
        }
        /// <summary>
        /// Passes on the inner ISession; a null dbs becomes a null session.
        /// </summary>
        public double GetRemain(DBSession dbs, string cnd = null)
        {
            return GetRemain(dbs?.Session, cnd);
        }
        /// <summary>
        /// Core of the chain. Unsaved accounts return 0. The CGenLdItem property is the type name
        /// minus its first letter, so for CPlace the condition reads "{0}.Place". Debits of 500 and
        /// credits of 200 give 300. When no row matches, the sum is null and GetValueOrDefault
        /// yields 0.
        /// </summary>
        public double GetRemain(NHibernate.ISession s, string cnd = null)
        {
            if (IsNew)
                return 0;
            var t = typeof(TNode).Name.Substring(1);
            QueryParam q = new QueryParam() { Select = "sum({0}.Debit)-sum({0}.Credit)", Condition = Condition.Merge(PathCnd("{0}." + t), cnd) };
            return CPersistable.Get<double?, CGenLdItem>(s, q).GetValueOrDefault();
        }
        public double GetRemain(string cnd = null)
        {
            // This two-argument call binds to the overload without a status parameter, because the
            // status overloads would need their default filled in. So no document-status filter
            // applies here.
            return CalrenorOther.RunWithDBSession(delegate (DBSession dbs) { return GetRemain(dbs, cnd); });
        }
        public double GetRemain(DBSession dbs, string cnd, EDocStatus xDocStatus = EDocStatus.Confirm)
        {
            return GetRemain(dbs?.Session, cnd, xDocStatus);
        }
        /// <summary>
        /// Keeps only items whose document status is numerically at least xDocStatus. The default
        /// Confirm therefore also takes in any status with a higher value. The merged condition
        /// then goes to the plain sum.
        /// </summary>
        public double GetRemain(NHibernate.ISession s, string cnd, EDocStatus xDocStatus = EDocStatus.Confirm)
        {
            return GetRemain(s, Condition.Merge(Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", (double)xDocStatus), cnd));
        }
        
        public double GetRemain(string cnd, EDocStatus xDocStatus = EDocStatus.Confirm)
        {
            return CalrenorOther.RunWithDBSession(delegate (DBSession dbs) { return GetRemain(dbs, cnd, xDocStatus); });
        }
        /// <summary>
        /// Here xDocStatus is a bit mask of EDocStatus values built by MakeBitMask, not a minimum.
        /// The following two-argument call reaches the overload without a status filter, so the
        /// mask is the only status rule.
        /// </summary>
        public double GetRemain(DBSession dbs, string cnd, int xDocStatus)
        {
            return GetRemain(dbs, Condition.Merge(Condition.MakeBitMask<EDocStatus>("{0}.GenericDoc.DocStatus", xDocStatus), cnd));
        }
        
        public double GetRemain(string cnd, int xDocStatus)
        {
            return CalrenorOther.RunWithDBSession(delegate (DBSession dbs) { return GetRemain(dbs, cnd, xDocStatus); });
        }
        /// <summary>
        /// Adds an ItemDate range from xStartDate to xEndDate, then applies the minimum-status
        /// rule.
        /// </summary>
        public double GetRemain(DBSession dbs, string xStartDate, string xEndDate, EDocStatus xDocStatus = EDocStatus.Confirm)
        {
            return GetRemain(dbs, Condition.Make("{0}.ItemDate", xStartDate, xEndDate), xDocStatus);
        }

        public double GetRemain(string xStartDate, string xEndDate, EDocStatus xDocStatus = EDocStatus.Confirm)
        {
            return CalrenorOther.RunWithDBSession(delegate (DBSession dbs) { return GetRemain(dbs, xStartDate, xEndDate, xDocStatus); });
        }

        /// <summary>
        /// Combines the ItemDate range with the bit-mask status rule.
        /// </summary>
        public double GetRemain(DBSession dbs, string xStartDate, string xEndDate, int xDocStatus)
        {
            return GetRemain(dbs, Condition.Make("{0}.ItemDate", xStartDate, xEndDate), xDocStatus);
        }

        public double GetRemain(string xStartDate, string xEndDate, int xDocStatus)
        {
            return CalrenorOther.RunWithDBSession(delegate (DBSession dbs) { return GetRemain(dbs, xStartDate, xEndDate, xDocStatus); });
        }

        /// <summary>
        /// Unlike DisplayName, this always puts the code first, even 0, joined with " - ": "12 -
        /// Cash". GetFromCodeName reads this shape back.
        /// </summary>
        public string AccountCodeName
        {
            get
            {
                return Code + " - " + Name;
            }
        }

        #endregion


        #region Log

        /// <summary>
        /// Audit-log values: system "BOOK", the account kind as title, no date, Code as the
        /// document number and Name as the description.
        /// </summary>
        public override string LogSystem
        {
            get { return "BOOK"; }
        }

        public override string LogDocTitle
        {
            get { return Title; }
        }

        public override string LogDocDate
        {
            get { return null; }
        }

        public override long LogDocNo
        {
            get { return Code; }
        }

        public override string LogDescription
        {
            get { return Name; }
        }

        #endregion

    }


    #region "report classes"

    /// <summary>
    /// Report row pairing an account with a general account and the document it appears in; its
    /// values are set by the filling report.
    /// </summary>
    public class CCtrlRelationItem
    {
        public long AccountCode { get; set; }
        public string AccountTitle { get; set; }
        public long GenAccountCode { get; set; }
        public string GenAccountTitle { get; set; }
        public string HasGenAccount { get; set; }
        public int DocNo { get; set; }
        public string DocDate { get; set; }
        public string Dsc { get; set; }
    }

    public class CCtrlRemainItem
    {
        public long AccountCode { get; set; }
        public string AccountTitle { get; set; }

        public long AccDtlCode { get; set; }
        public string AccDtlTitle { get; set; }
        /// <summary>
        /// Joins code and title: 5 and "Bank" give "5 - Bank".
        /// </summary>
        public string AccDtlCodeTitle
        {
            get
            {
                return $"{AccDtlCode} - {AccDtlTitle}";
            }
        }

        public string AccountNature { get; set; }

        public int DocNo { get; set; }
        public string DocDate { get; set; }
        public string Dsc { get; set; }

        public double OldRemain { get; set; }
        public double Amount { get; set; }
        public double Remain { get; set; }
    }

    public class CBalanceItem
    {
        public string Title { get; set; }
        public string Note { get; set; }
        public double Amount { get; set; }
        public double OldAmount { get; set; }
    }

    public class CBalanceRow
    {
        /// <summary>
        /// Every text starts empty, so a row filled on only one side shows blanks on the other side
        /// instead of null.
        /// </summary>
        public CBalanceRow()
        {
            RTitle = "";
            RNote = "";

            LTitle = "";
            LNote = "";
        }


        /// <summary>
        /// بدهي عنوان
        /// </summary>
        public string RTitle { get; set; }
        /// <summary>
        /// بدهي توضيح
        /// </summary>
        public string RNote { get; set; }
        /// <summary>
        /// بدهي مبلغ
        /// </summary>
        public double RAmount { get; set; }
        /// <summary>
        /// Older-period amount for the R side, kept beside RAmount.
        /// </summary>
        public double ROldAmount { get; set; }

        /// <summary>
        /// بستانکار عنوان
        /// </summary>
        public string LTitle { get; set; }
        /// <summary>
        /// بستانکار توضيح
        /// </summary>
        public string LNote { get; set; }
        /// <summary>
        /// بستانکار مبلغ
        /// </summary>
        public double LAmount { get; set; }
        /// <summary>
        /// Older-period amount for the L side, kept beside LAmount.
        /// </summary>
        public double LOldAmount { get; set; }
    }

    /// <summary>
    /// Report line with up to three optional amount columns; null amounts stay distinct from zero.
    /// </summary>
    public class CFinBillReportItem
    {
        public int ColumnNo { get; set; }
        public string Title { get; set; }
        public string Note { get; set; }
        public double? Amount1 { get; set; }
        public double? Amount2 { get; set; }
        public double? Amount3 { get; set; }
        public double? OldAmount { get; set; }
        public int BottomLines { get; set; }
    }

    public class COpenClosingItem
    {
        public string Account { get; set; }
        public string SubSb { get; set; }
        public string Place { get; set; }
        public string Center { get; set; }
        public string Project { get; set; }
        public string Dsc { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public int AccountID { get; set; }
        public int SubSbID { get; set; }
        public int PlaceID { get; set; }
        public int CenterID { get; set; }
        public int ProjectID { get; set; }
    }

    public class CTurningItem
    {
        public int GenNo { get; set; }
        public int GenLdNo { get; set; }
        public long GroupCode2 { get; set; }
        public long GroupCode1 { get; set; }
        public int GroupID1 { get; set; }
        public string GroupTitle1 { get; set; }
        public int GroupID2 { get; set; }
        public string GroupTitle2 { get; set; }
        public int DocNo { get; set; }
        public string Date { get; set; }
        public string GenAccountTitle { get; set; }
        public string Dsc { get; set; }
        public string DocRefNo { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public double Remain { get; set; }
        public string DocTypeTitle { get; set; }
    }



    public class CAccountBookItem : ITagedReportRow
    {
        public int GenLdNo { get; set; }
        public int RowNo { get; set; }
        public int AccountID { get; set; }
        public string AcountCodeName { get; set; }
        public int DocNo { get; set; }
        public string DocDate { get; set; }
        public string Dsc { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public double Remain { get; set; }
        public bool Taged { get; set; }
    }

    /// <summary>
    /// Trial-balance row. Set OldDebit, OldCredit, CurDebit and CurCredit, then call CalcRemains to
    /// fill the derived columns.
    /// </summary>
    public class CBilanItem : ITagedReportRow
    {
        public double OldRemainCredit { get; set; }
        public double OldRemainDebit { get; set; }

        public int RowNo { get; set; }

        public double Debit { get; set; }

        public double Credit { get; set; }

        /// <summary>
        /// True only when Credit exceeds Debit; equal totals count as not credit. It reflects final
        /// totals once CalcRemains has set Debit and Credit.
        /// </summary>
        public bool IsCredit
        {
            get
            {
                return Credit - Debit > 0;
            }
        }


        public double CurRemainDebit { get; set; }

        public double CurRemainCredit { get; set; }

        public long AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountCodeName { get; set; }

        public long LedgerCode { get; set; }

        public string LedgerName { get; set; }

        public long SubSbCode { get; set; }
        public string SubSbName { get; set; }

        public double OldDebit { get; set; }

        public double OldCredit { get; set; }

        public double CurDebit { get; set; }

        public double CurCredit { get; set; }

        public double FinDebit { get; set; }

        public double FinCredit { get; set; }

        public double RemainDebit { get; set; }

        public double RemainCredit { get; set; }

        public string DocDate { get; set; }

        public string Dsc { get; set; }

        public double Remain { get; set; }

        public int MonthIndex { get; set; }

        public bool ShouldShow { get; set; }
        public bool Taged { get; set; }

        /// <summary>
        /// Nets each pair to one side and sets the other side to 0; a tie goes to the credit side
        /// as 0. Example: old 100/40 gives OldRemainDebit 60. Current 30/50 gives CurRemainCredit
        /// 20. FinDebit 90 and FinCredit 50 then net to RemainDebit 40. Calling it again overwrites
        /// all derived columns.
        /// </summary>
        public void CalcRemains()
        {

            if (OldDebit > OldCredit)
            {
                OldRemainDebit = OldDebit - OldCredit;
                OldRemainCredit = 0;
            }
            else
            {
                OldRemainCredit = OldCredit - OldDebit;
                OldRemainDebit = 0;
            }

            // Carries forward only the netted old balance, not the gross old turnovers.
            FinDebit = OldRemainDebit + CurDebit;
            FinCredit = OldRemainCredit + CurCredit;

            if (CurDebit > CurCredit)
            {
                CurRemainCredit = 0;
                CurRemainDebit = CurDebit - CurCredit;
            }
            else
            {
                CurRemainDebit = 0;
                CurRemainCredit = CurCredit - CurDebit;
            }

            if (FinDebit > FinCredit)
            {
                RemainCredit = 0;
                RemainDebit = FinDebit - FinCredit;
            }
            else
            {
                RemainDebit = 0;
                RemainCredit = FinCredit - FinDebit;
            }

            // Debit and Credit end up equal to FinDebit and FinCredit.
            Debit = OldRemainDebit + CurDebit;
            Credit = OldRemainCredit + CurCredit;

        }


    }

    public class CBriefTurnItem
    {
        public long AccountCode1 { get; set; }
        public string AccountName1 { get; set; }
        public long AccountCode2 { get; set; }
        public string AccountName2 { get; set; }
        public double OldRemain { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public double Remain { get; set; }
        public double ForPayRcvAmount { get; set; }
    }



    public class CReport
    {
    }

    /// <summary>
    /// Id, Code and Name read through Account by casting it to IBizObject and ITreeNode. An account
    /// lacking either interface throws InvalidCastException, while a null account gives 0 or empty
    /// text.
    /// </summary>
    public class CAccountReview
    {
        public IGenericAccount Account { get; set; }

        public int Id
        {
            get
            {
                if (Account != null)
                    return ((IBizObject)Account).ID;
                return 0;
            }
        }

        public long Code
        {
            get
            {
                if (Account != null)
                    return ((ITreeNode)Account).Code;
                return 0;
            }
        }

        public string Name
        {
            get
            {
                if (Account != null)
                    return ((ITreeNode)Account).Name;
                return "";
            }
        }

        public double Debit { get; set; }
        public double Credit { get; set; }
        public double Remain { get; set; }
        public double OldRemain { get; set; }
    }
    #endregion

}
