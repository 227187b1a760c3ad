/*
 * Defines a persisted line item that links a transaction record to an asset good, plus a
 * binding-set type for such items.
 */
using Solvorio.Common;


namespace Solvorio.Asset
{
    /// <summary>
    /// Adds nothing to its base; it only fixes the item type to CTransDataItem.
    /// </summary>
    public class TransDataItemsType : BindingSetType<CTransDataItem>
    {
        public TransDataItemsType()
        {

        }

    }

    public class CTransDataItem : CPersistable
    {
        public virtual CTransData TransData {get;set;}
        public virtual CAssetGood AssetGood {get;set;}

        public virtual int Mdtamnt {get;set;}
        public virtual string ComisunNo {get;set;}
        public virtual double Foroshcost {get;set;}

        public CTransDataItem()
        {

        }
    }
}
