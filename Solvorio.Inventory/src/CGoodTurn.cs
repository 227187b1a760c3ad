// A row of the stock movement and supply queries (CInventoryMgr.GetGoodTurn
// and the reports over it): one document line, or one group's sums, with the running remains.
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Inventory
{
    public class CGoodTurn
    {
        public CGoodTurn() { }

        /// <summary>
        /// Takes the row's values that the query names and the callers' initializers don't set.
        /// </summary>
        public CGoodTurn(ViewModel m)
        {
            UnitName = CalrenorOther.StrValue(m["UnitName"] ?? m["GoodUnitName"]);
            BatchName = CalrenorOther.StrValue(m["BatchName"]);
            DocKindTitle = CalrenorOther.StrValue(m["DocKindTitle"]);
            Dsc = CalrenorOther.StrValue(m["Dsc"]);
        }

        public CGoodTurn Clone() => (CGoodTurn)MemberwiseClone();

        public int ID { get; set; }
        public int GoodID { get; set; }
        public string GoodCode { get; set; }
        public string GoodName { get; set; }
        public string GoodCodeName => GoodCode + " - " + GoodName;
        public string GoodComments { get; set; }
        public double GoodWeight { get; set; }
        public string GoodBrand { get; set; }
        public string GoodLocation { get; set; }
        public string GoodTechnicalCode { get; set; }
        public int GoodUnitID { get; set; }
        public string GoodUnitName { get; set; }
        public string UnitName { get; set; }

        public int BatchID { get; set; }
        public string BatchNo { get; set; }
        public string BatchName { get; set; }
        public string Barcode { get; set; }
        public string ExpireDate { get; set; }
        public string ExpireMDate { get; set; }

        public int StockID { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }

        public int SubSbID { get; set; }
        public string SubSbCode { get; set; }
        public string SubSbName { get; set; }

        public int PackingID { get; set; }
        public string PackingName { get; set; }
        public double PackCountIn { get; set; }
        public double PackCountOut { get; set; }
        /// <summary>
        /// A group's sum row (no running balance set) remains what came in less what went out.
        /// </summary>
        public double RemainPackCount { get => remainPackCount ?? PackCountIn - PackCountOut; set => remainPackCount = value; }
        private double? remainPackCount;

        public int InvDocID { get; set; }
        public EInvDocType InvDocType { get; set; }
        public string DocDate { get; set; }
        public string DocNo { get; set; }
        public string DocTitle { get; set; }
        public string DocKindTitle { get; set; }
        public string DocTypeTitle { get; set; }
        public string InvDocStatusTitle { get; set; }
        public EDocStatus DocStatus { get; set; }
        public double QtyStatus { get; set; }
        public string QtyTitle { get; set; }
        public string Dsc { get; set; }

        public double QtyIn { get; set; }
        public double QtyOut { get; set; }
        public double AmountIn { get; set; }
        public double AmountOut { get; set; }
        public double Remain { get => remain ?? QtyIn - QtyOut; set => remain = value; }
        private double? remain;
        public double RemainAmount { get => remainAmount ?? AmountIn - AmountOut; set => remainAmount = value; }
        private double? remainAmount;
        public double OldRemain { get; set; }
        public bool Taged { get; set; }
        public int GroupOrder { get; set; }

        // The names the web's view of a row reads: the opening amount, the unit amounts (an amount over its quantity),
        // and other names of the values above.
        public double OldAmount { get; set; }
        public double UnitAmountIn => QtyIn == 0 ? 0 : AmountIn / QtyIn;
        public double UnitAmountOut => QtyOut == 0 ? 0 : AmountOut / QtyOut;
        public double OldUnitAmount => OldRemain == 0 ? 0 : OldAmount / OldRemain;
        public double RemainUnitAmount => Remain == 0 ? 0 : RemainAmount / Remain;
        public int StockId => StockID;
        public int UnitID => GoodUnitID;
        public string GoodLocationTitle => GoodLocation;
        public bool HasExpireDate => !string.IsNullOrWhiteSpace(ExpireDate);
        public int DocID => InvDocID;
        public string DocNoSt => DocNo;
        public EInvDocType DocType => InvDocType;
        public string Title => DocTitle;
        public string SecondaryQtyTitle { get; set; }

        // The names of the row's values that the reports bind their columns to; LineNumber is the report's row counter.
        public const string pnv_LineNumber = "LineNumber";
        public const string pnv_GoodID = nameof(GoodID), pnv_GoodCodeName = nameof(GoodCodeName), pnv_UnitName = nameof(UnitName);
        public const string pnv_BatchNo = nameof(BatchNo), pnv_BatchName = nameof(BatchName), pnv_Barcode = nameof(Barcode), pnv_ExpireDate = nameof(ExpireDate);
        public const string pnv_DocDate = nameof(DocDate), pnv_DocNo = nameof(DocNo), pnv_DocKindTitle = nameof(DocKindTitle), pnv_InvDocStatusTitle = nameof(InvDocStatusTitle);
        public const string pnv_Dsc = nameof(Dsc), pnv_QtyIn = nameof(QtyIn), pnv_QtyOut = nameof(QtyOut), pnv_Remain = nameof(Remain);
    }
}
