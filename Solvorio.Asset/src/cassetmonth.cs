/*
 * An accounting period of one Persian year and month. It owns the five monthly documents:
 * depreciation, waste, sale, purchase and re-evaluation. Periods are ordered and looked up by the
 * key Year*100+Month, both in YearMonth and in every query condition. CreateMonthDocs fills in
 * whichever documents are missing, dated on the period's first day. StartDate and EndDate build
 * the period's bounding dates from the Persian calendar.
 */
#region using

using System;
using System.Collections.Generic;
using NHibernate;
using Solvorio.Common;
using Solvorio.Resource;
using System.Linq;

#endregion

namespace Solvorio.Asset
{
    [GetOrNew("Year,Month", "IsClosed", EGetOrNewConflictOptions.Modify)]
    public class CAssetMonth : CPersistable, ILoggable
    {
        public string DocDate { get; set; }
        public CDepreciationDoc DepreciationDoc { get; set; }
		public CReEvaluationDoc ReEvaluationDoc { get; set; }
		public CWastedDoc WastedDoc { get; set; }
		public CPurchaseDoc PurchaseDoc { get; set; }
		public CAssetSaleDoc AssetSaleDoc { get; set; }
        public int Year { get; set; }
        public EMonth Month { get; set; }
        public int YearMonth
        {
            // Example: year 1402, month 7 gives 140207. Because month values stay below 100,
            // sorting on this key orders periods by year and then by month.
            get { return Year * 100 + (int)Month; }
        }
        public bool IsClosed { get; set; }

        /// <summary>
        /// Created on first read, so CalcGoods never returns null unless null is assigned through
        /// the setter.
        /// </summary>
        List<CAssetGood> calcGoods;
        public List<CAssetGood> CalcGoods
        {
            get
            {
                if (calcGoods == null)
                {
                    calcGoods = new List<CAssetGood>();                  
                }
                return calcGoods;
            }
            set { calcGoods = value; }
        }

        /// <summary>
        /// Is it ok for modification
        /// </summary>
        public bool Editable
        {
            // Always returns true. No state is checked.
            get { return true; }
        }

        #region Giving Month's Docs

        public void CreateMonthDocs()
        {
            // DocDate has to be set first, because each document created below copies it.
            DocDate = StartDate;
            //Create depreciation doc
            if (this.DepreciationDoc == null)
            {
                DepreciationDoc = new CDepreciationDoc();
                // The back-reference is set before GetNewDocNo is called on the new document.
                DepreciationDoc.AssetMonth = this;
                DepreciationDoc.DocDate = DocDate;
                DepreciationDoc.DocNo = DepreciationDoc.GetNewDocNo();
                DepreciationDoc.Comments = "سند هزينه استهلاك داراييها در " + Title;
            }
            //Create wasted doc
			if (this.WastedDoc == null)
            {
                WastedDoc = new CWastedDoc();
                WastedDoc.AssetMonth = this;
                WastedDoc.DocDate = DocDate;
                WastedDoc.DocNo = WastedDoc.GetNewDocNo();
                WastedDoc.Comments = "سند اسقاط داراييها در " + Title;
            }
			//Create asset sale doc
			if (this.AssetSaleDoc == null)
			{
				AssetSaleDoc = new CAssetSaleDoc();
				AssetSaleDoc.AssetMonth = this;
				AssetSaleDoc.DocDate = DocDate;
				AssetSaleDoc.DocNo = AssetSaleDoc.GetNewDocNo();
				AssetSaleDoc.Comments = "سند فروش داراييها در " + Title;
			}

			//Create Purchase Doc
			if (this.PurchaseDoc == null)
			{
				PurchaseDoc = new CPurchaseDoc();
				PurchaseDoc.AssetMonth = this;
				PurchaseDoc.DocDate = DocDate;
				PurchaseDoc.DocNo = PurchaseDoc.GetNewDocNo();
				PurchaseDoc.Comments = "سند خريد داراييها در " + Title;
			}
			//Create Re-evaluation doc
			if (this.ReEvaluationDoc == null)
			{
				ReEvaluationDoc = new CReEvaluationDoc();
				ReEvaluationDoc.AssetMonth = this;
				ReEvaluationDoc.DocDate = DocDate;
				ReEvaluationDoc.DocNo = ReEvaluationDoc.GetNewDocNo();
				ReEvaluationDoc.Comments = "سند تجديد ارزيابي داراييها در " + Title;
			}
        }

        #endregion

        #region Get Lists

        public static IList<CAssetMonth> GetList(int xFromYear = 0)
        {
            // The default of 0 applies no year limit. Results come newest first by the
            // Year*100+Month key.
            return GetList<CAssetMonth>(Condition.MakeNumericGreaterThanOrEqual("{0}.Year", xFromYear) + " order by {0}.Year * 100 + {0}.Month desc");
        }

        public static IList<CAssetMonth> GetClosedList()
        {
            // Only ID, Year and Month are fetched, in ascending order.
            var lData = GetList<object[], CAssetMonth>(new QueryParam
            {
                Select = "{0}.ID, {0}.Year, {0}.Month",
                Condition = "{0}.IsClosed = 1 order by {0}.Year , {0}.Month",
            });
            // The objects built here are partial: apart from the three fetched fields and
            // IsClosed, which is set to true, every property keeps its default, including all five
            // documents.
            return lData.Select(x => new CAssetMonth
            {
                ID = (int)x[0],
                Year = (int)x[1],
                Month = (EMonth)x[2],
                IsClosed = true,
            }).ToList();
        }
		#endregion

		#region Titles

		public string MonthTitle
		{
			get { return CalrenorDateTime.GetShamsiMonth((int)Month); }
		}
		public string Title
		{
			get { return "{0} ماه {1}".Translate(MonthTitle, Year); }
		}
		#endregion

		#region GetById

		/// <summary>
		/// Will return the asset month else null
		/// </summary>
		public static CAssetMonth Get(DBSession dbs, int xYear, int xMonth)
		{
			// Both year and month must match. Returns null when no period matches.
			return Get<CAssetMonth>(dbs, Condition.Merge(
				Condition.MakeNumeric("{0}.Year", xYear),
				Condition.MakeNumeric("{0}.Month", xMonth)));
		}

		public static CAssetMonth Get(int xYear, int xMonth)
		{
			return CalrenorOther.RunWithDBSession(delegate(DBSession dbs) { return Get(dbs, xYear, xMonth); });
		}
		#endregion


        public string StartDate
        {
            get
            {
                // Always the first day of the month, passed through CorrectDate.
                return CalrenorDateTime.CorrectDate(CalrenorDateTime.formatshdate(Year.ToString(), ((int)Month).ToString(), "01"));                
            }
        }
        public string EndDate
        {
            get
            {
                String strYear = Year.ToString();
                String strMonth = ((int)Month).ToString();
                // Months 1 to 6 get 31 days and months 7 onward get 30. Esfand, the twelfth month,
                // keeps 30 only when SLeapYear reports a leap year and otherwise gets 29.
                String strDay = ((int)Month < 7) ? "31" : "30";
                if (Month == EMonth.Esfand && !CalrenorDateTime.SLeapYear(Year))
                    strDay = "29";
                return CalrenorDateTime.CorrectDate(CalrenorDateTime.formatshdate(strYear, strMonth, strDay));  
            }
        }


        public static CAssetMonth GetFirst()
        {
            return Get<CAssetMonth>("order by {0}.Year*100+{0}.Month");
        }
        public static CAssetMonth GetLast()
        {
            return Get<CAssetMonth>("order by {0}.Year*100+{0}.Month desc");
        }
        public CAssetMonth GetPreviousMonth()
        {
            // Returns the period with the largest key below this one's. For example, from 140201
            // this skips ahead to the latest period of 1401 or earlier.
            return Get<CAssetMonth>("{0}.Year * 100 + {0}.Month < " + (Year * 100 + (int)Month).ToString() + " order by {0}.Year*100 + {0}.Month desc");
        }
        public CAssetMonth GetNextMonth()
        {
            // Returns the period with the smallest key above this one's, even when months are
            // missing in between.
            return Get<CAssetMonth>("{0}.Year * 100 + {0}.Month > " + (Year * 100 + (int)Month).ToString() + " order by {0}.Year*100 + {0}.Month");
        }
        #region ILogable Members

        public string LogSystem
        {
            get { return "ASSET"; }
        }

        public string LogDocTitle
        {
            get { return "ماه سيستم"; }
        }

        public string LogDocDate
        {
            get { return StartDate; }
        }

        public long LogDocNo
        {
            // The log number is only the month, so the same month in different years gets the same
            // number.
            get { return (int)Month; }
        }

        public override string LogDescription
        {
            get { return null; }
        }
        #endregion
    }
}
