/*
 * A line of a financial statement: its position, title, sign rule, column, line style, note number
 * and expression. Display titles turn the enums into text. Coefficient turns RemainNature into a
 * +1 or -1 multiplier. SwapOrderNo exchanges the positions of two stored lines with two separate
 * saves. Validate checks only that a title is present.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System;

namespace Solvorio.Kernel
{
    /// <summary>
    /// GetOrNew takes FinBill,Title as its first field list and RemainNature,Expression as its
    /// second, with conflicts set to Ignore.
    /// </summary>
    [GetOrNew("FinBill,Title",
    "RemainNature,Expression",
    EGetOrNewConflictOptions.Ignore,
    EGetOrNewMatchOptions.ByValue)]
    public class CFinBillItem : CPersistable
    {
        #region  properties

        public double TempOldResult { get; set; }
      
      public double TempResult { get; set; }

      public CFinBill FinBill { get; set; }
        public int OrderNo { get; set; }
        public string Title { get; set; }
        public ERemainNature RemainNature { get; set; }
        public EColumnNo ColumnNo { get; set; }
        public ELineStyle LineStyle { get; set; }
        public string NoteNo { get; set; }
        public string Expression { get; set; }

        #endregion

        #region other

        public string RemainNatureTitle
        {
            get { return CalrenorOther.GetEnumDescription<ERemainNature>(this.RemainNature); }
        }
        public string ColumnNoTitle
        {
            get { return CalrenorOther.GetEnumDescription<EColumnNo>(this.ColumnNo); }
        }
        public string LineStyleTitle
        {
            get { return GetFarsiLineStyle((Int32)this.LineStyle); }
        }

        /// <summary>
        /// Only Decreaser gives -1; Increaser and any other value give +1.
        /// </summary>
        public double Coefficient
        {
            get
            {
                return (RemainNature != ERemainNature.Decreaser) ? 1 : -1;
            }
        }
        #endregion

        #region static

        /// <summary>
        /// Items with OrderNo 2 and 5 end as 5 and 2. The first item is saved before the second is
        /// reloaded and saved, so between the saves both share the same number.
        /// </summary>
        public static void SwapOrderNo(Int32 xID1, Int32 xID2)
        {
            CFinBillItem itm1 = Get<CFinBillItem>(xID1);
            CFinBillItem itm2 = Get<CFinBillItem>(xID2);
            int xItem1No = itm1.OrderNo;
            itm1.OrderNo = itm2.OrderNo;
            itm1.Save();
            itm2 = Get<CFinBillItem>(xID2);
            itm2.OrderNo = xItem1No;
            itm2.Save();
        }

        /// <summary>
        /// Takes a raw int so callers can pass a stored value; any undefined style gives an empty
        /// string.
        /// </summary>
        public static string GetFarsiLineStyle(int i)
        {
            switch ((ELineStyle)i)
            {
                case ELineStyle.None:
                    return "بدون خط".Translate();
                case ELineStyle.Single:
                    return "يك خطي".Translate();
                case ELineStyle.Double:
                    return "دو خطي".Translate();
                default:
                    return "";
            }
        }
        #endregion

        public void Validate()
        {
            if (string.IsNullOrEmpty(Title))
                throw new Exception("عنوان وارد نشده است".Translate());
        }
    }

}
