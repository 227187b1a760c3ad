/*
 * Persists a job with a code and a title, logged under WAGE. Validate needs a title and a code
 * that no other job uses. GetByCode runs a parameterized query and returns the first match or
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;
using Solvorio.Common;

namespace Solvorio.Human
{
    [GetOrNew("Code", "Title", EGetOrNewConflictOptions.PickOnConflict, EGetOrNewMatchOptions.Exact)]
    public class CEmployeeJob : CPersistable
        , ILoggable
    {
        public static CEmployeeJob GetByCode(string xCode)
        {
            DBSession dbs = new DBSession();
            CEmployeeJob res = dbs.Session
                        .CreateQuery("From CEmployeeJob t Where t.Code = :code")
                        .SetString("code", xCode.ToString())
                        .List<CEmployeeJob>()
                        .FirstOrDefault();
            dbs.Close();
            return res;
        }
        public string Code { get; set; }
        public string Title { get; set; }

        public virtual string DisplayName { get { return Code + " " + Title; } }

        public bool ExistCode()
        {
            // Looks for another row with the same code; excluding this ID lets a saved job keep
            // its own code.
            return Exist<CEmployeeJob>(Condition.Merge(Condition.MakeNumericNotEqual("{0}", this.ID), Condition.Make("{0}.Code", Code)));
        }

        public void Validate()
        {
            // Checks run in order: title, then code, then uniqueness, which queries the database.
            if (CalrenorOther.Empty(Title))
                throw new CException("عنوان نامشخص است");
            if (CalrenorOther.Empty(Code))
                throw new CException("كد نامشخص است");
            if (ExistCode())
                throw new CException("كد قبلا وارد شده است");
        }
        public static IList<CEmployeeJob> GetList()
        {
            return GetList<CEmployeeJob>("order by {0}.Title", false);
        }
        #region ILoggable Members

        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }
        public virtual string LogDocTitle
        {
            get { return "شغل پرسنل"; }
        }
        public string LogDocDate
        {
            get { return null; }
        }
        public virtual long LogDocNo
        {
            // Jobs report no document number to the log.
            get { return 0; }
        }
        public override string LogDescription
        {
            get { return Code + " " + Title; }
        }
        #endregion

    }
}
