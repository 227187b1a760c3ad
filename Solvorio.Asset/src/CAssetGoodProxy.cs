using NHibernate.Transform;
using Solvorio.Common;

namespace Solvorio.Asset
{
    /// <summary>
    /// One row of the asset search (CAssetGood.SearchAssetGoodsAsync): the card with its group and its current
    /// transfer's holder, location, place, center and project.
    /// </summary>
    public class CAssetGoodProxy : PersistableProxy
    {
        public int AssetNo { get; set; }
        public string GainDate { get; set; }
        public string ExpirationDate { get; set; }
        public string PlakNo { get; set; }
        public string Name { get; set; }
        public EAssetGoodAssetStatus AssetStatus { get; set; }
        public EAssetGoodSaveStatus SaveStatus { get; set; }
        public string AssetStatusText => AssetStatus.GetEnumDescription();
        public string SaveStatusText => SaveStatus.GetEnumDescription();
        public double TotalValue { get; set; }
        public string Comments { get; set; }
        public long AssetGroupCode { get; set; }
        public string AssetGroupName { get; set; }
        public long PlaceCode { get; set; }
        public string PlaceName { get; set; }
        public long CenterCode { get; set; }
        public string CenterName { get; set; }
        public long ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public long LocationCode { get; set; }
        public string LocationName { get; set; }
        public long ResponsibleCode { get; set; }
        public string ResponsibleName { get; set; }
    }

    /// <summary>
    /// Fills a CAssetGoodProxy from the query's aliases.
    /// </summary>
    public class AliasToCAssetGoodProxyResultTransformer : AliasToBeanResultTransformer
    {
        public AliasToCAssetGoodProxyResultTransformer() : base(typeof(CAssetGoodProxy))
        {
        }
    }
}
