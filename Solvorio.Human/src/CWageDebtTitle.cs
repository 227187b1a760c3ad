/*
 * Stores debt titles as code and title pairs and serves them to screens. The list queries read all
 * titles ordered by code, and each query opens and closes its own DBSession. Validate returns its
 * failures as combined EWageDebtTitleError flags, and GetErrorMessage turns those flags back into
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Messenger;

namespace Solvorio.Human
{	
	/// <summary>
	/// CWageDebtTitle on 6/15/2004 11:42:07
	/// </summary>
	public class CWageDebtTitle: CPersistable, ILoggable
	{
		#region Properties

		// Fields
		private long code;
		private string title;

        [Long]
		public long Code
		{
			get { return code; }
			set { code = value; }
		}

		[String]
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		#endregion

		#region Methods
        public bool ExistCode()
        {
            DBSession xdbs = new DBSession(false, true);
            // Excludes this title's own ID, so saving an existing title with its unchanged code is
            // not reported as a repeat.
            IList xresult = xdbs.Session.CreateQuery("select t.ID from CWageDebtTitle t where t.ID <> " + this.ID.ToString() + " and t.Code = " + this.Code.ToString()).List();
            bool r = xresult.Count > 0;
            xdbs.Close();
            return r;
        }

        public static long GetMaxCode()
        {
            DBSession xdbs = new DBSession(false, true);
            IList xresult = xdbs.Session.CreateQuery("select max(t.Code) from CWageDebtTitle t").List();
            xdbs.Close();
            // Max over no rows comes back null, which is returned as 0.
            return xresult[0] == null ? 0 : (long)xresult[0];
        }

		public static IList GetList()
		{
            DBSession xdbs = new DBSession(false, true);
            IList result = xdbs.GetList("select t from CWageDebtTitle t order by t.Code");
            xdbs.Close();
            return result;
		}

        // Populate ComboBox
        public static List<TextValue> Get2ItemsList(bool xHasNullItem, bool xObject)
        {
            DBSession xdbs = new DBSession(false, true);
            IList xList = xdbs.GetList("from CWageDebtTitle t order by t.Code");
            xdbs.Close();
            
            List<TextValue> xResult = new List<TextValue>();
            // The empty first item carries null when the values are entities and 0 when they are
            // IDs, matching what xObject picks for the real items.
            if (xHasNullItem)
                xResult.Add(new TextValue("", xObject ? null : (object)0 ));
                
            foreach (CWageDebtTitle xItem in xList)
                xResult.Add(new TextValue(xItem.Title, xObject ? xItem : (object)xItem.ID));
			
			return xResult;
        }

        public int Validate()
        {
            EWageDebtTitleError xresult = EWageDebtTitleError.None;

            if (CalrenorOther.Empty(Title))
                xresult |= EWageDebtTitleError.InvalidTitle;
            // ExistCode runs only for a nonzero code. Flags combine, so an empty title with code 0
            // gives InvalidTitle and InvalidCode together, and 0 means valid.
            if (Code == 0)
                xresult |= EWageDebtTitleError.InvalidCode;
            else if (ExistCode())
                xresult |= EWageDebtTitleError.RepetitiveCode;

            return (int)xresult;
        }

        public static string GetErrorMessage(EWageDebtTitleError xErrorCode)
        {
            string xMsg = "";
            if ((xErrorCode & EWageDebtTitleError.InvalidTitle) != 0)
                xMsg += (Environment.NewLine + "عنوان نامشخص است");
            if ((xErrorCode & EWageDebtTitleError.InvalidCode) != 0)
                xMsg += (Environment.NewLine + "كد نامشخص است");
            if ((xErrorCode & EWageDebtTitleError.RepetitiveCode) != 0)
                xMsg += (Environment.NewLine + "كد تكراري است");

            // Each set flag adds a line that starts with a newline; Trim removes the leading one.
            return xMsg.Trim();
        }

        public virtual string LogSystem => "WAGE";
        public virtual string LogDocTitle => "نوع وام";
        public string LogDocDate => null;
        /// <summary>
        /// Log entries identify a title by its Code instead of its ID.
        /// </summary>
        public virtual long LogDocNo => Code;
        public override string LogDescription => Title;
        #endregion
    }
}
