// The goods module's manager (its settings, the goods tree and the registry of
// the documents whose lines name goods).
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.Good
{
    public partial class CGoodMgr
    {
        static CGoodMgr instance = null;

        /// <summary>
        /// Registers the goods tree once per process and chains the goods business handler (the goods export) into the
        /// kernel.
        /// </summary>
        static CGoodMgr()
        {
            AbstractTreeFactory<IGoodNode, IGood>.RegisterFactory<CGoodFactory, IGood>();
            CKernelMgr.SetNextBizCustomizeHandler(new GoodBizHandler());
        }

        public static CGoodMgr Instance()
        {
            if (instance != null)
                return instance;
            lock (CalrenorOther.CalrenorLockObject)
            {
                instance = instance ?? new CGoodMgr();
            }
            return instance;
        }

        /// <summary>
        /// The tax authority's code for a unit of this name: the code that a unit of the same name already carries (the
        /// codes are entered on the units), 0 when none does.
        /// </summary>
        public long GetTaxGovGoodUnitCode(string name)
            => CPersistable.GetList<CGoodUnit>(Condition.Merge(Condition.Make("{0}.Name", name?.Trim()), "{0}.IranCode > 0"), false)
                .Select(x => x.IranCode).FirstOrDefault();

        /// <summary>
        /// The goods tree that sale forms pick goods from.
        /// </summary>
        public static IGoodFactory SaleGoodFactory => (IGoodFactory)AbstractTreeFactory<IGoodNode, IGood>.GetFactory<IGood>();

        public bool UsePacking => Param.GetIntParam("UsePacking") > 0;
        public bool UseBarcode => Param.GetIntParam("UseBarcode") > 0;
        public bool UseBatch => Param.GetIntParam("UseBatch") > 0;
        public bool UseSecondaryUnit => Param.GetIntParam("UseSecondaryUnit") > 0;
        public bool UseCostPrice => Param.GetIntParam("UseCostPrice") > 0;

        /// <summary>
        /// Four comma-separated fields of the scales' barcodes; the first is their length, the second their leading text.
        /// </summary>
        public string ScalesBarcodeFormat => Param.GetParam("ScalesBarcodeFormat");

        /// <summary>
        /// The company's number in the barcodes it makes for its goods (after the country code 626).
        /// </summary>
        public string BarcodeCoNumber => Param.GetParam("BarcodeCoNumber");

        /// <summary>
        /// The sale price list that documents use when none is chosen; 0 for none.
        /// </summary>
        public int DefaultSalePriceID
        {
            get { return Param.GetIntParam("DefaultSalePriceID"); }
            set { Param.SetParam("DefaultSalePriceID", value.ToString()); }
        }

        /// <summary>
        /// The accounts, comma-separated IDs, whose turnover is the wages and the overhead of the cost price.
        /// </summary>
        public string CostPriceWageAccIDs => Param.GetParam("CostPriceWageAccIDs");
        public string CostPriceAccOverheadAccIDs => Param.GetParam("CostPriceAccOverheadAccIDs");

        private readonly List<CGoodDocRefInfo> docInfoCollection = new List<CGoodDocRefInfo>();
        private readonly List<Type> goodDocItemList = new List<Type>();

        /// <summary>
        /// The kinds of documents that refer to goods, one entry a document type.
        /// </summary>
        public IList<CGoodDocRefInfo> DocInfoCollection => docInfoCollection;

        /// <summary>
        /// The given columns (one object array a row) of the documents of a document type, registered with the kernel
        /// or as a goods document, for the condition ({0} the document), which may end in an order by. An unknown
        /// document type gives no rows.
        /// </summary>
        public System.Collections.IList GetDocList2Array(string xDocType, string xColumns, string xCondition)
        {
            var doc = CKernelMgr.Instance().GetDocInfo(xDocType)?.Item1 as CFinDoc;
            var info = doc == null ? docInfoCollection.Find(i => i.DocType == xDocType) : null;
            var type = doc?.GetType() ?? info?.Type;
            if (type == null)
                return new System.Collections.ArrayList();
            var at = xCondition?.IndexOf("order by", StringComparison.OrdinalIgnoreCase) ?? -1;
            var condition = Condition.Merge(doc != null ? doc.GetDocTypeCondition() : info.DocTypeCondition,
                at < 0 ? xCondition : xCondition.Substring(0, at), true);
            return CPersistable.GetList(type, new QueryParam
            {
                Select = xColumns,
                Condition = condition,
                Sort = at < 0 ? null : xCondition.Substring(at + "order by".Length)
            });
        }

        /// <summary>
        /// The classes of document lines that name a good (with its unit and batch).
        /// </summary>
        public IList<Type> GoodDocItemList => goodDocItemList;

        /// <summary>
        /// Registering a document type again replaces its entry.
        /// </summary>
        public void RegisterDocInfo(CGoodDocRefInfo xDocInfo)
        {
            lock (docInfoCollection)
            {
                docInfoCollection.RemoveAll(i => i.DocType == xDocInfo.DocType);
                docInfoCollection.Add(xDocInfo);
            }
        }

        public void RegisterGoodDocItem(Type xType)
        {
            lock (goodDocItemList)
            {
                if (!goodDocItemList.Contains(xType))
                    goodDocItemList.Add(xType);
            }
        }
    }
}
