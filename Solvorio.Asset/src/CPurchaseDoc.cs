/*
 * Posts asset acquisitions for one asset month. Each asset gained between the month's start and
 * end dates, and each attachment dated in that range, debits its group's asset account and credits
 * the configured purchase control account by the same amount. Assets with SaveStatus 1 are
 * excluded. Dimensions are taken as at the document date, and the document's Comments become every
 * line's description.
 */
using System.Collections.Generic;

using Solvorio.Common;

using NHibernate;
using Solvorio.Resource;

namespace Solvorio.Asset
{
    public class CPurchaseDoc:CAssetDoc
    {
        public override string DocTypeTitle { get { return "خريد داراييها".Translate(); } }
        public override string DocType { get { return "PurchaseDoc"; } }

        public override void GenerateGenLdItems(ISession s)
        {
            // Items already generated are kept when the document's status is beyond Confirmed.
            if (GenLdItems.Count > 0 && DocStatus > Kernel.EDocStatus.Confirmed)
                return;
            var controlAccount = CAssetMgr.Instance().AssetPurchaseControlAccount;
            // The control account must exist and be a leaf; otherwise the exception is thrown
            // before existing items are cleared.
            if (controlAccount == null || !controlAccount.IsLeaf)
                throw new CException("حساب كنترلي خريد دارايي در تنظيمات سيستم نامشخص است");
            GenLdItems.Clear();

            DocDate = AssetMonth.DocDate;

            string query = "from CAssetGood good";
            query += " where good.SaveStatus != 1";
            // The month's dates are bound as strings, and between includes both ends, so assets
            // gained on the start or end date are counted.
            query += " and good.GainDate between :startDate and :endDate";
            query+= " order by good.AssetNo";

            var goods = s.CreateQuery(query).SetString("startDate", AssetMonth.StartDate).SetString("endDate", AssetMonth.EndDate).List();

            foreach (CAssetGood good in goods)
            {
                double cost = good.TotalValue;
                // Only zero amounts are skipped; a negative value still posts and reverses the
                // debit and credit.
                if (cost != 0)
                {
                    var place = good.GetPlace(DocDate, s); var center = good.GetCenter(DocDate, s); var project = good.GetProject(DocDate, s); var responsible = good.GetResponsible(DocDate, s);
                    // The responsible person is passed in the slot where the other documents pass
                    // SubSb.
                    AddGenLdItem(s, good.AssetGroup.AssetAccount, place, center, project, responsible, cost, 0, this.Comments);
                    AddGenLdItem(s, controlAccount, place, center, project, responsible, 0, cost, this.Comments);
                }
            }

            // Attachments are filtered by their own date but use the parent asset's group account
            // and dimensions.
            query = "from CAssetAttachment att";
            query += " where att.AssetGood.SaveStatus != 1";
            query += " and att.Date between :startDate and :endDate";
            query+=" order by att.AssetGood.AssetNo, att.Date";
            var attacs = s.CreateQuery(query).SetString("startDate", AssetMonth.StartDate).SetString("endDate", AssetMonth.EndDate).List();
            foreach (CAssetAttachment att in attacs)
            {
                double cost = att.Cost;
                if (cost != 0)
                {
                    var place = att.AssetGood.GetPlace(DocDate, s); var center = att.AssetGood.GetCenter(DocDate, s); var project = att.AssetGood.GetProject(DocDate, s); var responsible = att.AssetGood.GetResponsible(DocDate, s);
                    AddGenLdItem(s, att.AssetGood.AssetGroup.AssetAccount, place, center, project, responsible, cost, 0, this.Comments);
                    AddGenLdItem(s, controlAccount, place, center, project, responsible, 0, cost, this.Comments);
                }
            }
            GenericDoc.BrfGenLdItems(s);
            DocStatus = Kernel.EDocStatus.Confirmed;
        }
    }
}
