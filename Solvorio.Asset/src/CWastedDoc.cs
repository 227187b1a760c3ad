/*
 * Builds the ledger entries for scrapped assets in one asset month, using the same date window and
 * row grouping as the sale document. Each row removes accumulated depreciation and asset cost and
 * charges the remaining book value to the configured wasted account. A missing wasted account ends
 * generation silently rather than throwing; lines then go to GenericDoc.BrfGenLdItems and the
 * document is marked Confirmed.
 */
using System;

using Solvorio.Common;

using NHibernate;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Asset
{
    public class CWastedDoc:CAssetDoc
    {
        public override string DocTypeTitle
        {
            get
            {
                return "اسقاط داراييها".Translate();
            }
        }
        public override string DocType
        {
            get { return "WastedDoc"; }
        }
        
        public override void GenerateGenLdItems(ISession s)
        {
            if (!CAssetMgr.Instance().AssetGenerateWasteGenLds)
                return;
            Solvorio.Kernel.CAccount account = CAssetMgr.Instance().WastedAccount;
            // With no wasted account set, the method returns before clearing, so earlier items and
            // the current status stay as they were.
            if (account == null)
                return;
            GenLdItems.Clear();

            DocDate = AssetMonth.DocDate;
            bool place = Solvorio.Kernel.CKernelMgr.Instance().UsePlace;


            // With no previous month, every waste dated up to this month's start is included.
            CAssetMonth overMonth = AssetMonth.GetPreviousMonth();
            var list = DBSession.GetList(s, "select g from CAssetGood g where g.Waste is not null order by g.AssetNo");
            CDocItemList docItems = new CDocItemList();
            foreach (CAssetGood good in list)
            {
                // Dates are compared as strings: the waste date must be on or before this month's
                // StartDate and after the previous month's StartDate.
                if (good.Waste.Date.CompareTo(AssetMonth.StartDate) <= 0)
                {
                    if (overMonth == null || good.Waste.Date.CompareTo(overMonth.StartDate) > 0)
                    {
                        CDocItem di = docItems.AddUnique(good.AssetGroup, good.GetPlace(DocDate, s), good.GetCenter(DocDate, s), good.GetProject(DocDate, s),  null);
                        di.Amount += good.TotalDepreciation;
                        di.Amount2 += good.TotalValue;
                    }
                }
            }

            foreach (CDocItem di in docItems.Items)
            {
                if (di.Amount != 0 || di.Amount2 != 0)
                {
                    if (di.Group.CumulativeDepreciationAccount == null)
                        throw new CException("حساب استهلاك انباشته براي گروه دارايي " + di.Group.Name + " نامشخص است");
                    if (di.Group.AssetAccount == null)
                        throw new CException("حساب دارايي براي گروه دارايي " + di.Group.Name + " نامشخص است");

                    string detail = AssetMonth.Title + " گروه دارايي " + di.Group.Name;

                    AddGenLdItem(s, di.Group.CumulativeDepreciationAccount, di.Place, di.Center, di.Project, di.SubSb, di.Amount, 0, "بابت انتقال استهلاك انباشته دارايي اسقاط شده " + detail);
                    // The wasted account is debited with the book value. For example, cost 800 and
                    // depreciation 300 debit 300 and 500, against an 800 credit to the asset
                    // account.
                    AddGenLdItem(s, account, di.Place, di.Center, di.Project, di.SubSb, di.Amount2 - di.Amount, 0, "بابت انتقال دارايي اسقاط شده " + detail);
                    AddGenLdItem(s, di.Group.AssetAccount, di.Place, di.Center, di.Project, di.SubSb, 0, di.Amount2, "بابت انتقال دارايي اسقاط شده " + detail);
                }
            }

            GenericDoc.BrfGenLdItems(s);
            DocStatus = Kernel.EDocStatus.Confirmed;
        }
    }
}
