/*
 * Builds a list of import formulas from raw input of text lines or view models; each formula ties
 * a base item to an expression and a run order. Items are looked up by variable name. Names with
 * no item are gathered, and if there are any, the user is asked through the messenger whether to
 * go on. Declining gives null. Agreeing returns the formulas that were found, none of them
 * selected.
 */
using Solvorio.Common;
using Solvorio.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Human
{
    public class CImportFormula
    {
        public CBaseItem UnaryItem { get; set; }

        public string UnaryTitle
        {
            // Needs UnaryItem set; a formula with no item throws here.
            get { return UnaryItem.Title; }
        }

        public string Expression { get; set; }

        public int RunOrder { get; set; }

        public bool Selected { get; set; }

        public CImportFormula()
        {
        }

        public CImportFormula(CBaseItem xItem, string xExpression)
        {
            UnaryItem = xItem;
            Expression = xExpression;
        }

        public static void AddIfItemExists(List<CImportFormula> xList, string xVarName, string xExpr)
        {
            CBaseItem item = CBaseItem.LoadByVarName(xVarName);
            // An unknown name is skipped without notice.
            if (item == null) return;
            xList.Add(new CImportFormula(item, xExpr));
        }


		public static IList<CImportFormula> GetImportFormulaeFor<T>(T[] input)
		{
			IList<CImportFormula> formulae = new List<CImportFormula>();
			IList<string> unfoundVarNames = new List<string>();
			
			foreach (var ua in input)
			{
				// A string entry has the form "varName;expression;runOrder", so "A;x*2;3" gives
				// name A, expression x*2 and order 3. Entries of any other type are ignored.
				if (ua is string)
				{
					var x = (ua as string).Split(new char[] { ';' });
					var varName = x[0];
					var expression = x[1];
					var runOrder = Convert.ToInt32(x[2]);
					AddImportFormulaFor(varName, expression, runOrder, formulae, unfoundVarNames);
				}
				else if (ua is ViewModel)
				{
					var param = ua as ViewModel;
					var varName = param["UnaryItemVarName"]?.ToString();
					var expression = param["Expression"]?.ToString();
					// A missing RunOrder becomes 0.
					var runOrder = Convert.ToInt32(string.Format("{0}", param["RunOrder"] ?? 0));
					AddImportFormulaFor(varName, expression, runOrder, formulae, unfoundVarNames);
				}
			}
			
			if (unfoundVarNames.Count > 0)
			{
				var msg = $@"آيتم(هاي) پايه با نام لاتين {CalrenorOther.newline}{string.Join(", ", unfoundVarNames)}{CalrenorOther.newline} يافت نشد{CalrenorOther.newline}آيا عمليات ادامه يابد؟";
				// The prompt appears only when some names had no item.
				if (!CMessengerMgr.Instance().ShowConfirm(msg))
					return null;
			}

			return formulae;
		}

		private static void AddImportFormulaFor(string varName, string expression, int runOrder, IList<CImportFormula> formulae, IList<string> unfoundVarNames)
		{
			CBaseItem unaryItem = CBaseItemHelper.GetItem(varName, false);
			if (unaryItem == null)
			{
				unfoundVarNames.Add(varName);
				return;
			}
			formulae.Add(new CImportFormula()
			{
				Expression = expression,
				RunOrder = runOrder,
				UnaryItem = unaryItem,
				Selected = false,
			});
		}
    }
}
