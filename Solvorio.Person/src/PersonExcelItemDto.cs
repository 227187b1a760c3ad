/*
 * Carries one spreadsheet row of person data. The properties hold cell text and flags, and
 * RowIndex records which row it came from. The Column constants give each field's column number,
 * starting at 1 for the group code and ending at 28 for the idle flag.
 */
using Solvorio.Common;

namespace Solvorio.Person
{
	public class PersonExcelItemDto
	{
		/// <summary>
		/// RowIndex has no column constant of its own.
		/// </summary>
		public int RowIndex { get; set; }
		public long GroupCode1 { get; set; }
		public string RootNodeName { get; set; }
		public string SubNodeCode { get; set; }
		public string SubNodeName { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// Read-only mirror of Name, so the first name has no column of its own.
		/// </summary>
		public string FName { get { return Name;  } }
		public string LName { get; set; }
		public string SSN { get; set; }
		public string EcoCode { get; set; }
		public string Tel { get; set; }
		public string Mobile { get; set; }
		public string Mobile2 { get; set; }
		public string State { get; set; }
		public string City { get; set; }
		public string PostalCode { get; set; }
		public string Address { get; set; }
		public string Address2 { get; set; }
		public string Comments { get; set; }
		public string vals0 { get; set; }
		public string vals1 { get; set; }
		public string vals2 { get; set; }
		public string vals3 { get; set; }
		public string vals4 { get; set; }
		public string WorkType { get; set; }

		public string SubsbCode { get; set; }
		public bool Foreign { get; set; }
		public bool JointVenture { get; set; }
		public bool IsIdle { get; set; }


		public const int ColumnGroupCode1 = 1;
		public const int ColumnRootNodeName = 2;
		public const int ColumnSubNodeCode = 3;
		public const int ColumnSubNodeName = 4;
		public const int ColumnCode = 5;
		public const int ColumnName = 6;
		public const int ColumnLName = 7;
		public const int ColumnSSN = 8;
		public const int ColumnEcoCode = 9;
		public const int ColumnTel = 10;
		public const int ColumnMobile = 11;
		public const int ColumnMobile2 = 12;
		public const int ColumnState = 13;
		public const int ColumnCity = 14;
		public const int ColumnPostalCode = 15;
		public const int ColumnAddress = 16;
		public const int ColumnAddress2 = 17;
		public const int ColumnComments = 18;
		public const int Columnvals0 = 19;
		public const int Columnvals1 = 20;
		public const int Columnvals2 = 21;
		public const int Columnvals3 = 22;
		public const int Columnvals4 = 23;
		public const int ColumnWorkType = 24;

		public const int ColumnSubsbCode = 25;
		/// <summary>
		/// JointVenture comes before Foreign here, the reverse of the property order.
		/// </summary>
		public const int ColumnJointVenture = 26;
		public const int ColumnForeign = 27;
		public const int ColumnIsIdle = 28;
	}

}
