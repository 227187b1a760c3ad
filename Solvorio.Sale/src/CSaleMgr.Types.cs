/*
 * Holds the sale module's data carriers and contracts: spreadsheet row DTOs for sale documents and
 * their apx lines, print settings, a flat proxy row used by document searches, and interfaces and
 * enums for sale goods, document types and bonds. Print settings move through Load, which decodes
 * the stored templates; New, which fills the built-in defaults; Get, which falls back from user to
 * shared to default settings and then fills unset fields from the default; and Save, which encodes
 * the templates, serializes and writes. The proxy computes totals, remains and item labels from
 * its stored amounts and names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data; 
using System.Threading.Tasks;
using NHibernate;  
using NHibernate.Classic;
using NHibernate.Criterion;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.Good;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Inventory;
using Solvorio.AccessControl;
using Solvorio.Tree;
using Solvorio.Report;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Solvorio.Sale
{
    /// <summary>
    /// One spreadsheet row of a sale document. Cell contents stay as strings, even numeric ones
    /// such as Qty, DiscAmount and HasTax. Customer, Good, Project, Place and UnitOrPacking sit
    /// next to their name fields as typed entity references, and nothing here fills them.
    /// </summary>
    public class SaleDocExcelITemDto
    {
        public int RowIndex { get; set; }
        public String DocDate { get; set; }
        public int DocNo { get; set; }
        public String CustomerName { get; set; }
        public CPerson Customer { get; set; }
        public String SSN { get; set; }
        public double Amount { get; set; }
        public String GoodName { get; set; }
        public CGood Good { get; set; }
        public String Qty { get; set; }
        public String TaxID { get; set; }
        public CProject Project { get; set; }
        public String ProjectName { get; set; }
        public String UnitOrPackingName { get; set; }
        public object UnitOrPacking { get; set; }
        public String PlaceName { get; set; }
        public CPlace Place { get; set; }
        public String ReleaseDate { get; set; }
        public String Comment { get; set; }
        public String DiscAmount { get; set; }
        public String HasTax { get; set; }
        public String ItemDsc { get; set; }
        public String DeliveryAddress { get; set; }
        public String Vals0 { get; set; }
        public String Vals1 { get; set; }
    }
    /// <summary>
    /// One spreadsheet row of an apx line. Unlike the item DTO, DocNo is a string here, AccountCode
    /// is a long, and Percent, Type and Negative stay as cell text.
    /// </summary>
    public class SaleDocApxExcelITemDto
    {
        public int RowIndex { get; set; }
        public String DocDate { get; set; }
        public String DocNo { get; set; }
        public String CustomerName { get; set; }
        public String SSN { get; set; }
        public long AccountCode { get; set; }
        public String AccountTitle { get; set; }
        public double Amount { get; set; }
        public String Percent { get; set; }
        public String Type { get; set; }
        public String Title { get; set; }
        public String Negative { get; set; }
    }
    public class SaleDocPrintSettings
    {
        /// <summary>
        /// Reads the serialized settings stored under name + "PrintSettings", so "DefaultSaleDoc"
        /// is read from "DefaultSaleDocPrintSettings". currentUser picks the user's own parameter
        /// or the shared default one. A missing or empty value returns null, which lets Get and
        /// GetDefaultSettings move on to the next fallback.
        /// </summary>
        public static SaleDocPrintSettings Load(String name, bool currentUser)
        {
            String data = null;
            if (currentUser)
                data = UserParam.GetUserParam(name + "PrintSettings");
            else
                data = UserParam.GetDefaultParam(name + "PrintSettings");
            if (CalrenorOther.Empty(data))
                return null;
            // Save stores the templates as Base64 of their UTF-8 bytes, so the two blocks below
            // undo that encoding. A value that is not valid Base64 makes Convert.FromBase64String
            // throw a FormatException.
            var result = (SaleDocPrintSettings)Serializer.Deserialize(typeof(SaleDocPrintSettings), data);
            if (result.Template != null)
                result.Template =
                    Encoding.UTF8.GetString(
                    Convert.FromBase64String(result.Template)
                    );
            if (result.Template2 != null)
                result.Template2 =
                    Encoding.UTF8.GetString(
                    Convert.FromBase64String(result.Template2)
                    );
            // Settings stored without GoodCodeColumn are read as true, so the good code column
            // shows unless it was saved as false.
            if (!result.GoodCodeColumn.HasValue)
                result.GoodCodeColumn = true;
            return result;
        }
        /// <summary>
        /// Only the name "DefaultSaleDoc" gets concrete values. Any other name returns an object
        /// with every nullable option left null, and Get fills those from the default settings.
        /// </summary>
        public static SaleDocPrintSettings New(String name)
        {
            var result = new SaleDocPrintSettings() { Name = name };
            if (result.IsDefault)
            {
                result.IsTemplate = false;
                result.PageOrientation = StiPageOrientation.Portrait;
                result.PaperKind = EPaperKind2.A5;
                result.PrintAmounts = true;
                result.PrintUnitDiscount = false;
                result.PrintSummaryCustomer = false;
                result.PrintCustomerMobile = false;
                result.PrintComments = true; // backward compatibility
                result.PrintDocTitle = true;
                result.PrintCompanyInfo = true;
                result.PrintDeliveryAddress = true;
                result.PrintGoodComments = true;
                result.PrintGoodTechnicalCode = false;
                result.PrintRowComments = true; // backward compatibility
                result.PrintDocNo = true;
                result.PrintDocDateTitle = true;
                result.PrintRefDocNo = true;
                result.PrintTaxCol = false;
                result.PrintDocNo = true;
                result.PrintRefDocNo = true;
                result.PrintTaxCol = false;

                result.QtyColumn = true;
                result.GoodCodeColumn = true;
                result.UnitColumn = true;
                result.UnitAmountColumn = true;
            }
            return result;
        }

        /// <summary>
        /// Fallback order: the user's stored default, then the shared stored default, then the
        /// values from New. The recursive call passes false and that branch never recurses again,
        /// so the chain ends at New and returns settings even when nothing is stored.
        /// </summary>
        public static SaleDocPrintSettings GetDefaultSettings(bool currentUser)
        {
            var result = Load("DefaultSaleDoc", currentUser);
            if (result == null & currentUser)
                result = GetDefaultSettings(false);
            if (result == null && !currentUser)
                result = New("DefaultSaleDoc");
            return result;
        }
        /// <summary>
        /// Looks up the named settings in the user parameter first, then in the shared one, and
        /// finally falls back to the default settings. If the lookup ends on the default (IsDefault
        /// true), the object is returned as it is. Otherwise every unset option is copied from the
        /// default below.
        /// </summary>
        public static SaleDocPrintSettings Get(String name)
        {

            var result = Load(name, true);
            if (result == null)
                result = Load(name, false);
            if (result == null)
                result = GetDefaultSettings(true);
            if (result.IsDefault)
                return result;
            // The default is read again on each call to Get, so changes saved to the default apply
            // to every named setting that leaves an option unset.
            var def = GetDefaultSettings(true);
            // if some info does not exist, get info from default.
            if (!result.PaperKind.HasValue)
                result.PaperKind = def.PaperKind;
            if (!result.PageOrientation.HasValue)
                result.PageOrientation = def.PageOrientation;
            // IsTemplate, Template and Template2 are taken over together. A setting with no
            // IsTemplate value therefore uses the default's template text, even if it has its own
            // Template strings.
            if (!result.IsTemplate.HasValue)
            {
                result.IsTemplate = def.IsTemplate;
                result.Template = def.Template;
                result.Template2 = def.Template2;
            }
            if (!result.PrintDocTitle.HasValue)
                result.PrintDocTitle = def.PrintDocTitle;
            if (!result.PrintCompanyInfo.HasValue)
                result.PrintCompanyInfo = def.PrintCompanyInfo;
            if (!result.PrintRowComments.HasValue)
                result.PrintRowComments = def.PrintRowComments;
            if (!result.PrintAmounts.HasValue)
                result.PrintAmounts = def.PrintAmounts;
            if (!result.PrintUnitDiscount.HasValue)
                result.PrintUnitDiscount = def.PrintUnitDiscount;
            if (!result.PrintGoodTechnicalCode.HasValue)
                result.PrintGoodTechnicalCode = def.PrintGoodTechnicalCode;
            if (!result.PrintGoodComments.HasValue)
                result.PrintGoodComments = def.PrintGoodComments;
            if (!result.PrintDeliveryAddress.HasValue)
                result.PrintDeliveryAddress = def.PrintDeliveryAddress;
            if (!result.PrintSummaryCustomer.HasValue)
                result.PrintSummaryCustomer = def.PrintSummaryCustomer;
            if (!result.PrintCustomerMobile.HasValue)
                result.PrintCustomerMobile = def.PrintCustomerMobile;
            if (!result.PrintComments.HasValue)
                result.PrintComments = def.PrintComments;
            if (!result.PrintWeight.HasValue)
                result.PrintWeight = def.PrintWeight;
            if (!result.QtyColumn.HasValue)
                result.QtyColumn = def.QtyColumn;
            if (!result.UnitColumn.HasValue)
                result.UnitColumn = def.UnitColumn;
            if (!result.UnitAmountColumn.HasValue)
                result.UnitAmountColumn = def.UnitAmountColumn;
            if (!result.PackCountColumn.HasValue)
                result.PackCountColumn = def.PackCountColumn;
            if (!result.PackingNameColumn.HasValue)
                result.PackingNameColumn = def.PackingNameColumn;
            if (!result.PackAmountColumn.HasValue)
                result.PackAmountColumn = def.PackAmountColumn;

            // Text overrides are tested with Empty() rather than HasValue, so an empty string also
            // counts as unset and takes the default's text.
            if (result.QtyColumnText.Empty())
                result.QtyColumnText = def.QtyColumnText;
            if (result.UnitColumnText.Empty())
                result.UnitColumnText = def.UnitColumnText;
            if (result.UnitAmountColumnText.Empty())
                result.UnitAmountColumnText = def.UnitAmountColumnText;
            if (result.PackCountColumnText.Empty())
                result.PackCountColumnText = def.PackCountColumnText;
            if (result.PackingNameColumnText.Empty())
                result.PackingNameColumnText = def.PackingNameColumnText;
            if (result.PackAmountColumnText.Empty())
                result.PackAmountColumnText = def.PackAmountColumnText;

            // TopMargin, CustomTitle, FooterName, FixRowCount, PrintRefDocNo and PrintTaxCol are
            // not merged here and keep their stored value, which is null if absent.
            if (!result.PrintDocNo.HasValue)
                result.PrintDocNo = def.PrintDocNo;
            if (!result.PrintDocDateTitle.HasValue)
                result.PrintDocDateTitle = def.PrintDocDateTitle;

            return result;

        }
        /// <summary>
        /// Exact, case-sensitive match on the name. This one comparison decides whether New fills
        /// values, whether Get skips the merge, and where Save() writes.
        /// </summary>
        private Boolean IsDefault => this.Name == "DefaultSaleDoc";
        public String Name { get; set; }

        public int? TopMargin { get; set; }
        public String CustomTitle { get; set; }
        public EPaperKind2? PaperKind { get; set; }
        public StiPageOrientation? PageOrientation { get; set; }
        public bool? IsTemplate { get; set; }
        public String Template { get; set; }
        public String Template2 { get; set; }
        public bool? PrintDocTitle { get; set; }
        public bool? PrintCompanyInfo { get; set; }
        public bool? PrintRowComments { get; set; }
        public bool? PrintAmounts { get; set; }
        public bool? PrintUnitDiscount { get; set; }
        public bool? PrintGoodTechnicalCode { get; set; }
        public bool? PrintGoodComments { get; set; }
        public bool? PrintDeliveryAddress { get; set; }
        public bool? PrintCustomerMobile { get; set; }
        public bool? PrintComments { get; set; }
        public bool? PrintWeight { get; set; }
        public bool? PrintSummaryCustomer { get; set; }
        public String FooterName { get; set; }
        public bool? PrintDocNo { get; set; }
        public bool? PrintDocDateTitle { get; set; }
        public bool? PrintRefDocNo { get; set; }
        public bool? PrintTaxCol { get; set; }

        public bool? GoodCodeColumn { get; set; }

        public bool? QtyColumn { get; set; }
        /// <summary>
        /// Header text: the stored QtyColumnText if it is not empty, otherwise the built-in label
        /// passed through Translate. The other *ColumnTitle properties below follow the same
        /// pattern.
        /// </summary>
        public String QtyColumnTitle => CalrenorOther.IfEmpty(QtyColumnText, "مقدار".Translate());
        public String QtyColumnText { get; set; }

        public bool? UnitColumn { get; set; }
        public String UnitColumnTitle => CalrenorOther.IfEmpty(UnitColumnText, "واحد كالا".Translate());
        public String UnitColumnText { get; set; }

        public bool? UnitAmountColumn { get; set; }
        public String UnitAmountColumnTitle => CalrenorOther.IfEmpty(UnitAmountColumnText, "بهاي واحد".Translate());
        public String UnitAmountColumnText { get; set; }

        public bool? PackCountColumn { get; set; }
        public String PackCountColumnTitle => CalrenorOther.IfEmpty(PackCountColumnText, "تعداد".Translate());
        public String PackCountColumnText { get; set; }

        public bool? PackingNameColumn { get; set; }
        public String PackingNameColumnTitle => CalrenorOther.IfEmpty(PackingNameColumnText, "بسته بندي".Translate());
        public String PackingNameColumnText { get; set; }

        public bool? PackAmountColumn { get; set; }
        public String PackAmountColumnTitle => CalrenorOther.IfEmpty(PackAmountColumnText, "بهاي بسته".Translate());
        public String PackAmountColumnText { get; set; }



        public int? FixRowCount { get; set; }

        /// <summary>
        /// Passes IsDefault as currentUser. Settings named "DefaultSaleDoc" are written to the
        /// user's parameter, and every other name goes to the shared default parameter.
        /// </summary>
        public void Save()
        {
            this.Save(IsDefault);
        }
        /// <summary>
        /// Encodes both templates to Base64 of their UTF-8 bytes in place, serializes the whole
        /// object and writes it under Name + "PrintSettings". It then restores the plain texts kept
        /// in the locals, so the object can still be used afterwards. If serialization or the write
        /// throws, the properties stay encoded, because the restore is not in a finally block.
        /// </summary>
        public void Save(bool currentUser)
        {
            var template = this.Template;
            var template2 = this.Template2;
            if (this.Template != null)
                this.Template =
                    Convert.ToBase64String(
                    Encoding.UTF8.GetBytes(this.Template)
                    );
            if (this.Template2 != null)
                this.Template2 =
                    Convert.ToBase64String(
                    Encoding.UTF8.GetBytes(this.Template2)
                    );
            if (currentUser)
                UserParam.SetUserParam(this.Name + "PrintSettings", Serializer.Serialize(this));
            else
                UserParam.SetDefaultParam(this.Name + "PrintSettings", Serializer.Serialize(this));
            this.Template = template;
            this.Template2 = template2;
        }
    }
    /// <summary>
    /// Flat row that document searches return. It carries document-level fields such as customer,
    /// place, project, totals and derived-document counts, together with Item* fields for a single
    /// item line.
    /// </summary>
    public class SaleDocProxy : GenericDocProxy
    {
        /// <summary>
        /// Backing value for DocStatusTitle. While it is empty, the getter returns the base class
        /// title instead.
        /// </summary>
        public string docStatusTitle = "";

        public override String DocStatusTitle
        {
            get
            {
                if (!docStatusTitle.Empty())
                    return docStatusTitle;
                return base.DocStatusTitle;
            }
            set
            {
                // Assigning null keeps the previous title. Assigning "" clears it, so the getter
                // falls back to base.DocStatusTitle again.
                docStatusTitle = value != null ? value : docStatusTitle;
            }
        }


        /// <summary>
        /// تاريخ تحويل
        /// </summary>
        public String ReleaseDate { get; set; }
        /// <summary>
        /// تاريخ اعتبار
        /// </summary>
        public String ExpirationDate { get; set; }

        /// <summary>
        /// شناسه خريدار
        /// </summary>
        public int CustomerID { get; set; }
        /// <summary>
        /// نام خريدار
        /// </summary>
        public String CustomerName { get; set; }
        /// <summary>
        /// شهر خريدار
        /// </summary>
        public String CustomerCity { get; set; }
        /// <summary>
        /// آدرس خريدار
        /// </summary>
        public String CustomerAddress { get; set; }

        /// <summary>
        /// شناسه ماليات بر ارزش افزوده خريدار
        /// </summary>
        public String Taxid { get; set; }
        /// <summary>
        /// شماره ملي خريدار
        /// </summary>
        public String CustomerSSN { get; set; }
        /// <summary>
        /// شماره اقتصادي خريدار
        /// </summary>
        public String CustomerEcoCode { get; set; }
        /// <summary>
        /// کد پستي خريدار
        /// </summary>
        public String CustomerPostalCode { get; set; }

        /// <summary>
        /// نام احراز
        /// </summary>
        public String AgentName { get; set; }
        /// <summary>
        /// شناسه احراز
        /// </summary>
        public int AgentID { get; set; }

        /// <summary>
        /// نام ناحيه
        /// </summary>
        public String PlaceName { get; set; }
        /// <summary>
        /// کد ناحيه
        /// </summary>
        public long PlaceCode { get; set; }
        /// <summary>
        /// Combines the code and the name, for example PlaceCode 12 with PlaceName "North" gives
        /// "12 - North". ProjectCodeName works the same way.
        /// </summary>
        public String PlaceCodeName => "{0} - {1}".Params(PlaceCode, PlaceName);
        /// <summary>
        /// شناسه عنوان ناحيه
        /// </summary>
        public int PlaceID { get; set; }

        /// <summary>
        /// نام پروژه
        /// </summary>
        public String ProjectName { get; set; }
        /// <summary>
        /// کد پروژه
        /// </summary>
        public long ProjectCode { get; set; }
        public String ProjectCodeName => "{0} - {1}".Params(ProjectCode, ProjectName);
        /// <summary>
        /// شناسه عنوان پروژه
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// سند ما قبل دارد
        /// </summary>
        public bool HasRefSaleDoc { get; set; }
        /// <summary>
        /// سند ما قبل دارد
        /// </summary>
        public String HasRefSaleDocTitle
        {
            // Shows "-" when there is no referenced sale document and "√" when there is one.
            get
            {
                if (!HasRefSaleDoc)
                    return "-";
                return "√";
            }
        }
        /// <summary>
        /// مبلغ کل تخفیفات
        /// </summary>
        public double TotalDiscount { get; set; }
        /// <summary>
        /// مبلغ کل سند
        /// </summary>
        public double Amount { get; set; }
        /// <summary>
        /// Adds the total discount back to Amount. For example, Amount 900 with TotalDiscount 100
        /// gives 1000.
        /// </summary>
        public double ItemsPureAmount { get { return Amount + TotalDiscount; } }
        /// <summary>
        /// جمع ماليات و عوارض
        /// </summary>
        public double TaxAndTollAmount { get; set; }

        /// <summary>
        /// جمع مبالغ پيش برگشت
        /// </summary>
        public double ApxAmount { get; set; }

        /// <summary>
        /// Amount plus tax and toll, for example 1000 + 90 = 1090.
        /// </summary>
        public double AmountWithTax { get { return Amount + TaxAndTollAmount; } }
        /// <summary>
        /// مبلغ کل فاکتورها
        /// </summary>
        public double SaleDocAmount { get; set; }
        /// <summary>
        /// جمع بدهکاري هاي مورد تسويه
        /// </summary>
        public double DebitPayable { get; set; }
        /// <summary>
        /// جمع پرداخت هاي مورد تسويه
        /// </summary>
        public double Paid { get; set; }
        /// <summary>
        /// مانده تسويه سند
        /// </summary>
        public double Remain { get { return DebitPayable - Paid; } }
        /// <summary>
        /// Subtracts apx from the settlement remain. For example, DebitPayable 1500 and Paid 1000
        /// give Remain 500, and ApxAmount 200 then gives 300.
        /// </summary>
        public double RemainWithoutApx => Remain - ApxAmount;
        /// <summary>
        /// جمع مقدادير سند
        /// </summary>
        public double TotalQty { get; set; }
        /// <summary>
        /// جمع وزن سند
        /// </summary>
        public double TotalWeight { get; set; }


        /// <summary>
        /// These overrides are plain auto-properties, so the values are held on this proxy itself.
        /// </summary>
        public override decimal Vald0 { get; set; }
        public override decimal Vald1 { get; set; }
        public override String Vals0 { get; set; }
        public override String Vals1 { get; set; }

        /// <summary>
        /// تعداد درخواست هاي مشتق شده
        /// </summary>
        public int DerivedSaleOrderCount { get; set; }
        /// <summary>
        /// تعداد حواله هاي مشتق شده
        /// </summary>
        public int DerivedDeliverySheetCount { get; set; }
        /// <summary>
        /// تعداد فاکتور هاي مشتق شده
        /// </summary>
        public int DerivedInvoiceCount { get; set; }
        /// <summary>
        /// تعداد فاکتور هاي برگشت مشتق شده
        /// </summary>
        public int DerivedRejectInvoiceCount { get; set; }


        /// <summary>
        /// Eleven free string columns, Custom0 to Custom10. Nothing in this class sets or reads
        /// them.
        /// </summary>
        public String Custom0 { get; set; }
        public String Custom1 { get; set; }
        public String Custom2 { get; set; }
        public String Custom3 { get; set; }
        public String Custom4 { get; set; }
        public String Custom5 { get; set; }
        public String Custom6 { get; set; }
        public String Custom7 { get; set; }
        public String Custom8 { get; set; }
        public String Custom9 { get; set; }
        public String Custom10 { get; set; }


        /// <summary>
        /// شماره ردیف کالا
        /// </summary>
        public int ItemRowNo { get; set; }
        /// <summary>
        /// شناسه کالا
        /// </summary>
        public int ItemGoodID { get; set; }
        /// <summary>
        /// عنوان کالا
        /// </summary>
        public String ItemGoodName { get; set; }
        public double ItemWeight { get; set; }

        /// <summary>
        /// تعداد کالا
        /// </summary>
        public double ItemInputQty { get; set; }
        /// <summary>
        /// تعداد پکیج کالا
        /// </summary>
        public double ItemPackCount { get; set; }
        public double ItemPackingQty { get; set; }
        /// <summary>
        /// A line with a packing name reports its pack count, and any other line reports the input
        /// quantity. For example, 3 packs of 12 report 3, while 36 loose units report 36.
        /// </summary>
        public double ItemInputQtyOrPackCount { get { return !ItemPackingName.Empty() ? ItemPackCount : ItemInputQty; } }

        /// <summary>
        /// مبلغ واحد کالا
        /// </summary>
        public double ItemUnitAmount { get; set; }
        /// <summary>
        /// Multiplies by ItemPackingQty only when the line has a packing name and
        /// CSaleMgr.UseSalePackingPrice is on. For example, unit price 50 with 12 per pack gives
        /// 600. Otherwise the unit price is returned unchanged.
        /// </summary>
        public double ItemPackOrUnitAmount { get { return ItemPackingName.Empty() || !CSaleMgr.UseSalePackingPrice ? ItemUnitAmount : ItemUnitAmount * ItemPackingQty; } }

        /// <summary>
        /// مبلغ تخفيف کالا
        /// </summary>
        public double ItemDiscountAmount { get; set; }

        /// <summary>
        /// مبلغ ماليات کالا
        /// </summary>
        public double ItemTaxAmount { get; set; }

        /// <summary>
        /// مبلغ خالص کالا
        /// </summary>
        public double ItemPureAmount { get; set; }
        /// <summary>
        /// مبلغ کالا
        /// </summary>
        public double ItemAmount { get; set; }

        public double MakingAmount { get; set; }
        public double BenefitAmount { get; set; }
        /// <summary>
        /// Sum of the making amount and the benefit amount, for example 200 + 50 = 250.
        /// </summary>
        public double MakingAndBenefitAmount { get { return MakingAmount + BenefitAmount; } }

        public double ItemAmountWithoutTax { get; set; }

        /// <summary>
        /// واحد شمارش کالا
        /// </summary>
        public String ItemUnitName { get; set; }

        /// <summary>
        /// نام بسته بندي کالا
        /// </summary>
        public String ItemPackingName { get; set; }

        /// <summary>
        /// Prefers the packing name in the same way ItemInputQtyOrPackCount prefers the pack count,
        /// so the label and the quantity of a line always refer to the same measure.
        /// </summary>
        public String ItemUnitOrPackingName { get { return !ItemPackingName.Empty() ? ItemPackingName : ItemUnitName; } }

        /// <summary>
        /// شرح کالا
        /// </summary>
        public String ItemDsc { get; set; }
    }

    /// <summary>
    /// The members a good needs in sales: the account used for sales, the account used for rejects,
    /// the sub-entry, and DistribPercent, along with the good, tree, attachment and lifecycle
    /// contracts.
    /// </summary>
    public interface ISaleGood : IGood, ITreeBiz, IAttachmentMaster, ILifecycle
    {
        CAccount SaleAccount { get; set; }
        CAccount SaleRejectAccount { get; set; }
        CSubSb SaleSubSb { get; set; }
        void ValidateAccounts();
        double DistribPercent { get; set; }
    }

    /// <summary>
    /// Traveling and Percentage are aliases with the values 1 and 2, so they compare equal to
    /// Variable and Percental. The stored integers are unaffected, but converting 1 or 2 to a name
    /// may give either alias.
    /// </summary>
    public enum EApxType
    {
        [System.ComponentModel.Description("ثابت")]
        Fixed = 0,
        [System.ComponentModel.Description("ويرايشي")]
        Variable = 1,
        [System.ComponentModel.Description("درصدي")]
        Percental = 2,
        // The contract part's names, and its charge that an invoice takes over (the value added tax of a bill's invoice)
        Traveling = Variable, Percentage = Percental,
        /// <summary>
        /// Value 3 has no alias.
        /// </summary>
        [System.ComponentModel.Description("فاکتور")]
        InvApx = 3,
    }
    /// <summary>
    /// The members use the distinct bit values 1, 2, 4 and 8. TenderBond is a second name for 1 and
    /// compares equal to Bank.
    /// </summary>
    public enum ESaleBondType
    {
        [System.ComponentModel.Description("بانكي")]
        Bank = 1,
        [System.ComponentModel.Description("چك")]
        Chq = 2,
        [System.ComponentModel.Description("سفته")]
        Paper = 4,
        [System.ComponentModel.Description("سند")]
        Doc = 8,
        // The contract part's: a bank's guarantee for a tender
        TenderBond = Bank,
    }

    /// <summary>
    /// Values run from 1 to 4 with no zero member, so default(ESeason) is 0 and matches none of the
    /// names.
    /// </summary>
    public enum ESeason
    {
        [System.ComponentModel.Description("بهار")]
        Spring = 1,
        [System.ComponentModel.Description("تابستان")]
        Summer = 2,
        [System.ComponentModel.Description("پاييز")]
        Fall = 3,
        [System.ComponentModel.Description("زمستان")]
        Winter = 4
    }

    /// <summary>
    /// Sale settings kept at group level in the goods tree: the sale and reject accounts, the
    /// sub-entry, the HasTax flag, DistribPercent and GoodContainName.
    /// </summary>
    public interface ISaleGoodNode : IGoodNode, ITreeNode
    {
        CAccount SaleAccount { get; set; }
        CAccount SaleRejectAccount { get; set; }
        CSubSb SaleSubSb { get; set; }
        Boolean HasTax { get; set; }
        double DistribPercent { get; set; }
        Boolean GoodContainName { get; set; }
    }

    /// <summary>
    /// BizRef links a tree leaf to its IGood object.
    /// </summary>
    public interface ISaleGoodLeaf : ISaleGoodNode, IGoodLeaf
    {
        IGood BizRef { get; set; }
    }

    /// <summary>
    /// The sale view of the goods tree (groups ISaleGoodNode, goods ISaleGoodLeaf); Solvorio.SibGood's
    /// CSaleGoodFactory implements it.
    /// </summary>
    public interface ISaleGoodFactory : IGoodFactory<ISaleGoodNode, ISaleGoodLeaf>
    {
    }

    /// <summary>
    /// Signature of the processor argument of SearchSaleDocsAsync. It receives one SaleDocProxy at
    /// a time.
    /// </summary>
    public delegate void SaleDocProxyProcessor(SaleDocProxy sdp);
    /// <summary>
    /// Supplies the concrete Type for each kind of sale document and its item, and groups
    /// registration, pre-print handling, searching and review setup for those types.
    /// </summary>
    public interface ISaleDocTypeFactory
    {
        Type SaleOrderType { get; }
        Type ProformaType { get; }
        Type DeliverySheetType { get; }
        Type DeliveryPermitType { get; }
        Type InvoiceType { get; }
        Type RejectInvoiceType { get; }
        Type SaleDocItemType { get; }
        void RegisterDocInfos();
        void RegisterGoodDocRefInfos();
        void BeforePrint(IList<CAbstractSaleDoc> saledocs);
        /// <summary>
        /// By default, results count derived documents, use the cache and sort newest date first,
        /// then highest number. The {0} in orderBy is a format placeholder, so a custom orderBy
        /// keeps the same form.
        /// </summary>
        Task<IList<SaleDocProxy>> SearchSaleDocsAsync(Type xSaleDocType, String xCnd = null, String xExtJoin = null, Boolean xCountDrivedDocs = true, IList<String> xExtCols = null, String orderBy = "{0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc", SaleDocProxyProcessor processor = null, Boolean cache = true, bool detail = false, bool showMonthlyFirstLast = false, String xDocDateCnd = "");
        ReviewInfo ConfigReview(String reviewName, ITreeFactory factory = null);
    }

    /// <summary>
    /// A document that can carry sale bonds: it provides a description, creates new CSaleBond
    /// objects and lists its existing ones.
    /// </summary>
    public interface ISaleBondRef : IDoc, ICurrencyable
    {
        String DocDescription { get; }
        CSaleBond NewBond();
        IList<CSaleBond> GetBonds();
    }
}
