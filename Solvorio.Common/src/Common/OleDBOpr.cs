using System.Collections;
using System.Data.OleDb;

namespace Solvorio.Common
{
	/// <summary>
	/// Class to implement OleDb provider.
	/// </summary>
	public class OleDBOpr
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public OleDBOpr()
		{
		}

		/// <summary>
		/// getter for connection string.
		/// </summary>
		/// <param name="xDBFilename">DB Filename with path.</param>
		/// <returns>connection string.</returns>
		public static string ConnectionString(string xDBFilename)
		{
			// This is the Jet 4.0 provider, so it reads .mdb files and needs the 32-bit provider
			// to be installed.
			return "Provider = Microsoft.Jet.OLEDB.4.0; Data Source = "+xDBFilename;
		}

		/// <summary>
		/// Do Non Query SQL.
		/// Insert,Update and Delete.
		/// </summary>
		/// <param name="xDBFilename">DB filename with path.</param>
		/// <param name="xSql">sql statement.</param>
		public static void DoNonQuerySQL(string xDBFilename, string xSql)
		{
			// Each call opens and closes its own connection; the timeout is 2000 seconds.
			using (OleDbConnection m_cnn = new OleDbConnection(ConnectionString(xDBFilename)))
			using (OleDbCommand m_cmd = new OleDbCommand())
			{
			m_cmd.CommandTimeout = 2000;

			m_cmd.Connection = m_cnn;
			m_cnn.Open();


			m_cmd.CommandText = xSql;
			m_cmd.ExecuteNonQuery();

			// The connection is also closed when the command throws.
			m_cnn.Close();
			}
		}

		/// <summary>
		/// Run a query sql for return many line with ArrayList.
		/// </summary>
		/// <param name="xDBFilename">DB Filename with Path</param>
		/// <param name="xSql">Sql Instruction</param>
		/// <returns>ArrayList that each item contains an array of fields.</returns>
		public static ArrayList ExecuteQuery(string xDBFilename, string xSql)
		{
			ArrayList returnArrayList = new ArrayList();

			using (OleDbConnection m_cnn = new OleDbConnection(ConnectionString(xDBFilename)))
			using (OleDbCommand m_cmd = new OleDbCommand(xSql,m_cnn))
			{

			m_cnn.Open();

			// The reader is closed when its block ends.
			using (OleDbDataReader m_dataReader = m_cmd.ExecuteReader())
			while(m_dataReader.Read())
			{
				object[] tmpValues = new object[m_dataReader.FieldCount];
				m_dataReader.GetValues(tmpValues);
				returnArrayList.Add(tmpValues);
			}

			m_cnn.Close();
			}

			return returnArrayList;
		}
	}
}
