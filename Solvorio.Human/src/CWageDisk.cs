/*
 * Describes a named column layout that may be tied to a wage cycle. Its columns are either fixed
 * width or split by SeparatorChar, and the layout also selects a set of debt titles. Columns
 * belong to the disk: GetSortedColumns returns them in OrderNo order, and NewColumn assigns the
 * next OrderNo. The static and title queries each open and close their own DBSession.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Solvorio.Common;

namespace Solvorio.Human
{
  /// <summary>
  /// CWageDisk on 5/15/2004 10:57:11
  /// </summary>
  public class CWageDisk: CPersistable
  {
		#region Properties

		// Fields

	    private int columnCount;

        [String]
        public string Name { get; set; }
        [Boolean]
        public bool FixedColumnWidth { get; set; }
        [Char]
        public char SeparatorChar { get; set; }
        [Boolean]
        public bool AllGroups { get; set; }
        [ManyToOne]
        public CWageCycle WageCycle { get; set; }

        [Set(Lazy = CollectionLazy.True, Cascade = "all-delete-orphan", Inverse = true)]
        [Key(Column = "WageDisk")]
        [OneToMany(ClassType = typeof(CWageDiskColumn))]
        public ISet<CWageDiskColumn> Columns { get; set; }

        /// <summary>
        /// Many-to-many through WageDiskDebtTitles. The cascade covers saving and updating titles
        /// but not deleting them.
        /// </summary>
        [Set(Lazy = CollectionLazy.True, Cascade = "save-update")]
        [Key(Column = "ID")]
        [ManyToMany(ClassType = typeof(CWageDebtTitle), Column = "DebitTitle")]
        [JoinTable("WageDiskDebtTitles", Key = "WageDisk")]
        public ISet<CWageDebtTitle> DebtTitles { get; set; }

        #endregion
       
		#region Methods
        public static CWageDisk New()
        {
            return new CWageDisk() {
                Columns = new BindingSet<CWageDiskColumn>(), 
                DebtTitles = new BindingSet<CWageDebtTitle>()
            };
        }

        /// <summary>
        /// Insertion sort on OrderNo: each column goes before the first column with a larger
        /// number, so equal numbers keep their enumeration order. Example: 3, 1, 2 gives 1, 2, 3.
        /// </summary>
        public IList GetSortedColumns()
        {
            List<CWageDiskColumn> xResult = new List<CWageDiskColumn>();

            foreach (CWageDiskColumn c in Columns)
            {
                int i = 0;
                for (i = 0; i < xResult.Count; i++)
                    if (c.OrderNo < xResult[i].OrderNo)
                        break;

                xResult.Insert(i, c);
            }

            return xResult;
        }

        public static IList<CWageDisk> GetList()
        {
            // Limits disks to the employee groups the user condition allows, through each disk's
            // wage cycle.
            return GetList<CWageDisk>(CEmployeeGroup.UserCondition("{0}.WageCycle.EmployeeGroup") + " order by {0}.ID", false);
        }

        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);

            // Touching the enumerators loads both lazy sets while the session is open.
            if (Columns != null)
                Columns.GetEnumerator().Reset();

            if (DebtTitles != null)
                DebtTitles.GetEnumerator().Reset();
        }

        /// <summary>
        /// OrderNo is one more than the larger of the in-memory columnCount and, for a saved disk,
        /// the stored maximum. Example: a stored maximum of 4 and a counter of 0 give 5; a second
        /// call before saving gives 6, because the counter now holds 5.
        /// </summary>
        public CWageDiskColumn NewColumn()
        {
            CWageDiskColumn result = new CWageDiskColumn();
            result.WageDisk = this;

            if (!IsNew)
            {
                DBSession xdbs = new DBSession(false, true); ;
                object xMax = xdbs.Session.CreateQuery("Select Max(c.OrderNo) From CWageDiskColumn c Where c.WageDisk=?")
                    .SetEntity(0, this).SetMaxResults(1).UniqueResult();
                xdbs.Close();
                int xMaxOrderNo = xMax == null ? 0 : Convert.ToInt32(xMax);

                if (this.columnCount < xMaxOrderNo)
                    this.columnCount = xMaxOrderNo;
            }

            result.OrderNo = ++this.columnCount;
            return result;
        }

        public static IList GetList(CWageCycle xWageCycle)
        {
            DBSession xdbs = new DBSession(false, true); 
            // Returns disks with no wage cycle as well as those of xWageCycle.
            IList result = xdbs.Session.CreateQuery("from CWageDisk wr Where wr.WageCycle is null or wr.WageCycle=?").SetEntity(0, xWageCycle).List();
            xdbs.Close();
            return result;
        }

        public List<TextValue> Get2ItemsDebtTitles(bool xHasNullItem, bool xObject)
        {
            DBSession xdbs = new DBSession(false, true);
            // Returns only the titles linked to this disk, ordered by code.
            IList xList = xdbs.GetList("select t from CWageDebtTitle t, CWageDisk d where t in elements(d.DebtTitles) and d.ID = " + this.ID.ToString() + " order by t.Code");
            xdbs.Close();

            List<TextValue> xResult = new List<TextValue>();
            // Follows the same empty-item rule as CWageDebtTitle.Get2ItemsList.
            if (xHasNullItem)
                xResult.Add(new TextValue("", xObject ? null : (object)0));

            foreach (CWageDebtTitle xItem in xList)
                xResult.Add(new TextValue(xItem.Title, xObject ? xItem : (object)xItem.ID));

            return xResult;
        }

        public string DebtTitlesTitle
        {
            get
            {
                string xResult = "";
                // No titles gives a fixed label; otherwise the trimmed titles are joined with
                // commas after a prefix.
                if (this.DebtTitles.Count == 0)
                    xResult = "بدون اقساط وام";
                else
                {
                    foreach (CWageDebtTitle xTitle in DebtTitles)
                        xResult += (xResult == "" ? "" : "، ") + xTitle.Title.Trim();
                    xResult = "شامل اقساط : " + xResult;
                }
                    
                return xResult;
            }
        }
        #endregion
	}

    /// <summary>
    /// CWageDiskColumn 
    /// </summary>
    public class CWageDiskColumn : CPersistable
    {
        public CWageDiskColumn()
        {
        }

        /// <summary>
        /// Builds a column from an expression and a width, leaving Title and OrderNo unset.
        /// </summary>
        public CWageDiskColumn(string xVarName, int xWidth)
        {
            this.VarName = xVarName;
            this.Width = xWidth;
        }

        [String(MaxLength = 150)]
        public string Title { get; set; }

        [String(MaxLength = 30)]
        public string VarName { get; set; }

        [Double]
        public int Width { get; set; }

        [Int32]
        public int OrderNo { get; set; }

        // The web screen's names and settings of a column: its number (OrderNo), its expression (VarName), the kind of
        // due it sums, how it is printed, its operation, and whether it is written as hours and minutes.
        public int ColumnNo { get => OrderNo; set => OrderNo = value; }
        public string Expression { get => VarName; set => VarName = value; }
        public int Type { get; set; }
        public int PrintType { get; set; }
        public int Op { get; set; }
        public bool IsHmd { get; set; }

        [ManyToOne]
        public CWageDisk WageDisk { get; set; }
    }
}
