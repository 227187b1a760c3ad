/*
 * Reads and writes rows of a database Log table that records who did what, when, from where and on
 * which document. Static helpers create or migrate the table, fetch single rows, distinct lists
 * and filtered lists, and build and persist new entries. The many AddLog and AddLogAsync overloads
 * all narrow to one ten-argument AddLogAsync, which calls New to fill user, time and IP and then
 * SaveAsync inside the caller's session transaction. The read helpers open and close the shared
 * AttDatabase.Cnn connection around each call, while writes go through the NHibernate session's
 * own connection.
 */
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using SqlCommand = SqlServer.SqlCommand;
using SqlDataReader = MySqlConnector.MySqlDataReader;
using SqlParameter = MySqlConnector.MySqlParameter;
using System.Globalization;
using System.Threading.Tasks;

namespace Solvorio.Common
{
    /// <summary>
    /// An instance is one log row; its private fields back the public properties further down, and
    /// ID 0 marks a row not yet inserted.
    /// </summary>
    public class Log 
    {
        /// <summary>
        /// Process-wide flag shared by every caller; SuspendLogging and ResumeLogging only set it,
        /// and IsSuspended reports it.
        /// </summary>
        private static bool isSuspended = false;

        #region Properties

        private int id;

        private string system;

        private string ip;

        private string userID;

        private string userName;

        private DateTime logTime;

        private long? docNo;

        private string docTitle;

        private string docDate;

        private string description;

        private ELogAction action;

        private string customAction;

        private int? objectID;

        private string logState;

        #endregion
        /// <summary>
        /// Safe to run repeatedly: every statement checks sys.tables, sys.columns or sys.indexes
        /// first and only changes what is missing or differs.
        /// </summary>
        public static void UpdateSchema ()
        {
            try
            {
                // Opened inside the try, so the finally block closes the shared connection even
                // when opening or any batch fails.
                AttDatabase.Cnn.Open ();
                SqlCommand cmd = new SqlCommand (@"
                IF NOT EXISTS (SELECT name FROM sys.tables WHERE name = 'Log')
                BEGIN
                    CREATE TABLE [dbo].[Log](
	                    [ID] [bigint] NOT NULL,
	                    [System] [nvarchar](255) NOT NULL,
	                    [IP] [nvarchar](255) NULL,
	                    [UserID] [nvarchar](255) NOT NULL,
	                    [UserName] [nvarchar](255) NULL,
	                    [Time] [datetime] NOT NULL,
	                    [Description] [nvarchar](4000) NULL,
	                    [Action] [int] NULL,
	                    [DocTitle] [nvarchar](255) NULL,
	                    [DocDate] [nvarchar](255) NULL,
	                    [DocNo] [int] NULL,
	                    [CustomAction] [nvarchar](255) NULL,
	                    [LogState] [nvarchar](max) NULL,
	                    [ObjectID] [int] NULL,
                    PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                    ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                END", AttDatabase.Cnn);
                // Creates the table only when no table named Log exists; DocNo starts as int here
                // and is widened by the later batch.
                cmd.ExecuteNonQuery ();
                // Adds the IP column to tables that predate it; the same command object is reused
                // with new text.
                cmd.CommandText = @"
                IF NOT EXISTS (Select name FROM sys.columns where name = 'IP' And object_id In (SELECT object_id FROM sys.tables WHERE name = 'Log'))
                BEGIN
                    ALTER TABLE Log Add IP nvarchar(255)
                END";
                cmd.ExecuteNonQuery ();
                // This last batch has its own try so that a failure here is ignored and
                // UpdateSchema still returns normally after the first two steps.
                try
                {
                    // Thirty minutes, because altering column types and rebuilding the index can
                    // run long on a large Log table.
                    cmd.CommandTimeout = 30 * 60;
                    // Log_Idx covers DocNo and DocTitle, so it is dropped before either column is
                    // altered and recreated at the end when absent. DocNo is altered to bigint
                    // when its system type id is not 127, and DocTitle to nvarchar(1000) when its
                    // max_length is not 1000.
                    cmd.CommandText = @"begin
	                    if( exists(Select * FROM sys.columns where name = 'DocNo' And object_id In (SELECT object_id FROM sys.tables WHERE name = 'Log') and system_type_id<>127))
	                    begin
		                    IF EXISTS (SELECT name from sys.indexes WHERE name = N'Log_Idx') drop index Log_Idx On Log
		                    alter table log alter column DocNo bigint
	                    end
	                    if( exists(Select * FROM sys.columns where name = 'DocTitle' And object_id In (SELECT object_id FROM sys.tables WHERE name = 'Log') and max_length<>1000))
	                    begin
		                    IF EXISTS (SELECT name from sys.indexes WHERE name = N'Log_Idx') drop index Log_Idx On Log
		                    alter table [Log] alter column DocTitle nvarchar(1000)
	                    end
                        IF Not EXISTS (SELECT name from sys.indexes WHERE name = N'Log_Idx') create index Log_Idx On Log(System,Time,DocTitle,DocDate,DocNo,ObjectID)
                    end
                    ";
                    cmd.ExecuteNonQuery ();
                }
                catch { }
            }
            finally
            {
                AttDatabase.Cnn.Close ();
            }
        }

        /// <summary>
        /// Cuts a string to at most maxLength characters: ("abcdef", 3) gives "abc", ("ab", 3)
        /// gives "ab", and null or empty is returned unchanged.
        /// </summary>
        public static string truncate (string value, int maxLength)
        {
            if (string.IsNullOrEmpty (value)) return value;
            return value.Length <= maxLength ? value : value.Substring (0, maxLength);
        }

        /// <summary>
        /// Loads one row by ID with all fourteen columns, including LogState and ObjectID which the
        /// list query leaves out.
        /// </summary>
        public static Log Get (int id)
        {
            AttDatabase.Cnn.Open ();
            try
            {
                // The integer id goes straight into the SQL text; the column order here fixes the
                // reader indexes 0 to 13 used below.
                SqlCommand cmd = new SqlCommand (@"Select log.ID, log.Time, log.IP, log.UserID, log.UserName, log.Action, log.CustomAction, log.DocTitle, log.DocDate, log.DocNo, log.System, log.LogState, log.Description, log.ObjectID From Log log Where ID=" + id.ToString (), AttDatabase.Cnn);
                SqlDataReader dr = cmd.ExecuteReader ();
                // Only the first row is read, and the result of Read is not checked, so the row is
                // expected to exist.
                dr.Read ();
                // Nullable columns map DBNull to null before conversion; DocTitle is cut to 400
                // characters as New does, and Action is cast from its stored int.
                Log Result = new Log { id = Convert.ToInt32 (dr[0]), logTime = Convert.ToDateTime (dr[1]), ip = Convert.ToString (dr[2]), userID = Convert.ToString (dr[3]), userName = Convert.ToString (dr[4] == DBNull.Value ? null : dr[4]), action = (ELogAction)Convert.ToInt32 (dr[5]), customAction = Convert.ToString (dr[6] == DBNull.Value ? null : dr[6]), docTitle = (dr[7] == DBNull.Value ? null : truncate (Convert.ToString (dr[7]), 400)), docDate = Convert.ToString (dr[8] == DBNull.Value ? null : dr[8]), docNo = (dr[9] == DBNull.Value ? (long?)null : Convert.ToInt64 (dr[9])), system = Convert.ToString (dr[10] == DBNull.Value ? null : dr[10]), logState = Convert.ToString (dr[11] == DBNull.Value ? null : dr[11]), description = Convert.ToString (dr[12] == DBNull.Value ? null : dr[12]), objectID = (dr[13] == DBNull.Value ? (int?)null : Convert.ToInt32 (dr[13])) };
                dr.Close ();
                return Result;

            }
            finally
            {
                AttDatabase.Cnn.Close ();
            }
        }

        /// <summary>
        /// Reads the static flag, so its value is the same for every Log instance and every thread.
        /// </summary>
        public static bool IsSuspended
        {
            get { return Log.isSuspended; }
        }

        public static void SuspendLogging ()
        {
            Log.isSuspended = true;
        }

        public static void ResumeLogging ()
        {
            Log.isSuspended = false;
        }

        /// <summary>
        /// Returns one entry per distinct UserID and UserName pair, sorted by ID then name.
        /// </summary>
        public static IList<TextValue> GetUserTitles ()
        {
            List<TextValue> Result = new List<TextValue> ();
            AttDatabase.Cnn.Open ();
            try
            {
                SqlCommand cmd = new SqlCommand (
                    "Select Distinct log.UserID, log.UserName " +
                    "From Log log " +
                    "Order By log.UserID, log.UserName"
                    , AttDatabase.Cnn);
                SqlDataReader dr = cmd.ExecuteReader ();
                // Text is "UserID [UserName]" and value is the UserID, so "u1" with name "Ann"
                // gives text "u1 [Ann]" and value "u1"; a UserID logged under two names yields two
                // entries with the same value.
                while (dr.Read ())
                    Result.Add (new TextValue (Convert.ToString (dr[0]) + " [" + Convert.ToString (dr[1]) + "]", Convert.ToString (dr[0])));
                dr.Close ();
            }
            finally
            {
                AttDatabase.Cnn.Close ();
            }
            return Result;
        }

        /// <summary>
        /// Returns every distinct non-null DocTitle in sorted order, for use as a filter list.
        /// </summary>
        public static IList<string> GetDocTitles ()
        {
            List<string> Result = new List<string> ();
            AttDatabase.Cnn.Open ();
            try
            {
                SqlCommand cmd = new SqlCommand (
                    "Select Distinct log.DocTitle " +
                    "From Log log " +
                    "Where NOT log.DocTitle is NULL " +
                    "Order By log.DocTitle"
                    , AttDatabase.Cnn);
                SqlDataReader dr = cmd.ExecuteReader ();
                while (dr.Read ())
                    Result.Add (Convert.ToString (dr[0]));
                dr.Close ();
            }
            finally
            {
                AttDatabase.Cnn.Close ();
            }
            return Result;
        }

        /// <summary>
        /// Builds a filter string in which {0} stands for the table alias and hands it to the
        /// string overload, which fills in "log". Each Condition.Merge call with true joins one
        /// more clause to the string built so far.
        /// </summary>
        public static async Task<IList<Log>> GetListAsync (
            string systems, string appUser
            , int action, string docDateFrom1, string docDateTo1
            , string docType, string docDateFrom, string docDateTo, long docNoFrom, long docNoTo)
        {
            string cnd = null;
            // System and UserID filters are added only when their arguments are not empty.
            if (!CalrenorOther.Empty (systems))
                cnd = Condition.Merge (cnd, Condition.Make ("{0}.System", systems), true);
            if (!CalrenorOther.Empty (appUser))
                cnd = Condition.Merge (cnd, Condition.Make ("{0}.UserID", appUser), true);
            // An action of -1 means any action, so no Action clause is added.
            if (action != -1)
                cnd = Condition.Merge (cnd, Condition.MakeNumeric ("{0}.Action", action, false), true);
            // The time range is always merged; each bound is null when empty, otherwise parsed
            // with CalrenorDateTime.S2M and written as yyyy/MM/dd, so it matches SQL Server style
            // 111 text of the Time column.
            cnd = Condition.Merge (cnd, Condition.Make (
                    @"convert(nvarchar, {0}.Time, 111)"
                    , CalrenorOther.Empty (docDateFrom1) ? null : CalrenorDateTime.S2M (docDateFrom1).ToString ("yyyy/MM/dd", CultureInfo.InvariantCulture)
                    , CalrenorOther.Empty (docDateTo1) ? null : CalrenorDateTime.S2M (docDateTo1).ToString ("yyyy/MM/dd", CultureInfo.InvariantCulture)), true);
            if (!CalrenorOther.Empty (docType))
                cnd = Condition.Merge (cnd, Condition.Make ("{0}.DocTitle", docType), true);
            // DocDate bounds are passed as given, without conversion, unlike the Time bounds
            // above.
            cnd = Condition.Merge (cnd, Condition.Make ("{0}.DocDate", docDateFrom, docDateTo), true);
            // The document number range is always merged, with both bounds turned to strings.
            cnd = Condition.Merge (cnd, Condition.MakeNumeric ("{0}.DocNo", docNoFrom.ToString (), docNoTo.ToString (), true), true);
            return await GetListAsync (cnd);
        }

        /// <summary>
        /// Expects a filter using {0} as the alias placeholder; an empty filter returns every row,
        /// newest first.
        /// </summary>
        public static async Task<IList<Log>> GetListAsync (string cnd)
        {
            // string.Format puts "log" in place of {0}, so "{0}.System = 'X'" becomes " Where
            // log.System = 'X'".
            if (!CalrenorOther.Empty (cnd))
                cnd = " Where " + string.Format (cnd, "log");
            // Rows are mapped by the delegate below; LogState and ObjectID are not selected here,
            // so list items leave them null.
            return await DBOpr.ExecuteQueryAsync (
                @"Select 
                    log.ID, log.Time, log.IP, log.UserID, log.UserName, log.Action, log.CustomAction, log.DocTitle, log.DocDate, log.DocNo, log.Description, log.System 
                    From Log log 
                    " + cnd + @"
                    Order By log.Time Desc", dr =>
                    {
                        // The same mapping as Get, except that the list query puts Description at
                        // index 10 and System at index 11.
                        return new Log { id = Convert.ToInt32 (dr[0]), logTime = Convert.ToDateTime (dr[1]), ip = Convert.ToString (dr[2]), userID = Convert.ToString (dr[3]), userName = Convert.ToString (dr[4] == DBNull.Value ? null : dr[4]), action = (ELogAction)Convert.ToInt32 (dr[5]), customAction = Convert.ToString (dr[6] == DBNull.Value ? null : dr[6]), docTitle = (dr[7] == DBNull.Value ? null : truncate (Convert.ToString (dr[7]), 400)), docDate = Convert.ToString (dr[8] == DBNull.Value ? null : dr[8]), docNo = (dr[9] == DBNull.Value ? (long?)null : Convert.ToInt64 (dr[9])), description = Convert.ToString (dr[10] == DBNull.Value ? null : dr[10]), system = Convert.ToString (dr[11] == DBNull.Value ? null : dr[11]) };
                    }, true);
        }

        /// <summary>
        /// Builds an unsaved Log (ID 0) from the arguments and the current user, time and client
        /// address.
        /// </summary>
        private static Log New (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, string CustomAction)
        {
            // A system name is required; null or empty throws before any user or time lookup.
            if (CalrenorOther.Empty (System))
                throw new Exception ("Invalid System");
            // A null user gives fallback values for UserID and UserName and leaves ClientInfo out
            // of the IP.
            IUser usr = UserInfo.Current;
            Log Result = new Log ()
            {
                System = System.Trim ().ToUpper (),
                DocTitle = truncate (DocTitle, 400),
                DocDate = DocDate,
                DocNo = DocNo,
                UserID = usr?.LoginName ?? "uknown",
                UserName = usr?.Name ?? "ناشناخته".Translate (),
                Description = LogDescription,
                Action = Action,
                CustomAction = CustomAction,
                LogTime = HBFactory.Instance ().GetSQLDateTime (),
                IP = AppConfig.Instance ().LogPrefix + CalrenorOther.IfEmpty (usr?.ClientInfo, CalrenorOther.GetLocalIP ())
            };
            if (Result.IP == "127.0.0.1") Result.IP = null;
            return Result;
        }

        /// <summary>
        /// Every other AddLog and AddLogAsync overload ends here: build the row with New, attach
        /// object ID and state, then save within the given session.
        /// </summary>
        public static async Task AddLogAsync (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, string CustomAction, int? ObjectID, TextValues[] LogState, ISession Session)
        {
            Log l = New (System, DocTitle, DocDate, DocNo, LogDescription, Action, CustomAction);
            l.objectID = ObjectID;
            // LogState stays null for a null or empty array, so only real state is serialized.
            l.LogState = LogState == null || LogState.Length == 0 ? null : Serializer.Serialize (LogState);
            await l.SaveAsync (Session);
        }

        /// <summary>
        /// Blocking wrapper that runs the async version through CalrenorOther.RunSync.
        /// </summary>
        public static void AddLog (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, string CustomAction, int? ObjectID, TextValues[] LogState, ISession Session)
        {
            // The same session is passed through, so the insert joins that session's current
            // transaction.
            CalrenorOther.RunSync (() => AddLogAsync (System, DocTitle, DocDate, DocNo, LogDescription, Action, CustomAction, ObjectID, LogState, Session));
        }

        public static async Task AddLogAsync (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, int? ObjectID, TextValues[] LogState, ISession Session)
        {
            await AddLogAsync (System, DocTitle, DocDate, DocNo, LogDescription, Action, null, ObjectID, LogState, Session);
        }

        public static void AddLog (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, int? ObjectID, TextValues[] LogState, ISession Session)
        {
            AddLog (System, DocTitle, DocDate, DocNo, LogDescription, Action, null, ObjectID, LogState, Session);
        }

        /// <summary>
        /// Overload without a session: the work runs inside a session supplied by
        /// CalrenorOther.DoAsyncWithDBISession.
        /// </summary>
        public static async Task AddLogAsync (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, int? ObjectID, TextValues[] LogState = null)
        {
            // The lambda gets the session as s and passes it to the session-taking overload.
            await CalrenorOther.DoAsyncWithDBISession (async s =>
            {
                await AddLogAsync (System, DocTitle, DocDate, DocNo, LogDescription, Action, ObjectID, LogState, s);
            });
        }

        public static void AddLog (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, int? ObjectID, TextValues[] LogState = null)
        {
            CalrenorOther.DoWithDBISession (s =>
            {
                AddLog (System, DocTitle, DocDate, DocNo, LogDescription, Action, ObjectID, LogState, s);
            });
        }

        /// <summary>
        /// Records only a system and an action; document fields, description and object ID are
        /// null.
        /// </summary>
        public static async Task AddLogAsync (string System, ELogAction Action)
        {
            await AddLogAsync (System, null, null, null, null, Action, null);
        }

        public static void AddLog (string System, ELogAction Action)
        {
            AddLog (System, null, null, null, null, Action, null);
        }

        /// <summary>
        /// Records a document title and date with ELogAction.None and no session, so GetActionTitle
        /// shows "-" for it.
        /// </summary>
        public static void AddLog (string System, string DocTitle, string DocDate)
        {
            AddLog (System, DocTitle, DocDate, null, null, ELogAction.None, null);
        }

        /// <summary>
        /// Overloads that take a custom action string always store ELogAction.Other, so
        /// GetActionTitle falls through to the custom text.
        /// </summary>
        public static async Task AddLogAsync (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, string CustomAction, int? ObjectID, ISession Session)
        {
            await AddLogAsync (System, DocTitle, DocDate, DocNo, LogDescription, ELogAction.Other, CustomAction, ObjectID, null, Session);
        }

        public static void AddLog (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, string CustomAction, int? ObjectID, ISession Session)
        {
            AddLog (System, DocTitle, DocDate, DocNo, LogDescription, ELogAction.Other, CustomAction, ObjectID, null, Session);
        }

        public static async Task AddLogAsync (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, int? ObjectID, ISession Session)
        {
            await AddLogAsync (System, DocTitle, DocDate, DocNo, LogDescription, Action, ObjectID, null, Session);
        }

        public static void AddLog (string System, string DocTitle, string DocDate, long? DocNo, string LogDescription, ELogAction Action, int? ObjectID, ISession Session)
        {
            AddLog (System, DocTitle, DocDate, DocNo, LogDescription, Action, ObjectID, null, Session);
        }

        /// <summary>
        /// DBSession overloads unwrap Dbs.Session and forward; a null Dbs throws before any
        /// logging.
        /// </summary>
        public static async Task AddLogAsync (string System, string LogDocTitle, string LogDocDate, long? LogDocNo, string LogDescriotion, ELogAction Action, int? ObjectID, DBSession Dbs)
        {
            await AddLogAsync (System, LogDocTitle, LogDocDate, LogDocNo, LogDescriotion, Action, ObjectID, Dbs.Session);
        }

        public static void AddLog (string System, string LogDocTitle, string LogDocDate, long? LogDocNo, string LogDescriotion, ELogAction Action, int? ObjectID, DBSession Dbs)
        {
            AddLog (System, LogDocTitle, LogDocDate, LogDocNo, LogDescriotion, Action, ObjectID, Dbs.Session);
        }

        public static async Task AddLogAsync (string System, string LogDocTitle, string LogDocDate, long? LogDocNo, string LogDescriotion, string CustomAction, int? ObjectID, DBSession Dbs)
        {
            await AddLogAsync (System, LogDocTitle, LogDocDate, LogDocNo, LogDescriotion, CustomAction, ObjectID, Dbs.Session);
        }

        public static void AddLog (string System, string LogDocTitle, string LogDocDate, long? LogDocNo, string LogDescriotion, string CustomAction, int? ObjectID, DBSession Dbs)
        {
            AddLog (System, LogDocTitle, LogDocDate, LogDocNo, LogDescriotion, CustomAction, ObjectID, Dbs.Session);
        }

        public static async Task AddLogAsync (string System, string LogDocTitle, string LogDocDate, long? LogDocNo, string LogDescriotion, string CustomAction, int? ObjectID)
        {
            await CalrenorOther.DoAsyncWithDBISession (async s =>
            {
                await AddLogAsync (System, LogDocTitle, LogDocDate, LogDocNo, LogDescriotion, CustomAction, ObjectID, s);
            });
        }

        public static void AddLog (string System, string LogDocTitle, string LogDocDate, long? LogDocNo, string LogDescriotion, string CustomAction, int? ObjectID = null)
        {
            CalrenorOther.DoWithDBISession (s =>
            {
                AddLog (System, LogDocTitle, LogDocDate, LogDocNo, LogDescriotion, CustomAction, ObjectID, s);
            });
        }

        /// <summary>
        /// Logs a persistable object; Obj must also be a CPersistable and an IPersistable,
        /// otherwise the casts throw.
        /// </summary>
        public static async Task AddLogAsync (ILoggable Obj, ELogAction Action, ISession Session)
        {
            // The flag passed to GetLogState is true only for Update, and the object's ID becomes
            // the row's ObjectID.
            TextValues[] logState = ((CPersistable)Obj).GetLogState (Action == ELogAction.Update);
            await AddLogAsync (Obj.LogSystem, Obj.LogDocTitle, Obj.LogDocDate, Obj.LogDocNo, Obj.LogDescription, Action, ((IPersistable)Obj).ID, logState, Session);
        }

        public static void AddLog (ILoggable Obj, ELogAction Action, ISession Session)
        {
            TextValues[] logState = ((CPersistable)Obj).GetLogState (Action == ELogAction.Update);
            AddLog (Obj.LogSystem, Obj.LogDocTitle, Obj.LogDocDate, Obj.LogDocNo, Obj.LogDescription, Action, ((IPersistable)Obj).ID, logState, Session);
        }

        /// <summary>
        /// Known actions map to fixed translated titles; every other action uses CustomAction when
        /// it is not empty, else "-".
        /// </summary>
        public static string GetActionTitle (ELogAction Action, string CustomAction = null)
        {
            switch (Action)
            {
                case ELogAction.Login:
                    return "ورود".Translate ();
                case ELogAction.Logout:
                    return "خروج".Translate ();
                case ELogAction.Create:
                    return "ايجاد".Translate ();
                case ELogAction.Update:
                    return "ويرايش".Translate ();
                case ELogAction.Delete:
                    return "حذف".Translate ();
                case ELogAction.ChangeStatus:
                    return "تغيير وضعيت".Translate ();
                // Covers Other, None and any value not listed above.
                default:
                    if (!CalrenorOther.Empty (CustomAction)) return CustomAction;
                    return "-";
            }
        }
        #region Interface

        #region CPersistable

        #region Properties

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string System
        {
            get { return system; }
            set { system = value; }
        }

        /// <summary>
        /// Looks up the system code through SystemInfo on every read and falls back to a fixed text
        /// when no system matches.
        /// </summary>
        public string SystemTitle
        {
            get
            {
                ISystem s = SystemInfo.Get (system);
                if (s != null) return s.Title;
                return "نامشخص";
            }
        }

        public string IP
        {
            get { return ip; }
            set { ip = value; }
        }

        public string IPTitle
        {
            get
            {
                if (!string.IsNullOrEmpty (ip))
                    return ip;
                return "localhost";
            }
        }

        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// For userID "u1" and userName "Ann" this gives "u1 [Ann]"; an empty name gives just "u1".
        /// </summary>
        public string UserTitle
        {
            get { return userID + (CalrenorOther.Empty (userName) ? null : " [" + userName + "]"); }
        }

        public DateTime LogTime
        {
            get { return logTime; }
            set { logTime = value; }
        }

        /// <summary>
        /// LogTime is first written as invariant yyyy/MM/dd text and then passed through
        /// CalrenorDateTime.M2S.
        /// </summary>
        public string Date
        {
            get { return CalrenorDateTime.M2S (LogTime.ToString ("yyyy/MM/dd", CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Uses the current culture for the time separator, unlike Date, which uses the invariant
        /// culture.
        /// </summary>
        public string Time
        {
            get { return LogTime.ToString ("HH:mm:ss"); }
        }

        public string DateTime
        {
            get { return Date + " " + Time; }
        }

        public long? DocNo
        {
            get { return docNo; }
            set { docNo = value; }
        }

        public string DocTitle
        {
            get { return docTitle; }
            set { docTitle = value; }
        }

        public string DocDate
        {
            get { return docDate; }
            set { docDate = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public ELogAction Action
        {
            get { return action; }
            set { action = value; }
        }

        public string ActionTitle
        {
            get { return GetActionTitle (Action, CustomAction); }
        }

        public string CustomAction
        {
            get { return customAction; }
            set { customAction = value; }
        }

        public int? ObjectID
        {
            get { return objectID; }
            set { objectID = value; }
        }

        /// <summary>
        /// LogState is a custom string written in Log table in ''LogState'.
        /// </summary>
        public string LogState
        {
            get { return logState; }
            set { logState = value; }
        }

        #endregion
        #region State

        /// <summary>
        /// SaveAsync inserts when ID is 0 and updates otherwise; the insert sets id afterwards, so
        /// a second save updates.
        /// </summary>
        public bool IsNew
        {
            get { return (ID == 0); }
        }

        #endregion
        #region CRUD

        /// <summary>
        /// Use SaveAsync
        /// </summary>
        public void Save (ISession session)
        {
            // Blocks on SaveAsync through RunSync, so errors surface as from SaveAsync.
            CalrenorOther.RunSync (async () => await SaveAsync (session));
        }

        /// <summary>
        /// Saves persistent entity into DB
        /// </summary>
        /// <param name="session">Session is the session to save. Each session object is pointing to a specefic database.</param>
        public async Task SaveAsync (ISession session)
        {
            // Any failure in building or running the commands is rethrown as one translated
            // Exception with the original as inner exception.
            try
            {
                // The command uses the session's connection and is enlisted in its current
                // transaction, so the log row commits or rolls back with the caller's work.
                DbCommand cmd = session?.Connection.CreateCommand ();
                session.GetCurrentTransaction ().Enlist (cmd);
                // All values are bound as parameters; null fields become DBNull so nullable
                // columns get NULL, while UserID is bound as is.
                cmd.Parameters.Add (new SqlParameter ("@System", (object)System ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@IP", (object)IP ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@UserID", UserID));
                cmd.Parameters.Add (new SqlParameter ("@UserName", (object)UserName ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@LogTime", LogTime));
                cmd.Parameters.Add (new SqlParameter ("@Description", (object)Description ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@Action", (int)Action));
                cmd.Parameters.Add (new SqlParameter ("@DocTitle", (object)DocTitle ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@DocDate", (object)DocDate ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@DocNo", DocNo == null ? DBNull.Value : (object)DocNo));
                cmd.Parameters.Add (new SqlParameter ("@CustomAction", (object)CustomAction ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@LogState", (object)LogState ?? DBNull.Value));
                cmd.Parameters.Add (new SqlParameter ("@ObjectID", ObjectID == null ? DBNull.Value : (object)ObjectID));
                // New rows get their ID from the NewObjectID stored procedure rather than from the
                // table itself.
                if (IsNew)
                {
                    DbCommand nidCmd = session.Connection.CreateCommand ();
                    // Procedure and table names are prefixed with AttDatabase.Database, so the
                    // session's connection can reach that database by name.
                    nidCmd.CommandText = AttDatabase.Database + ".[dbo].[NewObjectID]";
                    nidCmd.CommandType = CommandType.StoredProcedure;
                    session.GetCurrentTransaction ().Enlist (nidCmd);
                    nidCmd.Parameters.Add (new SqlParameter ("@ClassName", "Log"));
                    // The procedure's return value is read back through this parameter after the
                    // call.
                    nidCmd.Parameters.Add (new SqlParameter ("@NewID", MySqlConnector.MySqlDbType.Int32));
                    ((SqlParameter)nidCmd.Parameters["@NewID"]).Direction = ParameterDirection.ReturnValue;
                    nidCmd.ExecuteNonQuery ();
                    // The new ID is written into the INSERT text as a number, while all other
                    // values stay parameters.
                    int newID = Convert.ToInt32 (((SqlParameter)nidCmd.Parameters["@NewID"]).Value);
                    cmd.CommandText = @"INSERT INTO " + AttDatabase.Database + @".[dbo].[Log]
                           ([ID]
                           ,[System]
                           ,[IP]
                           ,[UserID]
                           ,[UserName]
                           ,[Time]
                           ,[Description]
                           ,[Action]
                           ,[DocTitle]
                           ,[DocDate]
                           ,[DocNo]
                           ,[CustomAction]
                           ,[LogState]
                           ,[ObjectID])
                     VALUES
                           (" + newID.ToString () + @",
                               @System,
                               @IP,
                               @UserID,
                               @UserName,
                               @LogTime,
                               @Description,
                               @Action,
                               @DocTitle,
                               @DocDate,
                               @DocNo,
                               @CustomAction,
                               @LogState,
                               @ObjectID)";
                    await cmd.ExecuteNonQueryAsync ();
                    // id is set only after the insert succeeds, so a failed insert leaves the
                    // object new and a retry inserts again.
                    id = newID;
                }
                else
                {
                    // Overwrites every column of the row whose ID matches; a row that no longer
                    // exists updates nothing and raises no error.
                    cmd.CommandText = @"UPDATE " + AttDatabase.Database + @".[dbo].[Log]
                        SET [System] = @System
                            ,[IP] = @IP
                            ,[UserID] = @UserID
                            ,[UserName] = @UserName
                            ,[Time] = @LogTime
                            ,[Description] = @Description
                            ,[Action] = @Action
                            ,[DocTitle] = @DocTitle
                            ,[DocDate] = @DocDate
                            ,[DocNo] = @DocNo
                            ,[CustomAction] = @CustomAction
                            ,[LogState] = @LogState
                            ,[ObjectID] = @ObjectID
                        WHERE [ID] = " + ID.ToString ();
                    await cmd.ExecuteNonQueryAsync ();
                }
            }
            catch (Exception ex)
            {
                throw new Exception ("دسترسي به بانک اطلاعاتي پيوست ها امکانپذير نمي باشد".Translate (), ex);
            }
        }

        /// <summary>
        /// Reverses the serialization in AddLogAsync; returns null when no state was stored.
        /// </summary>
        public TextValues[] GetLogState ()
        {
            if (string.IsNullOrEmpty (LogState))
                return null;
            return Serializer.Deserializer<TextValues[]> (LogState);
        }
        #endregion
        #endregion

        #endregion
    }
}
