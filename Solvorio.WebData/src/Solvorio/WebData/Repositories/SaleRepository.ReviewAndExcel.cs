/*
 * Builds sale review view models and imports sale documents from spreadsheet rows.
 * RptSaleReviewFactory configures a review, builds its filter form, optionally copies the master's
 * parameters into a named detail, and packs the form, detail and parameters into one ViewModel.
 * The two Excel imports first resolve the user's column choices, then turn each row into an item
 * DTO and prepare it. SaleDocExcelHandler then builds and saves the documents, and each import
 * returns a record count, messages and warnings.
 */
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using NHibernate.Mapping;
using NHibernate.Util;
using System;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Asset;
using Solvorio.Good;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.WebData.Model;
using Solvorio.Contract;

namespace Solvorio.WebData.Repositories
{
    public partial class SaleRepository : ISaleRepository
    {
        public async Task<ViewModel> RptSaleReviewFactory(ERptSaleReview xSaleTypeReview,
            ViewModel xFiltersValue = null, string xDetailName = null, int xMasterID = 0, string xMasterPath = null)
        {
            FormFieldCollection review = new FormFieldCollection();
            // reviewType is the enum member's name. Only "Customer" and "SaleAgent" get a person
            // factory; every other review type passes null.
            string reviewType = $"{xSaleTypeReview}";
            ReviewInfo reviewInfo = CSaleMgr.SaleDocTypeFactory.ConfigReview(reviewType,
                reviewType == "Customer" ? CPersonMgr.GetFactory<ICustomer>() :
                reviewType == "SaleAgent" ? CPersonMgr.GetFactory<ISaleAgent>() : null);

            // The side view gets a callback that does nothing, and the container returned by Reset
            // is the one built and filled below.
            var formContainer = review.AddSaleReviewSideView(reviewInfo, dic => { }).Reset();
            formContainer.BuildControls();
            // Filter values are applied only after BuildControls, so the controls they target
            // already exist.
            if (xFiltersValue != null)
                formContainer.SetValues(xFiltersValue);

            //add master detail
            ReviewDataInfo detail = new ReviewDataInfo();
            // When xDetailName is null, the result carries an empty ReviewDataInfo and an empty
            // parameter dictionary.
            Dictionary<string, object> param = new Dictionary<string, object>();
            if (xDetailName != null)
            {
                reviewInfo.Master.BuildDicParam();
                // The name match uses Equals, so it is exact and case-sensitive, and the first
                // matching detail wins.
                detail = reviewInfo.Details.Cast<ReviewDataInfo>().Where(w => w.Name.Equals(xDetailName))
                    .FirstOrDefault();
                // The detail's parameters are cleared before the master's are copied in. Without
                // the Clear, a key already present would make Add throw.
                detail.ParamDic.Clear();
                Dictionary<string, object> src = reviewInfo.Master.ParamDic;
                Dictionary<string, object> dst = detail.ParamDic;
                foreach (var k in src.Keys)
                    dst.Add(k, src[k]);

                // param is the detail's own ParamDic object, not a copy, so the three entries
                // added below also become part of the detail's parameters.
                param = detail?.ParamDic ?? new Dictionary<string, object>();
                param["detail"] = detail;
                // The "{0}" placeholder is left unformatted. For xMasterID 42 the value is
                // "{0}.ID=42".
                param["nodeCnd"] = "{0}.ID=" + xMasterID;
                param["masterNodePath"] = xMasterPath;
            }

            ViewModel res = new ViewModel();
            res.Add("FormContainer", formContainer);
            res.Add("Detail", detail);
            res.Add("Params", param);
            return res;
        }

        /// <summary>
        /// The fixed properties are written first. Any key in xInput with the same name then
        /// overwrites them through the loop.
        /// </summary>
        public ViewModel ConvertSaleReviewRowToViewModel(ReviewRow xInput)
        {
            var res = new ViewModel()
            {
                { "ID", xInput.ID },
                { "Name", xInput.Name },
                { "Code", xInput.Code },
                { "MasterCode", xInput.MasterCode },
                { "MasterCodeName", xInput.MasterCodeName },
                { "MasterName", xInput.MasterName }
            };
            foreach (var key in xInput.Keys)
                res[key] = xInput[key];
            return res;
        }

        public async Task<object> SaveSaleDocFromExcel(List<ViewModel> xModels, bool xIsRejectInvoice, string Places,
            string Projects, List<ViewModel> xColumns, EDocKind xDocKind)
        {
            var customerFactory = CPersonMgr.GetFactory<ICustomer>();
            // The customer caches are loaded before the synchronous work, which then runs inside
            // RunAsync.
            await SaleDocExcelHandler.LoadCachesAsync(customerFactory);
            
            return await CalrenorOther.RunAsync(() =>
            {
                // The code is the first run of digits in the text, e.g. "12 - Main" gives 12 and
                // the place with code 12. With no digits the match is empty, TryParse fails and
                // place is null. A run too large for int also fails.
                var place = int.TryParse(System.Text.RegularExpressions.Regex.Match(Places, @"\d+").Value, out int placeCode)
                    ? CTree<CPlace>.GetByCode((long)placeCode)
                    : null;

                var project = int.TryParse(System.Text.RegularExpressions.Regex.Match(Projects, @"\d+").Value, out int projectCode)
                    ? CTree<CProject>.GetByCode((long)projectCode)
                    : null;
                
                // A single session is shared by InitSaleDoc and SaveSaleDoc, so both build and
                // save work through it.
                var ss = new DBSession(false, true);
                // Both lists are replaced by the out arguments of the handler calls below.
                List<string> xMessages = new List<string>();
                List<string> xWarnings = new List<string>();

                // خواندن نام های ستون ها به صورت دینامیک
                ViewModel xColumnsRow = new ViewModel();

                foreach (var column in xColumns)
                {
                    // Entries with fewer than two values are skipped, as are entries with an empty
                    // code. If a code repeats, the later entry's name wins.
                    if (column?.Values == null || column.Values.Count < 2)
                    {
                        continue;
                    }

                    var columnValue = column.Values.ToList();
                    var columnCode = columnValue[0]?.ToString()?.Trim();
                    var columnName = columnValue[1]?.ToString()?.Trim();

                    if (!string.IsNullOrEmpty(columnCode))
                    {
                        xColumnsRow[columnCode] = columnName;
                    }
                }

                // مقداردهی اولیه سطرهای مستندات
                List<SaleDocExcelITemDto> models = SaleDocExcelHandler.InitObject(xModels, xColumnsRow, project, place, out xMessages);

                // سپس باید InitGood و سایر عملیات های آماده سازی سطر ها انجام داده شود 
                SaleDocExcelHandler.PrepareItems (models);

                // PrepareItems has already run by this point, but any message from InitObject
                // aborts the whole import before any document is built or saved.
                if (xMessages.Count > 0)
                {
                    throw new Exception("خواندن سطرها با خطا همراه بود : "+ String.Join("\n", xMessages));
                }
                // مقداردهی اولیه مستندات بر اساس داده های اکسل
                List<CAbstractSaleDoc> xDocs = SaleDocExcelHandler.InitSaleDoc(ss, models, out xMessages, out xWarnings, xIsRejectInvoice, xDocKind, place, project, xColumnsRow);

                //ذخیره مستندات در صورتی که پیامی نداشت
                if ((xMessages?.Count ?? 0) == 0)
                    SaleDocExcelHandler.SaveSaleDoc(ss, xDocs, xIsRejectInvoice);

                // در صورت موفقیت پیام ورود خام مستندات ارسال می شود
                return new
                {
                    RecordCount = xDocs?.Count??0,
                    Messages = xMessages,
                    Warnings = xWarnings
                };
            });
        }

        /// <summary>
        /// This import loads no caches and reads no place or project. Each column is resolved by
        /// its key through GetValueByIndex.
        /// </summary>
        public async Task<object> SaveSaleDocApxFromExcel(List<ViewModel> xModels, bool xIsRejectInvoice, List<ViewModel> xColumns)
        {
            return await CalrenorOther.RunAsync(() =>
            {

                // خواندن نام های ستون ها به صورت دینامیک
                string colNameDocDate = GetValueByIndex(xColumns, "Index_DocDate");
                // Each value is the second value of the column entry whose first value equals the
                // key. It is null when no entry matches, and the matching row fields then stay
                // null.
                string colNameDocNo = GetValueByIndex(xColumns, "Index_DocNo");
                string colNameCustomerName = GetValueByIndex(xColumns, "Index_Customer");
                string colNameSSN = GetValueByIndex(xColumns, "Index_SSN");
                string colNameTitle = GetValueByIndex(xColumns, "Index_Title");
                string colNameType = GetValueByIndex(xColumns, "Index_Type");
                string colNameAmount = GetValueByIndex(xColumns, "Index_Amount");
                string colNamePercent = GetValueByIndex(xColumns, "Index_Percent");
                string colNameAccountCode = GetValueByIndex(xColumns, "Index_AccountCode");
                string colNameAccountTitle = GetValueByIndex(xColumns, "Index_AccountTitle");
                string colNameNegative = GetValueByIndex(xColumns, "Index_Negative");

                // مقداردهی اولیه سطرهای مستندات
                List<SaleDocApxExcelITemDto> models = xModels.Select(vm => new SaleDocApxExcelITemDto
                        {
                            RowIndex = CalrenorOther.Val32(vm["RowIndex"]?.ToString()),
                            DocDate = GetValueByIndex(vm, colNameDocDate),
                            DocNo = GetValueByIndex(vm, colNameDocNo),
                            CustomerName = GetValueByIndex(vm, colNameCustomerName),
                            SSN = GetValueByIndex(vm, colNameSSN),
                            Percent = GetValueByIndex(vm, colNamePercent),
                            Amount = (double)CalrenorOther.Val64(GetValueByIndex(vm, colNameAmount)),
                            AccountCode = CalrenorOther.Val64(GetValueByIndex(vm, colNameAccountCode)),
                            AccountTitle = GetValueByIndex(vm, colNameAccountTitle),
                            Title = GetValueByIndex(vm, colNameTitle),
                            Type = GetValueByIndex(vm, colNameType),
                            Negative = GetValueByIndex(vm, colNameNegative)
                        }
                    ).ToList();

                // Preparation runs on the DTOs before SaveSaleDocApx, which both builds and saves
                // the documents in one call.
                SaleDocExcelHandler.PrepareApxItems(models);

                // مقداردهی عملیات های آماده سازی سطر ها انجام داده شود
                // ایجاد دو لیست برای مدیریت نتایج و خطاها
                List<string> messages = new List<string>();
                // These lists are also replaced by the out arguments of SaveSaleDocApx.
                List<string> exceptions = new List<string>();

                // مقداردهی اولیه مستندات بر اساس داده های اکسل
                List<CAbstractSaleDoc> xDocs = SaleDocExcelHandler.SaveSaleDocApx( models,
                    out messages, out exceptions, xIsRejectInvoice);
                
                // بازگشت نتایج پس از ذخیره‌سازی
                return new
                {
                    RecordCount = xDocs?.Count ?? 0,
                    Messages = messages,
                    Warnings = exceptions
                };

            });
        }
        
        /// <summary>
        /// The item passed in is changed directly, and the view model is built from that same item
        /// after the new amount is set.
        /// </summary>
        public Task<ViewModel> CalcAmountWithTax ( CSaleDocItem xSaleDocItem , double xAmountWithTax )
            => CalrenorOther.RunAsync(() =>
            {
                xSaleDocItem.AmountWithTax = xAmountWithTax;
                return ConvertSaleDocItemToViewModel(xSaleDocItem);
            });
        
        // ✅ این متد برای همه‌ی قسمت‌هایی که نیاز به مقدار ستون دارند استفاده می‌شود
        internal static string GetValueByIndex(List<ViewModel> xColumns, string key)
        {
            // Each entry's first value is compared to the key as a string, and the first match
            // wins. An entry with no values yields null and never matches.
            var column = xColumns.FirstOrDefault(x => x.Values.FirstOrDefault()?.ToString() == key);
            // Returns the matched entry's second value, or null when there is no match or no
            // second value.
            return column?.Values.Skip(1).FirstOrDefault()?.ToString();
        }

        // ✅ متد کمکی برای دریافت مقدار سلول بر اساس مقدار ستون
        internal static string GetValueByIndex(ViewModel vm, string colName)
        {
            // An unmapped column gives a null cell, not an error.
            if (string.IsNullOrEmpty(colName)) return null;
            // colName is a 1-based position in the row's key order, e.g. "3" reads the value under
            // the third key. A non-numeric name throws a FormatException from int.Parse, and a
            // position past the last key makes ElementAt throw.
            return vm[vm.Keys.ElementAt(int.Parse(colName) - 1)]?.ToString();
        }
    }
    
}
