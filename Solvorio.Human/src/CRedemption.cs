using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A settlement form that the user designs: its items are printed in two columns for each employee, and the
    /// flags choose which of the employee's details head the form.
    /// </summary>
    public class CRedemption : CPersistable, ILoggable
    {
        public static CRedemption New()
        {
            return new CRedemption { Items = new BindingSet<CRedemptionItem>() };
        }

        public string Title { get; set; }
        public string FooterText { get; set; }
        /// <summary>The employee whose settlement the screen shows with the form.</summary>
        public int EmployeeID { get; set; }
        public ISet<CRedemptionItem> Items { get; set; }
        public bool PrintNo { get; set; }
        public bool PrintEmployeeTitle { get; set; }
        public bool PrintAccountNo { get; set; }
        public bool PrintEmployeeStartDate { get; set; }
        public bool PrintEmployeeEndDate { get; set; }
        public bool PrintContractStartDate { get; set; }
        public bool PrintContractEndDate { get; set; }
        public bool PrintAddress { get; set; }
        public bool PrintTel { get; set; }
        public bool PrintEmployeeSubSb { get; set; }
        public bool PrintEmployeeJob { get; set; }

        public CRedemptionItem NewItem()
        {
            var item = new CRedemptionItem { Redemption = this, RowNo = Items.Select(x => x.RowNo).DefaultIfEmpty(0).Max() + 1 };
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// The items by column, then row.
        /// </summary>
        public IList GetSortedItems()
        {
            return Items.OrderBy(x => x.ColumnNo).ThenBy(x => x.RowNo).ToList();
        }

        public virtual string LogSystem => "WAGE";
        public virtual string LogDocTitle => "فرم تسويه حساب";
        public string LogDocDate => null;
        public virtual long LogDocNo => ID;
        public override string LogDescription => Title;
    }

    /// <summary>
    /// An item of a settlement form: a title and the expression whose value is printed beside it; row(n) in a later
    /// item reads the result of row n.
    /// </summary>
    public class CRedemptionItem : CPersistable
    {
        private object lastResult;

        public CRedemption Redemption { get; set; }
        public int RowNo { get; set; }
        public int ColumnNo { get; set; }
        public string Title { get; set; }
        public string ColumnTitle => Title;
        public string Expression { get; set; }
        public bool IsDHM { get; set; }
        public bool HasDecimal { get; set; }
        public object TempResult { get => lastResult; set => lastResult = value; }
    }

    /// <summary>
    /// A printed line of a settlement form: an item of each column for one employee.
    /// </summary>
    public class CRptRedemption
    {
        public CRptRedemption(CEmployeeCycle xEmployeeCycle, string xText1, object xValue1, string xText2, object xValue2)
        {
            EmployeeCycle = xEmployeeCycle;
            Text1 = xText1;
            Value1 = value(xValue1);
            Text2 = xText2;
            Value2 = value(xValue2);
        }

        // A number is kept as a double; a day:hour:minute item's text (IsDHM) is kept as written.
        private static object value(object xValue) =>
            xValue is string s && !double.TryParse(s, out _) ? xValue : System.Convert.ToDouble(xValue?.ToString() ?? "0");

        public CEmployeeCycle EmployeeCycle { get; set; }
        public string Text1 { get; set; }
        public object Value1 { get; set; }
        public string Text2 { get; set; }
        public object Value2 { get; set; }
    }
}
