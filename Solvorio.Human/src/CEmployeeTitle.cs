/*
 * Persists an employee position with a numeric code and a title, logged under WAGE with the code
 * as document number. Each static lookup opens a short DBSession, runs one query, closes the
 * session and returns null when nothing matches. Validate needs a nonzero code that no other row
 * uses, and a title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;
using Solvorio.Common;

namespace Solvorio.Human
{
    [GetOrNew("Code", "Title", EGetOrNewConflictOptions.PickOnConflict, EGetOrNewMatchOptions.Exact)]
    public class CEmployeeTitle : CPersistable
        , ILoggable
    {
        public static CEmployeeTitle GetByCode(long xCode)
        {
            DBSession dbs = new DBSession();
            // The code is a long, so it is written into the HQL text directly.
            CEmployeeTitle res = (CEmployeeTitle)dbs.GetFirstResult("From CEmployeeTitle t Where t.Code=" + xCode.ToString());
            dbs.Close();
            return res;
        }
        /// <summary>The title whose code begins the text "code - title"; null when none.</summary>
        public static CEmployeeTitle GetFromCodeName(string xCodeName) =>
            GetByCode(CalrenorOther.Val64((xCodeName ?? "").Split('-')[0].Trim()));
        public static CEmployeeTitle GetByTitle(string xTitle)
        {
            DBSession dbs = new DBSession();
            CEmployeeTitle res = dbs.Session
                        .CreateQuery("From CEmployeeTitle t Where ltrim(rtrim(t.Title)) = :title")
                        .SetString("title", xTitle.Trim())
                        .List<CEmployeeTitle>()
                        .FirstOrDefault();
            dbs.Close();
            return res;
        }
        public static long GetMaxCode()
        {
            DBSession dbs = new DBSession();
            IList l = dbs.GetList("select max(t.Code) from CEmployeeTitle t");
            dbs.Close();
            // Max over no rows gives a single null, so the result is 0 when no titles exist.
            if (l.Count > 0 && l[0] != null)
                return (long)l[0];
            else
                return 0;
        }
        long code;
        public long Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        string title;
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
        public bool ExistCoce()
        {
            DBSession dbs = new DBSession();
            bool res = dbs.Session
                        .CreateQuery("select t.ID from CEmployeeTitle t where t.ID <> " + this.ID.ToString() + " and t.Code = " + this.Code.ToString())
                        .List().Count > 0 ? true : false;
            dbs.Close();
            return res;
        }
        public void Validate()
        {
            // Checks run in order: code given, code unique, then title.
            if (Code == 0)
                throw new CException("كد نامشخص است");
            if (ExistCoce())
                throw new CException("كد قبلا وارد شده است");
            if (CalrenorOther.Empty(Title))
                throw new CException("عنوان سمت نامشخص است");
        }
        public static IList<CEmployeeTitle> GetList()
        {
            return GetList<CEmployeeTitle>("order by {0}.Title", true);
        }
        public static IList Get2ItemsList()
        {
            // Each entry is an array of ID then Title, in title order.
            return GetList().Select(x => new object[] { x.ID, x.Title, }).ToList();
        }
        #region ILoggable Members

        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }
        public virtual string LogDocTitle
        {
            get { return "سمت پرسنل"; }
        }
        public string LogDocDate
        {
            get { return null; }
        }
        public virtual long LogDocNo
        {
            get { return this.Code; }
        }
        public override string LogDescription
        {
            get { return Title; }
        }
        #endregion
    }
}
