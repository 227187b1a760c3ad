// AttDatabase: the attachments database beside the program's database (its name plus "Att"). It holds the tables
// Attachment, Log and ErrorLog and the NewObjectID function that numbers their rows; Cnn is its shared connection.
using SqlServer;

namespace Solvorio.Common
{
    public class AttDatabase
    {
        private static SqlConnection cnn;
        private static string cnnString;

        public static string Database => HBFactory.Instance().Database + "Att";

        /// <summary>
        /// One connection that its users open and close around their work.
        /// </summary>
        public static SqlConnection Cnn
        {
            get
            {
                var cs = HBFactory.Instance().ConnectionString(Database);
                if (cnn == null || cs != cnnString)
                {
                    cnn = new SqlConnection(cs);
                    cnnString = cs;
                }
                return cnn;
            }
        }

        /// <summary>
        /// Makes the database, its tables and its NewObjectID function when missing.
        /// </summary>
        public static void UpdateSchema()
        {
            DBOpr.DoNonQuerySQL("", "CREATE DATABASE IF NOT EXISTS `" + Database.Replace("`", "``") + "` CHARACTER SET utf8mb4");
            foreach (var sql in new[]
            {
                @"CREATE TABLE IF NOT EXISTS IDGuide (ID int NOT NULL AUTO_INCREMENT PRIMARY KEY, ClassName varchar(255), CreateDate datetime)",
                @"CREATE TABLE IF NOT EXISTS Attachment (ID int NOT NULL PRIMARY KEY, ListID int, Name varchar(255), FileExtension varchar(255),
                    ContentHash varchar(255), ThumbData longblob, Data longblob, INDEX (ListID))",
                @"CREATE TABLE IF NOT EXISTS Log (ID bigint NOT NULL PRIMARY KEY, System varchar(255) NOT NULL, IP varchar(255), UserID varchar(255) NOT NULL,
                    UserName varchar(255), Time datetime NOT NULL, Description longtext, Action int, DocTitle varchar(1000), DocDate varchar(255),
                    DocNo bigint, CustomAction varchar(255), LogState longtext, ObjectID int, INDEX (System, Time))",
                @"CREATE TABLE IF NOT EXISTS ErrorLog (ID bigint NOT NULL PRIMARY KEY, IP varchar(255), UserID varchar(255) NOT NULL, UserName varchar(255),
                    Time datetime NOT NULL, Description longtext)",
                @"CREATE FUNCTION IF NOT EXISTS NewObjectID(ClassName varchar(255)) RETURNS int MODIFIES SQL DATA
                    BEGIN
                        INSERT INTO IDGuide (ClassName, CreateDate) VALUES (ClassName, now());
                        RETURN LAST_INSERT_ID();
                    END"
            })
                DBOpr.DoNonQuerySQL(Database, sql);
        }
    }
}
