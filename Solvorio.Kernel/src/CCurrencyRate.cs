/*
 * Records exchange rates for one date as a financial document and, when it is marked as an
 * exchange, posts revaluation entries. Rates are kept as a JSON string and parsed again on each
 * read of RatesList. Save runs Validate, then GenerateGenLdItems, then the base save, and last
 * regenerates ledger items of later documents that carry foreign-currency lines. Static helpers
 * save or delete the latest rate document, each in its own session, and build a grid of rates per
 * currency.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Solvorio.Kernel.CalrenorExtensionMethods;

namespace Solvorio.Kernel
{
    public class CCurrencyRate : CFinDoc
    {
        public static string DOC_TYPE => "CurrencyRate";
        public override string DocType => DOC_TYPE;

        public static string DOC_TYPE_TITLE => "تسعير ارز".Translate();
        public override string DocTypeTitle => DOC_TYPE_TITLE;

        public bool IsExchange { get; set; }
        public string FromDate
        {
            get { return GenericDoc?.DocDate; }
            set
            {
                if (GenericDoc != null)
                    GenericDoc.DocDate = value;
            }
        }
        public string  Rates { get; set; }

        /// <summary>
        /// Parses Rates on every access and yields null when the parser returns null.
        /// </summary>
        public List<KeyValuePair<ECurrency, double>> RatesList
        {
            get
            {               
                var result = CurrencyUtility.ReadCurrencyRateFromJson(Rates);   
                return result == null? null : result.ToList();
            }            
        }

        public override string Validate(ISession s, bool asException = true)
        {
            // Only a valid date is normalized; an invalid one reaches the queries as entered and
            // is already reported by the first message.
            string checkDate = CalrenorDateTime.ValidDate(FromDate) ? CalrenorDateTime.CorrectDate(FromDate) : FromDate;
            // Collects messages for a bad date, another rate document on the same date, and one
            // dated later, so a new rate document can only follow the latest existing one. The
            // current ID is excluded so a saved document can be validated again.
            string result = CalrenorString.ConcatNonEmpty(", ",
                !CalrenorDateTime.ValidDate(FromDate)? "تاريخ درست وارد نشده است".Translate() :null,
                s.CreateQuery(
                $"Select c.ID From CCurrencyRate c Where c.ID<>{ID} And c.GenericDoc.DocDate=:fromDate ")
                .SetParameter("fromDate", checkDate ?? "").SetMaxResults(1).UniqueResult() != null ? "نرخ تبديل ارز براي تاريخ {0} وجود دارد".Translate(FromDate) : "",
                s.CreateQuery(
                $"Select c.ID From CCurrencyRate c Where c.ID<>{ID} And c.GenericDoc.DocDate>:fromDate ")
                .SetParameter("fromDate", checkDate ?? "").SetMaxResults(1).UniqueResult() != null ? "نرخ تبديل ارز بعد از تاريخ {0} وجود دارد".Translate(FromDate) :""
                );

            // Rate values are checked only after the date checks pass, since the message uses the
            // normalized date; each currency with a rate of zero or below adds a message.
            if (string.IsNullOrWhiteSpace(result))
            {
                FromDate = CalrenorDateTime.CorrectDate(FromDate);
                result = CalrenorString.ConcatNonEmpty(
                    ", ",
                    RatesList.Where(x => x.Value <= 0).Select(x => "نرخ {0} براي تاريخ {1} وارد نشده است".Translate("\"" + CurrencyUtility.CurrencyTitle(x.Key) + "\"", "\"" + FromDate + "\"")));
            }

            // With asException false the messages are returned even when non-empty.
            if (string.IsNullOrWhiteSpace(result) || !asException)
                return result;
            throw new Exception(result);
        }

        public override void GenerateGenLdItems(ISession s)
        {
            // Cleared first, so an idle or non-exchange document ends with no ledger items.
            GenLdItems.Clear();
            if (IsIdle || !IsExchange)
                return;
            
            //تجميع حسب ارز تسعيري
            foreach (var iCurr in DBSession.GetList<ViewModel>(s, $@"Select i.CurrentCurrency As Currency, Sum(i.Debit-i.Credit) As BaseAmount, Sum(i.DebitCurrencyAmount-i.CreditCurrencyAmount) As CurrencyAmount, 
                i.Account.ID As AccountID, i.SubSb.ID As SubSbID, i.Place.ID As PlaceID, i.Center.ID As CenterID, i.Project.ID As ProjectID
                From CGenLdItem i
                Where i.GenericDoc.ID<>{ID}
                    And i.ItemDate<'{hqlText(FromDate)}' And i.CurrentCurrency<>{Convert.ToString((int)CKernelMgr.Instance().BaseCurrencyType)}
                Group By i.CurrentCurrency, i.Account.ID, i.SubSb.ID, i.Place.ID, i.Center.ID, i.Project.ID
                ", false).GroupBy(i => (ECurrency)Convert.ToInt32(i["Currency"])))
            {
                foreach (var gl in iCurr.ToList())
                {
                    double baseAmount = Convert.ToDouble(gl["BaseAmount"]);
                    // Revaluation difference for one currency, account and dimension group of
                    // earlier documents: the foreign balance times the new rate, minus its current
                    // base balance. For example, 100 units at rate 3.5 against a base balance of
                    // 320 gives 30. A negative result becomes a negative debit. Each currency
                    // found needs an entry in Rates, since First throws otherwise.
                    double amount = Math.Round(Convert.ToDouble(gl["CurrencyAmount"]) * RatesList.First(i => i.Key == iCurr.Key).Value - baseAmount, CKernelMgr.Instance().DecimalDigits);
                    var tempGenLdItem = AddGenLdItem(s, CPersistable.Get<CAccount>(s, Convert.ToInt32(gl["AccountID"])), gl["PlaceID"] == null ? null : CPersistable.Get<CPlace>(s, Convert.ToInt32(gl["PlaceID"])),
                        gl["CenterID"] == null ? null : CPersistable.Get<CCenter>(s, Convert.ToInt32(gl["CenterID"])), gl["ProjectID"] == null ? null : CPersistable.Get<CProject>(s, Convert.ToInt32(gl["ProjectID"])),
                        gl["SubSbID"] == null ? null : CPersistable.Get<CSubSb>(s, Convert.ToInt32(gl["SubSbID"])), amount, 0, "تسعير ارز".Translate());
                    if (tempGenLdItem != null)
                    {
                        // The line keeps its currency but carries no foreign amount, as it only
                        // adjusts base value.
                        tempGenLdItem.CurrentCurrency = iCurr.Key;
                        tempGenLdItem.DebitCurrencyAmount = tempGenLdItem.CreditCurrencyAmount = 0;
                    }
                }
            }

            //حساب خسارت او سود از تسعير
            var account = CKernelMgr.Instance().CurrencyRateChangeAccount;
            // Nets all lines added above into one line on the configured rate-change account so
            // the document balances; after the single group of 30 above it is a credit of 30.
            double diff = DebitAmount - CreditAmount;
            AddGenLdItem(s, account, null, null, null, null, 0, diff, "تسعير ارز".Translate());
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside an HQL string literal; null stays
        /// null.
        /// </summary>
        private static string hqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Regenerates ledger items of each document dated on or after the latest rate document
        /// that has a non-base-currency line, in date and number order. Does nothing when the
        /// setting is off or no rate document exists.
        /// </summary>
        private static void generateDocsGenLdsAfterLast(ISession s)
        {
            if (!CKernelMgr.Instance().CurrencyRateChangeGenld)
                return;

            var lastDate = Convert.ToString(DBSession.GetFirstResult(s, "Select i.GenericDoc.DocDate From CCurrencyRate i Order By i.GenericDoc.DocDate Desc"));
            if (lastDate.Empty())
                return;

            foreach (var gDoc in DBSession.GetList<CGenericDoc>(s, "Select g From CGenericDoc g Where g.DocDate>='" + hqlText(lastDate) + "' And Exists " +
                "(Select i.ID From CGenLdItem i Where i.GenericDoc.ID=g.ID And i.CurrentCurrency <> " + Convert.ToString((int)CKernelMgr.Instance().BaseCurrencyType) + ") Order By g.DocDate, g.DocNo", false))
            {
                gDoc.LoadParentDoc(s, false, false);
                gDoc.ParentDoc.GenerateGenLdItems(s);
            }
        }

        public override void Save(ISession s)
        {
            Validate(s, true);
            GenerateGenLdItems(s);

            base.Save(s);

            // Runs after the base save, so the latest-date query can find this document.
            generateDocsGenLdsAfterLast(s);
        }

        public static void UpdateLast(CCurrencyRate item)
        {
            if (item == null)
                return;

            // Commits only when Save succeeds; the finally closes the session if it is still open.
            DBSession sess = new DBSession(false, true);
            try
            {
                item.Save(sess);
                sess.Commit();
            }
            finally
            {
                if (sess.Session.IsOpen)
                    sess.Close();
            }
        }

        public static void DeleteLast()
        {
            DBSession sess = new DBSession(false, true);
            try
            {
                // Takes the latest rate document by date; when there is none, nothing is deleted
                // and the session closes without a commit.
                var last = sess.GetFirstResult("Select r From CCurrencyRate r Order By r.GenericDoc.DocDate Desc") as CCurrencyRate;
                if (last == null)
                    return;
                last.DocStatus = EDocStatus.Draft;
                last.Delete(sess);
                // Regenerates against the rate document that is now the latest, or does nothing
                // when none remains.
                generateDocsGenLdsAfterLast(sess.Session);

                sess.Commit();
            }
            finally
            {
                if (sess.Session.IsOpen)
                    sess.Close();
            }
        }

        public static IList<ViewModel> GetListViewModel()
        {
            DBSession sess = new DBSession(false, true);
            try
            {
                IEnumerable<ECurrency> availableCurrencyTypes = CurrencyUtility.GetAvailableCurrencys(true);

                // One row per rate document, newest first, extended below with a column per
                // available currency.
                var result = CPersistable.GetList<ViewModel>(sess, new QueryParam()
                {
                    Select = "c.ID as ID, c.GenericDoc.DocDate as FromDate, c.Rates as Rates , c.IsExchange as IsExchange",
                    From = "CCurrencyRate c",
                    Condition = "order by c.GenericDoc.DocDate  Desc"
                }, false);

                foreach (var item in result)
                {
                    List<KeyValuePair<ECurrency, double>> rates = CurrencyUtility.ReadCurrencyRateFromJson(item.GetValue("Rates")?.ToString());
                    foreach (var curr in availableCurrencyTypes)
                    {
                        item.Add(CurrencyUtility.CurrencyName(curr),
                            CurrencyUtility.RateForUI(curr, rates?.FirstOrDefault(c => c.Key == curr).Value));
                    }
                }
                return result;
            }
            finally
            {
                sess.Close();
            }
        }
    }
}
