using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Human
{
    /// <summary>
    /// A formula of a wage cycle: the calculated item (UnaryItem) takes the value of Expression; the cycle's formulas run
    /// in RunOrder.
    /// </summary>
    public class CFormula : CPersistable, ILoggable
    {
        public CWageCycle WageCycle { get; set; }
        public CBaseItem UnaryItem { get; set; }
        public string Expression { get; set; }
        public int RunOrder { get; set; }
        public object Tag;

        public string UnaryTitle => UnaryItem?.Title ?? "";
        public string Text => UnaryItem?.VarName + " = " + Expression;

        public EFormulaError Validate()
        {
            var error = EFormulaError.None;
            if (UnaryItem == null || UnaryItem.ItemType != EItemType.Calculative)
                error |= EFormulaError.InvalidUnaryItem;
            if (CalrenorOther.Empty(Expression))
                error |= EFormulaError.InvalidExpression;
            else if (Expression.Count(c => c == '(') != Expression.Count(c => c == ')'))
                error |= EFormulaError.ParenthesesError;
            return error;
        }

        public static string GetErrorMessage(EFormulaError xError)
        {
            var messages = new List<string>();
            if (xError.HasFlag(EFormulaError.InvalidUnaryItem))
                messages.Add("آيتم محاسباتي نامشخص است");
            if (xError.HasFlag(EFormulaError.InvalidExpression))
                messages.Add("عبارت فرمول نامشخص است");
            if (xError.HasFlag(EFormulaError.ParenthesesError))
                messages.Add("پرانتزهاي فرمول متوازن نيستند");
            return string.Join(CalrenorOther.newline, messages.Select(x => x.Translate()));
        }

        /// <summary>
        /// Puts imported formulas into the current wage cycle in their order: with xDeleteCurrent its formulas go
        /// first; a formula of an item that has one already replaces its expression only with xOvrwForFormula.
        /// </summary>
        public static void CopyFrom(IList<CImportFormula> xFormulae, bool xDeleteCurrent, bool ovrwForFormula)
        {
            var dbs = new DBSession();
            try
            {
                var wc = Get<CWageCycle>(dbs, CHumanMgr.Instance().CurrentWageCycleID);
                if (xDeleteCurrent)
                    wc.Formulas.Clear();
                int runOrder = wc.Formulas.Select(x => x.RunOrder).DefaultIfEmpty(0).Max();
                foreach (var imported in xFormulae)
                {
                    var formula = wc.Formulas.FirstOrDefault(x => x.UnaryItem.ID == imported.UnaryItem.ID);
                    if (formula == null)
                    {
                        formula = new CFormula { UnaryItem = Get<CBaseItem>(dbs, imported.UnaryItem.ID), RunOrder = ++runOrder };
                        wc.AddFormula(formula);
                        wc.AddBaseItem(formula.UnaryItem);
                    }
                    else if (!ovrwForFormula)
                        continue;
                    formula.Expression = imported.Expression;
                    formula.Save(dbs);
                }
                wc.Save(dbs);
                dbs.Commit();
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Swaps the run order of the formula with the one before it (xUp) or after it in its cycle.
        /// </summary>
        public static void SwapRunOrder(int xID, bool xUp)
        {
            var dbs = new DBSession();
            try
            {
                var formula = Get<CFormula>(dbs, xID);
                var other = GetList<CFormula>(dbs, Condition.Merge(Condition.MakeNumeric("{0}.WageCycle", formula.WageCycle.ID),
                    "{0}.RunOrder " + (xUp ? "<" : ">") + " " + formula.RunOrder) + " order by {0}.RunOrder " + (xUp ? "desc" : "")).FirstOrDefault();
                if (other == null)
                    return;
                var runOrder = formula.RunOrder;
                formula.RunOrder = other.RunOrder;
                other.RunOrder = runOrder;
                formula.Save(dbs);
                other.Save(dbs);
                dbs.Commit();
            }
            finally
            {
                dbs.Close();
            }
        }

        public virtual string LogSystem => "WAGE";
        public virtual string LogDocTitle => "فرمول";
        public string LogDocDate => null;
        public virtual long LogDocNo => RunOrder;
        public override string LogDescription => Text;
    }
}
