/*
 * Builds TTMS control lists by loading TTMS records of selected chapters for a document-date
 * range, running validators that append messages to each record's ErrorText, and returning the
 * records or persons that failed. The Detect* methods are the shared validators: each calls
 * AddErrorText per problem and reports failure as a non-empty ErrorText. The loaders hand
 * per-record or per-chapter work to tasks or thread-pool items, and they block until all of it
 * finishes before returning. GetControlAccountsViewModel instead lists journal items in a date
 * range that have no TTMS record and are not flagged NoTTMS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Book;
using Solvorio.Person;
using Solvorio.Resource;
using NHibernate.Util;

using System.IO;
using Condition = Solvorio.Common.Condition;


namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        private bool _onlyNotReported;
        private double LargeAmountAggregate;

        /// <summary>
        /// chapters is a bit mask of ETTMSChapter, and only the Sale, Purchase, Rent,
        /// ContractIn_LongTime and ContractOut_LongTime bits are tested. Each selected chapter
        /// loads its records and validates every record on its own task, collecting the failing
        /// ones. With the default chapters = 0 no bit matches, so an empty list comes back.
        /// </summary>
        public static List<CTTMSBase> GetControlDefendTTMS(string FromDate, string ToDate,
            string AccountsCnd = null, string PlacesCnd = null, string SubSbsCnd = null,
            string ProjectsCnd = null, string CentersCnd = null, int chapters = 0)
        {
            var result = new List<CTTMSBase>();
            var tasks = new List<Task>();

            // Date-range condition on the generic document date, kept with a {0} placeholder for
            // the entity path and shared by every chapter query below.
            var dateCnd = Condition.Make("{0}.GenericDoc.DocDate", FromDate, ToDate);

            if ((chapters & (int)ETTMSChapter.Sale) != 0)
            {
                var TTMSSaleList = CPersistable.GetList<CTTMSSale>(dateCnd);
                foreach (var x in TTMSSaleList)
                {
                    // One task per record. In C# 5 and later the foreach variable x is fresh on
                    // each iteration, so each lambda sees its own record. result is shared by all
                    // tasks, so every Add happens under lock(result).
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        // checkPerson is false, so only the record's own fields are validated and
                        // the person-level checks are skipped.
                        if (DetectSalePurchaseTTMSInfoError(x, false))
                            lock (result)
                                result.Add(x);
                    }));
                }
            }

            if ((chapters & (int)ETTMSChapter.Purchase) != 0)
            {
                var TTMSPurchaseList = CPersistable.GetList<CTTMSPurchase>(dateCnd);
                foreach (var x in TTMSPurchaseList)
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectSalePurchaseTTMSInfoError(x, false))
                            lock (result)
                                result.Add(x);
                    }));
            }

            if ((chapters & (int)ETTMSChapter.Rent) != 0)
            {
                var TTMSRentList = CPersistable.GetList<CTTMSRent>(dateCnd);
                foreach (var x in TTMSRentList)
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectRentError(x))
                            lock (result)
                                result.Add(x);
                    }));
            }

            if ((chapters & (int)ETTMSChapter.ContractIn_LongTime) != 0)
            {
                var TTMSContractInList = CPersistable.GetList<CTTMSContractIn>(dateCnd);
                foreach (var x in TTMSContractInList)
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectContractIn(x))
                            lock (result)
                                result.Add(x);
                    }));
            }

            if ((chapters & (int)ETTMSChapter.ContractOut_LongTime) != 0)
            {
                var TTMSContractOutList = CPersistable.GetList<CTTMSContractOut>(dateCnd);
                foreach (var x in TTMSContractOutList)
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectContractOut(x))
                            lock (result)
                                result.Add(x);
                    }));
            }

            // Blocks until every validation task has ended. If any task threw, WaitAll raises an
            // AggregateException instead of returning the list.
            Task.WaitAll(tasks.ToArray());
            return result;
        }

        /// <summary>
        /// Returns the distinct persons appearing in TTMS records of the chosen chapters within the
        /// date range, with chapter 0 meaning all eight chapters. The full personCnd (type, tax
        /// flag, IDs) is applied only to sales. The other chapters filter only by PersonIDs, each
        /// on its own person path.
        /// </summary>
        public static List<IPerson> GetControlPersonInTTMS(string startDocDate, string endDocDate, int chapter,
            bool isAggregateSmallAmounts, string PersonIDs, EPersonType PersonType, bool? PersonHasTaxGov,
            string xBaseDirectory = "")
        {
            var result = new List<IPerson>();
            // Each optional part is null when not requested: PersonType None adds no type filter
            // and a null PersonHasTaxGov adds no tax filter. isnull(HasTaxGov, 0) makes an unset
            // flag match the false case.
            var personCnd = Condition.Merge(
                PersonType != EPersonType.None ? Condition.MakeNumeric("{0}.PersonType", (int)PersonType, false) : null,
                PersonHasTaxGov == null
                    ? null
                    : Condition.MakeNumeric(@"isnull({0}.HasTaxGov, 0)", PersonHasTaxGov.Value ? 1 : 0),
                Condition.MakeIn("{0}", PersonIDs)
            );

            var dateCnd = Condition.Merge(Condition.Make("ttms.GenericDoc.DocDate", startDocDate, endDocDate));
            // count must equal the number of chapter branches that will run below, because it
            // seeds the CountdownEvent and each branch signals exactly once. Example: chapter =
            // Sale | Rent gives count 2, and chapter 0 runs all eight branches, hence 8. If a bit
            // test here and a branch condition below disagree, Wait either never returns or Signal
            // throws.
            var count = 0;

            if (chapter == 0)
                count = 8;
            else
            {
                if ((chapter & (int)ETTMSChapter.Sale) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.Purchase) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.Import) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.Export) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.ContractIn_LongTime) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.ContractOut_LongTime) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.Rent) != 0)
                    count++;
                if ((chapter & (int)ETTMSChapter.EstateActivity) != 0)
                    count++;
            }

            // One session serves all chapter queries. The queries run synchronously on this
            // thread, and only the copying of persons into result is queued.
            var session = new DBSession(false, true);

            try
            {
                // An empty base directory falls back to the application's base directory when
                // locating TTMS.mdb.
                if (xBaseDirectory.Empty())
                    xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                var ttmsSrcPath = System.IO.Path.Combine(xBaseDirectory, "TTMS.mdb");

                var ttmsSrcFile = new FileInfo(ttmsSrcPath);

                // Counts down once per queued work item; complete.Wait() below returns only after
                // every branch has called Signal.
                var complete = new CountdownEvent(count);

                if ((chapter & (int)ETTMSChapter.Sale) != 0 || chapter == 0)
                {
                    // personCnd.Format fills its {0} with the sale's person path. Grouping by
                    // Person and IsSumTotal and keeping the first row leaves one sale per person
                    // and summary-flag pair, so a person with many sales is copied only once or
                    // twice.
                    var list = session.GetList<CTTMSSale>("From CTTMSSale ttms where " +
                                                          dateCnd.Merge(personCnd.Format("ttms.Person"))
                    ).GroupBy(c => new { c.Person, c.IsSumTotal }).Select(c => c.First()).ToList();

                    // The work item only copies the already loaded persons and then signals.
                    // Signal sits at the end, so the countdown drops only after the whole list is
                    // copied.
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                if ((chapter & (int)ETTMSChapter.Purchase) != 0 || chapter == 0)
                {
                    var list = session.GetList<CTTMSPurchase>("From CTTMSPurchase ttms where " + dateCnd.Merge(
                             Condition.MakeIn("ttms.Person.ID", PersonIDs))
                    ).ToList();


                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }


                if ((chapter & (int)ETTMSChapter.ContractIn_LongTime) != 0 || chapter == 0)
                {
                    // The alias "ttms" is turned back into the {0} placeholder, so GetListFull can
                    // apply its own entity path to the date condition.
                    var list = CTTMSContractIn.GetListFull(session, dateCnd.Replace("ttms", "{0}"), PersonIDs);

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                if ((chapter & (int)ETTMSChapter.ContractOut_LongTime) != 0 || chapter == 0)
                {
                    // Contract-out rows are filtered on the contract's PersonSide rather than on a
                    // Person property of the record.
                    var list = session.GetList<CTTMSContractOut>("From CTTMSContractOut ttms where " + dateCnd.Merge(
                             Condition.MakeIn("Contract.PersonSide.ID", PersonIDs))
                    ).ToList();

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                if ((chapter & (int)ETTMSChapter.Import) != 0 || chapter == 0)
                {
                    var list = session.GetList<CTTMSImport>("From CTTMSImport ttms where " +
                                                            dateCnd.Merge(
                                                                Condition.MakeIn("ttms.Person.ID", PersonIDs))
                    );

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                if ((chapter & (int)ETTMSChapter.Export) != 0 || chapter == 0)
                {
                    var list = session.GetList<CTTMSExport>("From CTTMSExport ttms where " + dateCnd.Merge(
                             Condition.MakeIn("ttms.Person.ID", PersonIDs))
                    );

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                if ((chapter & (int)ETTMSChapter.Rent) != 0 || chapter == 0)
                {
                    // Rent rows are filtered through the rental's person, not a Person property of
                    // the record itself.
                    var list = session.GetList<CTTMSRent>("From CTTMSRent ttms where " + dateCnd.Merge(
                             Condition.MakeIn("ttms.Rental.Person.ID", PersonIDs))
                    );

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                if ((chapter & (int)ETTMSChapter.EstateActivity) != 0 || chapter == 0)
                {
                    var list = session.GetList<CTTMSEstateActivity>("From CTTMSEstateActivity ttms where " + dateCnd.Merge(
                             Condition.MakeIn("ttms.Person.ID", PersonIDs))
                    );

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        foreach (var x in list)
                            result.Add(x.Person);

                        complete.Signal();
                    });
                }

                // All queries have finished loading by this point, and the queued items only walk
                // the loaded lists. Wait then blocks until the countdown reaches zero.
                session.Close();
                complete.Wait();

                // Distinct removes persons repeated across records and chapters, using IPerson's
                // equality.
                return result.Distinct().ToList();
            }
            finally
            {
                // Also runs when a query or Wait throws, so the session is closed on every exit
                // path.
                session.Close();
            }
        }

        /// <summary>
        /// Checks every person: each one is wrapped in a throwaway CTTMSSale with IsSumTotal false,
        /// so the sale person validator can run. The persons whose check fails are returned. Each
        /// person is validated on its own task, and result is guarded by a lock.
        /// </summary>
        public static List<IPerson> GetControlPerson(string xBaseDirectory = "")
        {
            var result = new List<IPerson>();
            if (xBaseDirectory.Empty())
                xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            var ttmsSrcPath = System.IO.Path.Combine(xBaseDirectory, "TTMS.mdb");
            var ttmsSrcFile = new FileInfo(ttmsSrcPath);

            // These CTTMSSale objects exist only in memory as carriers for DetectSalePersonErrors;
            // nothing here saves them.
            var list = CPersistable.GetList<IPerson>()?.Select(c => new CTTMSSale
            {
                Person = c,
                IsSumTotal = false
            })?.ToList();

            var tasks = new List<Task>();
            foreach (var x in list)
            {
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    if (DetectSalePersonErrors(x, false))
                        lock (result)
                            result.Add(x.Person);
                }));
            }

            // Waits for all person checks. A failing check surfaces as an AggregateException.
            Task.WaitAll(tasks?.ToArray());

            return result.Distinct().ToList();
        }

        /// <summary>
        /// chapter is compared by equality, not as a bit mask. Only Import, Export or 0 (both) load
        /// anything, and a combined value such as Import | Export matches neither branch.
        /// Validation here runs sequentially, so result needs no lock.
        /// </summary>
        public static List<CTTMSBase> GetControlTTMS(string startDocDate, string endDocDate,
            ETTMSChapter chapter = 0, string xBaseDirectory = "")
        {
            var result = new List<CTTMSBase>();

            var dateCnd = Condition.Merge(Condition.Make("ttms.GenericDoc.DocDate", startDocDate, endDocDate));

            var session = new DBSession(false, true);
            try
            {
                if (xBaseDirectory.Empty())
                    xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                var ttmsSrcPath = System.IO.Path.Combine(xBaseDirectory, "TTMS.mdb");


                var ttmsSrcFile = new FileInfo(ttmsSrcPath);

                if (chapter == ETTMSChapter.Import || chapter == 0)
                {
                    var ImportList
                        = session.GetList<CTTMSImport>("From CTTMSImport ttms where " + dateCnd);

                    // Each import row is checked against the TTMS.mdb file info, and only the rows
                    // that fail are kept.
                    ImportList?.ForEach(x =>
                    {
                        if (DetectImportErrors(x, ttmsSrcFile))
                            result.Add(x);
                    });
                }

                if (chapter == ETTMSChapter.Export || chapter == 0)
                {
                    var ExportList
                        = session.GetList<CTTMSExport>("From CTTMSExport ttms where " + dateCnd);

                    ExportList?.ForEach(x =>
                    {
                        if (DetectExportErrors(x, ttmsSrcFile))
                            result.Add(x);
                    });
                }

                // Distinct uses the records' equality to drop duplicates before returning.
                return result.Distinct().ToList();
            }
            finally
            {
                session.Close();
            }
        }

        /// <summary>
        /// Lists journal items in the date range that still lack a TTMS record, projected to
        /// ViewModel rows for review. Each filter string is re-aliased with Format. An empty
        /// account filter is replaced by accounts whose TTMSChapterType is greater than 0.
        /// </summary>
        public static IList<ViewModel> GetControlAccountsViewModel(string FromDate, string ToDate,
            string AccountsCnd = null, string PlacesCnd = null, string SubSbsCnd = null,
            string ProjectsCnd = null, string CentersCnd = null, int chapters = 0)
        {
            AccountsCnd = AccountsCnd.Format("acc");
            AccountsCnd = !AccountsCnd.Empty()
                ? AccountsCnd
                : "acc.ID In (Select ac.ID From CAccount ac where ac.TTMSChapterType  > 0)";
            PlacesCnd = PlacesCnd.Format("plc");
            CentersCnd = CentersCnd.Format("center");
            ProjectsCnd = ProjectsCnd.Format("project");
            SubSbsCnd = SubSbsCnd.Format("subsb");
            var param = new QueryParam();
            // {0} stands for the journal-item alias. isnull(x,'')+'' and isnull(acc.Code,0)+0 turn
            // missing names and codes into empty text or zero, so optional columns never come back
            // null.
            param.Select =
                "gd.ID As ID, {0}.Debit As Debit, {0}.Credit As Credit, gd.DocNo As DocNo, gd.DocDate As DocDate, \r\n" +
                "                    gd.DocStatus As DocStatus, isnull(plc.Name,'')+'' As Place, creator.Name As CreatorName, \r\n" +
                "                    editor.Name As EditorName, confirmer.Name As ConfirmerName, observer.Name As ObserverName, \r\n" +
                "                    {0}.Dsc As Comments,subsb.Code as SubSbCode,isnull(subsb.Name,'')+'' as SubSbName ,\r\n" +
                "                     isnull(acc.Code,0)+0 as AccountCode,isnull(acc.Name,'')+'' as AccountName,\r\n" +
                "                     isnull(project.Name,'')+'' As Project, isnull(center.Name,'')+'' As Center";
            // The journal, document and account are inner joins, so an item lacking one is
            // dropped. Place, center, project, sub-ledger and the user roles are left joins, so
            // items without them are still listed.
            param.Join =
                "join {0}.Journal j join j.GenericDoc gd join {0}.Account acc left join {0}.Place plc\r\n" +
                "                         left join {0}.Center center left join {0}.Project project left join {0}.SubSb subsb\r\n" +
                "                    left join gd.Creator creator left join gd.Confirmer confirmer left join gd.Editor editor left join gd.Observer observer";

            // Keeps items with no linked TTMS, a NoTTMS flag that is null or 0, document kind 1
            // and a date in the range, plus any caller filters. The ORDER BY is appended after the
            // merged condition and sorts by date, then document number.
            param.Condition = Condition.Merge(
                "{0}.TTMS is Null",
                Condition.MakeNumeric("isNull({0}.NoTTMS, 0)", 0, false),
                Condition.MakeDocKind("gd.DocKind", 1),
                Condition.Make("gd.DocDate", FromDate, ToDate),
                AccountsCnd, PlacesCnd, SubSbsCnd, CentersCnd, ProjectsCnd
            ) + " order by gd.DocDate, gd.DocNo";

            return CPersistable.GetList<ViewModel, CJournalItem>(param);
        }

        /// <summary>
        /// Messages are appended to whatever ErrorText already holds; unlike DetectExportErrors,
        /// there is no reset first. A sum-total row whose person is null or real returns false at
        /// once, even if the amount message was just added.
        /// </summary>
        public static bool DetectSalePurchaseTTMSInfoError(CTTMSTransaction x, bool checkPerson = true)
        {
            if (x.Amount == 0)
                x.AddErrorText("مبلغ تعيين نشده است.");

            if (x.IsSumTotal && (x.Person == null || x.Person.IsReal))
                return false;
            // A sum-total row for a legal person gets a message, and checking continues.
            if (x.IsSumTotal && x.Person != null && x.Person.IsLegal == true)
                x.AddErrorText("معاملات كمتر از حد نصاب براي اشخاص حقوقي مجاز نيست.");

            // An empty title and a one-character title each get their own message, so only one of
            // the two can be added.
            if (x.GoodTypeTitle.Empty())
                x.AddErrorText("نام كالا خالي است.");
            else if (x.GoodTypeTitle.Length < 2)
                x.AddErrorText("نام كالا نبايد كمتر از دو حرف باشد.");

            if (x.GoodType == ECTTMSGoodType.None)
                x.AddErrorText("گروه كالا تعيين نشده است.");

            // A missing person adds one message. Otherwise, when checkPerson is set, the record's
            // runtime type picks the purchase or sale person validator, and that person's
            // ErrorText is copied into the record.
            if (x.Person == null)
                x.AddErrorText("طرف معامله مشخص نشده است.");
            else if (checkPerson)
            {
                if (x is CTTMSPurchase purchase && DetectPurchasePersonErrors(purchase, false))
                    x.AddErrorText(purchase.Person.ErrorText);
                else if (x is CTTMSSale sale && DetectSalePersonErrors(sale, false))
                    x.AddErrorText(sale.Person.ErrorText);
            }

            return !x.ErrorText.Empty();
        }

        /// <summary>
        /// A missing Rental adds a single message and nothing else is checked. Otherwise the
        /// contract number, date, type and usage type are required. The property details are
        /// required only for the usage types listed in the condition below.
        /// </summary>
        public static bool DetectRentError(CTTMSRent x)
        {
            if (x.Rental == null)
                x.AddErrorText("قرارداد تعيين نشده است");
            else
            {
                if (x?.Rental.ContractNo.Empty() == true)
                    x.AddErrorText("شماره قرارداد وارد نشده");
                if (x?.Rental.ContractDate.Empty() == true)
                    x.AddErrorText("تاريخ قرارداد وارد نشده");
                if (x.Rental.ContractType == ECTTMSRentContractType.None)
                    x.AddErrorText("نوع قرارداد وارد نشده");
                if (x.Rental.KarbariType == ECTTMSRentKarbariType.None)
                    x.AddErrorText("نوع كاربري وارد نشده");
                if (x.Rental.KarbariType == ECTTMSRentKarbariType.Commercial ||
                    x.Rental.KarbariType == ECTTMSRentKarbariType.Educational ||
                    x.Rental.KarbariType == ECTTMSRentKarbariType.Health ||
                    x.Rental.KarbariType == ECTTMSRentKarbariType.Industrial ||
                    x.Rental.KarbariType == ECTTMSRentKarbariType.Agriculture ||
                    x.Rental.KarbariType == ECTTMSRentKarbariType.Culture ||
                    x.Rental.KarbariType == ECTTMSRentKarbariType.Other)
                {
                    if (x.Rental.BuildingUsageType.Empty())
                        x.AddErrorText("نوع استفاده وارد نشده");
                    if (x.Rental.State.Empty())
                        x.AddErrorText("استان ملك وارد نشده");
                    if (x.Rental.City.Empty())
                        x.AddErrorText("شهر ملك وارد نشده");
                    if (x.Rental.Address.Empty())
                        x.AddErrorText("ادرس ملك وارد نشده");
                    if (x.Rental.MainRegistedPlak.Empty())
                        x.AddErrorText("پلاك ثبتي اصلي وارد نشده");
                    if (x.Rental.SubRegistedPlak.Empty())
                        x.AddErrorText("پلاك ثبتي فرعي وارد نشده");
                    // The city lookup uses the record's own State and City, not the rental's, and
                    // is skipped when either is empty. A city code that converts to 0 is reported
                    // as a wrong city name.
                    if (!x.State.Empty() && !x.City.Empty())
                    {
                        var zoneTitle = "";
                        if (Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.State, x.City, ref zoneTitle)) == 0)
                            x.AddErrorText("نام شهر صحيح نيست");
                    }
                }
            }
            return !x.ErrorText.Empty();
        }

        public static bool DetectContractIn(CTTMSContractIn x)
        {
            // Season is the month divided by 3 and rounded up: months 1–3 give 1 and 10–12 give 4.
            // Example: a document in month 3 (season 1) with confirmation in month 4 (season 2)
            // adds the message. Only seasons are compared, so the same season in different years
            // passes.
            var docDateSeason = Math.Ceiling((double)x.DocDate.ToMonth() / 3);
            var contractSeason = Math.Ceiling((double)x.ContractBillConfrimDate.ToMonth() / 3);

            if (docDateSeason != contractSeason)
                x.AddErrorText(ResourceMgr.Instance().GetString("تاريخ سند و تاريخ تاييد كارفرما در يك فصل نمي باشد"));

            return !x.ErrorText.Empty();
        }

        /// <summary>
        /// Same season comparison as DetectContractIn, applied to the contract-out record's
        /// document and confirmation dates.
        /// </summary>
        public static bool DetectContractOut(CTTMSContractOut x)
        {
            var docDateSeason = Math.Ceiling((double)x.DocDate.ToMonth() / 3);
            var contractSeason = Math.Ceiling((double)x.ContractBillConfrimDate.ToMonth() / 3);

            if (docDateSeason != contractSeason)
                x.AddErrorText(ResourceMgr.Instance().GetString("تاريخ سند و تاريخ تاييد كارفرما در يك فصل نمي باشد"));

            return !x.ErrorText.Empty();
        }

        /// <summary>
        /// ErrorText is reset first, so each call reports only this run's findings. Declared
        /// exports need the customs date, a non-zero number, and evaluation and exit customs codes
        /// of exactly five characters when written as text. Example: 12345 passes and 1234 fails.
        /// Export and Other check the location only when CountryCode is empty. Any other sale type
        /// gets one message asking for the type.
        /// </summary>
        public static bool DetectExportErrors(CTTMSExport export, FileInfo ttmsSrcFile = null)
        {
            export.ResetErrorText();
            if (export.ExportSaleType == ECTTMSExportSaleType.Dclared)
            {
                if (export.CuretageDate.Empty())
                    export.AddErrorText("تاريخ کوتاژ اظهارنامه گمرکي");
                if (export.CuretageNO == 0)
                    export.AddErrorText("شماره کوتاژ اظهارنامه گمرکي");

                if ((export.EvaluationCustomsCode.ToString() ?? "").Length != 5)
                    export.AddErrorText("کد گمرک محل ارزيابي");
                if ((export.InputOutputCustomsCode.ToString() ?? "").Length != 5)
                    export.AddErrorText("کد گمرک خروجي");
            }
            else if (export.ExportSaleType == ECTTMSExportSaleType.Export ||
                     export.ExportSaleType == ECTTMSExportSaleType.Other)
            {
                // With no country code, the state and city must both be present and resolve to a
                // non-zero city code, and a delivery address is required.
                if (export.CountryCode.Empty())
                {
                    if (!export.State.Empty() && !export.City.Empty())
                    {
                        var zoneTitle = "";
                        if (Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(export.State, export.City, ref zoneTitle)) ==
                            0)
                            export.AddErrorText(@" استان و شهر");
                    }
                    else
                        export.AddErrorText(@" استان و شهر");
                    if (export.DeliverAddress.Empty())
                        export.AddErrorText(@"آدرس محل تحويل ");
                }
            }
            else
                export.AddErrorText(@"نوع صادرات و ساير اطلاعات را مشخص كنيد");

            return !export.ErrorText.Empty();
        }
    }
}
