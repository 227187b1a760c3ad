/*
 * Collects the accounting entries that touch one bank account (receive and pay subject items,
 * receive/pay documents, cheque collections and cheque draws) as flat CBankRcvPay rows, read by
 * raw SQL and mapped with NHibernate's AliasToBean, and pairs them with bank transaction items.
 * GetList returns every entry in a date range, GetListPassed returns the entries that transaction
 * items with a given status reference, and GetListNotPassed returns those that cleared or manually
 * related items do not yet reference. Conditions may hold a {0} placeholder, which each query
 * replaces with the same alias as its own SQL, so the predicate from getTranslationCnd applies to
 * whichever table is read. AutoSetTransactinDiffrence and SetManualRelation write matches into
 * CBankTransactionItem, and ClearRelationToTransaction resets them for one document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.Common;
using Solvorio.Resource;
using System.ComponentModel;
using Solvorio.AccessControl;
using Solvorio.Messenger;
using Solvorio.Report;

namespace Solvorio.Treasury
{
    public class CBankRcvPay:IBankTransaction
    {
        /// <summary>
        /// Key of the source row. It is the RcvSbjItem/PaySbjItem, RcvPayDoc or cheque-event ID,
        /// depending on BankClassName, and it is what RelatedDocIDs of transaction items store.
        /// </summary>
        public int ID { get; set; }

        [DisplayName("شماره سند عمومي")]
        public int BankGenericDocID { get; set; }
        [DisplayName("تاريخ سند")]
        public string BankDocDate { get; set; }

        [DisplayName("شماره سند")]
        public string BankDocNo { get; set; }

        [DisplayName("شرح")]
        public string BankComment { get; set; }

        [DisplayName("بدهكار")]
        public double BankDebit { get; set; }

        [DisplayName("بستانكار")]
        public double BankCredit { get; set; }

        /// <summary>
        /// GetList keeps only rows where this is true when it pulls entries from supporting
        /// accounts.
        /// </summary>
        public bool IsCredit { get { return BankCredit > 0; } }
        /// <summary>
        /// Full type name of the class the row came from, written as a literal by each SQL query.
        /// </summary>
        public string BankClassName { get; set; }

        /* ***********************************************************/
        #region Read
        public static List<CBankRcvPay> GetList(CBankAccount BankAccount, string FromDate, string ToDate)
        {
            // Delegates to the session overload inside a session supplied by
            // CalrenorOther.RunWithDBSession.
            return CalrenorOther.RunWithDBSession(dbs => GetList(dbs, BankAccount, FromDate, ToDate), true);
        }
        /// <summary>
        /// Merges every entry of BankAccount in the date range, whether related to transactions or
        /// not. The kernel-wide BankAccountID must match the entry's ledger account (sa/ma) and
        /// BankAccountID the sub-ledger (subsb/ba). Results are sorted by BankDocDate descending as
        /// strings.
        /// </summary>
        public static List<CBankRcvPay> GetList(DBSession dbs, CBankAccount BankAccount, string FromDate, string ToDate)
        {
            int BankAccountID = BankAccount.ID;

            List<CBankRcvPay> ListSbjItem = GetListSbjItemSql(dbs,
                Condition.Merge(
                Condition.MakeNumeric("sa.ID", CKernelMgr.Instance().BankAccountID),
                Condition.MakeNumeric("subsb.ID", BankAccountID),
                Condition.Make("gd.DocDate", FromDate, ToDate)));

            List<CBankRcvPay> ListRcvPayDoc = GetListRcvPayDocSql(dbs,
                Condition.Merge(
                Condition.MakeNumeric("ma.ID", CKernelMgr.Instance().BankAccountID),
                Condition.MakeNumeric("ba.ID", BankAccountID),
                Condition.Make("gd.DocDate", FromDate, ToDate)));

            // Only cheque accounts add cheque collections and draws. Other accounts add the credit
            // rows of accounts whose Support is this account.
            if (BankAccount.AccountType == EBankAccountType.Cheque)
            {
                var ListChqCollect = GetListChqCollectSql(dbs,
                    Condition.Merge(
                    Condition.MakeNumeric("ba.ID", BankAccountID),
                    Condition.Make("gd.DocDate", FromDate, ToDate)));                
                var ListPayChqDraw = GetListPayChqDrawSql(dbs,
                    Condition.Merge(
                    Condition.MakeNumeric("ba.ID", BankAccountID),
                    Condition.Make("gd.DocDate", FromDate, ToDate)));
                ListRcvPayDoc.AddRange(ListChqCollect);
                ListRcvPayDoc.AddRange(ListPayChqDraw);                
            }
            else
            {
                var ListSuppBank = CBankAccount.GetList<CBankAccount>(dbs, Condition.MakeNumeric("{0}.Support", BankAccountID));
                if (ListSuppBank != null)
                    foreach (CBankAccount b in ListSuppBank)
                    {
                        // Recursive call, so a supporting account's own supporting accounts are
                        // reached too. The Where keeps rows with BankCredit > 0 only.
                        List<CBankRcvPay> ListCardPayDoc = GetList(dbs, b, FromDate, ToDate)?.Where(c => c.IsCredit).ToList();
                        if (ListCardPayDoc != null)
                            ListRcvPayDoc.AddRange(ListCardPayDoc);
                    }
            }

            if (ListSbjItem != null)
                ListRcvPayDoc.AddRange(ListSbjItem);

            ListRcvPayDoc = ListRcvPayDoc.OrderByDescending(c => c.BankDocDate).ToList();
            return ListRcvPayDoc;
        }
        /// <summary>
        /// Returns "{0}.ID In (...)" or "{0}.ID Not In (...)" over the IDs listed in RelatedDocIDs
        /// of banktransactionitem rows matching condition. The comma list is turned into XML and
        /// split with nodes('/M'). For example "12,45" becomes
        /// &lt;M&gt;12&lt;/M&gt;&lt;M&gt;45&lt;/M&gt; and yields the values 12 and 45. {0} is left
        /// for the caller's string.Format.
        /// </summary>
        static string getTranslationCnd(string condition, bool include = false)
        {
            return $"{{0}}.ID {(include ? "" : "Not")} In (SELECT Split.a.value('.', 'VARCHAR(100)') AS Data  " +
                @"
            FROM  
            (
                SELECT CAST ('<M>' + REPLACE(RelatedDocIDs, ',', '</M><M>') + '</M>' AS XML) AS Data  
                FROM banktransactionitem t WHERE " + condition +
                ") AS A CROSS APPLY Data.nodes ('/M') AS Split(a))";
        }
        /// <summary>
        /// Entries referenced by transaction items of this account that have DiffrenceStatus,
        /// RelatedDocIDs set and ItemDate in range. The documents themselves are not filtered by
        /// account or date; the transaction items alone choose them. The session is opened here and
        /// disposed on return.
        /// </summary>
        public static List<CBankRcvPay> GetListPassed(EBankTransactionDiffrenceStatus DiffrenceStatus, CBankAccount BankAccount, string FromDate, string ToDate)
        {
            int BankAccountID = BankAccount.ID;            
            string relcondition = Condition.Merge(Condition.MakeNumeric("t.BankAccountID", BankAccountID), Condition.MakeNumeric("t.DiffrenceStatus", (int)DiffrenceStatus), Condition.Make("t.ItemDate", FromDate, ToDate), "t.RelatedDocIDs is not null");
            using (var dbs = new DBSession())
            {
                string relcondition2 = getTranslationCnd(relcondition, true);
                List<CBankRcvPay> ListSbjItem = GetListSbjItemSql(dbs, relcondition2);
                List<CBankRcvPay> ListRcvPayDoc = GetListRcvPayDocSql(dbs, relcondition2);
                List<CBankRcvPay> ListChqCollect = GetListChqCollectSql(dbs, relcondition2);
                // Cheque collections are added for every account type here, but draws are added
                // only for cheque accounts.
                ListRcvPayDoc.AddRange(ListChqCollect);
                if (BankAccount.AccountType == EBankAccountType.Cheque)
                {                    
                    List<CBankRcvPay> ListPayChqDraw = GetListPayChqDrawSql(dbs, relcondition2);
                    ListRcvPayDoc.AddRange(ListPayChqDraw);                    
                }
                if (ListSbjItem != null)
                    ListRcvPayDoc.AddRange(ListSbjItem);
                // ThenBy(ID) gives a stable order among rows sharing a date string.
                ListRcvPayDoc = ListRcvPayDoc.OrderByDescending(c => c.BankDocDate).ThenBy(c => c.ID).ToList();
                return ListRcvPayDoc;
            }
        }
        public static List<CBankRcvPay> GetListNotPassed(CBankAccount BankAccount, string FromDate, string ToDate, bool GetDataFromSupport = false)
        {
            using (DBSession dbs = new DBSession())
                return GetListNotPassed(dbs, BankAccount, FromDate, ToDate, GetDataFromSupport);
        }
        /// <summary>
        /// Entries of the account in range that no ClearedDiffrence or ManualDisrifence transaction
        /// item dated in range lists in RelatedDocIDs. With GetDataFromSupport, the transaction
        /// items are those of BankAccount.Support, so the account must have a Support.
        /// </summary>
        public static List<CBankRcvPay> GetListNotPassed(DBSession dbs, CBankAccount BankAccount, string FromDate, string ToDate,
            bool GetDataFromSupport = false)
        {
            int BankAccountID = BankAccount.ID;
            string relcondition = Condition.Merge("t.RelatedDocIDs is not null", Condition.MakeNumeric("t.BankAccountID", GetDataFromSupport ? BankAccount.Support.ID : BankAccountID), Condition.MakeInNumeric("t.DiffrenceStatus", (int)EBankTransactionDiffrenceStatus.ClearedDiffrence, (int)EBankTransactionDiffrenceStatus.ManualDisrifence), Condition.Make("t.ItemDate", FromDate, ToDate));
            relcondition = getTranslationCnd(relcondition);

            List<CBankRcvPay> ListRcvPayDoc = GetListRcvPayDocSql(dbs, Condition.Merge(relcondition, Condition.MakeNumeric("ma.ID", CKernelMgr.Instance().BankAccountID),
                Condition.MakeNumeric("ba.ID", BankAccountID), Condition.Make("gd.DocDate", FromDate, ToDate)));


            var ListSbjItem = GetListSbjItemSql(dbs,
                Condition.Merge(relcondition,
                Condition.MakeNumeric("sa.ID", CKernelMgr.Instance().BankAccountID),
                Condition.MakeNumeric("subsb.ID", BankAccountID),
                Condition.Make("gd.DocDate", FromDate, ToDate)));

            if (ListSbjItem != null)
                ListRcvPayDoc.AddRange(ListSbjItem);             

            var ListChqCollect = GetListChqCollectSql(dbs,
                Condition.Merge(relcondition,
                Condition.MakeNumeric("ba.ID", BankAccountID),
                Condition.Make("gd.DocDate", FromDate, ToDate)));

            if (ListChqCollect != null)
                ListRcvPayDoc.AddRange(ListChqCollect);
  
            if (BankAccount.AccountType == EBankAccountType.Cheque)
            {
                // For draws the transaction items are not filtered by t.BankAccountID. The ba.ID
                // inside the subquery can only resolve to the outer query's SubSb alias, taken
                // from the cheque deck.
                string fcnd = Condition.Merge("t.RelatedDocIDs is not null",
                    Condition.MakeNumeric("ba.ID", BankAccountID),
                    Condition.MakeInNumeric("t.DiffrenceStatus", (int)EBankTransactionDiffrenceStatus.ClearedDiffrence, (int)EBankTransactionDiffrenceStatus.ManualDisrifence),
                    Condition.Make("t.ItemDate", FromDate, ToDate));
                relcondition = "";
                relcondition = getTranslationCnd(fcnd);

                var ListPayChqDraw = GetListPayChqDrawSql(dbs,
                    Condition.Merge(relcondition,
                    Condition.MakeNumeric("ba.ID", BankAccountID),
                    Condition.Make("gd.DocDate", FromDate, ToDate)));
                if (ListPayChqDraw != null)
                    ListRcvPayDoc.AddRange(ListPayChqDraw);
                
            }
            else
            {
                // Each supporting account is read recursively against the transaction items of
                // this account (GetDataFromSupport true). Unlike GetList, all of its rows are
                // kept, not only credits.
                var ListSuppBank = CBankAccount.GetList<CBankAccount>(dbs, Condition.MakeNumeric("{0}.Support.ID", BankAccountID));
                if (ListSuppBank != null)
                    foreach (CBankAccount b in ListSuppBank)
                    {
                        var ListCardPayDoc = GetListNotPassed(dbs, b, FromDate, ToDate, true);
                        if (ListCardPayDoc != null)
                            ListRcvPayDoc.AddRange(ListCardPayDoc);
                    }

            }
            
            ListRcvPayDoc = ListRcvPayDoc.OrderByDescending(c => c.BankDocDate).ThenBy(c=>c.ID).ToList();
            return ListRcvPayDoc;
        }
        /// <summary>
        /// Reads receive subject items as credits and pay subject items as debits. Both queries
        /// share cnd, with {0} replaced by OBJECT_ALIAS. Union uses this class's default reference
        /// equality and AliasToBean creates new objects, so every row of both lists is kept.
        /// </summary>
        static List<CBankRcvPay> GetListSbjItemSql(DBSession dbs, string cnd)
        {
            string sqlSbj = $@"Select {{0}}.ID as ID, 
                gd.DocDate as BankDocDate, 
                {{0}}.DocNoDetail as BankDocNo, 
                '{typeof(CRcvSbjItem).FullName}' as BankClassName, 
                {{0}}.Comments as BankComment, 
                0 as BankDebit, 
                {{0}}.Amount as BankCredit, 
                gd.ID as BankGenericDocID
                From RcvSbjItem {{0}}
                Inner Join RcvPay rcvpay On {{0}}.RcvPayID = rcvpay.ID
                Inner Join GenericDoc gd On gd.ID = rcvpay.ID
                Left Join RcvSbj s On {{0}}.SbjID = s.ID Left Join Account sa On s.AccountID = sa.ID
                Left Join SubSb subsb On {{0}}.SubSbID = subsb.ID
                Where " + cnd;            

            string sqlSbj2 = $@"Select {{0}}.ID as ID,
                gd.DocDate as BankDocDate, 
                {{0}}.DocNoDetail as BankDocNo, 
                '{typeof(CPaySbjItem).FullName}' as BankClassName, 
                {{0}}.Comments as BankComment, 
                {{0}}.Amount as BankDebit, 
                0 as BankCredit, 
                gd.ID as BankGenericDocID
                From PaySbjItem {{0}}
                Inner Join RcvPay rcvpay On {{0}}.RcvPayID = rcvpay.ID
                Inner Join GenericDoc gd On gd.ID = rcvpay.ID
                Left Join PaySbj s On {{0}}.SbjID = s.ID Left Join Account sa On s.AccountID = sa.ID
                Left Join SubSb subsb On {{0}}.SubSbID = subsb.ID
                Where " + cnd;

            return dbs.Session.CreateSQLQuery(string.Format(sqlSbj, "OBJECT_ALIAS"))
                .SetTimeout(1000)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(CBankRcvPay)))
                .List<CBankRcvPay>().Union(
                        dbs.Session.CreateSQLQuery(string.Format(sqlSbj2, "OBJECT_ALIAS"))
                        .SetTimeout(1000)
                        .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(CBankRcvPay)))
                        .List<CBankRcvPay>())
                       .ToList();
        }
        static List<CBankRcvPay> GetListRcvPayDocSql(DBSession dbs, string cnd)
        {
            // Drops documents that a CPayChqCancel generic document refers to by RefDocID.
            cnd = Condition.Merge(cnd, @"gd.ID NOT IN(Select g.RefDocID from GenericDoc g 
                                                      where g.ClassName='" + typeof(CPayChqCancel).FullName + "')");

                // string.Format fills the class name and the side values 1 and 2 and turns {{0}}
                // into {0}. That placeholder and any in cnd are replaced by OBJECT_ALIAS later.
                // Side 1 gives a debit, Side 2 a credit, and any other side gives zero in both. A
                // document number is shown only when MethodType is 0.
                string sqlRcvPayDoc = string.Format(@"Select {{0}}.ID as ID, 
                gd.DocDate as BankDocDate,
                case when m.MethodType=0 then {{0}}.DocNo else '' end as BankDocNo, 
                '{0}' as BankClassName, 
                {{0}}.Comments as BankComment, 
                case when m.Side = {1} then {{0}}.Amount else 0 end as BankDebit, 
                case when m.Side = {2} then {{0}}.Amount else 0 end as BankCredit, 
                gd.ID as BankGenericDocID
                From RcvPayDoc {{0}} 
                Inner Join GenericDoc gd On {{0}}.DocID = gd.ID
                Left Join RcvPayMethod m On {{0}}.MethodId = m.ID Left Join Account ma On m.AccountID = ma.ID
                Left Join SubSb ba On {{0}}.SubSbID = ba.ID
                Where ", typeof(CRcvPayDoc).FullName, 1, 2) + cnd;


            // SetTimeout(1000) is in seconds for NHibernate queries, as in the other readers.
            return dbs.Session.CreateSQLQuery(string.Format(sqlRcvPayDoc, "OBJECT_ALIAS"))
                .SetTimeout(1000)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(CBankRcvPay)))
                .List<CBankRcvPay>().ToList();
        }
        static List<CBankRcvPay> GetListChqCollectSql(DBSession dbs, string cnd)
        {
            // Collection events (EventType 'C') take their amount and comment from the collected
            // cheque and count as debits. The event's own ID is both ID and BankGenericDocID, and
            // its SubSbID gives the account.
            string sqlChqCollect = $@"Select {{0}}.ID as ID, 
                gd.DocDate as BankDocDate, 
                '' as BankDocNo, 
                '{typeof(CChqCollect).FullName}' as BankClassName,
                c.Comments as BankComment, 
                c.Amount as BankDebit,
                0 as BankCredit, 
                {{0}}.ID as BankGenericDocID 
                From RcvChqEvent {{0}}
                Inner Join GenericDoc gd On {{0}}.ID = gd.ID
                Left Join RcvPayDoc c On {{0}}.ChqID = c.ID
                Left Join SubSb ba On ba.ID = {{0}}.SubSbID
                Where " + Condition.Merge("{0}.EventType='C'", cnd);

            return dbs.Session.CreateSQLQuery(string.Format(sqlChqCollect, "OBJECT_ALIAS"))
                .SetTimeout(1000)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(CBankRcvPay)))
                .List<CBankRcvPay>().ToList();
        }
        static List<CBankRcvPay> GetListPayChqDrawSql(DBSession dbs, string cnd)
        {
            // Excludes cheques whose Status has the DeletedF bit.
            cnd = Condition.Merge(cnd, Condition.MakeNotBitMask("c.Status", ERcvPayDocDueableStatus.DeletedF));

            // Draw events (EventType 'D') count as credits, and the bank account comes through the
            // cheque's deck.
            string sqlPayChqDraw = $@"Select {{0}}.ID as ID,
                gd.DocDate as BankDocDate,
                '' as BankDocNo,
                '{typeof(CPayChqDraw).FullName}' as BankClassName, 
                c.Comments as BankComment, 
                0 as BankDebit, 
                c.Amount as BankCredit, 
                {{0}}.ID as BankGenericDocID
                From PayChqEvent {{0}}
                Inner Join GenericDoc gd On {{0}}.ID = gd.ID
                Left Join RcvPayDoc c On c.ID = {{0}}.ChqID
                Left Join ChqDeck cd On c.ChqDeckID = cd.ID
                Left Join SubSb ba On ba.ID = cd.BankAccountID
                Where " + Condition.Merge("{0}.EventType='D'", cnd);
            
            return dbs.Session.CreateSQLQuery(string.Format(sqlPayChqDraw, "OBJECT_ALIAS"))
                .SetTimeout(1000)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(CBankRcvPay)))
                .List<CBankRcvPay>().ToList();
        }
        #endregion


        #region AutoSetTransactinDiffrence

        /// <summary>
        /// Matches NotSet transaction items in range against unmatched entries and marks each pair
        /// ClearedDiffrence with exactly one related ID. All saves go through one session and are
        /// committed together; it returns the number of pairs stored.
        /// </summary>
        public static int AutoSetTransactinDiffrence(CBankAccount BankAccount, string FromDate, string ToDate)
        {
            int BankAccountID = BankAccount.ID;
            using (var dbs = new DBSession(false))
            {
                IList<CBankTransactionItem> ListBankItems = CBankTransactionItem.GetListByDate(dbs, BankAccountID, EBankTransactionDiffrenceStatus.NotSet, FromDate, ToDate);
                // Already matched entries are excluded here, so an entry cannot be paired twice
                // across runs.
                var ListRcvPay = CBankRcvPay.GetListNotPassed(dbs, BankAccount, FromDate, ToDate);

                Dictionary<CBankTransactionItem, CBankRcvPay> DictCompare = GetRelatedItems(ListBankItems, ListRcvPay);
                int setsCount = 0;
                foreach (KeyValuePair<CBankTransactionItem, CBankRcvPay> item in DictCompare)
                {
                    item.Key.DiffrenceStatus = EBankTransactionDiffrenceStatus.ClearedDiffrence;
                    item.Key.RelatedObjectsID = new int[] { item.Value.ID };
                    item.Key.Save(dbs);
                    setsCount++;
                }
                dbs.Commit();
                return setsCount;
            }
        }
        #endregion

        #region SetManualRelation
        /// <summary>
        /// Links every selected transaction item to all selected entries, many to many, and marks
        /// them ManualDisrifence. It throws before opening a session when either list is null or
        /// empty.
        /// </summary>
        public static void SetManualRelation(IList<CBankRcvPay> rcvPays, IList<CBankTransactionItem> tans)
        {
            if (tans == null || tans.Count() == 0)
                throw new CException("هيچ تراكنش بانكي انتخاب نشده است".Translate());
            if (rcvPays == null || rcvPays.Count() == 0)
                throw new CException("هيچ رسيد حسابداري انتخاب نشده است".Translate());

            using (DBSession dbs = new DBSession(false))
            {
                foreach (var i in tans)
                {
                    // Replaces any earlier relation of the item rather than adding to it.
                    i.RelatedObjectsID = rcvPays.Select(c => c.ID).ToArray();
                    i.DiffrenceStatus = EBankTransactionDiffrenceStatus.ManualDisrifence;
                    i.Save(dbs);
                }
                dbs.Commit();
            }
        }

        #endregion
        /// <summary>
        /// Greedy one-to-one pairing. Transactions are visited by ItemDate ascending, and entries
        /// are tried in BankDocDate order. An exact match needs equal trimmed document numbers and
        /// exactly equal Debit and Credit. Failing that, the first entry with an empty number,
        /// equal amounts and BankDocDate not earlier than ItemDate (string CompareTo) is taken.
        /// </summary>
        public static Dictionary<CBankTransactionItem, CBankRcvPay> GetRelatedItems(IList<CBankTransactionItem> trans, IList<CBankRcvPay> rcvpays)
        {
            Dictionary<CBankTransactionItem, CBankRcvPay> ret = new Dictionary<CBankTransactionItem, CBankRcvPay>();
            // ToList makes a private copy, so the Remove below does not touch the caller's list.
            rcvpays =  rcvpays.OrderBy(x => x.BankDocDate).ToList();
            foreach (var i in trans.OrderBy(x => x.ItemDate))
            {
                // A null DocNo makes the first test false, so such transactions can only take the
                // empty-number fallback. Example: DocNo " 123 " with Debit 500 and Credit 0
                // matches BankDocNo "123" with BankDebit 500 and BankCredit 0.
                var item = rcvpays.FirstOrDefault(x => i.DocNo?.Trim().Equals(x.BankDocNo?.Trim()) == true && i.Debit == x.BankDebit && i.Credit == x.BankCredit)
                    ?? rcvpays.FirstOrDefault(x => CalrenorOther.Empty(x.BankDocNo) && i.Debit == x.BankDebit && i.Credit == x.BankCredit && x.BankDocDate.CompareTo(i.ItemDate) >= 0);
                if (item != null)
                {
                    // Removing the entry stops a later transaction with the same amounts from
                    // taking it.
                    rcvpays.Remove(item);
                    ret.Add(i, item);
                }
            }
            return ret;
        }

        /// <summary>
        /// Resets every transaction item whose RelatedDocIDs contains docID. Padding with commas
        /// makes "5,12,30" become ",5,12,30,", which matches '%,12,%' but not docID 2 or 112. All
        /// related IDs of those items are cleared, not only docID, and saving goes through the
        /// caller's session with no commit here.
        /// </summary>
        public static void ClearRelationToTransaction(NHibernate.ISession s, int docID)
        {
            var list = CBankTransactionItem.GetList<CBankTransactionItem>(s, "(',' + RTRIM({0}.RelatedDocIDs) + ',') LIKE '%," + docID.ToString() + ",%'");
            if (list != null && list.Count > 0)
            {
                foreach (var i in list)
                {
                    i.RelatedObjectsID = null;
                    i.DiffrenceStatus = EBankTransactionDiffrenceStatus.NotSet;
                    i.Save(s);
                }      
            }
        }
    }
}
