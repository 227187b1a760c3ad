/*
 * Defines a persisted account type with a title and an optional required account-number length,
 * checked before each save and logged under the WAGE system. Save runs Validate first, so an empty
 * title or an out-of-range length stops the save with a CException. A type that doesn't check
 * length is stored with Length 0. The static lookups read every row ordered by title, and
 * GetByTitle filters that list in memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Human
{
    [GetOrNew("Title", EGetOrNewMatchOptions.Exact)]
    public class CAccountType 
        : CPersistable
        , ILoggable
	{
		#region Persistent Properties
        public bool CheckAccountLength { get; set; }
        public string Title { get; set; }
        public int Length { get; set; }
		#endregion Persistent Properties

		#region Public Properties
        #endregion Public Properties

		#region Private Methods
		#endregion Private Methods
		#region Interface Implementations
		#endregion Interface Implementations


        #region Validation Methods
        /// <summary>
        /// Throws on the first broken rule. When CheckAccountLength is false it also clears Length,
        /// so Validate changes the object as well as checking it.
        /// </summary>
        public void Validate()
        {
            if (CalrenorOther.Empty(this.Title))
                throw new CException(CalrenorExtensionMethods.Translate("عنوان نامشخص است"));
            if (this.CheckAccountLength)
            {
                // Bounds are inclusive: 1 and 30 pass, while 0 and 31 throw.
                if (Length < 1 || Length > 30)
                    throw new CException(CalrenorExtensionMethods.Translate("طول شماره حساب بايد مابين 1 و 30 باشد"));
            }
            else
            {
                Length = 0;
            }
        }

        #endregion Validation Methods

        #region Persistence Methods
        public override void Save(DBSession xDbs)
        {
            // Runs before base.Save so nothing invalid reaches the session, and so the Length
            // reset in Validate is what gets stored.
            Validate();
            base.Save(xDbs);
        }
        #endregion Persistence Methods

        #region Static Methods
        public static IList<CAccountType> GetList()
        {
            return GetList<CAccountType>("order by {0}.Title", true);
        }
        public static CAccountType GetByTitle(string xTitle)
        {
            // Both sides are trimmed and compared with ordinal, case-sensitive Equals, so " Main "
            // matches "Main" but "main" does not; the result is null when nothing matches.
            return GetList().FirstOrDefault(x => x.Title.Trim().Equals(xTitle.Trim()));
        }
        #endregion

        #region ILoggable Members

        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }
        public virtual string LogDocTitle
        {
            get { return "نوع حساب بانکي پرسنل"; }
        }
        public string LogDocDate
        {
            get { return null; }
        }
        public virtual long LogDocNo
        {
            // The log's document number for an account type is its row ID.
            get { return this.ID; }
        }
        public override string LogDescription
        {
            get { return Title; }
        }        
        #endregion
    }
}
