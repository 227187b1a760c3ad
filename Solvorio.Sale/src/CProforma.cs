/*
 * Loads proforma sale documents through HQL queries built from optional filters. It also gives new
 * proformas a default expiration date and rejects active ones that have none. The first
 * GetProformas overload merges each supplied filter into one condition and returns matches newest
 * first. The second returns proformas expiring on or before a given date, soonest expiry first.
 * InitializeNewSaleDoc and Validate extend the base document lifecycle, each calling the base
 * implementation.
 */
using Solvorio.Kernel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Stimulsoft.Report.Components;
using Solvorio.AccessControl;
using Solvorio.Market;
using Solvorio.Inventory;
using NHibernate;
using Solvorio.Treasury;
using Solvorio.Person;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Report;

namespace Solvorio.Sale
{
   public class CProforma : CSaleDocBase
   {
      public static IList GetProformas(int xFromDocNo, int xToDocNo, string xFromDocDate, string xToDocDate, string xCustomerIDs,
         IGood xGood, string xFromExpirationDate, string xToExpirationDate)
      {
         // Stays null unless a filter is supplied, so with no filters the query has no Where
         // clause and returns every proforma.
         string xCondition = null;

         // A document-number range is added when either bound is nonzero; both bounds go to
         // MakeNumeric as strings.
         if (xFromDocNo != 0 || xToDocNo != 0)
            xCondition = Solvorio.Common.Condition.Merge(xCondition,
               Solvorio.Common.Condition.MakeNumeric("d.GenericDoc.DocNo", Convert.ToString(xFromDocNo), Convert.ToString(xToDocNo)));
         if (xFromDocDate != "" || xToDocDate != "")
            xCondition = Solvorio.Common.Condition.Merge(xCondition, Solvorio.Common.Condition.Make("d.GenericDoc.DocDate",
               xFromDocDate, xToDocDate));
         // IDs are split on commas and trimmed, and only entries that parse as long are kept, so "
         // 12, x,7" becomes "12,7" inside the In list.
         if (!CalrenorOther.Empty(xCustomerIDs))
            xCondition = Solvorio.Common.Condition.Merge(xCondition, "d.Customer.ID In (" +
               string.Join(",", xCustomerIDs.Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out _))) + ")");
         // Matches proformas having at least one item whose good ID equals xGood.ID, via a
         // subquery over CSaleDocItem.
         if (xGood != null)
            xCondition = Solvorio.Common.Condition.Merge(xCondition, xGood.ID + " In " +
               "(Select i.Good.ID From CSaleDocItem i Where i.SaleDoc = d.ID)");
         if (xFromExpirationDate != "" || xToExpirationDate != "")
            xCondition = Solvorio.Common.Condition.Merge(xCondition, Solvorio.Common.Condition.Make("d.ExpirationDate", 
               xFromExpirationDate, xToExpirationDate));
         if (xCondition != null)
            xCondition = " Where " + xCondition;

         // The session is closed once the list is materialized, so callers get a detached result.
         DBSession dbs = new DBSession(false, true);
         IList result = dbs.Session.CreateQuery("From CProforma d " + xCondition + " Order By d.GenericDoc.DocDate Desc, d.GenericDoc.DocNo Desc").List();
         dbs.Close(); dbs = null;
         return result;
      }

      /// <summary>
      /// When xEndExpirationDate is empty, no filter applies and every proforma is returned,
      /// ordered by expiration date ascending.
      /// </summary>
      public static IList GetProformas(string xEndExpirationDate)
      {
         string xCondition = null;

         if (!CalrenorOther.Empty(xEndExpirationDate))
            xCondition = "d.ExpirationDate<=:endExpirationDate";
         if (xCondition != null)
            xCondition = " Where " + xCondition;
         DBSession dbs = new DBSession(false, true);
         IQuery query = dbs.Session.CreateQuery("From CProforma d " + xCondition + " Order By d.ExpirationDate, d.GenericDoc.DocDate Desc, d.GenericDoc.DocNo Desc");
         // The parameter is bound only when the placeholder was written into the query.
         if (xCondition != null)
            query.SetString("endExpirationDate", xEndExpirationDate);
         IList result = query.List();
         dbs.Close(); dbs = null;
         return result;
      }

      public string ExpirationDate { get; set; }

      public override string DocTypeTitle { get { return CSaleMgr.ProformaTitle; } }
      public override string PluralDocTypeTitle { get { return CSaleMgr.ProformasTitle; } }
      public static new string DOC_TYPE { get { return "Proforma"; } }
      public override string LatinDocTypeTitle { get { return DOC_TYPE; } }

      /// <summary>
      /// The base initialization runs first, so the expiration is computed from DocDate as it
      /// stands afterward. For example, with 30 credit days the expiration falls 30 days after
      /// DocDate. With zero or negative credit days, ExpirationDate is left unchanged.
      /// </summary>
      protected override void InitializeNewSaleDoc(ISession s, EDocKind? docKind = null, ECurrency? currentCurrency = null,
         ETaxGovDocInp? xTaxGovInp = null)
      {
         base.InitializeNewSaleDoc(s, docKind, currentCurrency, xTaxGovInp);
         if (CSaleMgr.ProformaCreditDays > 0)
            ExpirationDate = CalrenorDateTime.AddDay(DocDate, CSaleMgr.ProformaCreditDays);
      }

      /// <summary>
      /// An active proforma without an expiration date fails before base validation runs.
      /// asException decides whether the failure is thrown or returned as the message.
      /// </summary>
      public override string Validate(DBSession dbs, bool asException = true)
      {
         if (IsActive && string.IsNullOrEmpty(ExpirationDate))
         {
            string message = "تاريخ اعتبار ".Translate() + DocTypeTitle + " وارد نشده است".Translate();
            if (asException)
               throw new Exception(message);
            return message;
         }
         return base.Validate(dbs, asException);
      }
   }

}
