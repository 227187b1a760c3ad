// ViewDataParam: the param a host hands to IFactory.InitView to shape how a view loads its data.
using System;

namespace Solvorio.Common
{
    public class ViewDataParam
    {
        /// <summary>
        /// Set when another form already refreshes the view, so no BeforeRefresh handler is added.
        /// </summary>
        public bool SuppressBeforeRefresh { get; set; }

        /// <summary>
        /// Asks for rows to be loaded on search when the table is large.
        /// </summary>
        public bool QueryOnSearch { get; set; }

        /// <summary>
        /// Builds the view's data condition; with none set GetCondition gives null.
        /// </summary>
        public Func<IView, string> ConditionMaker { get; set; }

        public string GetCondition(IView view) => ConditionMaker?.Invoke(view);
    }
}
