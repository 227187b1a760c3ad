/*
 * Imports journal rows read from a spreadsheet into accounting journals. PrepareItems rewrites
 * each row in place so the digits in its date, document number, amounts and codes are Latin.
 * SaveJournals then walks the rows in order and starts a new journal whenever the date or document
 * number changes. It resolves each row's account, detail, place, center and project codes against
 * lists loaded once, and saves every journal in one shared database session. That session is
 * committed only when no error was collected; otherwise it is rolled back and all errors are shown
 * in one alert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solvorio.Kernel;
using NHibernate.Util;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Resource;
using Solvorio.Messenger;
namespace Solvorio.Book
{
    /// <summary>
    /// Static helpers only; nothing is kept between calls.
    /// </summary>
    public class JournalExcelHandler
    {
        /// <summary>
        /// Mutates each row in place and returns nothing. Text fields are touched only when
        /// non-empty, amounts only when non-zero, and codes only when present and positive, so
        /// null, zero and negative values pass through unchanged.
        /// </summary>
        public static void PrepareItems(List<JournalExcelITemDto> items)
        {
            foreach (var item in items)
            {
                if (!string.IsNullOrEmpty(item.DocDate))
                {
                    var date = CalrenorString.ConvertDigitToLatin(item.DocDate);
                    // A date with dashes is rewritten with slashes and then passed to CorrectDate,
                    // so a value like a-b-c becomes a/b/c first; dates without dashes skip
                    // CorrectDate.
                    if (date.Contains("-"))
                    {
                        date = date.Replace("-", "/");
                        date = CalrenorDateTime.CorrectDate(date);
                    }
                    item.DocDate = date;
                }
                if (!string.IsNullOrEmpty(item.DocNo))
                {
                    item.DocNo = CalrenorString.ConvertDigitToLatin(item.DocNo);
                }

                if (item.Debit != 0)
                {
                    // The amount is formatted to text, its digits converted, and the text parsed
                    // back with ValDouble, so the stored value is the round-tripped number.
                    var val = CalrenorString.ConvertDigitToLatin(item.Debit.ToString());
                    item.Debit = CalrenorOther.ValDouble(val);
                }

                if (item.Credit != 0)
                {
                    var val = CalrenorString.ConvertDigitToLatin(item.Credit.ToString());
                    item.Credit = CalrenorOther.ValDouble(val);
                }
                if (item.AccountCode != null)
                {
                    // Codes are round-tripped the same way through Val64; the same pattern repeats
                    // for the four codes below.
                    if (item.AccountCode.Value > 0)
                    {
                        var val = CalrenorString.ConvertDigitToLatin(item.AccountCode.Value.ToString());
                        item.AccountCode = CalrenorOther.Val64(val);
                    }
                }
                if (item.SubSbCode != null)
                {
                    if (item.SubSbCode.Value > 0)
                    {
                        var val = CalrenorString.ConvertDigitToLatin(item.SubSbCode.Value.ToString());
                        item.SubSbCode = CalrenorOther.Val64(val);
                    }
                }
                if (item.PlaceCode != null)
                {
                    if (item.PlaceCode.Value > 0)
                    {
                        var val = CalrenorString.ConvertDigitToLatin(item.PlaceCode.Value.ToString());
                        item.PlaceCode = CalrenorOther.Val64(val);
                    }
                }
                if (item.CenterCode != null)
                {
                    if (item.CenterCode.Value > 0)
                    {
                        var val = CalrenorString.ConvertDigitToLatin(item.CenterCode.Value.ToString());
                        item.CenterCode = CalrenorOther.Val64(val);
                    }
                }
                if (item.ProjectCode != null)
                {
                    if (item.ProjectCode.Value > 0)
                    {
                        var val = CalrenorString.ConvertDigitToLatin(item.ProjectCode.Value.ToString());
                        item.ProjectCode = CalrenorOther.Val64(val);
                    }
                }
            }
        }
        /// <summary>
        /// Builds journals from rows that arrive grouped by date and document number, and uses the
        /// Def arguments when a row's code is null or not positive. Per-row problems are collected
        /// in errors instead of stopping the run, and the journals built are returned. A null or
        /// empty list throws before any session is opened.
        /// </summary>
        public static List<CJournal> SaveJournals(bool xHasDocNoComments, List<JournalExcelITemDto> items, CAccount accDef, CSubSb subsDef, CPlace plcDef,
      CCenter cntrDef, CProject prjDef, out List<string> errors)
        {
            errors = new List<string>();
            if (items == null || items.Count == 0)
                throw new Exception("سطر معتبري انتخاب نشده است".Translate());

            List<CJournal> docs = new List<CJournal>();
            var errDocs = new List<CJournal>();
            // Each code table is loaded once, including all levels of its tree, and then searched
            // in memory for every row.
            var accs = CKernelMgr.AccountFactory.GetTreeList(null, true);
            var subss = CKernelMgr.SubSbFactory.GetTreeList(null, true);
            var plcs = CKernelMgr.PlaceFactory.GetTreeList(null, true);
            var cnts = CKernelMgr.CenterFactory.GetTreeList(null, true);
            var prjs = CKernelMgr.ProjectFactory.GetTreeList(null, true);
            string date = "";
            string doNo = "";
            CJournal doc = null;
            // All journals share this one session, so they are committed or rolled back together.
            DBSession session = new DBSession(false, true);
            // The document-number order check is switched off while the batch is saved. It is
            // restored just before the last save and again in finally.
            var hasDocNoOrderChecking = CKernelMgr.Instance().IsCheckOrderDocNo;
            CKernelMgr.Instance().IsCheckOrderDocNo = false;
            try
            {
                foreach (var vm in items)
                {
                    try
                    {
                        // Only consecutive rows with equal date and number share a journal; a
                        // later row repeating an earlier pair starts a new journal.
                        if (date != vm.DocDate || doNo != vm.DocNo)
                        {
                            try
                            {
                                // The previous journal is saved when its group ends, but only if
                                // none of its rows failed a code lookup. A save failure is
                                // recorded and processing goes on with the next group.
                                if (doc != null)
                                {
                                    if (!errDocs.Any(a => a == doc))
                                    {
                                        doc.IgnoreCurrentYearValidation = true;
                                        doc.Save(session);
                                        docs.Add(doc);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                errors.Add(string.Format("خطا: شماره {0} {1}", doc.DocNo, ex.Message));
                            }

                            date = vm.DocDate;
                            doNo = vm.DocNo;
                            // Only the first row of a group supplies the journal comment; comments
                            // on later rows of that group are not used.
                            doc = CBookMgr.Instance().GetNewJournal(date, EDocKind.Sanad);
                            if (!vm.Comment.Empty())
                                doc.Comments += vm.Comment;
                            if (xHasDocNoComments)
                            {
                                // Keeps only the digits of the document number, so "A-12/3" yields
                                // "123", and appends them to the comments.
                                var dcNo = new string((doNo ?? "").Where(char.IsDigit).ToArray());
                                doc.Comments = doc.Comments + " " + (doc.Comments.Empty() ? "" : "، ")
                                    + " شماره رويداد " + dcNo;
                            }
                        }

                        var item = doc.NewItem(true);

                        if (vm.AccountCode != null && vm.AccountCode.Value > 0)
                        {
                            // An unknown code leaves the field null, marks the whole journal as
                            // failed and records a message. The row is still built, so the
                            // remaining lookups run and report their own errors.
                            item.Account = accs.FirstOrDefault(x => x.Code == vm.AccountCode.Value);
                            if (item.Account == null)
                            {
                                errDocs.Add(doc);
                                errors.Add(string.Format("كد حساب معين {0} يافته نشد", vm.AccountCode.Value) + "شماره '" + vm.DocNo + "' ");
                            }
                        }
                        else
                        {
                            // A missing or non-positive code falls back to the caller's default,
                            // which may itself be null.
                            item.Account = accDef;
                        }
                        if (vm.SubSbCode != null && vm.SubSbCode.Value > 0)
                        {
                            item.SubSb = subss.FirstOrDefault(x => x.Code == vm.SubSbCode.Value);
                            if (item.SubSb == null)
                            {
                                errDocs.Add(doc);
                                errors.Add(string.Format("كد تفصيلي {0} يافته نشد", vm.SubSbCode.Value) + "شماره '" + vm.DocNo + "' ");
                            }
                        }
                        else
                        {
                            item.SubSb = subsDef;
                        }
                        if (vm.PlaceCode != null && vm.PlaceCode.Value > 0)
                        {
                            item.Place = plcs.FirstOrDefault(x => x.Code == vm.PlaceCode.Value);
                            if (item.Place == null)
                            {
                                errDocs.Add(doc);
                                errors.Add(string.Format("كد محل {0} يافته نشد", vm.PlaceCode.Value) + "شماره '" + vm.DocNo + "' ");
                            }
                        }
                        else
                        {
                            item.Place = plcDef;
                        }

                        if (vm.CenterCode != null && vm.CenterCode.Value > 0)
                        {
                            item.Center = cnts.FirstOrDefault(x => x.Code == vm.CenterCode.Value);
                            if (item.Center == null)
                            {
                                errDocs.Add(doc);
                                errors.Add(string.Format("كد مركز هزينه {0} يافته نشد", vm.CenterCode.Value) + "شماره '" + vm.DocNo + "' ");
                            }
                        }
                        else
                        {
                            item.Center = cntrDef;
                        }
                        if (vm.ProjectCode != null && vm.ProjectCode.Value > 0)
                        {
                            item.Project = prjs.FirstOrDefault(x => x.Code == vm.ProjectCode.Value);
                            if (item.Project == null)
                            {
                                errDocs.Add(doc);
                                errors.Add(string.Format("كد پروژه {0} يافته نشد", vm.ProjectCode.Value) + "شماره '" + vm.DocNo + "' ");
                            }
                        }
                        else
                        {
                            item.Project = prjDef;
                        }
                        item.Debit = vm.Debit;
                        item.Credit = vm.Credit;
                        if (!string.IsNullOrEmpty(vm.ItemDescription))
                            item.Dsc = vm.ItemDescription.Length > 500 ? vm.ItemDescription.Substring(0, 500) : vm.ItemDescription;

                        // Reached only when nothing above threw; a throwing row is reported by the
                        // catch below and left out of the journal.
                        doc.Items.Add(item);
                    }
                    catch (Exception ex)
                    {
                        errors.Add("خطا در سطر با تاریخ " + vm.DocDate + " و شماره " + vm.DocNo + " : " + ex.Message);
                    }
                }

                try
                {
                    // The last group is saved after the loop, with the caller's order-check
                    // setting already back in place.
                    CKernelMgr.Instance().IsCheckOrderDocNo = hasDocNoOrderChecking;
                    doc?.Save(session);
                    docs.Add(doc);

                }
                catch (Exception ex)
                {
                    errors.Add(string.Format("خطا در سطر با تاریخ {0} و شماره {1} : {2}", doc.DocDate, doc.DocNo,
                            ex.Message));
                }

                // Any collected error, including lookup failures, discards the whole batch. The
                // session is rolled back, every message is shown in one alert joined by newlines,
                // and the journals built so far are returned.
                if (errors.Count > 0)
                {
                    if (session.Session.IsOpen)
                        session.Rollback();
                    CMessengerMgr.Instance().ShowAlert("ثبت با خطا همراه بود : " + string.Join("\n", errors));
                    return docs;
                }

                // Commit happens only when every row and every save succeeded.
                session.Commit();

                if (docs?.Count > 0)
                {
                    // The alert reports the count, the document type title of the last journal and
                    // the numbers of all saved journals, joined by commas.
                    CMessengerMgr.Instance().ShowAlert(string.Format("تعداد {0} {1}  با شماره {2} {3} ثبت شد",
                            docs?.Count, doc.DocTypeTitle,
                            docs?.Count > 1 ? "هاي " : "", string.Join(",", docs?.Select(a => a.DocNo))));
                }
            }
            finally
            {
                // Runs on every exit path, including the early return and exceptions, so the
                // order-check flag is put back and an uncommitted session is rolled back.
                CKernelMgr.Instance().IsCheckOrderDocNo = hasDocNoOrderChecking;
                if (session.Session.IsOpen)
                    session.Rollback();
            }

            return docs;
        }
    }

    /// <summary>
    /// One spreadsheet row. A zero Debit or Credit is left as is by PrepareItems, and a null or
    /// non-positive code makes SaveJournals use the caller's default entity.
    /// </summary>
    public class JournalExcelITemDto
    {
        public string DocDate { get; set; }
        public string DocNo { get; set; }
        public long? AccountCode { get; set; }
        public long? SubSbCode { get; set; }
        public long? PlaceCode { get; set; }
        public long? CenterCode { get; set; }
        public long? ProjectCode { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public string ItemDescription { get; set; }
        public string Comment { get; set; }
    }
}
