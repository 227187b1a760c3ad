/*
 * Defines the data behind a cost-price financial document: a plain row type for batch movements of
 * a good, a document line holding a good with its planned and real amounts, and the document
 * itself. The document sums planned and real amounts over its lines and adds labor and overhead
 * totals, giving the differences between real and planned costs. Saving runs in this order:
 * validation with a customization hook, ledger item generation, base persistence, an after-save
 * hook and a user alert. Deletion is allowed only for drafts, and failures there become an alert
 * plus a -1 return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using System.Data.Common;
namespace Solvorio.Good
{
    /// <summary>
    /// Property bag for one movement row of a good: document details, incoming and outgoing
    /// quantities, batch number, barcode and expiry date. Dates are kept as strings, and the only
    /// logic is GoodCodeName.
    /// </summary>
    public class CBatchTurn
    {
        private int goodID;
        private Int64 goodCode;
        private string goodName;
        private int docId;
        private string docDate;
        private int docNo;
        private string dsc;
        private string docKindTitle;
        private Double qtyIn;
        private Double qtyOut;
        private string invDocStatusTitle;
        private string batchNo;
        private string barcode;
        private string expireDate;

        public string ExpireDate
        {
            get { return expireDate; }
            set { expireDate = value; }
        }

        public string BatchNo {
            get { return batchNo; }
            set { batchNo = value; }
        }

        public string Barcode {
            get { return barcode; }
            set { barcode = value; }
        }

        public int GoodID {
            get { return goodID; }
            set { goodID = value; }
        }

        public Int64 GoodCode {
            get { return goodCode; }
            set { goodCode = value; }
        }

        public string GoodName {
            get { return goodName; }
            set { goodName = value; }
        }

        public string GoodCodeName
        {
            // Joins the translated label, the code and the name with " - ". For example, code 1001
            // and name Bolt give the label followed by "1001 - Bolt".
            get { return ("کالا : ").Translate() + GoodCode.ToString() + " - " + GoodName; }
        }

        public int DocID {
            get { return docId; }
            set { docId = value; }
        }

        public string DocDate {
            get { return docDate; }
            set { docDate = value; }
        }

        public int DocNo {
            get { return docNo; }
            set { docNo = value; }
        }

        public string Dsc {
            get { return dsc; }
            set { dsc = value; }
        }

        public string DocKindTitle {
            get { return docKindTitle; }
            set { docKindTitle = value; }
        }

        public Double QtyIn {
            get { return qtyIn; }
            set { qtyIn = value; }
        }

        public Double QtyOut {
            get { return qtyOut; }
            set { qtyOut = value; }
        }

        public string InvDocStatusTitle {
            get { return invDocStatusTitle; }
            set { invDocStatusTitle = value; }
        }

        public CBatchTurn()
        {

        }
    }

    [TagDescription("سطر بهاي تمام شده")]
    public class CCostPriceDocItem : CPersistable
    {
        public CCostPriceDoc CostPriceDoc { get; set; }
        public IGood Good { get; set; }

        public string GoodName
        {
            // A missing Good yields an empty string here and 0 for GoodID instead of throwing.
            get { return Good?.Name ?? ""; }
        }

        public int GoodID
        {
            get { return Good?.ID ?? 0; }
            // Setting the id replaces Good with the entity loaded through GetX, so the id is never
            // stored separately from Good.
            set { Good = GetX<IGood>(value); }
        }

        public IList<ViewModel> MaterialGoodList { get; set; }


        #region For Mobile 
        public string GoodCodeText
        {
            get { return Good?.Code.ToString() ?? ""; }
            // Converts the text to a number with CalrenorOther.Val and loads the good through a
            // code condition, where {0} is filled in the same way as in GetLast's query.
            set { Good = GetX<IGood>("{0}.Code=" + CalrenorOther.Val(value).ToString()); }
        }
        #endregion

        public Double Qty { get; set; }
        public Double UnitAmount { get; set; }
        public Double Amount { get; set; }
        public Double RealUnitAmount { get; set; }
        public Double RealAmount { get; set; }

        public string Config { get; set; }
        public string Comments { get; set; }

        public CCostPriceDocItem()
        {
        }
    }


    public partial class CCostPriceDoc : CFinDoc
    {
        private ISet<CCostPriceDocItem> items;
        /// <summary>
        /// Items is created lazily, so reads never return null. If it is set to null, the next read
        /// creates a new empty set.
        /// </summary>
        public ISet<CCostPriceDocItem> Items { get { return items ?? (items = new BindingSet<CCostPriceDocItem>()); } set { items = value; } }
        public string FromDate { get; set; }

        public override string DocDate
        {
            get { return base.DocDate; }
            set { base.DocDate = value; }
        }

        public override decimal Vald0
        {
            get { return base.Vald0; }
            set { base.Vald0 = value; }
        }

        public double OverHeadHours { get; set; }
        public double OverheadCostPerHour { get; set; }

        public double TotalOverHead { get; set; }
        public double TotalRealOverHead { get; set; }
        /// <summary>
        /// Real minus planned, so a positive value means real cost is higher: real 1200 against
        /// planned 1000 gives 200. DiffLabor follows the same rule.
        /// </summary>
        public double DiffOverHead { get { return TotalRealOverHead - TotalOverHead; } }

        public double LaborHours { get; set; }
        public double LaborCostPerHour { get; set; }

        public double TotalLabor { get; set; }
        public double TotalRealLabor { get; set; }
        public double DiffLabor { get { return TotalRealLabor - TotalLabor; } }

        /// <summary>
        /// Both sums run over every line and are 0 when Items is empty.
        /// </summary>
        public double ItemsRealAmount { get { return Items.Sum(x => x.RealAmount); } }
        public double ItemsAmount { get { return Items.Sum(x => x.Amount); } }
        public double DiffAmount { get { return ItemsRealAmount - ItemsAmount; } }


        public double RealAmounts => ItemsRealAmount + this.TotalRealLabor + this.TotalRealOverHead;
        public double Amounts => ItemsAmount + this.TotalLabor + this.TotalOverHead;
        public double DiffAmounts => RealAmounts - Amounts;


        /// <summary>
        /// The default FromDate is computed from the DocDate argument, not from the property after
        /// SetDocNoDocDate, so an empty argument passes an empty value to getFirstDayOfYear.
        /// </summary>
        public static CCostPriceDoc New(string DocDate = "", string FromDate = "")
        {
            CCostPriceDoc i_DayPlan = new CCostPriceDoc() { DocDate = DocDate, FromDate = FromDate };
            i_DayPlan.SetDocNoDocDate();
            if (CalrenorOther.Empty(FromDate))
            {
                i_DayPlan.FromDate = CalrenorDateTime.getFirstDayOfYear(DocDate);
            }
            return i_DayPlan;
        }
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            Items?.GetEnumerator().Reset();
        }
        public CCostPriceDocItem NewItem()
        {
            // The new line points back to this document but is not added to Items; the caller must
            // add it.
            return new CCostPriceDocItem() { CostPriceDoc = this };
        }

        public void Validate()
        {
            // Runs validation inside its own DB session and discards the string result.
            CalrenorOther.RunWithDBSession<String>
            (
                dbs => Validate(dbs)
            , false);
        }
        public override string Validate(DBSession xDbs, bool asException = true)
        {
            // The customization hook runs before base validation. This override always returns
            // null, so problems surface only as exceptions from the hook or the base.
            CKernelMgr.HandleBizCustomization.Handle(this, "CostPriceDoc.Validate", null, xDbs.Session);

            base.Validate(xDbs);
            return null;
        }
        public override void Save()
        {
            CalrenorOther.DoWithDBSession
            (
                delegate (DBSession dbs)
                {
                    Save(dbs);
                }
            );
        }
        /// <summary>
        /// Validation must come before ledger generation and persistence, so an invalid document
        /// writes nothing. The after-save hook runs only once the base save has succeeded.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            try
            {
                Validate(xDbs);
                base.GenerateGenLdItems(xDbs);
                base.Save(xDbs);
                var vMessage = CKernelMgr.HandleBizCustomization.Handle(this, "CostPriceDoc.AfterSave", null, xDbs.Session);
                // If the hook returns nothing, the alert shows a default message naming the
                // document and listing every line's good code, joined by commas. Otherwise it
                // shows the hook's text.
                CMessengerMgr.Instance().ShowAlert(CalrenorOther.Empty(vMessage?.ToString()) ? DocDescriptionDate + " براي كالاهاي " + string.Join(",", Items?.Select(a => a.GoodCodeText)) + " محاسبه شد " : vMessage.ToString(), AlertCloseOptions.FadeOutSlow);

            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
        }
        public override int Delete()
        {
            try
            {
                // Any status other than Draft throws. The catch below turns that into an alert,
                // and the method returns -1.
                if (this.DocStatus != EDocStatus.Draft)
                    throw new Exception(" " + this.DocDescriptionDate + " فقط در وضعيت پيش نويس قابل حذف است ");

                CKernelMgr.HandleBizCustomization.Handle(this, "CostPriceDoc.Delete");
                return base.Delete();
            }
            catch (Exception ex)
            {
                CMessengerMgr.Instance().ShowAlert(ex.Message.Translate());
            }
            // -1 signals failure. On success the method returns the value from base.Delete.
            return -1;
        }
        public override void GenerateGenLdItems(ISession s)
        {
            // The customization hook runs before the base ledger generation.
            CKernelMgr.HandleBizCustomization.Handle(this, "CostPriceDoc.GenerateGenLdItems", null, s);
            base.GenerateGenLdItems(s);
        }

        public bool IsLast()
        {
            return CalrenorOther.RunWithDBSession<bool>(
            dbs => IsLast(dbs),
            false);
        }
        public bool IsLast(DBSession xDbs)
        {
            CCostPriceDoc i_Doc = GetLast(xDbs);

            // True when there are no cost-price documents at all, or when the latest one has this
            // document's ID.
            return ((i_Doc == null) || (i_Doc.ID == this.ID));
        }
        public CCostPriceDoc GetLast()
        {
            return CalrenorOther.RunWithDBSession<CCostPriceDoc>
            (
                dbs => GetLast(dbs),
                false
            );
        }
        public static CCostPriceDoc GetLast(DBSession xDbs)
        {
            // Sorts newest date first, then breaks ties between same-date documents by the highest
            // ID.
            return Get<CCostPriceDoc>(xDbs, "order by {0}.GenericDoc.DocDate Desc, {0}.ID Desc");
        }


        /// <summary>
        /// The overhead and wage lookups differ only in their translated label and the configured
        /// account IDs passed to GetAccTurn.
        /// </summary>
        public Tuple<Double, IList<CAccTurn>> GetOverheadAccTurn(string xExtraCnd = "")
        {
            return this.GetAccTurn("سربار".Translate(), CGoodMgr.Instance().CostPriceAccOverheadAccIDs, xExtraCnd);
        }

        public Tuple<Double, IList<CAccTurn>> GetWageAccTurn(string xExtraCnd = "")
        {
            return this.GetAccTurn("دستمزد".Translate(), CGoodMgr.Instance().CostPriceWageAccIDs, xExtraCnd);
        }


        #region ICBizObject Members
        public override string LogSystem
        {
            get { return "Good"; }
        }

        public static string DOC_TYPE
        {
            // Static, so the type key can be used without an instance; DocType returns the same
            // value.
            get { return "CostPriceDoc"; }
        }

        public override string DocTypeTitle
        {
            get { return "بهاي تمام شده".Translate(); }
        }

        public override string DocType
        {
            get { return DOC_TYPE; }
        }
        #endregion
    }

    /// <summary>
    /// Specializes BindingSetType for document lines and adds no behavior of its own.
    /// </summary>
    public class CostPriceDocItemType : Common.BindingSetType<CCostPriceDocItem>
    {
        public CostPriceDocItemType() : base() { }
    }
}
