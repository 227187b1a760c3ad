/*
 * Holds an employee's ID, number, first and last name and an optional group title, with two
 * display strings built from them.
 */
using System;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Kernel;

namespace Solvorio.Human
{
	public class CEmployeeNoName 
	{
		public string GroupTitle { get; set; }
		public int ID { get; set; }		

		public CEmployeeNoName()
		{
		}
		/// <summary>
		/// Leaves GroupTitle null.
		/// </summary>
		public CEmployeeNoName(int xID, int xEmployeeNo, string xFName, string xLName)
		{
			ID = xID;
			this.EmployeeNo = xEmployeeNo;
			this.FName = xFName;
			this.LName = xLName;
		}

        public CEmployeeNoName(int xID, int xEmployeeNo, string xFName, string xLName, string xGroupTitle)
        {
            ID = xID;
            this.EmployeeNo = xEmployeeNo;
            this.FName = xFName;
            this.LName = xLName;
            this.GroupTitle = xGroupTitle;
        }		

		public int EmployeeNo {get; set;}
		public string FName {get; set;}
        public string LName { get; set; }

		public string Name 
		{
			get{ return FName + ' ' + LName;}
		}
		public string EmployeeNoName
		{
			// Trims the number text and joins it with a hyphen and the names, so 12, "A" and "B"
			// give "12-A B".
			get{ return this.EmployeeNo.ToString().Trim() + '-' + FName + ' ' + LName;}
		}

	}
}
