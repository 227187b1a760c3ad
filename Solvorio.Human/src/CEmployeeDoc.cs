/*
 * Represents an employee document that has a number, a date, an apply date and a Draft or Confirm
 * status, on top of the inherited employee values. Setting ApplyDate also fills ApplyYearMonth.
 * Validate compares that value with the year and month of the employee's wage cycles and refuses
 * the document when it matches a cycle in a later status. DownToDraft and UpToConfirm each open
 * their own DBSession, change the status and commit at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate.Criterion;
using Solvorio.Common;
using Solvorio.Resource;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;
 
namespace Solvorio.Human
{
    public class CEmployeeDoc 
        : CEmployeeValues
        , ILoggable
        , IAttachmentMaster
    {
        #region Persistent Properties
        string applyDate;
        public int DocNo { get; set; }
        public string DocDate { get; set; }
        public EEmployeeDocStatus EmployeeDocStatus { get; set; }
        public string Comments{get;set;}
        public string ApplyDate
        { 
            get => applyDate; 
            set 
            { 
                applyDate = value;  
                // Keeps the first seven characters, a "yyyy/mm" prefix, and drops the slash. A
                // date starting with year Y and month M gives Y*100+M, the same form Validate
                // builds from the wage document. An empty date gives 0; a non-empty one needs at
                // least seven characters for Substring.
                ApplyYearMonth = CalrenorOther.Empty(applyDate) ? 0 : CalrenorOther.Val(applyDate.Substring(0, 7).Replace("/", ""));
            } 
        }
        public int ApplyYearMonth { get; set; }
        public CEmployee Employee { get; set; }

        #endregion

        #region Public Properties
        public string EmployeeDocStatusTitle
        {
            get
            {
                // Any status other than Draft or Confirm gives an empty title.
                if (EmployeeDocStatus == EEmployeeDocStatus.Draft)
                    return "پيش نويس";
                if (EmployeeDocStatus == EEmployeeDocStatus.Confirm)
                    return "تاييد";
                return "";
            }
        }
        public void DownToDraft()
        {
            // Saves and commits in a session of its own, so the status change is stored at once
            // and is not tied to any caller's session.
            DBSession dbs = new DBSession();
            EmployeeDocStatus = EEmployeeDocStatus.Draft;
            dbs.Save(this);
            dbs.Commit();
        }
        public void UpToConfirm()
        {
            DBSession dbs = new DBSession();
            EmployeeDocStatus = EEmployeeDocStatus.Confirm;
            dbs.Save(this);
            dbs.Commit();
        }
        public IList<CEmployeeCycle> GetEmployeeCycles(DBSession xDbs)
        {
            // Lists the cycles linked to this document through the caller's session.
            string hql = "from CEmployeeCycle ec where ec.EmployeeDoc.ID = " + this.ID.ToString();
            return xDbs.GetList<CEmployeeCycle>(hql);
        }
        public void Validate()
        {
            if (DocNo == 0)
                throw new CException(CalrenorExtensionMethods.Translate("شماره حكم نامشخص است"));
            if (CalrenorOther.Empty(DocDate))
                throw new CException(CalrenorExtensionMethods.Translate("تاريخ حكم نامشخص است"));
            if (CalrenorOther.Empty(ApplyDate))
                throw new CException(CalrenorExtensionMethods.Translate("تاريخ اجراي حكم نامشخص است"));
            // Finds this employee's cycles in wage documents from the apply month on whose generic
            // document status is above 1. Any hit makes Validate throw, naming those wage
            // documents.
            string hql = "select ec from CEmployeeCycle ec where ec.Employee.ID = " + this.Employee.ID.ToString();
            hql += " and ec.WageCycle.WageDoc.Year*100+ec.WageCycle.WageDoc.Month >= " + this.ApplyYearMonth.ToString();
            hql += " and ec.WageCycle.GenericDoc.DocStatus > " + 1.ToString();
            DBSession dbs = new DBSession();
            IList list = dbs.GetList(hql);
            dbs.Close();
            if (list.Count > 0)
            {
                string s = "";
                foreach (CEmployeeCycle ec in list)
                    s += (s == "" ? "" : " ، ") + ec.WageDocTitle;
                s = CalrenorExtensionMethods.Translate("اطلاعات ماه ") + s + CalrenorExtensionMethods.Translate(" بسته شده و قابل ويرايش نسيت");
                throw new CException(s);
            }
        }
    
        #endregion

        #region Private Methods

        #endregion

        #region Interface Implementations
        #region ILoggable
        public string LogSystem => "WAGE";
        public string LogDocTitle => CalrenorExtensionMethods.Translate("حكم حقوقي");
        public string LogDocDate => DocDate;
        public long LogDocNo => DocNo;
        #endregion
        #region IAttachmentMaster
        public int AttachmentCount { get; set; }
        public string DocDescription => $"{CalrenorExtensionMethods.Translate("حكم حقوقي")}{DocNo.ToString()}";
        /// <summary>
        /// Attachments can change only on a saved, non-system document.
        /// </summary>
        public bool ModifiableAttachments => !IsSystemObj && !IsNew;
        #endregion
        #endregion

        #region Static Methods
        public static object New()
        {
            return new CEmployeeDoc();
        }
        #endregion
    }
}
