/*
 * Stores dated tax and toll percentages, optionally per rate group, and finds the rate in force on
 * a given date. Every Get helper goes through GetForDate, which picks the latest row dated on or
 * before the date (today if the date is invalid), and the helpers return 0 when no row matches.
 * GetTaxValue and GetTollValue apply that percent to an amount and round the result. Save
 * validates before writing, and the rate-group helpers list the groups or check which ones goods
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel {
	public class CTaxTollRate:CPersistable, ILoggable {
		private String _date;

		public static CTaxTollRate New() {
			return new CTaxTollRate();
		}
        public static IList<CTaxTollRate> GetList() {
            return GetList<CTaxTollRate>("Order By {0}.Date", false);
        }
		public string Date {
			// Reads pass through CorrectDate, while the raw value is kept exactly as set.
			get { return _date.CorrectDate(); }
			set { _date = value; }
		}
		public double Percent {
			// Combined percent, which Validate keeps within 0 to 100; for example, 9 tax plus 1
			// toll gives 10.
			get { return TaxPercent + TollPercent; }
		}				
		public double TaxPercent { get; set;}
		public double TollPercent { get; set;}
        public string TaxRateGroup { get; set; }
        public double AggrigatePercent { get; set; }
        public double AggrigateAmount { get; set; }

        public static Double GetTaxAndTollPercent(string xDate, string xTaxGroupRate) {
            return GetForDate(xDate, xTaxGroupRate)?.Percent ?? 0;
		}
        public static Double GetTaxPercent(string xDate, string xTaxGroupRate) {
            return GetForDate(xDate, xTaxGroupRate)?.TaxPercent ?? 0;
		}
		public static Double GetTollPercent(string xDate, string xTaxGroupRate) {
            return GetForDate(xDate, xTaxGroupRate)?.TollPercent ?? 0;
		}
        public static Double GetAggrigatePercent(string xDate, string xTaxGroupRate) {
            return GetForDate(xDate, xTaxGroupRate)?.AggrigatePercent ?? 0;
        }
        public static Double GetPureAggrigateAmount(string xDate, string xTaxGroupRate) {
            return GetForDate(xDate, xTaxGroupRate)?.AggrigateAmount ?? 0;
        }
        /// <summary>
        /// Rounds amount times percent, so 1,000,000 at 9 gives 90,000; the group defaults to
        /// empty.
        /// </summary>
        public static Double GetAggrigateAmount(string xDate, string xTaxGroupRate = "") {
            CTaxTollRate xrate = GetForDate(xDate, xTaxGroupRate);
            if (xrate != null) {
                return Math.Round(xrate.AggrigateAmount * xrate.AggrigatePercent / 100);
            }

            return 0;
        }

        public static Double GetTaxValue(string date, Double amount) {
            // Uses the empty rate group; for example, percent 9 on amount 1234 gives round(111.06)
            // = 111.
            return Math.Round(GetTaxPercent(date, "") / 100 * amount);
		}
        public static Double GetTaxValue(string date, string amount) {
            // The string is converted with ValDouble before the numeric overload runs.
            return GetTaxValue(date, amount.ValDouble(true));
		}
        public static Double GetTollValue(string date, Double amount) {
            return Math.Round(GetTollPercent(date, "") / 100 * amount);
		}
        public static Double GetTollValue(string date, string amount) {
            return GetTollValue(date, amount.ValDouble(true));
		}

        public static CTaxTollRate GetForDate(string xDate, string xTaxGroupRate) {
            return CalrenorOther.RunWithDBSession<CTaxTollRate>(s => {
                return GetForDate(s, xDate, xTaxGroupRate);
            }, false);
		}
        public static CTaxTollRate GetForDate(DBSession dbs, string xDate, string xTaxGroupRate) {
            // An invalid or empty date falls back to today's Shamsi date.
            if(!xDate.ValidDate()) {
                xDate = CalrenorDateTime.ShamsiToday();
            }
            // With grouping on, filters by the normalized group name, with the blank-or-null group
            // condition as the IfEmpty fallback; the descending date order puts the latest row not
            // after xDate first.
            var condition = Condition.Merge(Condition.MakeLessThanOrEqual("{0}.Date", xDate),
                CKernelMgr.Instance().TaxRateGrouping ? CalrenorOther.IfEmpty(
                            Condition.Make("{0}.TaxRateGroup", xTaxGroupRate.CalrenorPersianCharNormalization())
                            , "ltrim(rtrim(isnull({0}.TaxRateGroup,'')))=''") : "", true)
                + " Order By {0}.Date Desc";
            return CTaxTollRate.Get<CTaxTollRate>(dbs, condition);
		}

		public void Validate() {
            if (!Date.ValidDate()) {
                throw new Exception("تاريخ شروع ماليات و عوارض درست وارد نشده است".Translate());
			}
			// Only the combined percent is range-checked; neither part is checked on its own.
			if (Percent < 0 || Percent > 100) {
                throw new Exception("محدوده درصد ماليات و عوارض صحيح نيست".Translate());
			}
		}
		public override void Save() {
			// Validation runs first, so an invalid row throws before anything is written.
			Validate();
			base.Save();
		}

        /// <summary>
        /// Throws when a group used by any good is missing from rateGroupsList after normalization,
        /// naming every such group in one message; does nothing when grouping is off or no good has
        /// a group.
        /// </summary>
        public static void ValidateUsedRateGroup(List<object> rateGroupsList) {
            if(!CKernelMgr.Instance().TaxRateGrouping) {
                return;
            }
            IList<string> rateGroups = CPersistable.GetList<string>(new QueryParam {
                Select = "distinct {0}.TaxRateGroup",
                From = " CGood {0} ",
                Condition = "{0}.TaxRateGroup is not null order by {0}.TaxRateGroup"
            }, false);
            if (rateGroups == null || rateGroups.Count == 0) {
                return;
            }

            string txt = "";
            foreach (string rateGroup in rateGroups) {
                if (!rateGroup.ToString().Empty() && !rateGroupsList.Contains(rateGroup.CalrenorPersianCharNormalization())) {
                    txt += "گروه '" + rateGroup + "' در كالاها استفاده شده ، امكان حذف وجود ندارد" + CalrenorOther.newline;
                }
            }
            if(!txt.Empty()) {
                throw new Exception(txt);
            }
        }

        /// <summary>
        /// Returns the distinct normalized groups from rate rows; if none is blank, XAddToListSt is
        /// appended, so the list gains one extra entry, which is blank by default.
        /// </summary>
        public static IList<ViewModel> GetRateGroupsDistinct(string XAddToListSt = "") {
            IList<string> rateGroups = CPersistable.GetList<string, CTaxTollRate>(new QueryParam {
                            Select = "distinct {0}.TaxRateGroup",
                            Condition = "{0}.TaxRateGroup is not null order by {0}.TaxRateGroup"

            });
            var txtList = rateGroups.Select(x => new ViewModel { { "TaxRateGroup", x.CalrenorPersianCharNormalization() } }).ToList();
            if(!txtList.Any(a => a["TaxRateGroup"].ToString().Empty())) {
                txtList.Add(new ViewModel { { "TaxRateGroup", XAddToListSt.CalrenorPersianCharNormalization() } });
            }
            return txtList;
        }

		#region ILoggable Members

		/// <summary>
		/// Log identity for a rate row: it has no document date and uses its ID as the document
		/// number.
		/// </summary>
		public virtual string LogSystem { get { return "SALE"; } }
		public virtual string LogDocTitle { get { return "جدول ماليات بر ارزش افزوده".Translate(); } }
		public string LogDocDate { get { return null; } }
		public virtual Int64 LogDocNo { get { return ID; } }
		public override string LogDescription { get { return Date + " " + Percent.ToString(); } }
		#endregion

	}
}
