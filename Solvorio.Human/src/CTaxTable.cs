/*
 * Keeps the tax bracket rows of a wage cycle and builds the built-in bracket set from a static
 * table keyed by year. Each row holds a salary range and a percent. Saving or deleting a row makes
 * its wage cycle refresh its tax table, and saving is refused while the cycle is not editable.
 * GenerateStandardTaxTables reads the current cycle's year and looks up its thresholds. It then
 * deletes the existing rows once the user confirms and saves one new row for each band between
 * thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Human
{
    using Common;
    using Resource;
    using System.Collections;
    using System.IO;

    using Messenger;

    public class CTaxTable : CPersistable, ILoggable
    {
        /// <summary>
        /// Each year maps to (threshold, percent) pairs, where a threshold is the first amount
        /// taxed at that percent. GenerateStandardTaxTables sorts the pairs before use, so the
        /// order they are listed in here does not matter.
        /// </summary>
        private static readonly Dictionary<int, List<Tuple<double, double>>> STANDARD_RATES = new Dictionary<int, List<Tuple<double, double>>>()
        {
            { 1404 , new List<Tuple<double, double>>() { Tuple.Create((double)240000001,(double)10), Tuple.Create((double)300000001,(double)15), Tuple.Create((double)380000001,(double)20), Tuple.Create((double)500000001,(double)25), Tuple.Create((double)660000001,(double)30)} },
            { 1403 , new List<Tuple<double, double>>() { Tuple.Create((double)120000001,(double)10), Tuple.Create((double)165000001,(double)15), Tuple.Create((double)270000001,(double)20), Tuple.Create((double)400000001,(double)30)} },
            { 1402 , new List<Tuple<double, double>>() { Tuple.Create((double)100000001,(double)10), Tuple.Create((double)140000001,(double)15), Tuple.Create((double)230000001,(double)20), Tuple.Create((double)340000001,(double)30)} },
            { 1401 , new List<Tuple<double, double>>() { Tuple.Create((double)56000001,(double)10), Tuple.Create((double)150000001,(double)15), Tuple.Create((double)250000001,(double)20), Tuple.Create((double)350000001,(double)30)} },
            { 1400 , new List<Tuple<double, double>>() { Tuple.Create((double)40000001,(double)10), Tuple.Create((double)80000001,(double)15), Tuple.Create((double)120000001,(double)20), Tuple.Create((double)180000001,(double)25), Tuple.Create((double)240000001,(double)30)} },
            { 1399 , new List<Tuple<double, double>>() { Tuple.Create((double)30000001,(double)10), Tuple.Create((double)75000001,(double)15), Tuple.Create((double)105000001,(double)20), Tuple.Create((double)150000001,(double)25), Tuple.Create((double)210000001,(double)30)} }
                };


        /// <summary>
        /// A year with no entry gives null. GenerateStandardTaxTables treats null the same as an
        /// empty list.
        /// </summary>
        public static List<Tuple<double, double>> GetSandardRateFor(int year)
        {
            if (!STANDARD_RATES.ContainsKey(year))
            {
                return null;
            }
            return STANDARD_RATES[year];
        }
        #region Public Properties
        public double FromSalary { get; set; }
        public double ToSalary { get; set; }
        public double TaxPercent { get; set; }
        public CWageCycle WageCycle { get; set; }
        #endregion
        public override void Save()
        {
            // A row with no wage cycle passes this check. After the base save, the cycle rebuilds
            // its tax table so that the table includes this row.
            if (WageCycle != null && !WageCycle.Editable)
            {
                throw new CException(CHumanMgr.ReadOnlyMessage);
            }
            base.Save();
            WageCycle.UpdateTaxTable();

        }
        public override int Delete()
        {
            // The cycle is read before base.Delete, so the refresh that follows goes to the cycle
            // this row belonged to. The method returns 0 whatever the base call returns.
            CWageCycle wageCycle = WageCycle;
            base.Delete();
            wageCycle.UpdateTaxTable();
            return 0;
        }

        public int Validate()
        {
            // Errors add up as bit flags. For example, ToSalary 0 together with TaxPercent 150
            // sets both InvalidToSalary and InvalidTaxPercent, and GetErrorMessage reports each
            // one.
            ETaxTableError eError = ETaxTableError.None;

            if (ToSalary <= 0)
                eError |= ETaxTableError.InvalidToSalary;

            if (TaxPercent < 0 || TaxPercent > 100)
                eError |= ETaxTableError.InvalidTaxPercent;

            return (int)eError;
        }
        public static string GetErrorMessage(ETaxTableError xErrorCode)
        {
            // Each set flag adds a newline and then its message. Trim removes the leading newline,
            // and with no flags set the result is empty.
            string strErrorMessage = "";
            if ((xErrorCode & ETaxTableError.InvalidToSalary) != 0)
                strErrorMessage += Environment.NewLine + "مبلغ سقف نامشخص است";
            if ((xErrorCode & ETaxTableError.InvalidTaxPercent) != 0)
                strErrorMessage += Environment.NewLine + "درصد ماليات نامشخص است";
            return strErrorMessage.Trim();
        }
        public static IList<CTaxTable> GenerateStandardTaxTables()
        {

            var oStandardRate = GetSandardRateFor(CHumanMgr.Instance().CurrentWageCycle.DocYear)
                ?.OrderBy(x => x.Item1)?.ToList();
            // A missing year and an empty list both throw here, and the message names the year.
            if ((oStandardRate == null) || !oStandardRate.Any())
            {
                throw new Exception("جدول سال {0} تعريف نشده است.".Translate(CHumanMgr.Instance().CurrentWageCycle.DocYear));
            }
            var lstOldItems = CHumanMgr.Instance().CurrentWageCycle.GetSortedTaxTable();
            // Old rows are deleted only when the user confirms. If the user declines, no new rows
            // are generated.
            if (lstOldItems.Count > 0)
            {
                // If the user declines, an empty list is returned and the existing rows stay as
                // they are.
                if (!CMessengerMgr.Instance().ShowConfirm("سطرهاي تعريف شده حذف شوند و جدول ماليات حقوق قانوني ايجاد شود؟".Translate()))
                {
                    return new List<CTaxTable>();
                }
                // Each row is reloaded before it is deleted, and it is skipped when the reload
                // does not give a CTaxTable. Every delete also triggers the cycle's table refresh.
                foreach (var obj in lstOldItems.OfType<CTaxTable>())
                {
                    (obj.Reload() as CTaxTable)?.Delete();
                }
            }
            var lstNewItems = new List<CTaxTable>();
            // The loop runs Count + 1 times. It first makes a 0% row from 0 up to the first
            // threshold minus one, then one row per threshold. With the 1399 entry the rows are
            // 0–30000000 at 0% and 30000001–75000000 at 10%, continuing up to
            // 210000001–210000000000 at 30%. That last upper bound is (210000001 − 1) × 1000.
            for (int i = 0; i <= oStandardRate.Count; i++)
            {
                var oTaxTable = new CTaxTable
                {
                    WageCycle = CHumanMgr.Instance().CurrentWageCycle,
                    TaxPercent = i == 0 ? 0 : oStandardRate[i - 1].Item2,
                    FromSalary = i == 0 ? 0 : oStandardRate[i - 1].Item1,
                    ToSalary = i < oStandardRate.Count ? oStandardRate[i].Item1 - 1 : (oStandardRate.Last().Item1 - 1) * 1000
                };
                // Rows are saved one at a time, so each one goes through Save's editable check and
                // cycle refresh.
                oTaxTable.Save();
                lstNewItems.Add(oTaxTable);
            }
            return lstNewItems;
        }


        #region ILoggable Members
        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }

        public virtual string LogDocTitle
        {
            get { return "جدول مالياتي"; }
        }

        public string LogDocDate
        {
            get { return null; }
        }

        public virtual long LogDocNo
        {
            get { return ID; }
        }

        public override string LogDescription
        {
            // Combines the row's upper bound and percent into the text that is logged.
            get { return "تا " + ToSalary.ToString() + " %" + TaxPercent.ToString(); }
        }

        #endregion
    }
}
