/*
 * Stores numbered, titled options that belong to a base item and serves them as lists for
 * selection. GetList reads the rows of one saved base item ordered by their number. Get2ItemList
 * turns those rows into text/value pairs. Validate checks the title and uses ExistValueSelection
 * to make sure no other row of the same base item has the same number. GetErrorMessage turns its
 * flags into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Human
{
	using Common;
    using Resource;
    public class CValueSelection : CPersistable, ILoggable
    {
		#region Propertise
		public string Title { get; set; }
		public int Value { get; set; }
        public CBaseItem BaseItem { get; set; }
		public string FullTitle
		{
			get { return Value.ToString() + " " + Title; }
		}
		#endregion
        static public IList<CValueSelection> GetList(CBaseItem xBaseItem)
        {
            // A null or unsaved base item has no stored rows, so an empty list is returned without
            // running a query.
            if (xBaseItem != null && !xBaseItem.IsNew)
            {
                return GetList<CValueSelection>(Condition.MakeNumeric("{0}.BaseItem", xBaseItem.ID) + " order by {0}.Value ");
            }
            return new List<CValueSelection>();
        }
		static public IList<TextValue> Get2ItemList(CBaseItem xBaseItem, bool addEmptyItem = false)
		{
			// Fetch all items
			var items = GetList(xBaseItem)
				.Select(x => new TextValue()
				{
					Text = x.Title,
					Value = Convert.ToDouble(x.Value)
				}).ToList();

			// Add an empty option at the beginning of the list if needed
			if (addEmptyItem)
			{
				// The blank entry has the value 0 and goes at index 0, ahead of the items that are
				// ordered by Value.
				items.Insert(0, new TextValue("", 0));
			}

			return items;
		}
		public bool ExistValueSelection(int xValue)
		{
			// This row's own ID is excluded, so a row that is already saved does not count as a
			// duplicate of itself. BaseItem.ID is read here, so BaseItem must be set.
			return Exist<CValueSelection>(Condition.Merge(Condition.MakeNumeric("{0}.BaseItem", BaseItem.ID)
				, Condition.MakeNumericNotEqual("{0}", ID)
				, Condition.MakeNumeric("{0}.Value", xValue, false)));
		}
        public int Validate()
        {
            EValueSelectionError eError = EValueSelectionError.None;

            if (CalrenorOther.Empty(Title))
                eError |= EValueSelectionError.InvalidTitle;
            // The duplicate check runs only when a base item is set, because ExistValueSelection
            // reads BaseItem.ID.
            if (BaseItem != null)
                if (ExistValueSelection(Value))
                    eError |= EValueSelectionError.RepetitiveValue;

            return (int)eError;
        }
        public static string GetErrorMessage(EValueSelectionError xErrorCode)
        {
            // Each set flag adds a newline and then its message. Trim removes the leading newline,
            // and with no flags set the result is empty.
            string strErrorMessage = "";
            if ((xErrorCode & EValueSelectionError.InvalidTitle) != 0)
                strErrorMessage += Environment.NewLine + "عنوان نامشخص است";
            if ((xErrorCode & EValueSelectionError.RepetitiveValue) != 0)
                strErrorMessage += Environment.NewLine + "مقدار عددي تكراري است";
            return strErrorMessage.Trim();
        }


        #region ILoggable Members
        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }

        public virtual string LogDocTitle
        {
            get { return "انتخاب آيتم حقوقي"; }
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
            get { return Title; }
        }

        #endregion
    }
}
