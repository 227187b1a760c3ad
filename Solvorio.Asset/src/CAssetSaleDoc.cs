/*
 * Builds the ledger entries for asset sales in one asset month. Each sold asset whose sale date is
 * after the previous month's start and no later than this month's start is summed into a CDocItem
 * row per group, place, center and project. Each row then yields five lines: accumulated
 * depreciation, asset cost, sale price on the control account, the remaining difference, and tax.
 * The lines are passed to GenericDoc.BrfGenLdItems and the document is marked Confirmed.
 */
using System;

using Solvorio.Common;

using NHibernate;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Asset
{
    public class CAssetSaleDoc:CAssetDoc
    {
        public override string DocTypeTitle
        {
            get
            {
                return "فروش داراييها".Translate();
            }
        }
        public override string DocType
        {
            get { return "AssetSaleDoc"; }
        }
        public override void GenerateGenLdItems(ISession s)
        {
            // When sale postings are switched off, nothing is cleared or regenerated and the
            // status is left unchanged.
            if (!CAssetMgr.Instance().AssetGenerateSaleGenLds)
                return;
            Solvorio.Kernel.CAccount controlAccount = CAssetMgr.Instance().AssetSaleControlAccount;
            if (controlAccount == null)
                throw new CException("حساب كنترل فروش دارايي در تنظيمات سيستم حسابداري نامشخص است");
            Solvorio.Kernel.CAccount revExAccount = CAssetMgr.Instance().AssetSaleRevExAccount;
            if (revExAccount == null)
                throw new CException("حساب سود و زيان فروش دارايي در تنظيمات سيستم حسابداري نامشخص است");
            Kernel.CAccount taxAccount = CAssetMgr.Instance().AssetSaleTaxAccount;
            // Existing items are cleared only after both required accounts are found, so a missing
            // account throws and leaves earlier items in place.
            GenLdItems.Clear();

            DocDate = AssetMonth.DocDate;
            bool place = Solvorio.Kernel.CKernelMgr.Instance().UsePlace;


            // With no previous month, overMonth is null and every sale up to this month's start is
            // included.
            CAssetMonth overMonth = AssetMonth.GetPreviousMonth();
            var list = DBSession.GetList(s, "select g from CAssetGood g where g.Sale is not null order by g.AssetNo");
            CDocItemList docItems = new CDocItemList();
            foreach (CAssetGood good in list)
            {
                // Dates are compared as strings: the sale must be on or before this month's
                // StartDate and strictly after the previous month's StartDate.
                if (good.Sale.Date.CompareTo(AssetMonth.StartDate) <= 0)
                {
                    if (overMonth == null || good.Sale.Date.CompareTo(overMonth.StartDate) > 0)
                    {
                        // Amounts add onto the row returned for this group and the asset's place,
                        // center and project as at DocDate, so sales that share these values
                        // accumulate into one row.
                        CDocItem di = docItems.AddUnique(good.AssetGroup, good.GetPlace(DocDate, s), good.GetCenter(DocDate, s), good.GetProject(DocDate, s), null);
                        di.Amount += good.TotalDepreciation;
                        di.Amount2 += good.TotalValue;
                        di.Amount3 += good.Sale.Cost;
                        di.Amount4 += good.Sale.Tax;
                    }
                }
            }

            foreach (CDocItem di in docItems.Items)
            {
                // A row is posted only if its depreciation or cost is nonzero; the sale price
                // alone does not trigger lines.
                if (di.Amount != 0 || di.Amount2 != 0)
                {
                    if (di.Group.CumulativeDepreciationAccount == null)
                        throw new CException("حساب استهلاك انباشته براي گروه دارايي " + di.Group.Name + " نامشخص است");
                    if (di.Group.AssetAccount == null)
                        throw new CException("حساب دارايي براي گروه دارايي " + di.Group.Name + " نامشخص است");

                    string detail = AssetMonth.Title + " گروه دارايي " + di.Group.Name;

                    AddGenLdItem(s, di.Group.CumulativeDepreciationAccount, di.Place, di.Center, di.Project, di.SubSb, di.Amount, 0, "بابت انتقال استهلاك انباشته دارايي فروش رفته " + detail);
                    AddGenLdItem(s, di.Group.AssetAccount, di.Place, di.Center, di.Project, di.SubSb, 0, di.Amount2, "بابت انتقال دارايي " + detail);
                    AddGenLdItem(s, controlAccount, di.Place, di.Center, di.Project, di.SubSb, di.Amount3, 0, "بابت فروش دارايي " + detail);
                    // The credit is sale price minus tax minus book value (cost less
                    // depreciation). For example: depreciation 300, cost 800, price 600, tax 60
                    // gives 600-60-500 = 40. Debits 300+600 then equal credits 800+40+60. A price
                    // below book value makes this credit negative.
                    AddGenLdItem(s, revExAccount, di.Place, di.Center, di.Project, di.SubSb, 0, di.Amount3 - di.Amount4 - (di.Amount2 - di.Amount), "بابت فروش دارايي " + detail);
                    AddGenLdItem(s, taxAccount, di.Place, di.Center, di.Project, di.SubSb, 0, di.Amount4, "بابت ارزش افزوده فروش دارايي " + detail);
                }
            }

            GenericDoc.BrfGenLdItems(s);
            DocStatus = Kernel.EDocStatus.Confirmed;
        }
    }
}
