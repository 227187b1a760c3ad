/*
 * Stores and reads error entries in the ErrorLog table of the attachment database. UpdateSchema
 * creates the table when it is absent. AddLog builds an entry from the current user, the local IP
 * and HBFactory's time, and Save writes it with plain commands enlisted in an NHibernate session's
 * transaction, taking a new ID from the NewObjectID procedure. Get and the GetList overloads read
 * rows back, and each opens and closes the shared AttDatabase.Cnn itself. SqlCommand,
 * SqlDataReader and SqlParameter are aliases here; the last two name MySqlConnector types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SqlCommand = SqlServer.SqlCommand;
using SqlDataReader = MySqlConnector.MySqlDataReader;
using SqlParameter = MySqlConnector.MySqlParameter;
using System.Data.Common;
using Solvorio.Resource;
using NHibernate;
using System.Data;
using Solvorio.Common.Properties;

namespace Solvorio.Common
{
    /// <summary>
    /// Get, GetList, Save and ActionTitle are declared with new, so they hide the Log members
    /// rather than override them, and a call through a Log-typed reference reaches the base
    /// version.
    /// </summary>
    public class ErrorLog:Log
    {
        /// <summary>
        /// جهت حصول اطمينان از وجود جدول در بانک اطلاعاتي پيوست
        /// </summary>
        public static void UpdateSchema()
        {
            try
            {
                // Open sits inside the try, so the finally closes the connection whether opening
                // fails or the statement does.
                AttDatabase.Cnn.Open();
                // The sys.tables check lets the script run repeatedly without error. ID has no
                // identity property; its values come from the NewObjectID procedure called in
                // Save.
                SqlCommand cmd = new SqlCommand("" +
                @"
                IF NOT EXISTS (SELECT name FROM sys.tables WHERE name = 'ErrorLog')
                BEGIN
                    CREATE TABLE [dbo].[ErrorLog](
	                    [ID] [bigint] NOT NULL,
	                    [IP] [nvarchar](255) NULL,
	                    [UserID] [nvarchar](255) NOT NULL,
	                    [UserName] [nvarchar](255) NULL,
	                    [Time] [datetime] NOT NULL,
	                    [Description] [nvarchar](MAX) NULL,
                    PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                    ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                END", AttDatabase.Cnn);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                AttDatabase.Cnn.Close();
            }
        }
        public static new ErrorLog Get(int id)
        {
            AttDatabase.Cnn.Open();
            try
            {
                // Columns are read back by position, so the select order ID, Time, IP, UserID,
                // UserName, Description must match the indexes below.
                SqlCommand cmd = new SqlCommand("Select log.ID, log.Time, log.IP, log.UserID, log.UserName, log.Description From ErrorLog log " +
                    "Where ID=" + id.ToString(), AttDatabase.Cnn);
                SqlDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                ErrorLog CL = new ErrorLog()
                {
                    ID = Convert.ToInt32(rdr[0]),
                    LogTime = Convert.ToDateTime(rdr[1]),
                    IP = Convert.ToString(rdr[2]),
                    UserID = Convert.ToString(rdr[3]),
                    UserName = Convert.ToString((rdr[4] == DBNull.Value) ? null : rdr[4]),
                    Description = Convert.ToString((rdr[5] == DBNull.Value) ? null : rdr[5])
                };
                rdr.Close();
                return CL;
            }
            finally
            {

                AttDatabase.Cnn.Close();
            }
        }

        /// <summary>
        /// Hides the base filter overload. Every call throws NotSupportedException, and Obsolete
        /// makes the compiler warn at each call site.
        /// </summary>
        [Obsolete("This Method is not Supported in derived class")]
        public static new IList<Log> GetList(string System, string UserID, int Action, string LogDateStart, string LogDateEnd, string DocTitle, string DocDateStart, string DocDateEnd, long DocNoStart, long DocNoEnd)
        {
            throw new NotSupportedException("This Method is not Supported in derived class");
        }

        /// <summary>
        /// Builds a condition string whose {0} stands for the table alias; GetList(cnd) fills it
        /// in.
        /// </summary>
        public static IList<ErrorLog> GetList(string UserID, string LogDateStart, string LogDateEnd)
        {
            string cnd = null;

            if (!UserID.Empty())
            {
                cnd = Condition.Merge(cnd, Condition.Make("{0}.UserID", UserID), true);
            }

            // Time is compared as text in SQL Server style 111 (yyyy/mm/dd), which matches the
            // yyyy/MM/dd format of the bounds, and text in that form sorts in date order. A bound
            // is null when its input is empty, and S2M converts the input before it is formatted.
            cnd = Condition.Merge(cnd, Condition.Make("convert(nvarchar, {0}.Time, 111)",
                (!LogDateStart.Empty()) ? (CalrenorDateTime.S2M(LogDateStart).ToString("yyyy/MM/dd")) : null,
                (!LogDateEnd.Empty()) ? (CalrenorDateTime.S2M(LogDateEnd).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999).ToString("yyyy/MM/dd")) : null), true);

            return GetList(cnd);
        }

        /// <summary>
        /// cnd goes through string.Format with the alias log as {0}, so a literal brace in it must
        /// be doubled, as in {{. An empty cnd adds no Where clause, and every row comes back newest
        /// first.
        /// </summary>
        public static IList<ErrorLog> GetList(string cnd)
        {
            List<ErrorLog> list = new List<ErrorLog>();

            AttDatabase.Cnn.Open();


            try
            {
                if (!cnd.Empty())
                {
                    cnd = "Where " + string.Format(cnd, "log");
                }

                SqlCommand cmd = new SqlCommand("Select log.ID, log.Time, log.IP, log.UserID, log.UserName, log.Description " +
                    "From ErrorLog log " + cnd + " Order By log.Time Desc", AttDatabase.Cnn);

                SqlDataReader rdr = cmd.ExecuteReader();

                while (rdr.Read())
                {
                    list.Add(new ErrorLog()
                    {
                        ID = Convert.ToInt32(rdr[0]),
                        LogTime = Convert.ToDateTime(rdr[1]),
                        IP = Convert.ToString(rdr[2]),
                        UserID = Convert.ToString(rdr[3]),
                        UserName = Convert.ToString((rdr[4] == DBNull.Value) ? null : rdr[4]),
                        Description = Convert.ToString((rdr[5] == DBNull.Value) ? null : rdr[5])
                    });
                }

                rdr.Close();
            }
            finally
            {
                AttDatabase.Cnn.Close();
            }

            return list;
        }

        private static ErrorLog New(string description)
        {
            ErrorLog Log = new ErrorLog();
            Log.IP = CalrenorOther.GetLocalIP();
            // The loopback address is kept as null, which Save writes as a database NULL.
            if (Log.IP == "127.0.0.1")
                Log.IP = null;
            // Without a current user, the NOT NULL UserID column gets a fixed login id and
            // UserName gets a name looked up in the resources.
            if (UserInfo.Current != null)
            {
                Log.UserID = UserInfo.Current.LoginName;
                Log.UserName = UserInfo.Current.Name;
                Log.Description = description;
            }
            else
            {
                Log.UserID = "uknown";
                Log.UserName = ResourceMgr.Instance().GetString("ناشناخته");
                Log.Description = description;
            }
            // The timestamp comes from HBFactory's GetSQLDateTime, not from the local clock.
            Log.LogTime = HBFactory.Instance().GetSQLDateTime(false);
            return Log;
        }
        /// <summary>
        /// Writes through a DBSession of its own and commits it, apart from any session the caller
        /// holds. If writing throws, Commit is not reached.
        /// </summary>
        public static void AddLog(string description)
        {
            DBSession dbSession = new DBSession(false, true);
            AddLog(description, dbSession.Session);
            dbSession.Commit();
        }
        /// <summary>
        /// Writes within the caller's session. Save enlists its commands in that session's
        /// transaction, so the entry commits or rolls back with the caller's work.
        /// </summary>
        public static void AddLog(string LogDescription, ISession Session)
        {
            ErrorLog log = ErrorLog.New(LogDescription);
            log.Save(Session);
        }
        public new string ActionTitle
        {
            get
            {
                return "خطا";
            }
        }
        /// <summary>
        /// Property که بطور خودکار مقدار دهی می شوند نباید در اين متد مقدار دهي شوند
        /// </summary>
        public new void Save(ISession session)
        {
            // Both commands are enlisted in session.Transaction, so they run inside whatever
            // transaction the session holds.
            try
            {
                DbCommand cmd = session.Connection.CreateCommand();
                session.Transaction.Enlist(cmd);
                // Null IP, UserName and Description are sent as DBNull so their nullable columns
                // get NULL; UserID and LogTime are passed as they are.
                cmd.Parameters.Add(new SqlParameter("@IP", (IP == null) ? (object)DBNull.Value : IP));
                cmd.Parameters.Add(new SqlParameter("@UserID", UserID));
                cmd.Parameters.Add(new SqlParameter("@UserName", (UserName == null) ? (object)DBNull.Value : UserName));
                cmd.Parameters.Add(new SqlParameter("@LogTime", LogTime));
                cmd.Parameters.Add(new SqlParameter("@Description", (Description == null) ? (object)DBNull.Value : Description));
                if (IsNew)
                {
                    // A new ID is requested from the NewObjectID stored procedure under the class
                    // name Log and read from its return value before the insert.
                    DbCommand cmdID = session.Connection.CreateCommand();
                    cmdID.CommandText = AttDatabase.Database + ".[dbo].[NewObjectID]";
                    cmdID.CommandType = CommandType.StoredProcedure;
                    session.Transaction.Enlist(cmdID);
                    cmdID.Parameters.Add(new SqlParameter("@ClassName", "Log"));
                    cmdID.Parameters.Add(new SqlParameter("@NewID", MySqlConnector.MySqlDbType.Int32));
                    ((SqlParameter)cmdID.Parameters["@NewID"]).Direction = global::System.Data.ParameterDirection.ReturnValue;
                    cmdID.ExecuteNonQuery();
                    int id = Convert.ToInt32(((SqlParameter)cmdID.Parameters["@NewID"]).Value);
                    // The ID goes in as a literal integer while the other values stay parameters.
                    // The table is qualified with AttDatabase.Database, like the procedure.
                    cmd.CommandText = "INSERT INTO " + AttDatabase.Database + ".[dbo].[ErrorLog]\r\n" +
                                "           ([ID]\r\n           ,[IP]\r\n           ,[UserID]\r\n           ,[UserName]\r\n           ,[Time]\r\n           ,[Description])\r\n" +
                                "     VALUES\r\n           (" + id.ToString() + ",\r\n" +
                                "               @IP,\r\n" +
                                "               @UserID,\r\n" +
                                "               @UserName,\r\n" +
                                "               @LogTime,\r\n" +
                                "               @Description)";
                    cmd.ExecuteNonQuery();
                    // The generated ID is written back, so the caller can see which row was
                    // created.
                    this.ID = id;
                }
                else
                {
                    // Overwrites every column of the row with this ID. If no row has that ID,
                    // nothing changes.
                    cmd.CommandText = "UPDATE " + AttDatabase.Database + ".[dbo].[ErrorLog]\r\n   SET [IP] = @IP" +
                        "\r\n      ,[UserID] = @UserID" +
                        "\r\n      ,[UserName] = @UserName" +
                        "\r\n      ,[Time] = @LogTime" +
                        "\r\n      ,[Description] = @Description" +
                        "\r\n WHERE [ID] = " + this.ID.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including ID generation, is rethrown as a plain Exception with a
                // translated message and the original as InnerException, so callers cannot catch
                // the specific database exception type.
                throw new Exception("دسترسي به بانک اطلاعاتي پيوست ها امکانپذير نمي باشد".Translate(), ex);
            }
        }
    }
}
