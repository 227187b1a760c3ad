/*
 * Defines a persisted wage report layout that owns a set of columns ordered by OrderNo, with ID as
 * tie-break. Listing and name-uniqueness checks run through short-lived database sessions, and
 * Save validates the name, the font size and uniqueness before persisting. CreateDefaultReport
 * builds and saves a standard layout from base items, while column properties such as HasSum,
 * IsText and Visible defer to the base item named by VarName. Symbol is a small name, value and
 * type struct.
 */
using Solvorio.Common;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

namespace Solvorio.Human
{
    public class CWageReport : CPersistable, ILoggable
    {
        /// <summary>
        /// Highest OrderNo handed out by NewColumn on this instance. AddColumn sets OrderNo from
        /// the set size without updating this field.
        /// </summary>
        private int columnCount;

        /// <summary>
        /// A plain constructor leaves Columns null, and AddColumn, HasLine2 and HasSum all need it
        /// set; New and CreateDefaultReport both assign it.
        /// </summary>
        public static CWageReport New()
        {
            return new CWageReport
            {
                Columns = new BindingSet<CWageReportColumn>()
            };
        }
        public EPaperKind2 PaperKind2 { get; set; }

        public string Name { get; set; }

        public bool AllGroups { get; set; }

        public float FontSize { get; set; }

        /// <summary>
        /// Null means the report applies to every wage document, as the GetList(CWageDoc) query
        /// shows.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [ExportPostpone]
        public CWageDoc WageDoc { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public ISet<CWageReportColumn> Columns { get; set; }

        /// <summary>
        /// Insertion sort by OrderNo, then ID. Columns (2,id5), (1,id9) and (2,id3) come out as
        /// (1,9), (2,3), (2,5), and columns equal on both keep their enumeration order.
        /// </summary>
        public IList GetSortedColumns()
        {
            List<CWageReportColumn> result = new List<CWageReportColumn>();
            foreach (CWageReportColumn pp in this.Columns)
            {
                int i = 0;
                while (i < result.Count)
                {
                    if (pp.OrderNo < result[i].OrderNo)
                        break;
                    if (pp.OrderNo == result[i].OrderNo && pp.ID < result[i].ID)
                        break;
                    i++;
                }
                result.Insert(i, pp);
            }

            return result;
        }

        public static IList GetList()
        {
            DBSession dbs = new DBSession(false, true);
            IList result = dbs.GetList("from CWageReport");
            dbs.Close();
            return result;
        }

        public bool Landscape { get; set; }

        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);
            if (this.Columns != null)
                this.Columns.GetEnumerator().Reset();
        }

        /// <summary>
        /// For a saved report, columnCount is raised to the stored maximum OrderNo before
        /// incrementing, so a stored maximum of 7 gives 8. The column is linked to this report but
        /// not added to Columns.
        /// </summary>
        public CWageReportColumn NewColumn()
        {
            var result = new CWageReportColumn();
            result.WageReport = this;
            if (!IsNew)
            {
                var dbs = new DBSession(false, true);
                var li = dbs.GetList("Select Max(c.OrderNo) From CWageReportColumn c Where c.WageReport.ID = " + ID);
                // A report with no stored columns makes Max return null, which is treated as 0.
                int max_o = ((li != null) && (li.Count > 0) && (li[0] != null)) ? (int)(li[0]) : 0;
                dbs.Close();
                if (columnCount < max_o)
                    columnCount = max_o;
            }
            result.OrderNo = (++columnCount);
            return result;
        }

        /// <summary>
        /// True as soon as any column is shown on the second line.
        /// </summary>
        public bool HasLine2
        {
            get
            {
                foreach (var col in Columns)
                    if (col.DispInLine2)
                        return true;
                return false;
            }
        }

        public bool HasSum
        {
            get
            {
                foreach (var col in Columns)
                    if (col.HasSum)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Returns reports with no wage document plus those bound to the given one, so xWageDoc
        /// must not be null.
        /// </summary>
        public static IList GetList(CWageDoc xWageDoc)
        {
            DBSession dbs = new DBSession(false, true);
            IList result = dbs.GetList("from CWageReport wr Where wr.WageDoc is null or wr.WageDoc.ID = " + xWageDoc.ID.ToString());
            dbs.Close();
            return result;
        }

        /// <summary>
        /// Excludes this report's own ID and compares the wage document ID, with no document
        /// counting as 0, against the trimmed name. Single quotes are doubled so the name stays
        /// inside the quoted literal.
        /// </summary>
        public bool ExistsName()
        {
            DBSession dbs = new DBSession(false, true);
            IList result = dbs.GetList("from CWageReport wr Where wr.ID != " + this.ID +
                " and IsNull(wr.WageDoc.ID,0)=" + (this.WageDoc == null ? "0" : this.WageDoc.ID.ToString()) + 
                " and ltrim(rtrim(wr.Name)) = '" + Name.Trim().Replace("'", "''") + "'");
            dbs.Close();
            return result.Count > 0;
        }

		/// <summary>
		/// Checks run in order, stopping at the first failure: a non-empty name, a font size from 5
		/// to 20 inclusive, then a unique name within the same wage document.
		/// </summary>
		public override void Save()
        {
            if (CalrenorOther.Empty(this.Name))
                throw new Exception("عنوان گزارش وارد نشده است");

            if (this.FontSize < 5 || this.FontSize > 20)
                throw new Exception("اندازه قلم بايد مابين 5 و 20 باشد");

            if (ExistsName())
                throw new CException("نام گزارش تكراري است");

            base.Save();
        }

        public virtual string LogSystem
        {
            get
            {
                return "WAGE";
            }
        }

        public virtual string LogDocTitle
        {
            get
            {
                return "پيکربندي گزارش حقوق";
            }
        }

        /// <summary>
        /// No document date is logged for a report layout; LogDocNo uses the report's ID.
        /// </summary>
        public string LogDocDate
        {
            get
            {
                return null;
            }
        }

        public virtual long LogDocNo
        {
            get
            {
                return ID;
            }
        }

        public override string LogDescription
        {
            get
            {
                return Name;
            }
        }


        /// <summary>
        /// Builds and saves a layout with the row, number and name columns, then income items, JmM,
        /// outcome items, and finally JmA, JmK and JmP. Save's checks apply, so a duplicate title
        /// throws.
        /// </summary>
        public static CWageReport CreateDefaultReport(string xTitle, bool xDesignPerMonth, bool xAllGroups)
        {
            CWageReport result = new CWageReport();
            result.Columns = new BindingSet<CWageReportColumn>();
            result.Name = xTitle;
            // Designing per month binds the report to the current wage document, otherwise it
            // applies to all documents.
            result.WageDoc = xDesignPerMonth ? CHumanMgr.Instance().CurrentWageDoc : null;
            result.AllGroups = xAllGroups;
            result.PaperKind2 = EPaperKind2.Folio;
            result.Landscape = true;
            result.FontSize = 8;

			result.AddColumn("رديف", "LineNumber", 8);
			result.AddColumn("شماره", "EmployeeNo", 10);
			result.AddColumn("نام خانوادگي و نام", "EmployeeName", 22);

			int width = 17;

			// The item cache is refreshed before the lists are read, so the columns reflect
			// current base item definitions.
			CBaseItemHelper.Refresh();
			// All groups uses every base item; otherwise only items of the current wage cycle are
			// used, both in bill display order.
			IList<CBaseItem> l = xAllGroups ?
				CBaseItemHelper.GetList(EBaseItemOrder.BillDisplay) :
				CBaseItemHelper.GetWageCycleItemsList(CHumanMgr.Instance().CurrentWageCycle, false, EBaseItemOrder.BillDisplay);

            foreach (var item in l)
                if (item.BillDisplay == EBillDisplay.Income)
					result.AddColumn(item, width);
			result.AddColumn(CBaseItemHelper.GetItem("JmM"), width);
			foreach (var item in l)
				if (item.BillDisplay == EBillDisplay.Outcome)
					result.AddColumn(item, width);
			result.AddColumn(CBaseItemHelper.GetItem("JmA"), width);
			result.AddColumn(CBaseItemHelper.GetItem("JmK"), width);
            result.AddColumn(CBaseItemHelper.GetItem("JmP"), width);
            result.Save();
            return result;
        }

        public CWageReportColumn AddColumn(CBaseItem xItem, int xWidth)
        {
            return AddColumn(xItem.Title, xItem.VarName, xWidth);
        }

        /// <summary>
        /// OrderNo is the set size after the add, so columns added in sequence to an empty report
        /// get 1, 2, 3 and so on.
        /// </summary>
        public CWageReportColumn AddColumn(string xTitle, string xVarName, int xWidth)
        {
            var column = new CWageReportColumn(xTitle, xVarName, xWidth);
            column.WageReport = this;
            this.Columns.Add(column);
            column.OrderNo = Columns.Count;
            return column;
        }


    }

    public class CWageReportColumn : CPersistable
    {
        private bool dispInLine2;
        private bool hasSum;

        public string VarName { get; set; }

        public string Formula { get; set; }

        /// <summary>
        /// VarName wins when non-empty; with VarName "" and Formula "a+b" the expression is "a+b".
        /// </summary>
        public string Expression
        {
            get
            {
                return string.IsNullOrEmpty(this.VarName) ? this.Formula : this.VarName;
            }
        }

        public int Width { get; set; }

        public double TempResult { get; set; }

        public CWageReportColumn() { }

        /// <summary>
        /// Setting true also forces Width to 0. Setting false later leaves Width at 0.
        /// </summary>
        public bool DispInLine2
        {
            get
            {
                return dispInLine2;
            }
            set
            {
                this.dispInLine2 = value;
                if (value)
                    this.Width = 0;
            }
        }

        public CWageReportColumn(string xTitle, string xVarName, int xWidth)
        {
            this.Title = xTitle;
            this.VarName = xVarName;
            this.Width = xWidth;
            this.hasSum = false;
        }

        /// <summary>
        /// A formula column is never text. A known base item is text unless it is Calculative or
        /// Editable, and an unknown or null VarName is text unless the name contains "Amount".
        /// </summary>
        public bool IsText
        {
            get
            {
                if (!CalrenorOther.Empty(this.Formula))
                    return false;

                CBaseItem item = CBaseItemHelper.GetItem(this.VarName);
                if (item != null)
                    return item.ItemType != EItemType.Calculative && item.ItemType != EItemType.Editable;
                return VarName?.Contains("Amount") != true;
            }
        }


        public string Title { get; set; }

        public int OrderNo { get; set; }

        /// <summary>
        /// For a VarName-driven column the value comes from the base item and the setter is
        /// ignored. Only formula columns keep their own flag.
        /// </summary>
        public bool HasSum
        {
            get
            {
                if (this.Expression != this.Formula)
                    return CBaseItemHelper.GetItem(this.VarName)?.HasSum == true;
                return this.hasSum;
            }
            set
            {
                if (this.Expression == this.Formula)
                    this.hasSum = value;
            }
        }

        /// <summary>
        /// Hidden only when a base item exists for VarName and is marked invisible; an unknown name
        /// stays visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return CBaseItemHelper.GetItem(this.VarName)?.Visible != false;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public CWageReport WageReport { get; set; }


        public void Validate()
        {
            if (CalrenorOther.Empty(this.VarName))
            {
                // An empty-but-nonempty VarName, such as whitespace, is rejected, while null or ""
                // falls through to the formula check.
                if (!string.IsNullOrEmpty(this.VarName))
                    throw new Exception("نوع ستون نامشخص است");
                if (CalrenorOther.Empty(this.Formula))
                    throw new Exception("فرمول ستون نامشخص است");
            }
            // The title is required whether the column uses VarName or Formula.
            if (CalrenorOther.Empty(this.Title))
                throw new Exception("عنوان ستون نامشخص است");
        }
    }

    /// <summary>
    /// Being a struct, assigning a Symbol copies all three fields, so changing m_value on a copy
    /// leaves the original unchanged.
    /// </summary>
    public struct Symbol
    {
        public string m_name;
		public double m_value;
		public PType m_type;

		public override string ToString()
		{
            return this.m_name;
		}
    }

}
