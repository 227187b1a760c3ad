using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Resource;
using NHibernate;
using System.Collections.Generic;
using System.ComponentModel;


namespace Solvorio.Good
{
    /// <summary>
    /// The Description attributes hold the short symbol shown for each kind.
    /// </summary>
    public enum EDiscountType
    {
        [Description("%")]
        Percent = 0,
        [Description("$")]
        Amount = 1,
        [Description("#")]
        Count = 2,
        [Description("+")]
        Ashantyvn = 4,
        // Names the sale part uses
        Fixed = Count, ByUnits = Count, PackagePercent = Ashantyvn, SkipchArzeshAfzode = Ashantyvn, DarsadBedonTakhfif = Percent, ArzeshAfzodeBedonTakhfif = Amount,
        // The purchase part's names: P a percent, Qty an amount a unit, F free goods (a pack's worth when packed). P1
        // stands apart: a purchase line of that type keeps its unit price when its net amount is set.
        P = Percent, Qty = Count, F = Ashantyvn, P1 = 3,
        // The contract's and the distribution's names: Value and AMOUNT a whole row's amount, Zero and OTHER an amount a unit.
        Value = Amount, Zero = Count, AMOUNT = Amount, PERCENTAGE = Percent, OTHER = Count,
        // The web part's names: a percent, an amount taken as it is, an amount a unit, and the percent of a price row
        etPercent = Percent, etPercentBeforeTax = Amount, etPerQuantity = Count, Rate = Percent,
    }

    /// <summary>
    /// Good or service; Both has an empty description and is zero, the default.
    /// </summary>
    public enum EGoodType
    {
        [Description("")]
        Both = 0,
        [Description("کالا")]
        Good = 1,
        [Description("خدمت")]
        Service = 2,
    }

    /// <summary>
    /// Contract for a good in the goods tree, with units, packings, batches and tax settings.
    /// </summary>
    public interface IGood : ITreeBiz, IAttachmentMaster
    {
        #region Properties
        string Barcodes { get; set; }
        string Brand { get; set; }
        string MadeIn { get; set; }
        long Code { get; set; }
        string IranCode { get; set; }
        string Comments { get; set; }
        bool IsMaterial { get; set; }
        bool IsProduct { get; set; }
        bool IsSemiProduct { get; set; }
        bool IsSerialable { get; set; }
        bool IsService { get; set; }
        string Name { get; set; }
        string CodeName { get; }
        string DisplayName { get; }
        ECTTMSGoodType TTMSGoodType { get; set; }
        ISet<CPacking> Packings { get; set; }
        CPacking GetPackingByName(string xName);
        List<ViewModel> PackingDetails { get; }
        ISet<CBatch> Batches { get; set; }
        bool HasBatch { get; set; }
        void AddBatch(CBatch xBatch);
        bool HasExpireDate { get; set; }
        string TechnicalCode { get; set; }
        CGoodUnit Unit { get; set; }
        int UnitID { get; set; }
        string UnitName { get; }
        CGoodUnit SecondaryUnit { get; set; }
        /// <summary>
        /// Typed as object, unlike UnitID, so it can hold no value.
        /// </summary>
        object SecondaryUnitID { get; set; }
        string SecondaryUnitName { get; }
        /// <summary>
        /// Ratio between the primary and secondary units, presumably used by unit conversion.
        /// </summary>
        double UnitRatio { get; set; }
        int DefaultUnitOrPackingID { get; set; }
        double Weight { get; set; }
        double WeightTolerance { get; set; }
        string ExtraVals { get; set; }
        bool UnitToKiloConvertable { get; }
        double UnitFromKiloRatio { get; }
        bool HasTax { get; set; }
        string TaxRateGroup { get; set; }
        bool ForceTax { get; set; }
        #endregion
        string FullLogDescription { get; }

        /// <summary>
        /// Converts a quantity of this good from one unit to another.
        /// </summary>
        double ConvertUnit(double xValue, CGoodUnit xFromUnit, CGoodUnit xToUnit);
        IList<TextValue> Get2ItemsPackings();
        /// <summary>
        /// The flags choose whether a null item is included and whether values are objects rather
        /// than identifiers.
        /// </summary>
        IList<TextValue> Get2ItemsPackings(bool xHasNullItem, bool xObject);
        void AddPacking(CPacking xPacking);
    }
}
