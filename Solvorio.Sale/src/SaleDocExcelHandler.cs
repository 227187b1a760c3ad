/*
 * Turns spreadsheet rows into sale invoices or reject invoices, and adds appendix lines to
 * existing invoices. InitObject maps sheet columns and matches customers, goods, units, projects
 * and places against static caches filled by LoadCachesAsync. PrepareItems rewrites digits to
 * Latin form, then InitSaleDoc groups rows into validated documents. SaveSaleDoc writes them in
 * one session, and InitSaleDoc must run first because both use the IgnoreDraftDocAlarm flag.
 * SaveSaleDocApx runs the separate appendix path, with PrepareApxItems and FindSaleDoc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;

namespace Solvorio.Sale
{
    public class SaleDocExcelHandler
    {
        /// <summary>
        /// These four master lists are filled by LoadCachesAsync and read by the Find* methods.
        /// They stay null until that call, and the lookups then return null through their
        /// null-conditional chains.
        /// </summary>
        public static  IList<IGood> GoodsList;
        public static  IList<ICustomer> CustomerList;
        public static  IList<CPlace> PlaceList;
        public static  IList<CProject> ProjectList;
        /// <summary>
        /// Every match made during InitObject is collected in these lists and searched first on
        /// later rows. Nothing in this class clears them, so they carry over from one import to the
        /// next.
        /// </summary>
        public static  IList<IGood> FindedGoodList = new List<IGood>();
        public static  IList<ICustomer> FindedCustomerList = new List<ICustomer>();
        public static  IList<CPlace> FindedPlaceList = new List<CPlace>();
        public static  IList<CProject> FindedProjectList = new List<CProject>();
        public static  IList<object> FindedUnitPackingList = new List<object>();
        /// <summary>
        /// Set to true only after every load task in LoadCachesAsync has finished without throwing.
        /// </summary>
        public static  bool CachesLoaded = false;

        /// <summary>
        /// Returns -1 when the key is absent, and otherwise whatever Convert.ToInt32 makes of the
        /// stored value. InitInvoiceDoc-style callers treat any value above 0 as "column mapped".
        /// </summary>
        static int GetIndex(ViewModel columns, string key) => Convert.ToInt32(columns.ContainsKey(key) ? columns[key] : -1);
        /// <summary>
        /// Returns "" for an absent key or a null value, so callers can test a mapping with
        /// CalrenorOther.Empty.
        /// </summary>
        static string GetColName(ViewModel columns, string key) => columns.ContainsKey(key) ? columns[key]?.ToString() ?? "" : "";

        /// <summary>
        /// Builds one DTO per row that has a positive document number. Each row's problems are
        /// added to errors as "row N: messages", and the row is still added, so callers must check
        /// errors before saving. Any exception inside a row aborts the whole call with a
        /// CException.
        /// </summary>
        public static List<SaleDocExcelITemDto> InitObject(IList modelList, ViewModel Columns, CProject xDefaultProject, CPlace xDefaultPlace, out List<string> errors)
        {
            // This local copy shadows the static GetIndex inside InitObject. A null value or a
            // failed conversion gives -1 instead of an exception.
            int GetIndex(ViewModel cols, string key)
            {
                try
                {
                    if (cols.ContainsKey(key) && cols[key] != null)
                        return Convert.ToInt32(cols[key]);
                }
                catch { }
                return -1;
            }

            // Local copy of GetColName that also turns an exception from the indexer or ToString
            // into "".
            string GetColName(ViewModel cols, string key)
            {
                try
                {
                    if (cols.ContainsKey(key) && cols[key] != null)
                        return cols[key].ToString();
                }
                catch { }
                return "";
            }


            // دریافت اسامی ستون‌ها از Columns
            string GetColNameSmart(ViewModel cols, string indexKey, string nameKey)
            {
                // A mapped column name always wins. The index is only a fallback.
                string colName = GetColName(cols, nameKey);
                int index = GetIndex(cols, indexKey);

                if (!string.IsNullOrEmpty(colName))
                    return colName;

                // The index is 1-based over the keys of the first row. For example, Index_Good = 3
                // with no name picks the third key of modelList[0]. An index of 0 or less, or one
                // beyond the key count, gives "".
                if (index > 0 && modelList.Count > 0)
                {
                    var first = modelList[0] as ViewModel;
                    if (first != null && first.Keys.Count >= index)
                        return first.Keys.ElementAt(index - 1);
                }
                return "";
            }


            // errors is created before any row is read, so the caller gets an empty list rather
            // than null when every row passes.
            errors = new List<string>();

            // نگاشت نام ستون‌ها با استفاده از GetColNameSmart
            var colMap = new Dictionary<string, string>
    {
        { "DocNo", GetColNameSmart(Columns, "Index_DocNo", "ColName_DocNo") },
        { "DocDate", GetColNameSmart(Columns, "Index_DocDate", "ColName_DocDate") },
        { "Customer", GetColNameSmart(Columns, "Index_Customer", "ColName_Customer") },
        { "Good", GetColNameSmart(Columns, "Index_Good", "ColName_Good") },
        { "Qty", GetColNameSmart(Columns, "Index_Qty", "ColName_Qty") },
        { "Amount", GetColNameSmart(Columns, "Index_Amount", "ColName_Amount") },
        { "SSN", GetColNameSmart(Columns, "Index_SSN", "ColName_SSN") },
        { "Project", GetColNameSmart(Columns, "Index_Project", "ColName_Project") },
        { "Place", GetColNameSmart(Columns, "Index_Place", "ColName_Place") },
        { "ReleaseDate", GetColNameSmart(Columns, "Index_ReleaseDate", "ColName_ReleaseDate") },
        { "Comment", GetColNameSmart(Columns, "Index_Comment", "ColName_Comment") },
        { "DeliveryAddress", GetColNameSmart(Columns, "Index_DeliveryAddress", "ColName_DeliveryAddress") },
        { "UnitOrPacking", GetColNameSmart(Columns, "Index_UnitOrPacking", "ColName_UnitOrPacking") },
        { "DiscAmount", GetColNameSmart(Columns, "Index_DiscAmount", "ColName_DiscAmount") },
        { "HasTax", GetColNameSmart(Columns, "Index_HasTax", "ColName_HasTax") },
        { "ItemDsc", GetColNameSmart(Columns, "Index_ItemDsc", "ColName_ItemDsc") },
        { "TaxID", GetColNameSmart(Columns, "Index_TaxID", "ColName_TaxID") }
    };

            // تبدیل هر سطر Model به DTO
            var modelItems = new List<SaleDocExcelITemDto>();
            // This pattern matches any text that contains at least one digit. Text with no digit
            // fails, and ValidDate does the real date check.
            Regex regex = new Regex(@"[^0-9]*(2[0-3]|1[0-9]|0[0-9]|[0-9])[^0-9]*([0-5][0-9]|[0-9]){0,1}.*$");


            // Each element is cast to ViewModel by the foreach, so a non-ViewModel entry throws
            // before the try block.
            foreach (ViewModel model in modelList)
            {
                try
                {
                    // خواندن شماره سند و سطر از مدل
                    long docNo = CalrenorOther.Val32(model[colMap["DocNo"]]?.ToString());
                    // RowIndex is read from the fixed key "RowIndex", not through colMap. It is
                    // only used to label messages.
                    int rowIndex = CalrenorOther.Val32(model["RowIndex"]?.ToString());

                    // A blank or non-numeric DocNo makes Val32 give a value of 0 or less. The row
                    // is then dropped with no error message.
                    if (docNo <= 0) continue; // رد سطر نامعتبر

                    string confirmStr = "";

                    // تاریخ    
                    if (!regex.IsMatch(model[colMap["DocDate"]]?.ToString() ?? "") || !model[colMap["DocDate"]]?.ToString().ValidDate() == true)
                    {
                        // Each missing-field message is appended to confirmStr, so one row can
                        // report several problems in a single error entry.
                        confirmStr += "تاريخ معتبر نيست!".Translate();
                    }
                    // مشتری 
                    if (CalrenorOther.Empty(model[colMap["Customer"]]?.ToString()))
                    {
                        confirmStr += "مشتري تعيين نشده است!".Translate();
                    }
                    //کالا
                    if (CalrenorOther.Empty(model[colMap["Good"]]?.ToString()))
                    {
                        confirmStr += "كالا تعيين نشده است!".Translate();
                    }
                    //مقدار 
                    if (CalrenorOther.Empty(model[colMap["Qty"]]?.ToString()))
                    {
                        confirmStr += "مقدار تعيين نشده است!".Translate();
                    }
                    //مبلغ
                    if (CalrenorOther.Empty(model[colMap["Amount"]]?.ToString()))
                    {
                        confirmStr += "مبلغ تعيين نشده است!".Translate();
                    }

                    // findMsg collects the names of entities that could not be matched, separated
                    // by "، ". Two misses give, for example, "مشتري، كالا", which later gets the
                    // "not found" suffix.
                    var findMsg = "";

                    //پیدا کردن مشتری
                    ICustomer customer = model["Customer"] as ICustomer;
                    // A customer already stored on the row is reused. The search is skipped only
                    // when the row carries HasFindCustomer set to true.
                    if (customer == null && !(model.TryGetValue("HasFindCustomer", out object found) && (bool)found))
                    {
                        // The SSN is only read when its column is mapped, so a sheet
                        // without an SSN column matches by name alone.
                        customer = FindCustomerInFile(colMap["Customer"], colMap["SSN"], model, GetIndex(Columns, "Index_SSN"));
                        model["Customer"] = customer;
                    }

                    // Customers are de-duplicated by ID, so FindCustomerInFile's first stage sees
                    // each matched customer once.
                    if (customer != null && !FindedCustomerList.Any(cus => cus.ID == customer.ID))
                        FindedCustomerList.Add(customer);

                    // Customer is the first entry that can go into findMsg, so it never needs a
                    // leading separator.
                    findMsg += customer == null ? "مشتري" : "";


                    //پیدا کردن کالا
                    var good = FindGoodInFile(model[colMap["Good"]]?.ToString());

                    if (good != null && !FindedGoodList.Any(g => g.ID == good.ID))
                        FindedGoodList.Add(good);

                    model["Good"] = good;
                    // A good with ID 0 counts as missing, the same as null. The separator is added
                    // only when findMsg already has text.
                    findMsg += (good?.ID ?? 0) == 0
                        ? (CalrenorOther.Empty(findMsg) ? "" : "، ") + "كالا"
                        : "";


                    //پیدا کردن واحد یا بسته بندی 
                    var unit = FindUnitOrPackingInFile(model[colMap["UnitOrPacking"]]?.ToString());

                    // An empty unit cell falls back to the good's own unit. A failed
                    // match is reported only when the cell was not empty.
                    if (CalrenorOther.Empty(model[colMap["UnitOrPacking"]]?.ToString()))
                        unit ??= good?.Unit;
                    // Unit and packing objects are compared with object ==, which is reference
                    // equality for this object-typed list.
                    if (unit != null && !FindedUnitPackingList.Any(u => u == unit))
                        FindedUnitPackingList.Add(unit);

                    // The row now holds the resolved unit, and the DTO reads it back from the key
                    // "UnitOrPacking".
                    model["UnitOrPacking"] = unit;
                    findMsg += (unit == null && !CalrenorOther.Empty(model[colMap["UnitOrPacking"]]?.ToString())
                        ? (CalrenorOther.Empty(findMsg) ? "" : "، ") + "واحد/بسته بندي"
                        : "");

                    //پیدا کردن پروژه
                    if (CKernelMgr.Instance().UseProject)
                    {
                        // The default project is returned when the cell is empty or unmatched.
                        // project is therefore null only when no default was given.
                        var project = FindProjectInFile(model[colMap["Project"]]?.ToString(), xDefaultProject);

                        model["Project"] = project;
                        if (project != null && !FindedProjectList.Any(pr => pr.ID == project.ID))
                            FindedProjectList.Add(project);

                        // Like place below, a null project is reported only when the cell had
                        // text. A blank cell with no default is accepted silently.
                        findMsg += (project == null && !CalrenorOther.Empty(model[colMap["Project"]]?.ToString())
                            ? (CalrenorOther.Empty(findMsg) ? "" : "، ") + "پروژه"
                            : "");
                    }

                    //پیدا کردن ماخر مصرف 
                    if (CKernelMgr.Instance().UsePlace)
                    {
                        var place = FindPlaceInFile(model[colMap["Place"]]?.ToString(), xDefaultPlace);

                        model["Place"] = place;
                        if (place != null && !FindedPlaceList.Any(p => p.ID == place.ID))
                            FindedPlaceList.Add(place);

                        findMsg += (place == null && !CalrenorOther.Empty(model[colMap["Place"]]?.ToString())
                            ? (CalrenorOther.Empty(findMsg) ? "" : "، ") + "محل"
                            : "");
                    }

                    // The " يافت نشد" suffix is added once after all names, so a row with three
                    // misses gives one combined phrase.
                    if (!CalrenorOther.Empty(findMsg))
                        confirmStr += findMsg + " يافت نشد ";

                    if (!CalrenorOther.Empty(confirmStr))
                    {
                        // The row number prefix lets the caller tie each message back to its sheet
                        // row.
                        errors.Add($"سطر{rowIndex}:{confirmStr}");
                    }

                    // ایجاد آیتم
                    var dto = new SaleDocExcelITemDto
                    {
                        RowIndex = rowIndex,
                        DocDate = model[colMap["DocDate"]]?.ToString(),
                        DocNo = CalrenorOther.Val32(model[colMap["DocNo"]]?.ToString()),
                        CustomerName = model[colMap["Customer"]]?.ToString(),
                        Customer = (CPerson)model["Customer"],
                        SSN = model[colMap["SSN"]]?.ToString(),
                        Amount = CalrenorOther.Val64(model[colMap["Amount"]]?.ToString()),
                        GoodName = model[colMap["Good"]]?.ToString(),
                        Good = (CGood)model["Good"],
                        Qty = model[colMap["Qty"]]?.ToString(),
                        TaxID = model[colMap["TaxID"]]?.ToString(),
                        UnitOrPackingName = model[colMap["UnitOrPacking"]]?.ToString(),
                        UnitOrPacking = (object)model["UnitOrPacking"],
                        PlaceName = model[colMap["Place"]]?.ToString(),
                        Place = (CPlace)model["Place"],
                        ProjectName = model[colMap["Project"]]?.ToString(),
                        Project = (CProject)model["Project"],
                        ReleaseDate = model[colMap["ReleaseDate"]]?.ToString(),
                        Comment = model[colMap["Comment"]]?.ToString(),
                        DiscAmount = CalrenorOther.Val64(model[colMap["DiscAmount"]]?.ToString()).ToString(),
                        HasTax = model[colMap["HasTax"]]?.ToString(),
                        ItemDsc = model[colMap["ItemDsc"]]?.ToString(),
                        DeliveryAddress = model[colMap["DeliveryAddress"]]?.ToString(),
                        Vals0 = model["Vals0"]?.ToString(),
                        Vals1 = model["Vals1"]?.ToString()
                    };

                    // Rows with errors are still added. Only rows with DocNo of 0 or less and
                    // exceptions stop a row from reaching the result.
                    modelItems.Add(dto);
                }

                catch (Exception ex)
                {
                    // Any exception in a row is wrapped with its message and stops the whole loop.
                    // Rows already built are discarded because the list is never returned.
                    throw new CException("خواندن ستون‌ها ناموفق بود" + CalrenorOther.newline + ex.Message);
                }
            }

            // Rows come out in sheet order. Sorting and grouping happen later, in InitSaleDoc.
            return modelItems;
        }


        /// <summary>
        /// Fills the static caches in parallel and must finish before InitObject runs. The lists
        /// are overwritten on every call.
        /// </summary>
        public static async Task LoadCachesAsync(IPersonFactory xCustomerFactory)
        {
            // All tasks are awaited together with Task.WhenAll. If one throws, the exception
            // surfaces there and CachesLoaded keeps its earlier value.
            var tasks = new List<Task>();

            // تسک کالاها
            tasks.Add(Task.Run(() => GoodsList = CSaleMgr.GoodFactory.GetBizList() as IList<IGood>));

            // تسک مشتریان
            tasks.Add(Task.Run(async () =>
            {
                // A null factory, or a null result from it, leaves CustomerList as an empty list,
                // so customer lookups then find nothing instead of failing.
                if (xCustomerFactory != null)
                {
                    var allBizeCustomerList = await xCustomerFactory.GetBizListAsync();
                    if (allBizeCustomerList != null)
                    {
                        // Cast<ICustomer> throws if any returned element does not implement
                        // ICustomer, and that failure comes out of Task.WhenAll.
                        CustomerList = allBizeCustomerList.Cast<ICustomer>().ToList();
                    }
                    else
                    {
                        CustomerList = new List<ICustomer>();
                    }
                }
                else
                {
                    CustomerList = new List<ICustomer>();
                }
            }));

            // تسک محل‌ها
            if (CKernelMgr.Instance().UsePlace)
            {
                // Places are loaded only when the place feature is on. Otherwise PlaceList keeps
                // its previous value, and FindPlaceInFile returns null anyway.
                tasks.Add(Task.Run(() => PlaceList = CKernelMgr.PlaceFactory.GetTreeListForUser(null, null, true)));
            }

            // تسک پروژه‌ها
            if (CKernelMgr.Instance().UseProject)
            {
                // Same rule as places: projects are loaded only when UseProject is on.
                tasks.Add(Task.Run(() => ProjectList = CKernelMgr.ProjectFactory.GetTreeListForUser(null, null, true)));
            }

            // منتظر می‌مانیم همه تسک‌ها تموم بشن
            await Task.WhenAll(tasks);

            // فلگ که همه چی لود شد
            CachesLoaded = true;
        }




        /// <summary>
        /// Rewrites text fields in place so the later grouping by date and ParseDouble work on
        /// Latin digits. It must run between InitObject and InitSaleDoc. Amount, SSN, TaxID and
        /// HasTax are left untouched.
        /// </summary>
        public static void PrepareItems(List<SaleDocExcelITemDto> items)
        {
            foreach (var item in items)
            {

                // DocDate is converted even when empty, and only the dash check below is guarded
                // by Empty.
                var docDate = item.DocDate.ConvertDigitToLatin();
                // Dashed dates are rewritten with slashes before CorrectDate. For example,
                // "1402-5-3" becomes "1402/5/3" and is then passed to CorrectDate.
                if (!CalrenorOther.Empty(docDate) && docDate.Contains("-"))
                {
                    docDate = docDate.Replace("-", "/").CorrectDate();
                }
                // The date is written back even when unchanged, so InitSaleDoc groups on the
                // converted text.
                item.DocDate = docDate;

                // The remaining fields are converted only when they are not empty.
                if (!CalrenorOther.Empty(item.CustomerName))
                    item.CustomerName = item.CustomerName.ConvertDigitToLatin();


                if (!CalrenorOther.Empty(item.ReleaseDate))
                    item.ReleaseDate = item.ReleaseDate.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.Comment))
                    item.Comment = item.Comment.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.DeliveryAddress))
                    item.DeliveryAddress = item.DeliveryAddress.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.ProjectName))
                    item.ProjectName = item.ProjectName.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.PlaceName))
                    item.PlaceName = item.PlaceName.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.GoodName))
                    item.GoodName = item.GoodName.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.Qty))
                    item.Qty = item.Qty.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.DiscAmount))
                    item.DiscAmount = item.DiscAmount.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.UnitOrPackingName))
                    item.UnitOrPackingName = item.UnitOrPackingName.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.ItemDsc))
                    item.ItemDsc = item.ItemDsc.ConvertDigitToLatin();

            }
        }


        /// <summary>
        /// Turns prepared rows into unsaved sale documents, one for each distinct (DocNo, DocDate)
        /// pair. Problems with a document are added to errors, and that document is still returned.
        /// An unexpected exception rolls back dbs and rethrows. IgnoreDraftDocAlarm is left true on
        /// success, and SaveSaleDoc resets it.
        /// </summary>
        public static List<CAbstractSaleDoc> InitSaleDoc(
        DBSession dbs,
        List<SaleDocExcelITemDto> items,
        out List<string> errors,
        out List<string> rowStatuses,
        bool xIsRejectInvoice,
        EDocKind xDocKind,
        CPlace plcDef,
        CProject prjDef,
        ViewModel Columns)
        {
            // نگاشت نام ستون‌ها و اندیس‌ها از Columns
            int tax_column_index = GetIndex(Columns, "Index_TaxID");
            // Each optional column counts as mapped if either its index is above 0 or its name is
            // not empty.
            string taxid_column_name = GetColName(Columns, "ColName_TaxID");
            int haveTax_column_index = GetIndex(Columns, "Index_HasTax");
            string haveTax_column_name = GetColName(Columns, "ColName_HasTax");

            errors = new List<string>();
            rowStatuses = new List<string>();
            List<CAbstractSaleDoc> saleDocList = new List<CAbstractSaleDoc>();

            // The flag picks the document type, so every document in one call is either an invoice
            // or a reject invoice.
            Type otDocType = !xIsRejectInvoice
                ? CSaleMgr.SaleDocTypeFactory.InvoiceType
                : CSaleMgr.SaleDocTypeFactory.RejectInvoiceType;

            // مرتب سازی و بررسی اولیه
            items = items
                ?.OrderBy(i => i.DocDate)
                ?.ThenBy(i => Convert.ToInt32(i.DocNo))
                ?.ToList();

            // A null items list passes this check, because null == 0 is false.
            if (items?.Count == 0)
                throw new Exception("سطر معتبري انتخاب نشده است".Translate());

            // گروه‌بندی همه سطرها برای تولید هدر و ردیف اقلام
            var docGroups = items
                .GroupBy(i => new { i.DocNo, i.DocDate })
                .ToList();

            // Set before any document is created and reset only in the catch here or in
            // SaveSaleDoc's finally block. This makes InitSaleDoc followed by SaveSaleDoc the
            // required order.
            CKernelMgr.Instance().IgnoreDraftDocAlarm = true;
            List<string> customernameMissmhatch = new List<string>();

            // Groups follow the sort by DocDate text and then by numeric DocNo.
            foreach (var group in docGroups)
            {
                // Header fields that rows could disagree on (TaxID, HasTax, customer, place,
                // project) are all taken from the group's first row.
                SaleDocExcelITemDto fItem = group.FirstOrDefault();

                try
                {
                    // ایجاد هدر سند
                    CAbstractSaleDoc lSaleDoc = CAbstractSaleDoc.NewSaleDoc(otDocType, xDocKind);
                    // The header copies the group key, so every row in the group shares this DocNo
                    // and DocDate.
                    lSaleDoc.DocDate = group.Key.DocDate;
                    lSaleDoc.DocNo = group.Key.DocNo;

                    // TaxID is applied only when its column is mapped, and only to documents that
                    // are CInvoiceBase. It is also put in front of the existing Hint text.
                    if (!CalrenorOther.Empty(taxid_column_name) || tax_column_index > 0)
                    {
                        var invoice = lSaleDoc as CInvoiceBase;
                        if (invoice != null)
                        {
                            invoice.Taxid = fItem.TaxID?.ToString();
                            invoice.Hint = "شناسه مالياتي : " + invoice.Taxid + " " + invoice.Hint;
                        }
                    }

                    // With the feature on, the first row's place is assigned even when it is null.
                    if (CKernelMgr.Instance().UsePlace)
                        lSaleDoc.Place = group.FirstOrDefault()?.Place;

                    if (CKernelMgr.Instance().UseProject)
                        lSaleDoc.Project = group.FirstOrDefault()?.Project;

                    // Differing customer names under one number are only reported. The document
                    // still takes the first row's customer.
                    if ((group.ToList()?.Select(a => a.CustomerName.ToString())).Distinct().Count() > 1)
                    {
                        errors.Add($"سطر{String.Join(",", group.Select(a => a.RowIndex))}: شماره {lSaleDoc.DocNo} در فايل با مشتري هاي متفاوتي موجود است");
                    }

                    // تنظیم مشتری
                    lSaleDoc.Customer = group.FirstOrDefault().Customer;

                    // گروه بندی آیتم‌های سند
                    var itemGroups = group.ToList()
                        .GroupBy(m => new
                        {
                            m.Good,
                            m.UnitOrPacking,
                            UnitAmount = ParseDouble(m.Amount),
                            Qty = ParseDouble(m.Qty),
                            ItemDsc = m.ItemDsc?.ToString(),
                            DiscountAmount = ParseDouble(m.DiscAmount),
                        }, m => m);

                    // Rows that agree on good, unit, unit price, quantity, description and
                    // discount share one key and produce a single line item. That item takes the
                    // key's quantity.
                    foreach (var itemGroup in itemGroups)
                    {
                        // NewItem creates the item, but it joins the document only through
                        // Items.Add at the end of this loop.
                        var saleDocItem = lSaleDoc.NewItem() as CSaleDocItem;
                        saleDocItem.Good = itemGroup.Key.Good;
                        // The good's own unit is set first and then replaced by the row's unit or
                        // packing when one was resolved.
                        saleDocItem.Unit = saleDocItem.Good?.Unit;

                        if (itemGroup.Key.UnitOrPacking != null)
                        {
                            saleDocItem.UnitOrPacking = itemGroup.Key.UnitOrPacking;
                        }

                        // RowNo is computed before the add, so lines are numbered 1, 2, 3 in
                        // grouping order.
                        saleDocItem.RowNo = lSaleDoc.Items.Count + 1;
                        // The parsed Qty goes into both InputQty and Qty. A blank or unparseable
                        // cell becomes 0 through ParseDouble.
                        saleDocItem.InputQty = saleDocItem.Qty = itemGroup.Key.Qty.ValDouble();

                        if (CGoodMgr.Instance().UsePacking)
                        {
                            // With packing on, the same figure is also used as the pack count
                            // before calcQty recalculates.
                            saleDocItem.PackCount = itemGroup.Key.Qty.ValDouble();
                        }

                        // Quantities are recalculated before discount and price are set, so
                        // calcQty works only on the quantity fields.
                        saleDocItem.calcQty(true);
                        // The DiscAmount column is always read as a percentage, so a cell of 10
                        // means a 10 percent line discount.
                        saleDocItem.DiscountType = EDiscountType.Percent;
                        saleDocItem.ItemDiscount = itemGroup.Key.DiscountAmount.ValDouble();
                        // Amount is the unit price from the sheet, parsed through ParseDouble like
                        // the other numbers.
                        saleDocItem.Amount = itemGroup.Key.UnitAmount.ValDouble();
                        saleDocItem.Dsc = itemGroup.Key.ItemDsc?.ToString();

                        lSaleDoc.Items.Add(saleDocItem);
                    }

                    // Tax is on only when the HasTax column is mapped and the first row's
                    // cell equals "دارد". Any other text, or a blank cell, means no tax.
                    lSaleDoc.HasTax = (haveTax_column_index > 0 || !CalrenorOther.Empty(haveTax_column_name)) && !CalrenorOther.Empty(fItem.HasTax?.ToString())
                        ? fItem.HasTax?.ToString().CalrenorEqual("دارد") == true
                        : false;

                    // Tax totals are computed after HasTax and all items are set. Running this
                    // earlier would leave out lines or use the wrong tax flag.
                    lSaleDoc.CalcTotalTaxAmount();

                    //مباحث دامپینگ

                    CKernelMgr.HandleBizCustomization.Handle(lSaleDoc, "dlgReadSaleDocFile.InitSaleDoc", preRes: fItem);

                    //اضافه کردن سند به فهرست
                    saleDocList.Add(lSaleDoc);

                    // This inner try keeps Validate failures per document. The document stays in
                    // saleDocList and only an error line is added.
                    try
                    {
                        //آیا شماره سند در میان اسناد حدف پیدا نشده است
                        var sameDocNoSaleDoc = saleDocList
                            .Any(a => a.DocDate != lSaleDoc.DocDate && a.DocNo == lSaleDoc.DocNo);
                        // The check runs after the add and needs a different date, so only the
                        // later of two groups that share a DocNo is flagged. For example, No. 15
                        // on two dates flags the second group.
                        if (sameDocNoSaleDoc)
                        {
                            errors.Add($"سطر{String.Join(",", group.Select(a => a.RowIndex))}: شماره {lSaleDoc.DocNo} در فايل با تاريخ هاي متفاوتي موجود است");
                        }
                        // Validate runs against dbs before anything is saved, and its exception
                        // message becomes the row error below.
                        lSaleDoc.Validate(dbs, true);
                    }
                    catch (Exception ex)
                    {
                        // The message lists every sheet row of the group, for example "سطر3,4,7:".
                        errors.Add($"سطر{String.Join(",", group.Select(a => a.RowIndex))}:شماره '{group.Key.DocNo}' {ex.Message}");
                    }

                }
                catch (Exception ex)
                {
                    // Failures outside validation, such as in document creation or the
                    // customization hook, roll back and restore the alarm flag before rethrowing
                    // with only the message.
                    if (dbs.Session.IsOpen)
                    {
                        dbs.Rollback();
                    }
                    // This is the only place in this method that resets the flag, so it is not
                    // left set after a failed import.
                    CKernelMgr.Instance().IgnoreDraftDocAlarm = false;
                    throw new Exception(ex.Message);
                }
            }
            if (customernameMissmhatch?.Count > 0)
                CMessengerMgr.Instance().ShowAlert("اسامي مشتريان داراي كدملي مشابه و اسم متفاوت با فايل : " + String.Join(",", customernameMissmhatch?.Select(a => a)) + " ثبت شد", AlertCloseOptions.ClickOrTimeoutOrNewAlert);

            // نمایش خطاها
            if (errors.Count > 0)
            {
                // The alert shows all errors joined by newlines and has no close button. The
                // documents are still returned for the caller to save or drop.
                CMessengerMgr.Instance().ShowAlert($"ثبت با خطا همراه بود : {string.Join("\n", errors)}", AlertCloseOptions.NoCloseButton);
            }


            // The list contains every built document, including those that failed validation.
            return saleDocList;
        }



        /// <summary>
        /// Saves every document in one session and commits once at the end, so a failure before
        /// Commit leaves none of them committed.
        /// </summary>
        public static void SaveSaleDoc(DBSession dbs, List<CAbstractSaleDoc> saleDocList, bool xIsRejectInvoice)
        {
            try
            {
                // ذخیره اسناد با DbSession
                foreach (CAbstractSaleDoc dto in saleDocList)
                {
                    // IgnoreDocNoOrder lets sheet numbers be saved out of sequence.
                    dto.IgnoreDocNoOrder = true;
                    dto.Save(dbs);
                }

                // Commit runs only after every Save has returned, so one failing document stops
                // the commit for the whole batch.
                dbs.Commit();
                if (saleDocList?.Count > 0)
                    CMessengerMgr.Instance().ShowAlert($"تعداد {saleDocList?.Count} {(!xIsRejectInvoice ? "فاكتور فروش" : "فاكتور برگشت از فروش")} {(saleDocList?.Count > 1 ? "هاي " : "")} با شماره {string.Join(",", saleDocList?.Select(a => a.DocNo))} ثبت شد", AlertCloseOptions.NoCloseButton);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // The finally block runs after success as well. It rolls back only if the session
                // is still open, then clears the alarm flag that InitSaleDoc set.
                if (dbs.Session.IsOpen)
                {
                    dbs.Rollback();
                }
                // Resetting here, rather than in InitSaleDoc, keeps draft alarms off through the
                // saves.
                CKernelMgr.Instance().IgnoreDraftDocAlarm = false;
            }
        }

        /// <summary>
        /// Looks a good up in three stages: the cache of matched goods, then name or code in
        /// GoodsList, then tokens of the good's Comments. Inactive goods are skipped in the second
        /// and third stages. An empty name returns null.
        /// </summary>
        public static IGood FindGoodInFile(string xGoodName)
        {
            try
            {

                IGood result = null;

                // An empty name skips every stage and returns null.
                if (!CalrenorOther.Empty(xGoodName))
                {
                    // مرحله ۱: جستجو در لیست گمشده‌ها (خیلی سریع و بدون کوئری اضافه) ----------------------------------
                    result = FindedGoodList?.FirstOrDefault(a => a.Name == xGoodName || a.CodeName == xGoodName);

                    // مرحله ۲: اگر پیدا نشد، جستجو در کل لیست
                    if (result == null)
                    {
                        // 2.1 تطابق دقیق
                        result = GoodsList
                            ?.Where(a => a.IsActive && (
                                a.Name.CalrenorEqual(xGoodName) ||
                            CalrenorOther.NormalizePersianNumberInString(a.Name).CalrenorEqual(CalrenorOther.NormalizePersianNumberInString(xGoodName)) ||
                                a.CodeName.CalrenorEqual(xGoodName)))
                            ?.OrderBy(a => a.Name.CalrenorLike(xGoodName))
                            ?.Select(a => a).Cast<IGood>()
                            ?.FirstOrDefault();
                    }


                    // A hit from the first or second stage returns here. Only a full miss reaches
                    // the Comments search.
                    if (result != null)
                        return result;

                    // 2.3 جستجو در شرح
                    result = GoodsList
                        ?.Where(a => a.IsActive && !CalrenorOther.Empty(a.Comments) &&
                            a.Comments
                            .Split(new[] { ',', '،', ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Any(c => c.CalrenorEqual(xGoodName)))
                        ?.OrderByDescending(a => a.Name.CalrenorLike(xGoodName))
                        ?.Select(a => a)
                        .Cast<IGood>()
                        ?.FirstOrDefault();
                }


                // A null result here means none of the three stages matched.
                return result;
            }


            catch (Exception e)
            {
                throw new Exception("خطا در پيدا كردن كالا " + xGoodName + " : " + e.Message);
            }
        }


        /// <summary>
        /// Finds a customer by the row's name cell, and by its SSN cell when one is read. Names are
        /// normalized with CalrenorPersianCharNormalization first. The cache of matched customers
        /// is searched before CustomerList.
        /// </summary>
        public static ICustomer FindCustomerInFile(string xColName_Customer, string xColName_SSN, ViewModel xCurrentRowModel, int index_SSN)
        {
            // An unmapped customer column gives an empty name, and the method then returns null
            // before any search.
            string customerName = !CalrenorOther.Empty(xColName_Customer)
                ? (((object)xCurrentRowModel[xColName_Customer])?.ToString() ?? "")
                .CalrenorPersianCharNormalization()
                : "";

            try
            {
                // The SSN cell is read when the SSN index is above 0 or its name is set. Otherwise
                // customerSSN stays "".
                string customerSSN =
                            index_SSN > 0 || !CalrenorOther.Empty(xColName_SSN)
                            ? (((object)xCurrentRowModel[xColName_SSN])?.ToString() ?? "")
                            .CalrenorPersianCharNormalization() :
                            "";

                ICustomer customer = null;

                // HasFindCustomer is not written on this path, so rows with no customer name never
                // get the flag.
                if (CalrenorOther.Empty(customerName))
                {
                    return customer;
                }

                // The flag is written as false before searching, and nothing in this method sets
                // it to true.
                xCurrentRowModel["HasFindCustomer"] = false;
                // مرحله ۱: جستجو در لیست گمشده‌ها (سریع و بدون کوئری اضافه)
                // یافتن مشتری با نام و کد ملی دقیق
                customer = FindedCustomerList?
                    .OrderBy(c => c.Name.CalrenorLike(customerName)).ThenBy(c => c.SSN.CalrenorLike(customerSSN))
                    .FirstOrDefault(a => a.Name == customerName && (index_SSN == 0 || customerSSN.CalrenorEqual(a.SSN)));

                // The cache needs an exact == name match. CustomerList matching below uses
                // CalrenorEqual and active customers only.
                if (customer == null)
                {
                    // allMatch holds every active customer with this name, whatever their SSN.
                    var allMatch = CustomerList?.Where(a => a.IsActive && a.Name.CalrenorEqual(customerName)).ToList();
                    // exactMatch narrows allMatch by SSN, unless index_SSN is exactly 0.
                    var exactMatch = allMatch?.Where(a => index_SSN == 0 || customerSSN.CalrenorEqual(a.SSN)).ToList();

                    // A name-only fallback: with no SSN match, an empty SSN cell and exactly one
                    // customer of that name, that customer is taken. With two customers of that
                    // name and no SSN, the result is null.
                    if (exactMatch?.Count() == 0
                        && CalrenorOther.Empty(customerSSN)
                        && allMatch?.Count() == 1)
                    {
                        customer = allMatch?.FirstOrDefault();
                    }
                    else
                    {
                        // Otherwise the best of the SSN-confirmed matches is taken, or null when
                        // there are none.
                        customer = exactMatch
                            ?.OrderBy(c => c.Name.CalrenorLike(customerName)).ThenBy(c => c.SSN.CalrenorLike(customerSSN))
                            ?.Select(a => a).Cast<ICustomer>()
                            ?.FirstOrDefault();
                    }

                }

                return customer;
            }
            catch (Exception e)
            {
                throw new Exception("خطا در پيدا كردن مشتري " + customerName + " : " + e.Message);
            }
        }

        /// <summary>
        /// Resolves a unit or packing name. The cache is searched first, then the database.
        /// Packings are tried before units when packing is enabled. It returns null for an empty
        /// name or no match.
        /// </summary>
        public static object FindUnitOrPackingInFile(string xUnitOrPackName)
        {
            try
            {
                object result = null;

                if (!CalrenorOther.Empty(xUnitOrPackName))
                {
                    // Cached entries are matched by type and exact Name, so a packing and a unit
                    // with the same name can both be found.
                    result = FindedUnitPackingList
                        .FirstOrDefault(a => ((a is CGoodUnit) && (a as CGoodUnit).Name == xUnitOrPackName) || ((a is CPacking) && (a as CPacking).Name == xUnitOrPackName));
                    if (result == null)
                    {
                        // When packing is on and a packing of that name exists, it is returned and
                        // the unit query is skipped.
                        if (CGoodMgr.Instance().UsePacking)
                        {
                            result = CPersistable.Get<CPacking>(Condition.Make("{0}.Name", xUnitOrPackName));
                            if (result != null)
                                return result;
                        }
                        // The unit query runs when packing is off or no packing matched. A null
                        // from it becomes the method's result.
                        result = CPersistable.Get<CGoodUnit>(Condition.Make("{0}.Name", xUnitOrPackName));
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("خطا در پيدا كردن واحد " + xUnitOrPackName + " : " + e.Message);
            }
        }

        /// <summary>
        /// Returns null whenever projects are off, even if a default is given. Otherwise it returns
        /// the active project named xProject, or the default when the name is empty or unmatched.
        /// </summary>
        public static CProject FindProjectInFile(string xProject, CProject xDefaultProject)
        {
            // This repeats the UseProject check from InitObject, so direct callers also get null
            // when projects are off.
            if (!CKernelMgr.Instance().UseProject) return null;

            try
            {
                CProject result = null;

                if (!CalrenorOther.Empty(xProject))
                {
                    result = ProjectList
                        ?.Where(a => a.IsActive && a.Name.CalrenorEqual(xProject))
                        ?.OrderBy(a => a.Name.CalrenorLike(xProject))
                        ?.Select(a => a).Cast<CProject>()
                        ?.FirstOrDefault();
                }

                // Falling back here is why an empty Project cell never produces an error in
                // InitObject when a default exists.
                if (result == null)
                    result = xDefaultProject;

                return result;
            }
            catch (Exception e)
            {
                throw new Exception("خطا در پيدا كردن پروژه " + xProject + " : " + e.Message);
            }
        }

        /// <summary>
        /// Works like FindProjectInFile, but for places, PlaceList and UsePlace.
        /// </summary>
        public static CPlace FindPlaceInFile(string xPlace, CPlace xDefaultPlace)
        {
            // With places off, null is returned even if xDefaultPlace is set.
            if (!CKernelMgr.Instance().UsePlace) return null;

            try
            {
                CPlace result = null;

                if (!CalrenorOther.Empty(xPlace))
                {
                    result = PlaceList
                        ?.Where(a => a.IsActive && a.Name.CalrenorEqual(xPlace))
                        ?.OrderBy(a => a.Name.CalrenorLike(xPlace))
                        ?.Select(a => a).Cast<CPlace>()
                        ?.FirstOrDefault()
                        ;
                }
                // An unmatched or empty name falls back to the default, which may itself be null.
                if (result == null)
                    result = xDefaultPlace;

                return result;
            }
            catch (Exception e)
            {
                throw new Exception("خطا در پيدا كردن محل " + xPlace + " : " + e.Message);
            }
        }

        /// <summary>
        /// Adds appendix lines from sheet rows to invoices that already exist, and saves them only
        /// if no row produced an error. Exceptions are turned into an alert rather than thrown, so
        /// the method always returns, with errors holding what was gathered.
        /// </summary>
        public static List<CAbstractSaleDoc> SaveSaleDocApx(List<SaleDocApxExcelITemDto> items, out List<string> errors, out List<string> rowStatuses, bool xIsRejectInvoice)
        {
            errors = new List<string>();
            rowStatuses = new List<string>();
            var savedSaleDocList = new List<CAbstractSaleDoc>();
            IList<CAbstractSaleDoc> updatedSaleDocs = new List<CAbstractSaleDoc>();
            List<SaleDocApxExcelITemDto> newItems = new List<SaleDocApxExcelITemDto>();


            // This method checks for null itself, unlike InitSaleDoc.
            if (items == null || items.Count == 0)
                throw new Exception("سطر معتبري انتخاب نشده است".Translate());


            // The session is opened here, so all appendix updates share it and are committed
            // together or not at all.
            using (DBSession dbs = new DBSession(readOnly: false, useInterceptor: true))
            {
                try
                {
                    // The flag is reset in the finally block below on every path.
                    CKernelMgr.Instance().IgnoreDraftDocAlarm = true;

                    foreach (var item in items)
                    {
                        // The invoice must match number, date, document type and the customer's
                        // SSN. A row with any of these different gets a not-found error.
                        var lSaleDoc = FindSaleDoc(dbs, item.DocNo, item.DocDate, item.SSN, xIsRejectInvoice);
                        if (lSaleDoc == null)
                        {
                            // Any not-found row adds an error, which later cancels saving for the
                            // whole batch.
                            errors.Add($"سطر{item.RowIndex}:{(!xIsRejectInvoice ? "فاكتور فروش" : "فاكتور برگشت از فروش")} شماره '{item.DocNo}' در تاريخ '{item.DocDate}' با مشتري '{item.CustomerName}' يافت نشد");
                            newItems.Add(item);

                            continue;
                        }

                        // A line with the same title and amount counts as already present. It is
                        // reported as an error, which also blocks the save.
                        if (lSaleDoc.Apxes.Any(a => a.Title.CalrenorEqual(item.Title) && a.Amount == item.Amount))
                        {
                            // Documents that already carry the line are collected into the
                            // returned list.
                            savedSaleDocList.Add(lSaleDoc);
                            errors.Add($"سطر{item.RowIndex}: اقلام ذيل فاكتور '{item.Title}' در {lSaleDoc.DocDescriptionDate} موجود است");
                            continue;
                        }


                        // The appendix definition is found by title, using CalrenorEqual on the
                        // full list of CApxRef records.
                        var foundedApx = CPersistable.GetList<CApxRef>()
                            .FirstOrDefault(a => a.Title.CalrenorEqual(item.Title));
                        if (foundedApx == null)
                        {
                            errors.Add($"سطر{item.RowIndex}: اقلام ذيل فاكتور '{item.Title}' يافت نشد");
                            continue;
                        }

                        // The sheet's Type text is matched to an EApxType name. An unmatched or
                        // empty text becomes Fixed.
                        var type = (EApxType)(CalrenorOther.EnumToTextValue<EApxType>(0)
                            .FirstOrDefault(c => c.Text.CalrenorEqual(item.Type))?.Value ?? EApxType.Fixed);
                        // A type mismatch throws instead of adding an error. The outer catch turns
                        // it into an alert, and the remaining rows are not processed.
                        if (type != foundedApx.Type)
                        {
                            throw new Exception($"سطر{item.RowIndex}:اقلام ذيل فاكتور '{foundedApx.Title}'، فيلد نوع در مبدا و مقصد يكسان نيست ".Translate());

                        }

                        lSaleDoc.AddApx(foundedApx, item.Amount);
                        updatedSaleDocs.Add(lSaleDoc);
                    }


                    // نمایش خطاها
                    if (errors.Count > 0)
                    {
                        // With errors present, every change is rolled back and nothing is saved,
                        // even for the rows that were valid.
                        if (dbs.Session.IsOpen)
                        {
                            dbs.Rollback();
                        }
                        CMessengerMgr.Instance().ShowAlert($"ثبت با خطا همراه بود : {string.Join("\n", errors)}", AlertCloseOptions.NoCloseButton);
                    }
                    else
                    {
                        // Saves happen only when no row failed. A document that received several
                        // lines appears once per line in updatedSaleDocs.
                        foreach (CAbstractSaleDoc dto in updatedSaleDocs)
                        {
                            dto.IgnoreDocNoOrder = true;
                            dto.Save(dbs);
                        }

                        // One commit covers every updated invoice.
                        dbs.Commit();
                        if (updatedSaleDocs != null && updatedSaleDocs.Count > 0)
                            CMessengerMgr.Instance().ShowAlert($"تعداد {updatedSaleDocs?.Count} اقلام ذيل فاكتور، در مستند با شماره {(updatedSaleDocs?.Count > 1 ? "هاي " : "")} {string.Join(",", updatedSaleDocs?.Select(a => a.DocNo))} ثبت شد", AlertCloseOptions.NoCloseButton);
                    }
                }

                catch (Exception ex)
                {
                    // An exception only produces an alert. There is no explicit rollback here, and
                    // nothing was committed before this point.
                    CMessengerMgr.Instance().ShowAlert("خطای کلی: " + ex.Message, AlertCloseOptions.ClickOrTimeoutOrNewAlert);
                }

                finally
                {
                    // Always runs, so the alarm flag is cleared even after the catch block.
                    CKernelMgr.Instance().IgnoreDraftDocAlarm = false;
                }
            }

            // Returns only documents that already had the line. Updated ones are reported in the
            // alert instead.
            return savedSaleDocList;
        }


        /// <summary>
        /// Looks up one sale document with a single joined query, filtered by document number,
        /// date, type text and customer SSN.
        /// </summary>
        public static CAbstractSaleDoc FindSaleDoc(DBSession dbs, string docNo, string docDate, string ssn, bool xIsRejectInvoice)
        {

            // All four conditions are merged, so a blank SSN or date is still compared rather than
            // ignored.
            var lCondition = Condition.Merge(
                Condition.Make("gd.DocNo", docNo),
                Condition.Make("gd.DocDate", docDate),
                Condition.Make("gd.DocType", xIsRejectInvoice ? "RejectInvoice" : "Invoice"),
                Condition.Make("customer.SSN", ssn)
                );

            // The join gives the aliases gd and customer that the conditions above refer to.
            var lSaleDoc = CPersistable.GetX<CAbstractSaleDoc>(dbs, new QueryParam()
            {
                Join = "left join {0}.GenericDoc gd left join {0}.Customer customer",
                Condition = lCondition
            });

            return lSaleDoc;
        }


        /// <summary>
        /// Appendix counterpart of PrepareItems. DocNo and SSN are converted too, because
        /// FindSaleDoc compares both as text. It must run before SaveSaleDocApx.
        /// </summary>
        public static void PrepareApxItems(List<SaleDocApxExcelITemDto> items)
        {
            foreach (var item in items)
            {


                var docDate = item.DocDate.ConvertDigitToLatin();
                if (!CalrenorOther.Empty(docDate) && docDate.Contains("-"))
                {
                    docDate = docDate.Replace("-", "/").CorrectDate();
                }
                item.DocDate = docDate;

                // DocNo is text here and is sent to FindSaleDoc as is, so Persian digits would
                // fail to match.
                if (!CalrenorOther.Empty(item.DocNo))
                {
                    item.DocNo = item.DocNo.ConvertDigitToLatin();
                }

                if (!CalrenorOther.Empty(item.CustomerName))
                    item.CustomerName = item.CustomerName.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.AccountTitle))
                    item.AccountTitle = item.AccountTitle.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.Percent))
                    item.Percent = item.Percent.ConvertDigitToLatin();

                // The SSN must be in Latin digits to match the customer.SSN condition in
                // FindSaleDoc.
                if (!CalrenorOther.Empty(item.SSN))
                    item.SSN = item.SSN.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.Title))
                    item.Title = item.Title.ConvertDigitToLatin();

                if (!CalrenorOther.Empty(item.Type))
                    item.Type = item.Type.ConvertDigitToLatin();

            }
        }


        /// <summary>
        /// Lenient number parser used for item grouping keys. Null, blank or unparseable input all
        /// give 0, so a typo in a quantity silently becomes 0.
        /// </summary>
        internal static double ParseDouble(object value)
        {
            if (value == null)
                return 0d;

            string text = value.ToString().Trim();
            if (string.IsNullOrEmpty(text))
                return 0d;

            // TryParse uses the current culture. For example, "2.5" gives 2.5, and "abc" gives 0.
            if (!double.TryParse(text, out double result))
                return 0d;

            return result;
        }
    }
}
