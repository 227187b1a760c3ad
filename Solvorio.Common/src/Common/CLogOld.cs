/*
 * Records audit log entries and reads them back through NHibernate, using the CCLogOld entity.
 * Every write goes through the private New factory, which stamps the system code, the current user
 * (or a fallback when nobody is logged in) and a timestamp from HBFactory. The AddCLogOld
 * overloads differ in three ways: how the document number arrives, whether an object state
 * snapshot is serialized, and whether they save into the caller's session or open and commit their
 * own DBSession. The read methods open a short-lived DBSession, run HQL, close it and return the
 * rows, and the instance properties add display text for system, user, time and action.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Stimulsoft.Report;
using Solvorio.Resource;
using Newtonsoft.Json;

namespace Solvorio.Common
{
    public class CLogOld
    {
        /// <summary>
        /// Static, so one flag is shared by every caller in the process; only SuspendCLogOldging
        /// and ResumeCLogOldging change it, and it is read through IsSuspended.
        /// </summary>
        private static bool isSuspended = false;

        private int id;
        private string system;
        private string userID;
        private string userName;
        private DateTime logTime;
        private long? docNo;
        private string docTitle;
        private string docDate;
        private string description;
        private ELogAction action;
        private string customAction;
        private int objectID;
        private string logState;

        public static bool IsSuspended
        {
            get { return isSuspended; }
        }

        public static void SuspendCLogOldging()
        {
            isSuspended = true;
        }

        public static void ResumeCLogOldging()
        {
            isSuspended = false;
        }

        /// <summary>
        /// Projects distinct (UserID, UserName) pairs, so each row is an object array: index 0 is
        /// the ID and index 1 the name. A row with ID u1 and name N becomes text "u1 [N]" with
        /// value "u1". One ID stored with two different names yields two entries.
        /// </summary>
        public static IList<TextValue> GetUserTitles()
        {
            DBSession dbs = new DBSession(false, true);
            IList list = dbs.GetList("Select Distinct log.UserID, log.UserName From CCLogOld log Order By log.UserID, log.UserName");
            dbs.Close();
            List<TextValue> ret = new List<TextValue>();
            foreach (Array item in list)
            {
                ret.Add(new TextValue(Convert.ToString(item.GetValue(0)) + " [" + Convert.ToString(item.GetValue(1)) + "]", Convert.ToString(item.GetValue(0))));
            }
            return ret;
        }

        public static IList<string> GetDocTitles()
        {
            DBSession dbs = new DBSession(false, true);
            IList<string> list = dbs.GetList<string>("Select Distinct log.DocTitle From CCLogOld log Where NOT log.DocTitle is NULL Order By log.DocTitle");
            dbs.Close();
            return list;
        }

        /// <summary>
        /// Builds an HQL WHERE clause by merging one condition per filter; a filter adds nothing
        /// when its string is empty or when Action is -1. With no filters at all, every entry is
        /// returned.
        /// </summary>
        public static IList<CLogOld> GetList(string System, string UserID, int Action, string CLogOldDateStart, string CLogOldDateEnd, string DocTitle, string DocDateStart, string DocDateEnd, int DocNoStart, int DocNoEnd)
        {
            string sql = null;

            if (!CalrenorOther.Empty(System))
                sql = Condition.Merge(sql, Condition.Make("log.System", System), true);

            if (!CalrenorOther.Empty(UserID))
                sql = Condition.Merge(sql, Condition.Make("log.UserID", UserID), true);

            if (Action != -1)
                sql = Condition.Merge(sql, Condition.MakeNumeric("log.Action", Action.ToString(), true), true);

            // Both date bounds go through S2M and then to invariant text. The end bound is pushed
            // to the last millisecond of its day, so end day D becomes "D 23:59:59.999" and
            // entries logged late on D still match. An empty side is passed as null.
            sql = Condition.Merge(sql, Condition.Make("log.CLogOldTime",
                (!CalrenorOther.Empty(CLogOldDateStart)) ? CalrenorDateTime.S2M(CLogOldDateStart).ToString("yyyy/MM/dd", global::System.Globalization.CultureInfo.InvariantCulture) : null,
    (!CalrenorOther.Empty(CLogOldDateEnd)) ? CalrenorDateTime.S2M(CLogOldDateEnd).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999).ToString("yyyy/MM/dd HH:mm:ss.fff", global::System.Globalization.CultureInfo.InvariantCulture) : null), true);

            if (!CalrenorOther.Empty(DocTitle))
                sql = Condition.Merge(sql, Condition.Make("log.DocTitle", DocTitle), true);
            // Document date bounds are passed as raw strings without an emptiness check, so
            // Condition.Make decides what a blank bound means.
            sql = Condition.Merge(sql, Condition.Make("log.DocDate", DocDateStart, DocDateEnd), true);

            // The int bounds always become strings, so a caller passing 0 sends "0" and
            // Condition.MakeNumeric decides whether that filters.
            sql = Condition.Merge(sql, Condition.MakeNumeric("log.DocNo", DocNoStart.ToString(), DocNoEnd.ToString(), true), true);

            // The keyword is added only when at least one condition survived; otherwise the query
            // runs unfiltered.
            if (sql != null)
                sql = " Where " + sql;

            DBSession dbs = new DBSession(false, true);
            // Newest entries come first.
            IList<CLogOld> list = dbs.GetList<CLogOld>("From CCLogOld log " + sql + " Order By log.CLogOldTime Desc");
            dbs.Close();
            return list;
        }

        /// <summary>
        /// Builds an unsaved entry; callers decide which session saves it. A null or empty System
        /// throws before anything else, and the code is trimmed and upper-cased, so " acc " is
        /// stored as "ACC" and later lookups must use the normalized form.
        /// </summary>
        private static CLogOld New(string System, string DocTitle, string DocDate, long? DocNo, string CLogOldDescription, ELogAction Action, string CustomAction)
        {
            if (CalrenorOther.Empty(System))
                throw new Exception("Invalid System");

            CLogOld log = new CLogOld();

            log.System = System.Trim().ToUpper();

            log.DocTitle = DocTitle;
            log.DocDate = DocDate;
            log.DocNo = DocNo;

            // Without a current user, a fixed ID and a localized name from the resource manager
            // are stored instead, so UserID is never null.
            if (UserInfo.Current != null)
            {
                log.UserID = UserInfo.Current.LoginName;
                log.UserName = UserInfo.Current.Name;
                log.Description = CLogOldDescription; 
            }
            else
            {
                log.UserID = "uknown";
                log.UserName = ResourceMgr.Instance().GetString("ناشناخته");
                log.Description = CLogOldDescription;
            }

            log.Action = Action;
            log.CustomAction = CustomAction;

            // The timestamp comes from HBFactory rather than the local clock, so GetList date
            // filters compare against the same time source.
            log.CLogOldTime = HBFactory.Instance().GetSQLDateTime(false);

            return log;
        }

        /// <summary>
        /// Stores ELogAction.Other together with the free-text action; GetActionTitle later shows
        /// that text because Other falls to its default branch. Save only registers the entry with
        /// the caller's session, so it persists when that session commits.
        /// </summary>
        public static void AddCLogOld(string System, string DocTitle, 
            string DocDate, long? DocNo, string CLogOldDescription, string CustomAction, 
            ISession Session)
        {
            CLogOld log = CLogOld.New(System, DocTitle, DocDate, DocNo, CLogOldDescription, ELogAction.Other, CustomAction);
            Session.Save(log);
        }

        /// <summary>
        /// Also keeps the affected object's ID and a serialized copy of its state; GetLogState
        /// reverses the serialization.
        /// </summary>
        public static void AddCLogOld(string System, string DocTitle,
            string DocDate, long? DocNo, string CLogOldDescription, ELogAction Action,
            int ObjectID, TextValues[] CLogOldState, ISession Session)
        {
            CLogOld log = CLogOld.New(System, DocTitle, DocDate, DocNo, CLogOldDescription, Action, null);

            // Writes the field directly, with the same effect as setting ObjectID.
            log.objectID = ObjectID;
            log.CLogOldState = Serializer.Serialize(CLogOldState);

            Session.Save(log);
        }

        public static void AddCLogOld(string System, string DocTitle, string DocDate, long? DocNo, 
            string CLogOldDescription, ELogAction Action, ISession Session)
        {
            CLogOld log = CLogOld.New(System, DocTitle, DocDate, DocNo, CLogOldDescription, Action, null);

            Session.Save(log);
        }

        #region New Add Methods

        /// <summary>
        /// The nullable int is widened to long?, and null stays null. The Action type (enum versus
        /// string) picks which session overload runs.
        /// </summary>
        public static void AddCLogOld(string System, string CLogOldDocTitle, string CLogOldDocDate, int? CLogOldDocNo, string CLogOldDescriotion,
            ELogAction Action, DBSession Dbs)
        {
            AddCLogOld(System, CLogOldDocTitle, CLogOldDocDate, CLogOldDocNo.HasValue ? (long)CLogOldDocNo.Value : (long?)null, CLogOldDescriotion, Action, Dbs.Session);
        }

        public static void AddCLogOld(string System, string CLogOldDocTitle, string CLogOldDocDate, int? CLogOldDocNo, string CLogOldDescriotion,
            string CustomAction, DBSession Dbs)
        {
            AddCLogOld(System, CLogOldDocTitle, CLogOldDocDate, CLogOldDocNo.HasValue ? (long)CLogOldDocNo.Value : (long?)null, CLogOldDescriotion, CustomAction, Dbs.Session);
        }

        /// <summary>
        /// Opens its own DBSession and commits at once, so the entry is stored independently of any
        /// transaction the caller has open.
        /// </summary>
        public static void AddCLogOld(string System, string CLogOldDocTitle, string CLogOldDocDate, int? CLogOldDocNo, string CLogOldDescriotion,
            ELogAction Action)
        {
            DBSession dbs = new DBSession(false, true);
            CLogOld.AddCLogOld(System, CLogOldDocTitle, CLogOldDocDate, CLogOldDocNo, CLogOldDescriotion, Action, dbs);
            dbs.Commit();
        }

        public static void AddCLogOld(string System, string CLogOldDocTitle, string CLogOldDocDate, int? CLogOldDocNo, string CLogOldDescriotion,
            string CustomAction)
        {
            DBSession dbs = new DBSession(false, true);
            CLogOld.AddCLogOld(System, CLogOldDocTitle, CLogOldDocDate, CLogOldDocNo, CLogOldDescriotion, CustomAction, dbs);
            dbs.Commit();
        }

        /// <summary>
        /// Obj must also be a CPersistable, or the casts throw InvalidCastException. Its ID and the
        /// state from GetLogState(true) are captured at the moment of the call.
        /// </summary>
        public static void AddCLogOld(ILoggable Obj, ELogAction Action, ISession Session)
        {
            CLogOld.AddCLogOld(Obj.LogSystem, Obj.LogDocTitle, Obj.LogDocDate, Obj.LogDocNo, Obj.LogDescription,
                              Action, ((CPersistable)Obj).ID, ((CPersistable)Obj).GetLogState(true), Session);
        }

        #endregion

        /// <summary>
        /// Maps the fixed actions to localized resource strings. Any other value, including Other,
        /// returns CustomAction, or "-" when that is empty.
        /// </summary>
        public static string GetActionTitle(ELogAction Action, string CustomAction)
        {
            switch (Action)
            {
                case ELogAction.Login:
                    return ResourceMgr.Instance().GetString("ورود");
                case ELogAction.Logout:
                    return ResourceMgr.Instance().GetString("خروج");
                case ELogAction.Create:
                    return ResourceMgr.Instance().GetString("ايجاد");
                case ELogAction.Update:
                    return ResourceMgr.Instance().GetString("ويرايش");
                case ELogAction.Delete:
                    return ResourceMgr.Instance().GetString("حذف");
                case ELogAction.ChangeStatus:
                    return ResourceMgr.Instance().GetString("تغيير وضعيت");

                default:
                    if (!CalrenorOther.Empty(CustomAction))
                        return CustomAction;
                    return "-";
            }
        }

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string System
        {
            get { return this.system; }
            set { this.system = value; }
        }
        /// <summary>
        /// Resolves the stored code through SystemInfo and falls back to a fixed literal when the
        /// code is unknown.
        /// </summary>
        public string SystemTitle
        {
            get
            {
                ISystem system = SystemInfo.Get(this.system);
                if (system != null)
                    return system.Title;
                return "نامشخص";
            }
        }

        public string UserID
        {
            get { return this.userID; }
            set { this.userID = value; }
        }
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }
        /// <summary>
        /// Yields "u1" alone when there is no name and "u1 [N]" otherwise; concatenating the null
        /// part adds nothing.
        /// </summary>
        public string UserTitle
        {
            get { return (this.userID + (CalrenorOther.Empty(this.userName) ? null : " [" + this.userName + "]")); }
        }

        public DateTime CLogOldTime
        {
            get { return this.logTime; }
            set { this.logTime = value; }
        }
        /// <summary>
        /// Formats the stored time as invariant yyyy/MM/dd text first, because M2S converts that
        /// text form for display.
        /// </summary>
        public string Date
        {
            get { return CalrenorDateTime.M2S(this.CLogOldTime.ToString("yyyy/MM/dd", global::System.Globalization.CultureInfo.InvariantCulture)); }
        }
        public string Time
        {
            get { return this.CLogOldTime.ToString("HH:mm:ss"); }
        }
        public string DateTime
        {
            get { return this.Date + " " + this.Time; }
        }

        public long? DocNo
        {
            get { return this.docNo; }
            set { this.docNo = value; }
        }
        public string DocTitle
        {
            get { return this.docTitle; }
            set { this.docTitle = value; }
        }
        public string DocDate
        {
            get { return this.docDate; }
            set { this.docDate = value; }
        }
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public ELogAction Action
        {
            get { return this.action; }
            set { this.action = value; }
        }
        public string ActionTitle
        {
            get { return GetActionTitle(this.Action, this.CustomAction); }
        }

        public string CustomAction
        {
            get { return this.customAction; }
            set { this.customAction = value; }
        }

        public int ObjectID
        {
            get { return this.objectID; }
            set { this.objectID = value; }
        }

        public string CLogOldState
        {
            get { return this.logState; }
            set { this.logState = value; }
        }

        /// <summary>
        /// Returns null for entries saved without a snapshot (empty state); otherwise it
        /// deserializes the string written by the snapshot overload of AddCLogOld.
        /// </summary>
        public TextValues[] GetLogState()
        {
            if (string.IsNullOrEmpty(this.CLogOldState))
                return null;
            return Serializer.Deserializer<TextValues[]>(this.CLogOldState);
        }
    }
}
