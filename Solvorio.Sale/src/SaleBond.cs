/*
 * Models a bank guarantee bond tied to a generic sale document, with shared fields in
 * CSaleBondBase and value snapshots in CSaleBondHistory. Saving a bond validates it and, when it
 * has changed, first writes a history copy of its values in the same session. Deleting a bond
 * removes its history rows through the NHibernate lifecycle hook. Lists are filtered by date
 * range, status bitmask and an extra condition, and histories are read newest first.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using NHibernate;
using NHibernate.Classic;
using Solvorio.Kernel;
using System.Threading.Tasks;

namespace Solvorio.Sale
{
    public class CSaleBond : CSaleBondBase, ILoggable
    {
        private CGenericDoc refDoc;

        /// <summary>
        /// Creates an unsaved bond with defaults: bank type, new-document status, a usage fetched
        /// by a query ordered by title, and the given source's GenericDoc as its reference.
        /// </summary>
        public static CSaleBond New(ISaleBondRef refDoc)
        {
            var g = new CSaleBond()
            {
                Usage = CPersistable.Get<CBondUsage>(@"Order By {0}.Title"),
                BondType = ESaleBondType.Bank,
                Status = ERcvPayDocDueableStatus.NewDoc,
                RefDoc = refDoc.GenericDoc
            };
            return g;

        }

        public static List<TextValue> GetSaleBondTypeTextValues()
        {
            return CalrenorOther.EnumToTextValue<ESaleBondType>();
        }

        /// <summary>
        /// Offers only the NewDoc, Rev and Reject statuses as choices, not every status value.
        /// </summary>
        public static List<TextValue> GetSaleBondStatusTextValues()
        {
            return CalrenorOther.EnumToTextValue<ERcvPayDocDueableStatus>(x => x == ERcvPayDocDueableStatus.NewDoc || x == ERcvPayDocDueableStatus.Rev || x == ERcvPayDocDueableStatus.Reject);
        }

        /// <summary>
        /// Merges the date-range condition, the status bitmask and the optional extra condition
        /// into one filter, then sorts by date.
        /// </summary>
        public static async Task<IList<CSaleBond>> GetListAsync(string fromDate, string toDate, int status, string extCnd = null)
        {
            return await GetListAsync<CSaleBond>(Condition.
                Merge(
                Condition.Make("{0}.Date", fromDate, toDate),
                Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status", status),
                extCnd)
                + @" Order By {0}.Date");
        }

        public static IList<CSaleBond> GetList(string fromDate, string toDate, int status, string extCnd = null)
        {
            return CalrenorOther.RunSync(() => GetListAsync(fromDate, toDate, status, extCnd));
        }

        /// <summary>
        /// Calls the static list with empty dates, status 0 and a condition that RefDoc equals
        /// refDocID.
        /// </summary>
        public IList<CSaleBond> GetList(int refDocID)
        {
            return GetList("", "", 0, Condition.MakeNumeric("{0}.RefDoc", refDocID, false));
        }

        public CGenericDoc RefDoc
        {
            get
            {
                return refDoc;
            }
            set
            {
                refDoc = value;
            }
        }

        public override string DocDescription
        {
            get
            {
                return "ضمانت نامه بانكي " + Usage.Title + " " + Bank + " " + BankBranch;
            }
        }


        /// <summary>
        /// These ILoggable members give the log system name, a fixed title, the bond date and its
        /// ID as the document number.
        /// </summary>
        public string LogSystem
        {
            get { return "SaleBond"; }
        }

        public string LogDocTitle
        {
            get { return "ضمانت نامه بانكي "; }
        }

        public string LogDocDate
        {
            get { return Date; }
        }

        public long LogDocNo
        {
            get { return ID; }
        }

        /// <summary>
        /// Opens its own session, reads this bond's history rows newest first with ties broken by
        /// higher ID, then closes the session.
        /// </summary>
        public IList<CSaleBondHistory> GetHistories()
        {
            DBSession g = new DBSession(false, true);
            var result = g.GetList<CSaleBondHistory>("Select gh From CSaleBondHistory gh Where gh.Bond.ID=" + ID.ToString() + " Order by gh.HistoryDate Desc, gh.ID Desc");
            g.Close();
            return result;
        }

        /// <summary>
        /// Checks bond number, date, usage and bank in that order and throws on the first missing
        /// one.
        /// </summary>
        public virtual void Validate(DBSession xDbs)
        {
            if (CalrenorOther.Empty(BondNo))
                throw new Exception("شماره وارد نشده است");
            if (CalrenorOther.Empty(Date))
                throw new Exception("تاريخ وارد نشده است");
            if (Usage == null)
                throw new Exception("كاربرد انتخاب نشده است");
            if (CalrenorOther.Empty(Bank))
                throw new Exception("بانك وارد نشده است");
        }

        /// <summary>
        /// Validation runs before any write, so an invalid bond leaves no history row. When IsDirty
        /// reports changes, a snapshot of the current field values is saved in the same session
        /// before the base save.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            Validate(xDbs);//--- Validate before any change in DB
            if (IsDirty(false, true))
                CSaleBondHistory.New(this).Save(xDbs);
            base.Save(xDbs);
        }
        /// <summary>
        /// Commits only if saving succeeds and always closes the session, so a thrown validation
        /// error leaves nothing committed.
        /// </summary>
        public override void Save()
        {
            DBSession g = new DBSession(false, true);
            try
            {
                Save(g);
                g.Commit();
            }
            finally
            {
                g.Close();
            }
        }

        /// <summary>
        /// Deletes this bond's history rows through the same session before the base delete
        /// handling runs.
        /// </summary>
        public override LifecycleVeto OnDelete(ISession s)
        {
            s.Delete("Select gh From CSaleBondHistory gh Where gh.Bond.ID=" + ID.ToString());
            return base.OnDelete(s);
        }
    }

    /// <summary>
    /// Holds the fields shared by a bond and its history snapshots.
    /// </summary>
    [GetOrNew("BondNo,BondType,Usage", "Bank,BankBranch,Date,Amount,Deposit")]
    public abstract class CSaleBondBase : CPersistable, IAttachmentMaster
    {
        public abstract string DocDescription { get; }
        public string BondNo { get; set; }

        public ESaleBondType BondType { get; set; }
        public string BondTypeTitle
        {
            get
            {
                return CalrenorOther.GetEnumDescription(typeof(ESaleBondType), BondType);
            }
        }

        public ERcvPayDocDueableStatus Status { get; set; }
        public string StatusText
        {
            get
            {
                return CalrenorOther.GetEnumDescription(Status);
            }
        }

        public CBondUsage Usage { get; set; }
        /// <summary>
        /// Exposes the usage by ID: it reads as 0 when no usage is set, and setting it loads the
        /// CBondUsage with that ID.
        /// </summary>
        public int UsageID
        {
            get
            {
                return Usage?.ID ?? 0;
            }
            set
            {
                Usage = CPersistable.Get<CBondUsage>(value);
            }
        }

        public String UsageTitle
        {
            get
            {
                return Usage?.Title;
            }
        }

        public string Bank { get; set; }
        public string BankBranch { get; set; }
        public string Date { get; set; }
        public double Amount { get; set; }
        public double Deposit { get; set; }
        public string Comments { get; set; }
        public int AttachmentCount { get; set; }
        /// <summary>
        /// Attachments can be changed only on saved, non-system records.
        /// </summary>
        public bool ModifiableAttachments
        {
            get
            {
                return !IsSystemObj && !IsNew;
            }
        }

        protected CSaleBondBase() { }


    }



    [GetOrNew("SaleBond,HistoryDate,BondNo,BondType,Usage", "Bank,BankBranch,Date,Amount,Deposit")]
    public class CSaleBondHistory : CSaleBondBase
    {
        private CSaleBond bond;
        private string historyDate;

        /// <summary>
        /// Copies the bond's fields into a new unsaved snapshot linked back to the bond and stamps
        /// HistoryDate with today's Shamsi date.
        /// </summary>
        public static CSaleBondHistory New(CSaleBond cg)
        {
            var g = new CSaleBondHistory();
            g.Bond = cg;
            g.BondType = cg.BondType;
            g.Status = cg.Status;
            g.Usage = cg.Usage;
            g.BondType = cg.BondType;
            g.Amount = cg.Amount;
            g.Bank = cg.Bank;
            g.BankBranch = cg.BankBranch;
            g.Comments = cg.Comments;
            g.BondNo = cg.BondNo;
            g.Date = cg.Date;
            g.Deposit = cg.Deposit;
            g.HistoryDate = CalrenorDateTime.ShamsiToday();
            return g;
        }

        public CSaleBond Bond
        {
            get
            {
                return bond;
            }
            set
            {
                bond = value;
            }
        }



        public string HistoryDate
        {
            get
            {
                return historyDate;
            }
            set
            {
                historyDate = value;
            }
        }

        public override string DocDescription
        {
            get
            {
                return "تاريخچه ضمانت نامه بانكي " + Usage.Title + " " + Bank + " " + BankBranch;
            }
        }

    }

}
