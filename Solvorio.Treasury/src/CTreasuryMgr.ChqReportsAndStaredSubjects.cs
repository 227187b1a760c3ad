/*
 * Builds two cheque reports and keeps static registries that link document classes to receive and
 * pay subjects. RptRcvChq queries one of three cheque document kinds by status, while RptPayChq
 * merges drawn cheques and direct bank cheques into one row list. Both reports build a multi-line
 * title from whichever filters were supplied and bind their columns to row properties by name. The
 * Register methods fill two static subject lists, and the Get, getTitle and getUI methods read
 * only entries that have a title, a class and a UI. GetStaredRcvSbj and GetStaredPaySbj instead
 * query the database, walking up a type's base classes until an active leaf subject matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;
using NHibernate.Linq;
using Solvorio.Kernel;
using Solvorio.Common;
using System.Drawing;

namespace Solvorio.Treasury
{
    /*================================================================*/
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// Returns null when the selected query finds no rows; otherwise returns a report whose
        /// title lists the active filters and whose data source is the queried documents.
        /// </summary>
        public CReport2 RptRcvChq(ERcvPayDocDueableStatus xRcvChqStatus, string xFromDate, string xToDate, string xTitle, string xFromDocNo, string xToDocNo, int xDocStatus, string xFromAmount, string xToAmount, string xFromChqNo, string xToChqNo, string xFromDueDate, string xToDueDate, string xBankCnd, string xSubSbCnd, string xMethodCnd, string xMethodCndTitle, string xSubsbCndTitle, string xBankCndTitle, int xChqStatus)
        {
            IList baseList = null;
            // Every field path uses the {0} prefix, so one condition string serves whichever
            // document class the switch queries; each of those classes must therefore expose
            // GenericDoc and Chq. The bank, subsidiary and method filters arrive as ready-made
            // condition strings and are merged unchanged.
            string xCondition = Condition.Merge(
                Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate),
                Condition.Make("{0}.GenericDoc.DocNo", xFromDocNo, xToDocNo),
                Condition.MakeBitMask<EDocStatus>("{0}.GenericDoc.DocStatus", xDocStatus),
                xBankCnd,
                Condition.MakeNumeric("{0}.Chq.Amount", xFromAmount, xToAmount),
                Condition.Make("{0}.Chq.DocNo", xFromChqNo, xToChqNo),
                Condition.Make("{0}.Chq.DueDate", xFromDueDate, xToDueDate),
                Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Chq.Status", xChqStatus),
                xMethodCnd,
                xSubSbCnd);
            // Only these three statuses run a query; any other value leaves baseList null.
            switch (xRcvChqStatus)
            {
                case ERcvPayDocDueableStatus.Changed:
                    baseList = CPersistable.GetList<CChqTransfer>(xCondition, false);
                    break;

                case ERcvPayDocDueableStatus.Cashed:
                    baseList = CPersistable.GetList<CChqCollect>(xCondition, false);
                    break;

                case ERcvPayDocDueableStatus.Returned:
                    baseList = CPersistable.GetList<CChqReject>(xCondition, false);
                    break;
            }

            // The empty-result return applies only when a query actually ran and matched nothing.
            if (baseList != null && baseList.Count == 0)
                return null;

            CReport2 result = new CReport2("RcvPayRpts");
            result.ReportTitle = xTitle;
            result.Alignment = EAlignment.Center;
            // Counts the filter lines added to the title, one per filter group that produced its
            // own line.
            int lines = 0;

            // Replaces the plain title assigned just above, so the title always starts with its
            // own line.
            result.ReportTitle = xTitle + "\n";
            result.ReportTitle +=
                (CalrenorOther.Empty(xFromDate) ? "" : "از تاريخ ".Translate() + xFromDate) +
                (CalrenorOther.Empty(xToDate) ? "" : " تا تاريخ ".Translate() + xToDate);
            if (!CalrenorOther.Empty(xFromDate) || !CalrenorOther.Empty(xToDate))
            {
                lines++;
                result.ReportTitle += "\n";
            }

            // A document number of "0" means no bound was given, so that side is left out of the
            // title.
            result.ReportTitle +=
                (xFromDocNo != "0" ? "ازشماره ".Translate() + xFromDocNo : "") +
                (xToDocNo != "0" ? "تاشماره ".Translate() + xToDocNo : "");
            if (xFromDocNo != "0" || xToDocNo != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }

            // The bank, subsidiary and method titles are joined with spaces onto the start of the
            // due-date line; they add no newline and do not change lines.
            result.ReportTitle += " " + xBankCndTitle + " " + xSubsbCndTitle + " " + xMethodCndTitle;
            result.ReportTitle +=
                (CalrenorOther.Empty(xFromDueDate) ? "" : "سررسيد از ".Translate() + xFromDueDate) +
                (CalrenorOther.Empty(xToDueDate) ? "" : " تا سررسيد  ".Translate() + xToDueDate);
            if (!CalrenorOther.Empty(xFromDueDate) || !CalrenorOther.Empty(xToDueDate))
            {
                lines++;
                result.ReportTitle += "\n";
            }

            result.ReportTitle +=
                (xFromAmount != "0" ? "مبلغ چك از  ".Translate() + xFromAmount : "") +
                (xToAmount != "0" ? "مبلغ چك تا  ".Translate() + xToAmount : "");
            if (xToAmount != "0" || xFromAmount != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }

            result.ReportTitle +=
                (xFromChqNo != "0" ? "شماره چك از  ".Translate() + xFromChqNo : "") +
                (xToChqNo != "0" ? "شماره چك تا  ".Translate() + xToChqNo : "");
            if (xToChqNo != "0" || xFromChqNo != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }

            // The document status text goes last and ends without a newline, so it does not change
            // lines.
            result.ReportTitle +=
                (xDocStatus != 0 ? "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus) : "");
            result.AddText("PageHeader", EReportCellType.RawText, "", 40, lines++, 12, ETextAnchor.OneBandWidth, ContentAlignment.MiddleRight);
            result.SetHeaderFont();
            result.SetBodyFont();
            // Columns that share the same second argument are grouped under one header, and the
            // last string argument names the property or expression read from each row of
            // baseList.
            result.AddColumn(EReportCellType.Expression, "", "رديف".Translate(), 10, false, "dataBand.LineNumber");
            result.AddColumn(EReportCellType.Expression, "واگذاري", "شماره".Translate(), 20, false, "DocNo");
            result.AddColumn(EReportCellType.RawText, "واگذاري", "تاريخ".Translate(), 20, false, "DocDate");
            result.AddColumn(EReportCellType.RawText, "واگذاري", "بانك".Translate(), 45, false, "Bank");
            result.AddColumn(EReportCellType.RawText, "چك", "پرداخت كننده".Translate(), 45, false, "ChqSubsb");
            result.AddColumn(EReportCellType.RawText, "چك", "شماره".Translate(), 17, false, "ChqNo");
            result.AddColumn(EReportCellType.RawText, "چك", "بانك".Translate(), 17, false, "ChqRcvBank");
            result.AddColumn(EReportCellType.RawText, "چك", "سررسيد".Translate(), 20, false, "ChqDueDate");
            result.AddColumn(EReportCellType.Numeric, "چك", "مبلغ".Translate(), 20, false, "ChqAmount", ContentAlignment.TopRight, true, true);
            result.DataSource = baseList;
            result.SetColumnsSizeByPageSize();
            return result;
        }

        /// <summary>
        /// Unlike the receive report, this one has no status switch: it always runs two queries,
        /// one for drawn-cheque documents and one for cheques recorded directly on a bank method,
        /// and reports both together.
        /// </summary>
        public CReport2 RptPayChq(string xFromDate, string xToDate, string xTitle, string xFromDocNo, string xToDocNo, int xDocStatus, string xFromAmount, string xToAmount, string xFromChqNo, string xToChqNo, string xFromDueDate, string xToDueDate, string xBankCnd, string xSubSbCnd, string xBankDayChqCnd, string xSubSbDayChqCnd, string xFromChqDeckNo, string xToChqDeckNo, string xSubsbCndTitle, string xBankCndTitle)
        {
            // Filters drawn-cheque documents through their Chq reference, including the cheque
            // deck number range, using the caller's bank and subsidiary conditions.
            IList<CPayChqDraw> PayChqDrawLSit = CPersistable.GetList<CPayChqDraw>(Condition.Merge(
                Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate),
                Condition.Make("{0}.GenericDoc.DocNo", xFromDocNo, xToDocNo),
                Condition.MakeBitMask<EDocStatus>("{0}.GenericDoc.DocStatus", xDocStatus),
                xBankCnd,
                Condition.MakeNumeric("{0}.Chq.Amount", xFromAmount, xToAmount),
                Condition.Make("{0}.Chq.DocNo", xFromChqNo, xToChqNo),
                Condition.Make("{0}.Chq.DueDate", xFromDueDate, xToDueDate),
                Condition.Make("{0}.Chq.ChqDeck.DeckNo", xFromChqDeckNo, xToChqDeckNo),
                xSubSbCnd), false);

            // Selects cheques whose method points at the kernel's bank account. The same ranges
            // apply here, but the paths are read directly from the cheque without a Chq prefix, so
            // this query needs its own day-cheque bank and subsidiary condition strings.
            IList<CPayChq> PayChqList = CPersistable.GetList<CPayChq>(Condition.Merge(
                Condition.MakeNumeric("{0}.Method.Account", CKernelMgr.Instance().BankAccountID),
                Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate),
                Condition.Make("{0}.GenericDoc.DocNo", xFromDocNo, xToDocNo),
                Condition.MakeBitMask<EDocStatus>("{0}.GenericDoc.DocStatus", xDocStatus),
                xBankDayChqCnd,
                Condition.MakeNumeric("{0}.Amount", xFromAmount, xToAmount),
                Condition.Make("{0}.DocNo", xFromChqNo, xToChqNo),
                Condition.Make("{0}.DueDate", xFromDueDate, xToDueDate),
                Condition.Make("{0}.ChqDeck.DeckNo", xFromChqDeckNo, xToChqDeckNo),
                xSubSbDayChqCnd), false);
            // The nested ifs return null only when both lists are empty or null; for example, no
            // drawn cheques but three direct cheques still builds a report with three rows.
            if (PayChqDrawLSit.IsNull() || PayChqDrawLSit.Count == 0)
                if (PayChqList.IsNull() || PayChqList.Count == 0)
                    return null;
            CReport2 result = new CReport2("RptPayChq");
            result.ReportTitle = xTitle;
            int lines = 0;
            result.Alignment = EAlignment.Center;
            result.ReportTitle = xTitle + "\n";
            result.ReportTitle +=
                (CalrenorOther.Empty(xFromDate) ? "" : "از تاريخ ".Translate() + xFromDate) +
                (CalrenorOther.Empty(xToDate) ? "" : " تا تاريخ ".Translate() + xToDate);
            if (!CalrenorOther.Empty(xFromDate) || !CalrenorOther.Empty(xToDate))
            {
                lines++;
                result.ReportTitle += "\n";
            }

            result.ReportTitle +=
                (xFromDocNo != "0" ? "ازشماره ".Translate() + xFromDocNo : "") +
                (xToDocNo != "0" ? "تاشماره ".Translate() + xToDocNo : "");
            if (xToDocNo != "0" || xFromDocNo != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }

            // Bank and subsidiary titles join the due-date line with no newline of their own, as
            // in the receive report.
            result.ReportTitle += " " + xBankCndTitle + " " + xSubsbCndTitle;
            result.ReportTitle +=
                (CalrenorOther.Empty(xFromDueDate) ? "" : "سررسيد از ".Translate() + xFromDueDate) +
                (CalrenorOther.Empty(xToDueDate) ? "" : " تا سررسيد  ".Translate() + xToDueDate);
            if (!CalrenorOther.Empty(xFromDueDate) || !CalrenorOther.Empty(xToDueDate))
            {
                lines++;
                result.ReportTitle += "\n";
            }

            result.ReportTitle +=
                (xFromAmount != "0" ? "مبلغ چك از  ".Translate() + xFromAmount : "") +
                (xToAmount != "0" ? "مبلغ چك تا  ".Translate() + xToAmount : "");
            if (xToAmount != "0" || xFromAmount != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }

            result.ReportTitle +=
                (xFromChqNo != "0" ? "شماره چك از  ".Translate() + xFromChqNo : "") +
                (xToChqNo != "0" ? "شماره چك تا  ".Translate() + xToChqNo : "");
            if (xToChqNo != "0" || xFromChqNo != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }
            // The deck-number range follows the same "0" means unset rule as the document and
            // cheque number ranges.
            result.ReportTitle +=
                (xFromChqDeckNo != "0" ? "دسته چك از  ".Translate() + xFromChqDeckNo : "") +
                (xToChqDeckNo != "0" ? " دسته چك تا  ".Translate() + xToChqDeckNo : "");
            if (xToChqDeckNo != "0" || xFromChqDeckNo != "0")
            {
                lines++;
                result.ReportTitle += "\n";
            }
            result.ReportTitle +=
                (xDocStatus != 0 ? "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus) : "");

            // Rows from both queries are copied into one list of anonymous objects that use the
            // same property names, because the columns below bind by those names.
            ArrayList list = new ArrayList();
            foreach (CPayChqDraw item in PayChqDrawLSit)
                list.Add(new
                {
                    item.DocDate,
                    item.ChqAmount,
                    item.FullChqNo,
                    ChqReciever = item.Chq.Reciever,
                    ChqAccountNo = item.Chq.AccountNo,
                    item.ChqPayBank
                });
            // Maps direct cheque fields onto the names used by drawn-cheque rows: the document
            // date comes from GenericDoc, the full cheque number from ChqNo and the paying bank
            // from the deck description.
            foreach (CPayChq item in PayChqList)
                list.Add(new
                {
                    DocDate = item.GenericDoc.DocDate,
                    ChqAmount = item.Amount,
                    FullChqNo = item.ChqNo,
                    ChqReciever = item.Reciever,
                    ChqAccountNo = item.AccountNo,
                    ChqPayBank = item.ChqDeck.DscChq
                });
            // lines holds the count of title filter lines at this point, as in RptRcvChq.
            result.AddText("PageHeader", EReportCellType.RawText, "", 40, lines++, 12, ETextAnchor.OneBandWidth, ContentAlignment.MiddleRight);
            result.AddColumn(EReportCellType.Expression, "", "رديف".Translate(), 10, false, "dataBand.LineNumber");
            result.AddColumn(EReportCellType.RawText, "", "تاريخ".Translate(), 20, false, "DocDate");
            result.AddColumn(EReportCellType.Numeric, "", "مبلغ".Translate(), 25, false, "ChqAmount", ContentAlignment.TopRight, true, true);
            result.AddColumn(EReportCellType.RawText, "", "شماره چك".Translate(), 25, false, "FullChqNo");
            result.AddColumn(EReportCellType.RawText, "", "گيرنده".Translate(), 25, false, "ChqReciever");
            result.AddColumn(EReportCellType.RawText, "", "حساب بانكي".Translate(), 25, false, "ChqAccountNo");
            result.AddColumn(EReportCellType.RawText, "", "دسته چك".Translate(), 70, false, "ChqPayBank");
            result.DataSource = list;
            return result;
        }

        /*------------------------------------------------*/
        private static IList<CStaredSbjInfo> StaredRcvSubjects { get; }
        /// <summary>
        /// The receive and pay subject registries are static, so each registration is shared by
        /// every CTreasuryMgr user in the process; RegisterStaredSubject adds entries and the Get
        /// methods return filtered copies.
        /// </summary>
        private static IList<CStaredSbjInfo> StaredPaySubjects { get; }

        /*------------------------------------------------*/
        public static void RegisterStaredRcvSubject(string title, Type xRelatedClass, string xUI)
        {
            // The two-argument overload registers with no UI, and the UI overload passes a null
            // title so that it can attach a UI to an entry already registered for the class.
            RegisterStaredSubject(StaredRcvSubjects, title, xRelatedClass, xUI);
        }
        public static void RegisterStaredRcvSubject(string title, Type xRelatedClass) { RegisterStaredRcvSubject(title, xRelatedClass, null); }
        public static void RegisterStaredRcvSubjectUI(Type xRelatedClass, string xUI) { RegisterStaredRcvSubject(null, xRelatedClass, xUI); }

        /*------------------------------------------------*/
        public static void RegisterStaredPaySubject(string title, Type xRelatedClass, string xUI)
        {
            RegisterStaredSubject(StaredPaySubjects, title, xRelatedClass, xUI);
        }
        public static void RegisterStaredPaySubject(string title, Type xRelatedClass) { RegisterStaredPaySubject(title, xRelatedClass, null); }
        public static void RegisterStaredPaySubjectUI(Type xRelatedClass, string xUI) { RegisterStaredPaySubject(null, xRelatedClass, xUI); }

        /*------------------------------------------------*/
        private static void RegisterStaredSubject(IList<CStaredSbjInfo> list, string title, Type xRelatedClass, string xUI)
        {
            // Looks for an entry for the same class full name; an empty title matches any entry
            // for that class, while a given title must match exactly.
            if (xRelatedClass == null) return;
            var item = list.FirstOrDefault(x =>
                x.RelatedClassFullName.Equals(xRelatedClass.FullName)
                && (CalrenorOther.Empty(title) || title.Equals(x.Title))
            );
            // A new item is created when no entry matches, but it joins the list only if the check
            // below passes.
            item = item ?? new CStaredSbjInfo(title, xRelatedClass);
            // The first non-empty UI sticks: a later UI for the same entry is ignored. For
            // example, registering X with a title, then X's UI "A", then X's UI "B" leaves the UI
            // as "A".
            if (CalrenorOther.Empty(item.RelatedUIClassFullName) && !CalrenorOther.Empty(xUI)) item.RelatedUIClassFullName = xUI;
            // The Contains check stops a matched existing entry from being added twice. A UI-only
            // call for a class with no titled entry builds an item with a null title, so the item
            // joins the list only if its Title still comes out non-empty.
            if (!CalrenorOther.Empty(item.Title) && !CalrenorOther.Empty(item.RelatedClassFullName) && !list.Contains(item))
                list.Add(item);
        }

        /*------------------------------------------------*/
        public static IList<CStaredSbjInfo> GetStaredRcvSubjects()
        {
            // Entries registered without a UI stay in the registry but are hidden here until a UI
            // is attached. The result is a new list, so callers cannot change the registry through
            // it.
            return StaredRcvSubjects.Where(x =>
                !CalrenorOther.Empty(x.Title) &&
                !CalrenorOther.Empty(x.RelatedClassFullName) &&
                !CalrenorOther.Empty(x.RelatedUIClassFullName)
            ).ToList();
        }
        /*------------------------------------------------*/
        public static string getTitleOfStaredRcvSubject(string xRelatedClass)
        {
            // Compares the full class name exactly and returns an empty string when no complete
            // entry matches.
            return GetStaredRcvSubjects().FirstOrDefault(x => x.RelatedClassFullName.Equals(xRelatedClass))?.Title ?? "";
        }
        /*------------------------------------------------*/
        public static string getUIOfStaredRcvSubject(string xRelatedClass)
        {
            return GetStaredRcvSubjects().FirstOrDefault(x => x.RelatedClassFullName.Equals(xRelatedClass))?.RelatedUIClassFullName ?? "";
        }
        /*------------------------------------------------*/
        public static IList<CStaredSbjInfo> GetStaredPaySubjects()
        {
            // Same filtering as GetStaredRcvSubjects, applied to the pay registry.
            return StaredPaySubjects.Where(x =>
                !CalrenorOther.Empty(x.Title) &&
                !CalrenorOther.Empty(x.RelatedClassFullName) &&
                !CalrenorOther.Empty(x.RelatedUIClassFullName)
            ).ToList();
        }
        /*------------------------------------------------*/
        public static string getTitleOfStaredPaySubject(string xRelatedClass)
        {
            // Returns an empty string when no complete pay entry has this class name.
            return GetStaredPaySubjects().FirstOrDefault(x => x.RelatedClassFullName.Equals(xRelatedClass))?.Title ?? "";
        }
        /*------------------------------------------------*/
        public static string getUIOfStaredPaySubject(string xRelatedClass)
        {
            return GetStaredPaySubjects().FirstOrDefault(x => x.RelatedClassFullName.Equals(xRelatedClass))?.RelatedUIClassFullName ?? "";
        }

        /*------------------------------------------------*/
        public static bool HasStaredRcvSbj(Type type)
        {
            // GetStaredRcvSbj throws when no subject is defined, and that exception, like any
            // other raised here, makes the result false.
            try
            {
                // The database lookup runs only when treasury is enabled; otherwise the && stops
                // evaluation and returns false.
                return AppConfig.Instance(false).UseTreasury && GetStaredRcvSbj(type) != null;
            }
            catch
            {
            }
            return false;
        }

        /*------------------------------------------------*/
        public static CRcvSbj GetStaredRcvSbj(ISubjectDoc subjectDoc)
        {
            return GetStaredRcvSbj(subjectDoc.GetType());
        }

        /*------------------------------------------------*/
        public static CRcvSbj GetStaredRcvSbj(Type type)
        {
            // The loop checks the given type first, then each base type. For D : B : CPersistable
            // it queries D, then B, then CPersistable, and stops when the next base type is not a
            // CPersistable.
            var xType = type;
            do
            {
                // Matches active leaf receive subjects on the PaySubjectClass field against the
                // type's full name, and takes the first match.
                var rcvSbj = RcvSbjFactory.GetLeafList(Condition.Merge(
                    Condition.GetActiveCondition("{0}"),
                    "{0}.IsLeaf=1",
                    Condition.Make("{0}.PaySubjectClass", xType.ToString())), true
                ).FirstOrDefault();
                if (rcvSbj != null)
                    return rcvSbj;
                xType = xType.BaseType;
            } while (typeof(CPersistable).IsAssignableFrom(xType));
            // Reached only when no type in the chain has a subject; the message includes the
            // original type, not the last base type tried.
            throw new Exception("موضوع دريافت با جزئيات {0} تعريف نشده است!".Translate(type));
        }

        /*------------------------------------------------*/
        public static bool HasStaredPaySbj(Type type)
        {
            try
            {
                // As with HasStaredRcvSbj, a missing pay subject surfaces as an exception and is
                // reported as false.
                return AppConfig.Instance(false).UseTreasury && GetStaredPaySbj(type) != null;
            }
            catch
            {
            }
            return false;
        }

        /*------------------------------------------------*/
        public static CPaySbj GetStaredPaySbj(ISubjectDoc subjectDoc)
        {
            return GetStaredPaySbj(subjectDoc.GetType());
        }

        /*------------------------------------------------*/
        public static CPaySbj GetStaredPaySbj(Type type)
        {
            // Walks base types up to CPersistable in the same order as GetStaredRcvSbj, but
            // queries pay subjects.
            var xType = type;
            do
            {
                var paySbj = PaySbjFactory.GetLeafList(Condition.Merge(
                    Condition.GetActiveCondition("{0}"),
                    "{0}.IsLeaf=1",
                    Condition.Make("{0}.PaySubjectClass", xType.ToString())), true
                ).FirstOrDefault();
                if (paySbj != null)
                    return paySbj;
                xType = xType.BaseType;
            } while (typeof(CPersistable).IsAssignableFrom(xType));
            throw new Exception("موضوع پرداخت با جزئيات {0} تعريف نشده است!".Translate(type));
        }

        /*------------------------------------------------*/
        public static bool UseChq
        {
            // Always true for Persian culture. Otherwise, true only when the database is connected
            // and a method with a type other than General exists. Not connected gives false. Any
            // exception gives true.
            get
            {
                if (AppConfig.Instance(false).CultureIsFa)
                    return true;

                try
                {
                    // A null factory instance counts as not connected. The condition compares the
                    // stored MethodType integer with General's enum value, so any other method
                    // type counts.
                    return (HBFactory.Instance()?.Connected ?? false)
                        && CPersistable.Exist<CRcvPayMethod>("{0}.MethodType <> " + (int)ERcvPayMethodType.General, null);
                }
                catch
                {
                }

                return true;
            }
        }

        /*------------------------------------------------*/
        public static bool UsePayPermit
        {
            // Only a stored value above zero enables pay permits; zero or a negative value
            // disables them.
            get { return Param.GetIntParam("UsePayPermit") > 0; }
        }

        /*------------------------------------------------*/
        public static bool UseCreditDoc
        {
            // Same rule as UsePayPermit: credit documents are enabled only by a stored value above
            // zero.
            get { return Param.GetIntParam("UseCreditDoc") > 0; }
        }

        /*------------------------------------------------*/
        public int ChqNtfDays
        {
            // Returns the stored value unchanged, so a value stored by other means is not held to
            // the setter's lower bound.
            get { return Param.GetIntParam("NTF_VIEW_CHQ_DAYS"); }
            set
            {
                // Values of zero or less are stored as 10; for example, setting -3 stores "10",
                // while setting 7 stores "7".
                Param.SetParam(
                    "NTF_VIEW_CHQ_DAYS",
                    (value > 0 ? value : 10).ToString());
            }
        }
    }
}
