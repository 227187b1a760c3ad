/*
 * Posts asset re-evaluations dated within one asset month. For each nonzero re-evaluation, it
 * debits the group's accumulated depreciation account with the asset's total depreciation and
 * debits the asset account with the new amount minus total cost. It credits the configured
 * re-evaluation surplus account with the new amount minus book value. Lines then go to
 * GenericDoc.BrfGenLdItems and the document is marked Confirmed.
 */
using System.Collections.Generic;

using Solvorio.Common;

using NHibernate;
using Solvorio.Resource;

namespace Solvorio.Asset
{
    public class CReEvaluationDoc : CAssetDoc
    {
        public override string DocTypeTitle { get { return "تجديد ارزيابي داراييها".Translate(); } }
        public override string DocType { get { return "ReEvaluationDoc"; } }
        
        public override void GenerateGenLdItems(ISession s)
        {
            // Items already generated are kept when the document's status is beyond Confirmed.
            if (GenLdItems.Count > 0 && DocStatus > Kernel.EDocStatus.Confirmed)
                return;
            Solvorio.Kernel.CAccount assetExtraReEvaluationAccount = CAssetMgr.Instance().AssetExtraReEvaluationAccount;
            // The surplus account must exist and be a leaf; otherwise generation stops before
            // existing items are cleared.
            if (assetExtraReEvaluationAccount == null || !assetExtraReEvaluationAccount.IsLeaf)
                throw new CException("حساب مازاد تجديد ارزيابي داراييها در تنظيمات سيستم نامشخص است");
            GenLdItems.Clear();

            DocDate = AssetMonth.DocDate;

            var query = "from CAssetReEvaluation att";
            query += " where att.AssetGood.SaveStatus != 1";
            query += " and att.Date between :startDate and :endDate";
            query += " order by att.AssetGood.AssetNo, att.Date";
            var reEvaluations = s.CreateQuery(query).SetString("startDate", AssetMonth.StartDate).SetString("endDate", AssetMonth.EndDate).List();
            foreach (CAssetReEvaluation reEvaluation in reEvaluations)
            {
                double cost = reEvaluation.Amount;
                if (cost != 0)
                {
                    var place = reEvaluation.AssetGood.GetPlace(DocDate, s); var center = reEvaluation.AssetGood.GetCenter(DocDate, s);
                    var project = reEvaluation.AssetGood.GetProject(DocDate, s); var responsible = reEvaluation.AssetGood.GetResponsible(DocDate, s);
                    // The figures are read from the asset as it stands now, not as of the
                    // re-evaluation date.
                    double acumDepreciation = reEvaluation.AssetGood.TotalDepreciation;
                    double assetCost = reEvaluation.AssetGood.TotalValue;
                    double book = reEvaluation.AssetGood.BookValue;

                    AddGenLdItem(s, reEvaluation.AssetGood.AssetGroup.CumulativeDepreciationAccount, place, center, project, responsible, acumDepreciation, 0, this.Comments);
                    AddGenLdItem(s, reEvaluation.AssetGood.AssetGroup.AssetAccount, place, center, project, responsible, cost - assetCost, 0, this.Comments);
                    // The lines balance when BookValue equals TotalValue minus TotalDepreciation.
                    // For example: cost 1000, depreciation 400, book 600 and new amount 900 give
                    // debits 400 and -100 against a credit of 300.
                    AddGenLdItem(s, assetExtraReEvaluationAccount, place, center, project, responsible, 0, cost - book, this.Comments);
                }
            }

            GenericDoc.BrfGenLdItems(s);
            DocStatus = Kernel.EDocStatus.Confirmed;
        }
    }
}
