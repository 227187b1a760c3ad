/*
 * Stores one bank statement line for a bank account: a debit or credit amount, date, document
 * number, reconciliation status and a comma-separated list of related document IDs that ties
 * matched lines together. Static helpers load lines by account, status and date range, set status
 * in bulk, and delete lines while resetting the status of lines that share related IDs. They also
 * save edited and deleted lines in one session. Changing Debit or Credit on a passed line sends it
 * back to NotPassed on update and clears its related IDs. Saving with deletions refuses to delete
 * lines that have a derived document and lists those documents.
 */
namespace Solvorio.Kernel
{
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Get-or-new matching uses ItemDate and DocNo, overwrites on conflict and matches exactly.
    /// </summary>
    [GetOrNewAttribute("ItemDate,DocNo", "ItemDate,DocNo,Debit,Credit", EGetOrNewConflictOptions.Overwrite, EGetOrNewMatchOptions.Exact)]
    public class CBankTransactionItem : CPersistable, ILoggable
    {
        public CBankAccount BankAccount { get; set; }
        /// <summary>
        /// Requires BankAccount to be set; a null account makes this throw NullReferenceException.
        /// </summary>
        public string BankAccountNo => BankAccount.BankAccountNo;

        public long SubSbCode { get; set; }

        public long ProjectCode { get; set; }

        public long CenterCode { get; set; }

        public string ItemDate { get; set; }

        public string DocNo { get; set; }

        public CGenericDoc DerivedDoc { get; set; }
        /// <summary>
        /// Yields 0 when the line has no derived document.
        /// </summary>
        public int DerivedDocNo => DerivedDoc?.DocNo ?? 0;

        public string Comment { get; set; }

        public string DiffrenceStatusTitle => CalrenorOther.GetEnumDescription<EBankTransactionDiffrenceStatus>(DiffrenceStatus);

        public double Debit { get; set; }

        public double Credit { get; set; }

        /// <summary>
        /// Credit 500 with Debit 0 gives true, while equal amounts give false.
        /// </summary>
        public bool IsCredit => Credit - Debit > 0;

        /// <summary>
        /// BsdDocID of checks from different departments with different pays (and going to cash) that recorded with one row in the bank statement will be saved here.
        /// </summary>
        public string RelatedDocIDs { get; set; }

        /// <summary>
        /// Array view over RelatedDocIDs: reading "3,8" gives {3, 8}, and an empty string gives an
        /// empty array. Setting null stores "", so later reads return an empty array.
        /// </summary>
        public int[] RelatedObjectsID
        {
            get => StringToIntArray<int>(RelatedDocIDs);
            set => RelatedDocIDs = string.Join(",", value ?? new int[] { });
        }

        /// <summary>
        /// Splits on the separator and converts each piece with the TypeConverter for T; for
        /// example, "4,9" with int gives {4, 9}.
        /// </summary>
        public static T[] StringToIntArray<T>(string xSplitedtext, char xSeprator = ',')
        {
            if (xSplitedtext.Empty())
                return new T[] { };
            string[] srtArray = xSplitedtext.Split(new[] { xSeprator });
            T[] vResult = new T[srtArray.Length];
            TypeConverter _conv = TypeDescriptor.GetConverter(typeof(T));
            for (int i = 0; i < srtArray.Length; i++)
                vResult[i] = (T)_conv.ConvertFromString(srtArray[i]);
            return vResult;
        }

        /// <summary>
        /// New lines start as NotPassed.
        /// </summary>
        public EBankTransactionDiffrenceStatus DiffrenceStatus { get; set; } = EBankTransactionDiffrenceStatus.NotPassed;

        public EBankTransactionType TransactionType { get; set; }
        public string TransactionTypeTitle => CalrenorOther.GetEnumDescription<EBankTransactionType>(TransactionType);

        #region ILoggable Members

        public string LogSystem => "Kernel";
        public string LogDocTitle => Resource.CalrenorExtensionMethods.Translate("تراكنش بانكي");
        public string LogDocDate => ItemDate;
        public long LogDocNo => ID;

        public override string LogDescription => "تراكنش شماره: " + DocNo + "-" + ItemDate + " بانك: " + BankAccount.Dsc; // شناسه سند
        #endregion ILoggable Members

        #region NH

        /// <summary>
        /// Before an update, a line that is AutoPassed or ManulPassed and whose Credit or Debit
        /// changed loses its related IDs and goes back to NotPassed. A match therefore never
        /// survives an amount change, and lines in other statuses are left alone.
        /// </summary>
        public override LifecycleVeto OnUpdate(ISession s)
        {
            if (DiffrenceStatus == EBankTransactionDiffrenceStatus.AutoPassed || DiffrenceStatus == EBankTransactionDiffrenceStatus.ManulPassed)
                if (IsDirty("Credit")//Check changed arrt
                    || IsDirty("Debit"))
                {
                    // This transaction should be returned to NotPassed status
                    RelatedObjectsID = null;
                    DiffrenceStatus = EBankTransactionDiffrenceStatus.NotPassed;
                }

            return base.OnUpdate(s);
        }

        #endregion NH

        /// <summary>
        /// Throws on the first broken rule. Debit 100 with Credit 0 passes, Debit 0 with Credit 0
        /// fails, and Debit 100 with Credit 50 fails.
        /// </summary>
        public void Validate()
        {
            if (ItemDate.Empty())
                throw new CException(Resource.CalrenorExtensionMethods.Translate("تاريخ تراكنش وارد نشده"));

            if (!CalrenorDateTime.ValidDate(ItemDate))
                throw new CException(Resource.CalrenorExtensionMethods.Translate("تاريخ تراكنش \"{0}\" صحيح نيست", ItemDate));

            if (Debit == 0 && Credit == 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("مبلغ بدهكار يا بستانكار را وارد كنيد"));

            if (Debit > 0 && Credit > 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("بدهكار و بستانكار هر دو با هم نمي توانند مبلغ داشته باشند"));
        }

        /// <summary>
        /// Overload that opens its own session and closes it in finally after the query.
        /// </summary>
        public static IList<CBankTransactionItem> GetListByDate(int BankAccountId, EBankTransactionDiffrenceStatus DiffrenceStatus = 0, string FromDate = null, string ToDate = null)
        {
            DBSession dbs = new DBSession(true, true);
            try
            {
                return GetListByDate(dbs, BankAccountId, DiffrenceStatus, FromDate, ToDate);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Filters by account, status (numeric 0 when omitted) and the optional ItemDate range,
        /// with the newest ItemDate first.
        /// </summary>
        public static IList<CBankTransactionItem> GetListByDate(DBSession dbs, int BankAccountId, EBankTransactionDiffrenceStatus DiffrenceStatus = 0, string FromDate = null, string ToDate = null)
        {
            return GetList<CBankTransactionItem>(dbs, Condition.Merge(Condition.MakeNumeric("{0}.BankAccount.ID", BankAccountId), Condition.MakeNumeric("{0}.DiffrenceStatus", (int)DiffrenceStatus), Condition.Make("{0}.ItemDate", FromDate, ToDate)) + " Order by {0}.ItemDate desc");
        }

        /// <summary>
        /// A null or empty list throws before any session is opened. Every line clears its related
        /// IDs, takes the new status and is saved in one session, which is committed once after the
        /// loop. If a save throws, Commit is not reached and the session is still closed.
        /// </summary>
        public static void SetStatus(EBankTransactionDiffrenceStatus Status, IList<CBankTransactionItem> currentTransactions)
        {
            if (currentTransactions == null || currentTransactions.Count == 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("هيچ تراكنش بانكي انتخاب نشده است"));

            DBSession xDbs = new DBSession(false, true);
            try
            {
                foreach (var item in currentTransactions)
                {
                    item.RelatedObjectsID = null;
                    item.DiffrenceStatus = Status;
                    item.Save(xDbs);
                }
                xDbs.Commit();
            }
            finally
            {
                xDbs.Close();
            }
        }

        /// <summary>
        /// Each line is reloaded first and skipped if it no longer exists. Lines sharing its
        /// related IDs are collected before the delete and then reset to NotPassed, keeping their
        /// own related IDs. Deletes and saves here use their default session rather than one shared
        /// session.
        /// </summary>
        public static void MultiDelete(IList<CBankTransactionItem> BankTransactions)
        {
            if (BankTransactions == null)
                return;

            foreach (CBankTransactionItem lItem in BankTransactions)
            {
                CBankTransactionItem aItem = lItem.Reload() as CBankTransactionItem;
                if (aItem != null)
                {
                    IList<CBankTransactionItem> relatedTransactions = aItem.GetRelatedItem();
                    aItem.Delete();
                    if (relatedTransactions != null) // remove state of related transactions
                        for (int k = 0; k < relatedTransactions.Count; k++)
                        {
                            relatedTransactions[k].DiffrenceStatus = EBankTransactionDiffrenceStatus.NotPassed;
                            relatedTransactions[k].Save();
                        }
                }
            }
        }

        /// <summary>
        /// All given lines must belong to one bank account, otherwise this throws. Null or empty
        /// input is returned unchanged. Returns the account's lines that were selected or share any
        /// related ID with the selection. For example, a selected line with "3,8" also pulls in
        /// another line holding "8".
        /// </summary>
        public static IList<CBankTransactionItem> GetAllRelatedItems(IList<CBankTransactionItem> trs)
        {
            if (trs == null || trs.Count == 0)
                return trs;
            int bankID = trs.First().BankAccount.ID;
            if (trs.Any(x => x.BankAccount.ID != bankID))
                throw new CException("تراكنش ها متعلق به يك بانك نيستند");

            var allTrs = GetList<CBankTransactionItem>(Condition.MakeNumeric("{0}.BankAccount", bankID), false);
            if (allTrs == null)
                return null;
            int[] ids = trs.Select(c => c.ID).ToArray();
            var relatedIds = trs.SelectMany(c => c.RelatedObjectsID)?.Distinct()?.ToList(); // Unique checl ids which were grouped in one row
            return (from c in allTrs
                    where ids.Contains(c.ID) || c.RelatedObjectsID.Any(d => relatedIds.Contains(d))
                    select c).ToList();
        }

        /// <summary>
        /// Returns null when this line has no related IDs. Otherwise it loads the other lines of
        /// the same account, excluding itself, and keeps those sharing at least one ID.
        /// </summary>
        public IList<CBankTransactionItem> GetRelatedItem()
        {
            if (RelatedObjectsID.Count() == 0)
                return null;

            var all = GetList<CBankTransactionItem>(Condition.Merge(Condition.MakeNumeric("{0}.BankAccount", BankAccount.ID),
                                                                   Condition.MakeNumericNotEqual("{0}", ID)
                                                                      ), false).ToList();
            int[] relatedIds = RelatedObjectsID;
            return all.Where(c => c.RelatedObjectsID.Any(d => relatedIds.Contains(d))).ToList();
        }

        /// <summary>
        /// Runs the session overload inside RunWithDBSession and commits only when it returns true.
        /// </summary>
        public static bool SaveItems(List<CBankTransactionItem> xBankTransactionItem, List<CBankTransactionItem> xDeletedList)
        {
            return CalrenorOther.RunWithDBSession(dbs =>
            {
                var result = SaveItems(xBankTransactionItem, xDeletedList,dbs);
                if (result)
                    dbs.Commit();

                return result;
            },false);
        }
        /// <summary>
        /// Saves every edited line first, then deletes each removed line that still exists and has
        /// no derived document. Lines with a derived document are skipped and their
        /// DocDescriptionDate is collected, and an exception listing them is thrown after the loop.
        /// Because of that throw, the outer overload never reaches its Commit.
        /// </summary>
        public static bool SaveItems(List<CBankTransactionItem> xBankTransactionItem, List<CBankTransactionItem> xDeletedList,DBSession xDbs)
        {
            try
            {
                foreach (var item in xBankTransactionItem)
                {
                    item.Save(xDbs);
                }
                var invoicDocNoList = "";
                foreach (var item in xDeletedList)
                {
                    var obj = GetX<CBankTransactionItem>(xDbs, item.ID);
                    if ((obj?.DerivedDoc?.ID ?? 0) > 0) // does not derived to invoice check any more
                    {
                        invoicDocNoList += obj.DerivedDoc?.DocDescriptionDate + " , ";
                        continue;
                    }
                    if (obj != null)
                        obj.Delete(xDbs);
                }
                if (!invoicDocNoList.Empty())
                    throw new Exception("برخی از تراکنش\u200Cهای انتخاب\u200Cشده قبلاً به فاکتور فروش تبدیل شده\u200Cاند. لطفاً ابتدا فاکتورهای زیر را حذف کنید: (" + invoicDocNoList + ")");
                return true;

            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception carrying only the message, so the original
                // exception type and stack trace are not passed on.
                throw new Exception(ex.Message);
            }
        }
    }
}
