/*
 * Exposes the kernel manager's per-user defaults, currency settings and tax-book parameters, most
 * of them read from and written to `Param`. It also builds journal-type exclusion conditions and
 * lists ledger document summaries and their items. Those listings branch on the `UseGenNo`
 * numbering mode. Document types are registered in `_docInfoCollection`, keyed by each prototype's
 * `DocType` string. Each entry holds a prototype, a factory and an optional view-model converter,
 * and creation, conversion, listing and title lookup all read through that registry. The title
 * cache `_docTypeTitle` is filled on first use from whatever is registered at that moment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;

using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        #region GetDefaultObjects
        /// <summary>
        /// Returns the entity for the user's default ID only when that ID is positive, otherwise
        /// null; unlike place and project there is no fallback to a stored parameter.
        /// </summary>
        public CSubSb DefaultSubSb
        {
            get
            {
                var subSbId = CalrenorOther.Val(SubSbFactory.GetUserDefaultID());
                return subSbId > 0 ? CPersistable.Get<CSubSb>(subSbId) : null;
            }
        }

        public CPlace DefaultPlace
        {
            get
            {
                // Places disabled means no default at all, whatever is stored.
                if (!UsePlace) return null;
                var placeId = CalrenorOther.Val(PlaceFactory.GetUserDefaultID());
                CPlace place = placeId > 0 ? CPersistable.Get<CPlace>(placeId) : null;
                // The stored "DefaultPlaceID" parameter is consulted only when the user-level
                // default is missing or not found.
                if (place == null)
                    place = Param.GetCachedParam<CPlace>("DefaultPlaceID", false);
                return place;
            }
            set
            {
                // The setter writes only the parameter, so a positive user-level default still
                // wins on the next read; assigning null stores "0".
                Param.SetParam("DefaultPlaceID", (value?.ID ?? 0).ToString());
            }
        }

        public CCenter DefaultCenter
        {
            get
            {
                // Same lookup as the place default but with no parameter fallback and no setter.
                if (!UseCenter) return null;
                var CenterId = CalrenorOther.Val(CenterFactory.GetUserDefaultID());
                return CenterId > 0 ? CPersistable.Get<CCenter>(CenterId) : null;
            }
        }

        public CProject DefaultProject
        {
            get
            {
                if (!UseProject) return null;
                var projectId = CalrenorOther.Val(ProjectFactory.GetUserDefaultID());
                CProject project = projectId > 0 ? CPersistable.Get<CProject>(projectId) : null;
                // Falls back to the stored "DefaultProjectID" parameter, mirroring the place
                // default; the setter below likewise stores "0" for null.
                if (project == null)
                    project = Param.GetCachedParam<CProject>("DefaultProjectID", false);
                return project;
            }
            set
            {
                Param.SetParam("DefaultProjectID", (value?.ID ?? 0).ToString());
            }
        }
        #endregion

        #region PreferCurrency
        public ECurrency PreferCurrency(ICurrencyable baseObj)
        {
            // With multi-currency off every object reports `ECurrency.None`, regardless of its own
            // currency.
            if (!UseMultiCurrency)
                return ECurrency.None;

            // A null object or a non-positive `CurrentCurrency` falls back to the base currency;
            // for example `CurrentCurrency` 0 yields `BaseCurrencyType`.
            return (baseObj == null || baseObj.CurrentCurrency <= 0) ? BaseCurrencyType : baseObj.CurrentCurrency;
        }
        #endregion

        #region EinvoiceMgr
        /// <summary>
        /// Each tax-book property keeps an integer under its own parameter key, written back as its
        /// decimal string.
        /// </summary>
        public int TradeStockID
        {
            get { return Param.GetIntParam("TaxBookTradeStockID", true); }
            set { Param.SetParam("TaxBookTradeStockID", value.ToString()); }
        }

        public int PurchaseInvoiceInvDocKindID
        {
            get { return Param.GetIntParam("TaxBookPInvoiceInvDocKindID", true); }
            set { Param.SetParam("TaxBookPInvoiceInvDocKindID", value.ToString()); }
        }

        public int PurchaseRejectInvoiceInvDocKindID
        {
            get { return Param.GetIntParam("TaxBookPRInvoiceInvDocKindID", true); }
            set { Param.SetParam("TaxBookPRInvoiceInvDocKindID", value.ToString()); }
        }

        public int InvoiceInvDocKindID
        {
            get { return Param.GetIntParam("TaxBookInvoiceInvDocKindID", true); }
            set { Param.SetParam("TaxBookInvoiceInvDocKindID", value.ToString()); }
        }

        public int RejectInvoiceInvDocKindID
        {
            get { return Param.GetIntParam("TaxBookRInvoiceInvDocKindID", true); }
            set { Param.SetParam("TaxBookRInvoiceInvDocKindID", value.ToString()); }
        }
        #endregion

        #region GetJournalCondition
        public string GetJournalTypeConditionByFormFieldValues(
            object JournalTypeFormFieldValues, 
            object dateFormFieldValues, 
            string alias = "{0}", 
            bool asSqlCondition = false)
        {
            var excludedTypes = ExcludedClosingJournalTypeVal(JournalTypeFormFieldValues);
            // Date values are read only when they arrive as an object array of strings; the first
            // is the lower bound and the last the upper, so a one-element array gives both bounds
            // the same date and anything else gives null dates.
            var dates = (dateFormFieldValues as object[])?.Cast<string>().ToList();
            var fromDate = dates?.FirstOrDefault();
            var toDate = dates?.LastOrDefault();
            return GetJournalTypeCondition(excludedTypes, fromDate, toDate, alias, asSqlCondition);
        }

        public string GetJournalTypeCondition(
            int? excludedTypes,
            string fromDate,
            string toDate,
            string alias = "{0}",
            bool asSqlCondition = false)
        {
            // A null or non-positive mask returns an empty string rather than a "not in" clause,
            // so callers must accept an empty condition.
            if (excludedTypes == null || excludedTypes <= 0)
                return "";

            // Unmatched or missing dates widen to the first and last fiscal years; `preFYear` is
            // the year before the starting one and may be null.
            CFYear fromFYear = CFYear.Get(fromDate) ?? CFYear.GetFirst();
            CFYear toFYear = CFYear.Get(toDate) ?? CFYear.GetLast();
            CFYear preFYear = fromFYear?.GetPreFYear();

            string closingCondition = Condition.MakeBitMask<EJournalType>("j2.JournalType", excludedTypes, true);
            // When the Opening bit is set in the excluded mask, a second condition matching
            // Closing-type entries is prepared; below it is limited to the previous fiscal year's
            // dates.
            string opendingCondition = CalrenorOther.HasEnum(EJournalType.Opening, (int)excludedTypes) ? Condition.MakeBitMask<EJournalType>("j2.JournalType", EJournalType.Closing) : null;

            // The SQL form reaches the document date through the joined `d2` alias, while the HQL
            // form navigates `j2.GenericDoc`.
            string format = asSqlCondition ? "({0} and d2.DocDate between '{1}' and '{2}')" : "({0} and j2.GenericDoc.DocDate between '{1}' and '{2}')";

            // Each branch is wrapped with a date range: the fiscal year's `StartDate`/`EndDate`
            // when the year was found, else the raw dates. The opening branch is dropped when
            // there is no previous year. All dates pass through `EscapeLiteral` because they are
            // spliced into the query text.
            string mergedOrCondition = Condition.MergeOr(
                CalrenorOther.Empty(closingCondition) ? "" : CalrenorOther.Format(format, closingCondition, EscapeLiteral(fromFYear?.StartDate ?? fromDate), EscapeLiteral(toFYear?.EndDate ?? toDate)),
                CalrenorOther.Empty(opendingCondition) || preFYear == null ? "" : CalrenorOther.Format(format, opendingCondition, EscapeLiteral(preFYear.StartDate), EscapeLiteral(preFYear.EndDate)));

            // The result is the alias followed by a "not in" subquery; with the default alias
            // "{0}" the caller's own formatting fills in the entity alias.
            return alias + CalrenorOther.Format(asSqlCondition ? " not in (select j2.id from Journal j2, GenericDoc d2 where d2.id = j2.id and {0})" : " not in (select j2.ID from CJournal j2 where {0})", mergedOrCondition);
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted literal, e.g. "a'b"
        /// becomes "a''b"; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
        #endregion

        #region Multi Currency
        public ECurrency BaseCurrencyType
        {
            get
            {
                string cType = Param.GetParam("BaseCurrencyType", true);
                ECurrency baseCurrencyType;
                // Parsing ignores case; a missing or unrecognised value yields `ECurrency.None`.
                if (!Enum.TryParse(cType, true, out baseCurrencyType))
                    baseCurrencyType = ECurrency.None;
                return baseCurrencyType;
            }
        }

        public string BaseCurrencyTitle
        {
            get { return CurrencyUtility.CurrencyTitle(BaseCurrencyType); }
        }

        public string BaseCurrencySymbol
        {
            get { return CurrencyUtility.GetSymbolCurrency(BaseCurrencyType); }
        }

        public List<ECurrency> AvailableCurrencyTypes
        {
            get
            {
                List<ECurrency> types = null;
                string cs = Param.GetParam("AvailableCurrencyTypes", true);
                // An empty parameter means every `ECurrency` value except `None` is available.
                if (CalrenorOther.Empty(cs)) {
                    var enums = Enum.GetValues(typeof(ECurrency)).Cast<ECurrency>().ToList();
                    enums.Remove(ECurrency.None);
                    types = enums;
                }
                else types = CurrencyUtility.GetCurrencies(cs).ToList();
                // The base currency is appended when absent from the list, and a fresh copy is
                // returned to callers.
                if (!types.Contains(BaseCurrencyType)) types.Add(BaseCurrencyType);
                return new List<ECurrency>(types);
            }
            set
            {
                // Values are joined with ", "; assigning null passes null to `SetParam`.
                Param.SetParam("AvailableCurrencyTypes", value != null ? string.Join(", ", value) : null);
            }
        }
        #endregion

        #region Get GeneralDocument List
        /// <summary>
        /// Builds one summary per ledger document for the current `UseGenNo` mode; each summary's
        /// ID is a running index, not a database key. A mode outside the cases below returns an
        /// empty list.
        /// </summary>
        public IList<IDocumentSummury> GetGenldList(string fromDate = "", string toDate = "", string fromNo = "", string toNo = "", string docKindCnd = "")
        {
            List<IDocumentSummury> lstDoc = new List<IDocumentSummury>();
            switch (CKernelMgr.Instance().UseGenNo)
            {
                case 0: // use GenLd.GenLdNo
                    string cnd1 = Condition.Merge(Condition.Make("{0}.GenLd.Date", fromDate, toDate),
                                                            Condition.MakeNumeric("{0}.GenLd.GenLdNo", fromNo, toNo),
                                                            CGenLd.GetUserCondition("{0}.GenLd"));
                    // The GenLd header filter is derived by stripping ".GenLd" before the doc-kind
                    // conditions are merged in, because those conditions refer to the items'
                    // `GenericDoc` and apply only to the item query.
                    string cnd = cnd1.Replace("{0}.GenLd", "{0}");
                    cnd1 = Condition.Merge(cnd1, docKindCnd, AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind")); 
                    // Debit and credit totals are summed per GenLd ID over the filtered items;
                    // headers are loaded separately, newest date first.
                    IList<ViewModel> lstSum = CPersistable.GetList<ViewModel, CGenLdItem>(
                        new QueryParam
                        {
                            Select = "{0}.GenLd.ID as ID, sum({0}.Debit) as sumDebit, sum({0}.Credit) as sumCredit",
                            Condition = cnd1 + " group by {0}.GenLd.ID"  
                        });
                    var lstGenLd = CPersistable.GetList<CGenLd>(cnd + " order by {0}.Date desc");
                    int i = 0;
                    
                    foreach (var gl in lstGenLd)
                    {
                        var gsum = lstSum.FirstOrDefault(x => x["ID"].Equals(gl.ID));
                        // A header with no matching totals row, for instance one whose items all
                        // fail the doc-kind filter, is left out of the result.
                        if (gsum != null)
                            lstDoc.Add(new CGenLdSummary() { ID = i++, GenLd = gl, DebitSum = Convert.ToDouble(gsum["sumDebit"]), CreditSum = Convert.ToDouble(gsum["sumCredit"]) });
                    }
                    break;

                case 1: // use EVENT_DOC.GenNo
                case 3:
                    // Modes 1 and 3 take only items whose document has a positive `GenNo`,
                    // grouping by date, number and kind, newest first.
                    cnd1 = Condition.Merge("{0}.GenericDoc.GenNo > 0",
                                           Condition.Make("{0}.GenericDoc.DocDate", fromDate, toDate),
                                           Condition.MakeNumeric("{0}.GenericDoc.GenNo", fromNo, toNo),
                                           CGenericDoc.UserCondition("{0}.GenericDoc"),
                                           docKindCnd, AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"));
                    var lstDocInfo = CPersistable.GetList<object[], CGenLdItem>
                                        (new QueryParam
                                        {
                                            Select = "{0}.GenericDoc.DocDate, {0}.GenericDoc.GenNo, sum({0}.Debit), sum({0}.Credit), {0}.GenericDoc.DocKind",
                                            Condition = cnd1 + " group by {0}.GenericDoc.DocDate , {0}.GenericDoc.GenNo, {0}.GenericDoc.DocKind  order by {0}.GenericDoc.DocDate desc, {0}.GenericDoc.GenNo desc , {0}.GenericDoc.DocKind"
                                        });

                    i = 0;
                    foreach (var row in lstDocInfo)
                    {
                        // Column indexes 0 to 4 follow the order of the Select list above.
                        IDocumentSummury gdoc = new CGenDocSummary() { ID = i++, Date = row.GetStringArrayValue(0), GenNo = row.GetIntArrayValue(1), DebitSum = row.GetDoubleArrayValue(2), CreditSum = row.GetDoubleArrayValue(3), DocKind = (EDocKind)row.GetIntArrayValue(4) };
                        lstDoc.Add(gdoc);
                    }
                    break;

                case 2: // use EVENT_DOC.GenNo + EVENT_DOC.GenLdRefNo
                case 4:
                case 5:
                    // In these modes the number range may match either `GenNo` or `GenLdRefNo`;
                    // modes 4 and 5 require a positive `GenLdRefNo`, mode 2 a positive `GenNo`.
                    cnd1 = Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", fromDate, toDate),
                                           Condition.MergeOr(Condition.MakeNumeric("{0}.GenericDoc.GenNo", fromNo, toNo),
                                                             Condition.MakeNumeric("{0}.GenericDoc.GenLdRefNo", fromNo, toNo)),
                                           (CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5) ? "{0}.GenericDoc.GenLdRefNo > 0" : "{0}.GenericDoc.GenNo > 0",
                                           CGenericDoc.UserCondition("{0}.GenericDoc"),
                                           docKindCnd, AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"));
                    // For modes 4 and 5 the reference number becomes a sixth selected column and
                    // an extra grouping and ordering key, so rows differing only in it stay
                    // separate.
                    string _GenLdRefNo = (CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5) ? ", {0}.GenericDoc.GenLdRefNo" : "";

                    var lstDocInfo1 = CPersistable.GetList<object[], CGenLdItem>(new QueryParam
                    {
                        Select = "{0}.GenericDoc.DocDate, {0}.GenericDoc.GenNo, sum({0}.Debit), sum({0}.Credit), {0}.GenericDoc.DocKind" + _GenLdRefNo,
                        Condition = cnd1 + " group by {0}.GenericDoc.DocDate , {0}.GenericDoc.GenNo, {0}.GenericDoc.DocKind " + _GenLdRefNo +
                                    " order by {0}.GenericDoc.DocDate desc, {0}.GenericDoc.GenNo desc , {0}.GenericDoc.DocKind" + _GenLdRefNo
                    });

                    i = 0;
                    foreach (var row in lstDocInfo1)
                    {
                        // Column 5 is read only in modes 4 and 5, where it exists; otherwise
                        // `GenLdRefNo` is 0.
                        IDocumentSummury gdoc = new CGenDocSummary() { ID = i++, Date = row.GetStringArrayValue(0), GenNo = row.GetIntArrayValue(1), DebitSum = row.GetDoubleArrayValue(2), CreditSum = row.GetDoubleArrayValue(3), DocKind = (EDocKind)row.GetIntArrayValue(4), GenLdRefNo = (CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5) ? row.GetIntArrayValue(5) : 0 };
                        lstDoc.Add(gdoc);
                    }
                    break;
            }
            return lstDoc;
        }
        #endregion

        #region Get GeneralDocument Items
        public List<CGenLdItem> GetGenldItemsList(int GenNo, string Date, int GenLdRefNo, EDocKind DocKind)
        {
            IList<CGenLdItem> lstGenLdItem = new List<CGenLdItem>();
            // With both numbers non-positive no query runs and an empty list is returned.
            if (GenNo > 0 || GenLdRefNo > 0)
            {
                if (CKernelMgr.Instance().UseGenNo == 0)
                {
                    // Mode 0 finds items through the joined GenLd number, the item date, the
                    // requested kind and the user's allowed kinds.
                    QueryParam q = new QueryParam()
                    {
                        Condition = Condition.Merge(Condition.MakeNumeric("gld.GenLdNo", GenNo, false), 
                                                        Condition.Make("{0}.ItemDate", Date),
                                                        Condition.MakeDocKind("{0}.GenericDoc.DocKind", (int)DocKind),
                                                        AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind")),
                        Join = "join {0}.GenLd gld"
                    };

                    IList<CGenLdItem> items = CPersistable.GetList<CGenLdItem>(q);
                    if (items.Any())
                    {
                        string userCondition = CGenLd.GetUserCondition("{0}");
                        // When a user restriction exists, the same query is repeated with it as an
                        // existence check, and the call throws a translated error if no item
                        // passes; the items returned are those of the first query.
                        if (!CalrenorOther.Empty(userCondition))
                        {
                            q.Condition = Condition.Merge(q.Condition, userCondition);
                            if (!CPersistable.Exist<CGenLdItem>(q))
                                throw new Exception("شما دسترسي كافي براي مشاهد سند مورد درخواست را نداريد.".Translate());
                            lstGenLdItem = items;
                        }
                        else
                            lstGenLdItem = items;
                    }
                }
                else if (CKernelMgr.Instance().UseGenNo == 1 || CKernelMgr.Instance().UseGenNo == 3 || CKernelMgr.Instance().UseGenNo == 2 || CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5)
                {
                    // The other modes delegate to `CGenericDoc.GetSortedItems`, passing the
                    // reference number only in modes 4 and 5 and the fiscal year resolved from the
                    // date.
                    int _GenldRefNo = (CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5) ? GenLdRefNo : 0;
                    lstGenLdItem = CGenericDoc.GetSortedItems(GenNo, _GenldRefNo, DocKind, CFYear.Get(Date));
                }
            }
            // The cast needs the runtime list to be a `List<CGenLdItem>`; the empty default
            // created at the start is one.
            return (List<CGenLdItem>)lstGenLdItem;
        }
        #endregion

        #region Get DocKind List
        public IList GetDocKindList(bool xShowKindTitleToNo = true, bool xShowKindTitleToTitle = false)
        {
            // Kinds are kept only when their flag overlaps the bitmask of kinds the user may
            // access.
            int dk = AccessMgr.Instance().AllowedDocKind();
            return
            CalrenorOther.EnumToTextValue<EDocKind>().Where(tv => ((int)tv.Value & dk) > 0).Select(
                item => new
                {
                    Text = (xShowKindTitleToTitle ? "شعبه ".Translate() : "") + item.Text,
                    Value = item.Value,
                    No = (xShowKindTitleToNo ? "شعبه ".Translate() : "") + ((int)item.Value < 4 ? (int)item.Value : 3).ToString()
                }).ToList<object>();
        }

        public IList<TextValue> GetDocKindTextvalue(bool xFirstItemNull = false)
        {
            int dk = AccessMgr.Instance().AllowedDocKind();
            var res = CalrenorOther.EnumToTextValue<EDocKind>().Where(tv => ((int)tv.Value & dk) > 0).ToList();
            if (xFirstItemNull)
                res.Insert(0, new TextValue("", (EDocKind)0));
            return res;
        }
        #endregion

        #region Document Collection & Methods
        /// <summary>
        /// Each entry holds a prototype (Item1), used for `DocType`, title and type checks, a
        /// factory (Item2) and a view-model converter (Item3) that may be null.
        /// </summary>
        public ICollection<Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>>> DocInfoCollection
        {
            get { return _docInfoCollection.Values; }
        }

        public Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>> GetDocInfo(string docType)
        {
            Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>> tDocInfo;
            // A null type returns null instead of reaching the dictionary lookup.
            if (docType == null || !_docInfoCollection.TryGetValue(docType, out tDocInfo))
                return null;
            return tDocInfo;
        }

        public Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>> GetDocInfo(Type type)
        {
            // Matches the first entry whose prototype type equals or is a base of the given type,
            // so with several matches the enumeration order of the values decides.
            return DocInfoCollection.FirstOrDefault(di => di.Item1.GetType().IsAssignableFrom(type));
        }

        public IFinDoc NewDoc(string doctype)
        {
            // Returns null when the type is not registered, otherwise a fresh instance from the
            // factory.
            return GetDocInfo(doctype)?.Item2();
        }

        public IFinDoc ConvertVmToEntity(IFinDoc entity, ViewModel xVm)
        {
            var docInfo = GetDocInfo(entity.DocType);
            // Throws `KeyNotFoundException` both for an unregistered type and for an entry without
            // a converter.
            if (docInfo?.Item3 == null)
                throw new KeyNotFoundException("Related method not registered!");
            return docInfo?.Item3(xVm, entity);
        }

        public bool RegisterDocInfo(IDoc xDocInfo)
        {
            // Every overload ends in the three-argument form; this cast fails for an `IDoc` that
            // is not an `IFinDoc`.
            return RegisterDocInfo((IFinDoc)xDocInfo, null);
        }

        public bool RegisterDocInfo(IFinDoc xDocInfo)
        {
            return RegisterDocInfo(xDocInfo as IFinDoc, null);
        }

        public bool RegisterDocInfo(IFinDoc xDocInfo, Func<IFinDoc> xNewDocFunc = null)
        {
            return RegisterDocInfo(xDocInfo, xNewDocFunc, null);
        }

        /// <summary>
        /// Re-registering a `DocType` replaces the old entry under the shared lock.
        /// </summary>
        public bool RegisterDocInfo(IFinDoc xFinDoc, Func<IFinDoc> xNewDocFunc = null, Func<ViewModel, IFinDoc, IFinDoc> xConvertVmFunc = null)
        {
            string docType = xFinDoc.DocType;
            lock (CalrenorOther.CalrenorLockObject)
            {
                if (_docInfoCollection.ContainsKey(docType))
                    _docInfoCollection.Remove(docType);
                if (xNewDocFunc == null)
                {
                    // The default factory instantiates the prototype's runtime type, which then
                    // needs a parameterless constructor, and attaches a new `CGenericDoc`.
                    xNewDocFunc = () =>
                    {
                        var res = (IFinDoc)Activator.CreateInstance(xFinDoc.GetType());
                        res.GenericDoc = new CGenericDoc();
                        return res;
                    };
                }
                _docInfoCollection.Add(docType, Tuple.Create(xFinDoc, xNewDocFunc, xConvertVmFunc));
            }
            return true;
        }

        public bool RegisterDocInfo(Func<IFinDoc> xNewDocFunc)
        {
            // The factory runs once here to produce the prototype stored in the entry.
            return RegisterDocInfo(xNewDocFunc(), xNewDocFunc);
        }

        public bool RegisterDocInfo(Type type)
        {
            return RegisterDocInfo(() => {
                var res = (IFinDoc)Activator.CreateInstance(type); 
                res.GenericDoc = new CGenericDoc();
                return res;
            });
        }
        
        public bool RegisterDocInfo(Type type, Func<IFinDoc> xNewDocFunc)
        {
            // A prototype is built from the type itself, while later instances come from the
            // supplied factory.
            IFinDoc doc = (IFinDoc)Activator.CreateInstance(type);
            doc.GenericDoc = new CGenericDoc();
            return RegisterDocInfo(doc, xNewDocFunc);
        }

        /// <summary>
        /// Rebuilds an existing entry with a converter, keeping its prototype and factory; throws
        /// if the type was never registered.
        /// </summary>
        public bool RegisterConvertVmToEntityInDocInfo(string xDocType, Func<ViewModel, IFinDoc, IFinDoc> xConvertVmFunc)
        {
            var docInfo = GetDocInfo(xDocType);
            if (docInfo == null)
                throw new KeyNotFoundException("Key is not registered!");
            _docInfoCollection.Remove(xDocType);
            RegisterDocInfo(docInfo.Item1, docInfo.Item2, xConvertVmFunc);
            return true;
        }

        public bool RegisterConvertVmToEntityInDocInfo(Type xType, Func<ViewModel, IFinDoc, IFinDoc> xConvertVmFunc)
        {
            // A throwaway instance is created only to learn the type's `DocType` key.
            IFinDoc doc = (IFinDoc)Activator.CreateInstance(xType);
            doc.GenericDoc = new CGenericDoc();
            var docInfo = GetDocInfo(doc.DocType);
            if (docInfo == null)
                throw new KeyNotFoundException("Related method not registered!");
            _docInfoCollection.Remove(doc.DocType);
            RegisterDocInfo(docInfo.Item1, docInfo.Item2, xConvertVmFunc);
            docInfo = GetDocInfo(doc.DocType);
            return true;
        }

        public IList<TextValue> RegisteredDocsAsTextValue()
        {
            lock (CalrenorOther.CalrenorLockObject)
            {
                // Lists every registered key with its prototype's title, sorted by title, under
                // the shared lock.
                return _docInfoCollection?.Keys?.ToList()?.Select(k => new TextValue { Value = k, Text = _docInfoCollection[k].Item1.DocTypeTitle })?.OrderBy(x => x.Text)?.ToList();
            }
        }

        public bool UnregisterDocInfo(string DocType)
        {
            // Returns false for an unknown type; the existence check happens before the lock is
            // taken.
            if (!_docInfoCollection.ContainsKey(DocType))
                return false;
            lock (CalrenorOther.CalrenorLockObject)
            {
                _docInfoCollection.Remove(DocType);
            }
            return true;
        }

        public IList GetDocList(string DocType, string ExtCondition = null)
        {
            DBSession sess = new DBSession(false, true);
            // The dictionary indexer throws `KeyNotFoundException` for an unregistered type.
            Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>> docInfoStrEntry = _docInfoCollection[DocType];
            string cnd = docInfoStrEntry.Item1.GetDocTypeCondition("{0}");
            cnd = Condition.Merge(cnd, ExtCondition);
            if (!CalrenorOther.Empty(cnd))
                cnd = " Where " + String.Format(cnd, "EVENT_ALIAS").Replace("e.GenericDoc", "DOC_ALIAS");
            // The queried entity is named by the prototype's full CLR type name; results are the
            // joined documents ordered by date and number.
            IList result = sess.GetList("Select DOC_ALIAS From " + docInfoStrEntry.Item1.GetType()?.ToString() + " EVENT_ALIAS left join EVENT_ALIAS.GenericDoc DOC_ALIAS " + cnd + " Order By DOC_ALIAS.DocDate, DOC_ALIAS.DocNo");
            sess.Close();
            return result;
        }
        #endregion
        
        #region Get Doc Title Proxy
        private void BuildGDocTypeTitleDictionary()
        {
            // Built only once; types registered afterwards are missing from the cache and fall to
            // the unknown title.
            if (_docTypeTitle == null)
            {
                _docTypeTitle = new Dictionary<string, string>();
                lock (CalrenorOther.CalrenorLockObject)
                {
                    // Works over a snapshot of the registry; the first title seen for each
                    // `DocType` is kept.
                    foreach (var di in DocInfoCollection.ToList())
                    {
                        string docType = di.Item1.DocType;
                        if (!_docTypeTitle.ContainsKey(docType))
                            _docTypeTitle.Add(docType, di.Item1.DocTypeTitle);
                    }
                }
            }
        }

        public string GetDocTypeTitle(string DocType)
        {
            if (_docTypeTitle == null)
                BuildGDocTypeTitleDictionary();
            // A null or unlisted type gets a translated fallback title rather than an exception.
            if (DocType == null || !(_docTypeTitle?.ContainsKey(DocType) ?? false))
                return "نامشخص".Translate();
            return _docTypeTitle[DocType];
        }
        #endregion

        /// <summary>
        /// Uses the proxy's `DocType` with the same lookup and fallback.
        /// </summary>
        public string GetDocTypeTitle(GenericDocProxy doc) => GetDocTypeTitle(doc.DocType);
    }
}
