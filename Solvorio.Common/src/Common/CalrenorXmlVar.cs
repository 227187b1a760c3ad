/*
 * Keeps named string values as rows of a VarBank table in XML files. Every call reloads the whole
 * file into one shared static DataSet, and every change writes the file back in full. A missing
 * file is created with one seeded row. Names match without regard to case, and a write deletes any
 * existing entry before appending a new row.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Solvorio.Common
{
	public class CalrenorXmlVar
	{
		#region "Variable Writing Reading..."
		
		/// <summary>
		/// Shared by all methods and replaced on each load, so a reference to it is only valid
		/// until the next call.
		/// </summary>
		static DataSet OptionsDataset;
		
		/// <summary>
		/// Lowercases the name and appends .xml unless ".xml" appears after the first character:
		/// "Options" gives "options.xml", "a.xml" stays as it is, and ".xml" becomes ".xml.xml".
		/// </summary>
		public static string setfilename(string fn) {
			fn = fn.ToLower();
			if (fn.IndexOf(".xml") <= 0) {
				fn = fn + ".xml";
			}
			return fn;
		}
		
		static private void InitXMLOptions(string Filename) {
			Filename = setfilename(Filename);
			if (! File.Exists(Filename)) {
				CreatexmlOptionsFile(Filename);
			}
			XmlTextReader xr = new XmlTextReader(new FileStream(Filename, FileMode.Open));
			xr.XmlResolver = null;
			OptionsDataset = new DataSet();
			OptionsDataset.ReadXml(xr);
			xr.Close();
		}
		
		private static void CreatexmlOptionsFile(string Filename) {

			
			Filename = setfilename(Filename);
			DataTable dt1 = new DataTable("VarBank");
			DataColumn dc1 = new DataColumn("varname");
			DataColumn dc2 = new DataColumn("varvalue");
			dt1.Columns.Add(dc1);
			dt1.Columns.Add(dc2);
			DataRow dtrw1 = dt1.NewRow();
			dtrw1["varname"] = "testname";
			dtrw1["varvalue"] = "testvalue";
			dt1.Rows.Add(dtrw1);
			OptionsDataset = new DataSet();
			OptionsDataset.Tables.Add(dt1);
			saveoptions(Filename);
		}
		
		static void saveoptions(string Filename) {
			Filename = setfilename(Filename);
			// Commits pending deletions, so rows removed by delxmlvar are left out of the written
			// XML.
			OptionsDataset.AcceptChanges();
			FileStream fs = new FileStream(Filename, FileMode.Create);
			XmlTextWriter xw = new XmlTextWriter(fs, Encoding.UTF8);
			OptionsDataset.WriteXml(xw);
			fs.Close();
		}
		
		static void setvarP(string VarName, string VarValue) {
			setvar(VarName, VarValue, "User" + CalrenorOther.Currentusercode.Trim());
		}
		
		public static void setvar(string VarName, string VarValue, string Filename) {
			if (CalrenorOther.Empty(Filename)) {
				Filename = "options";
			}
			Filename = setfilename(Filename);
			InitXMLOptions(Filename);
			// delxmlvar reloads the file and replaces OptionsDataset, so the new row is added
			// after it, to the reloaded set.
			delxmlvar(VarName, Filename);
			DataRow dtrw1 = OptionsDataset.Tables["VarBank"].NewRow();
			dtrw1["varname"] = VarName;
			dtrw1["varvalue"] = VarValue;
			OptionsDataset.Tables["VarBank"].Rows.Add(dtrw1);
			saveoptions(Filename);
		}
		
		static void delxmlvar(string VarName, string Filename) {
			setfilename(Filename);
			InitXMLOptions(Filename);
			for (int i = 0; i < OptionsDataset.Tables["VarBank"].Rows.Count; i++) {
				// Only the first row whose name matches without regard to case is removed; names
				// are not trimmed here, unlike in getvar.
				if (OptionsDataset.Tables["VarBank"].Rows[i].ItemArray[0].ToString().ToLower() == VarName.ToLower()) {
					OptionsDataset.Tables["VarBank"].Rows[i].Delete();
					break;
				}
			}
			saveoptions(Filename);
		}
		
		public string getvarP(string VarName) {
			return getvar(VarName, "User" + CalrenorOther.Currentusercode.Trim(), "");
		}
		
		public static string getvar(string VarName, string Filename, string defaultvalue) {
			setfilename(Filename);
			InitXMLOptions(Filename);
			string val = "";
			for (int i = 0; i <= OptionsDataset.Tables["VarBank"].Rows.Count - 1; i++) {
				if (OptionsDataset.Tables["VarBank"].Rows[i].ItemArray[0].ToString().Trim().ToLower() == VarName.Trim().ToLower()) {
					val = OptionsDataset.Tables["VarBank"].Rows[i].ItemArray[1].ToString();
					break;
				}
			}
			// A missing name or an empty stored value falls back to defaultvalue, unless that is
			// empty too.
			if (CalrenorOther.Empty(val) && !CalrenorOther.Empty(defaultvalue)) { val = defaultvalue; }
			return val;
		}


		#endregion //"Variable Writing Reading..."

	}
}
