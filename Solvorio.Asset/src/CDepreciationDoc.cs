/*
 * Builds the monthly depreciation entry for the month's calculated assets. Each asset's latest
 * transfer on or before the document date supplies its place, center, project and responsible.
 * These values and the asset group key a CDocItem row that sums monthly depreciation and, when
 * enabled, re-evaluation depreciation. Each row debits an expense account chosen from CAssetAcc
 * rules and credits the group's accumulated depreciation account. Missing accounts or dimensions
 * are collected across all rows and thrown together; otherwise the lines are handed to
 * GenericDoc.BrfGenLdItems and the document is marked Confirmed.
 */
using System.Collections.Generic;
using System.Linq;

using Solvorio.Common;
using Solvorio.Kernel;

using NHibernate;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Asset
{
    public class CDepreciationDoc:CAssetDoc
    {
        public override string DocTypeTitle
        {
            get
            {
                return "استهلاك داراييها".Translate();
            }
        }
        public override string DocType
        {
            get { return "DepreciationDoc"; }
        }
          
        public override void GenerateGenLdItems(ISession s)
        {
            // Items already generated are kept when the document's status is beyond Confirmed.
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed)
                return;
            if (!CAssetMgr.Instance().AssetGenerateDepreciationGenLds)
                return;
            GenLdItems.Clear();

            DocDate = AssetMonth.DocDate;
            bool place = CKernelMgr.Instance().UsePlace;
            bool center = CKernelMgr.Instance().UseCenter;
            bool project = CKernelMgr.Instance().UseProject;

            // Sorting by asset ID, then newest date and ID first, makes the first match per asset
            // below its latest transfer on or before DocDate.
            IList<CAssetTrans> assetTrans = CPersistable.GetList<CAssetTrans>(s, Condition.MakeLessThanOrEqual("{0}.Date", DocDate) + " order by {0}.AssetGood.ID, {0}.Date desc, {0}.ID desc");

            var goods = AssetMonth.CalcGoods;
            CDocItemList docItems = new CDocItemList();
            IList<CAssetGroup> groupLeafList = CTree<CAssetGroup>.GetLeafList(s, typeof(CAssetGroup));
            bool useReEvaluation = CAssetMgr.Instance().UseAssetReEvaluation;

            IList<CAssetAcc> accs = CPersistable.GetList<CAssetAcc>(s, "order by {0}.RunOrder");
            foreach (CAssetGood good in goods)
            {
                // An asset with no transfer up to DocDate stops the whole generation with an
                // exception naming the asset and date.
                CAssetTrans assetTran = assetTrans.FirstOrDefault(x => x.AssetGood.ID == good.ID);
                if (assetTran == null)
                    throw new CException(string.Format("محل استقرار و تحويل گيرنده دارايي {0} در تاريخ {1} نامشخص است", 
                        good.CodeName, DocDate));

                CDocItem di = docItems.AddUnique(good.AssetGroup, assetTran.Place, assetTran.Center, assetTran.Project, assetTran.Responsible);
                // GroupLeaf is the leaf group whose ID equals the asset's group ID, or null if
                // that group is not among the leaves.
                di.GroupLeaf = groupLeafList == null ? null : groupLeafList.FirstOrDefault(x => good.AssetGroupID == x.ID );
                // The expense account is resolved from the CAssetAcc rules, ordered by RunOrder,
                // against the row's current values, and is reassigned for each asset added to the
                // row.
                di.Account = CAssetMgr.Instance().GetDepreciationAcconutFor(s, accs, di);
                di.Amount += good.MonthDepreciation;
                if(useReEvaluation)
                    di.Amount2 += good.ReEvaluationMonthDepreciation;
            }

            // Errors from every row are gathered into one string so that a single exception
            // reports all of them.
            string errors = "";
            foreach (CDocItem di in docItems.Items)
            {
                if (di.Amount != 0 || di.Amount2 != 0)
                {
                    string error = "";

                    if (di.Account == null)
                    {
                        error += "حساب هزينه استهلاك نامشخص است";
                        if ((place) && (di.Place != null))
                            error += " محل {0} ".Translate(di.Place.Code);
                        if ((center) && (di.Center != null))
                            error += " مركزهزينه {0} ".Translate(di.Center.Code);
                        if ((project) && (di.Project != null))
                            error += " پروژه {0} ".Translate(di.Project.Code);
                        error+= " نامشخص است" + CalrenorOther.newline;
                    }
                    else
                    {
                        // Place is required whenever places are in use; center and project are
                        // required only when the account itself has them.
                        if (place && di.Place == null)
                            error += "محل نامشخص است".Translate() + CalrenorOther.newline;
                        if (center && di.Account.HasCenter && di.Center == null)
                            error+= "مركزهزينه نامشخص است".Translate() + CalrenorOther.newline;
                        if (project && di.Account.HasProject && di.Project == null)
                            error+= "پروژه نامشخص است".Translate() + CalrenorOther.newline;
                    }

                    if (di.Group.CumulativeDepreciationAccount == null)
                        error += "حساب استهلاك انباشته نامشخص است".Translate() + CalrenorOther.newline;

                    // Lines are added only while no earlier row has recorded an error; any
                    // recorded error ends in the exception after the loop, so the document is not
                    // confirmed.
                    if (errors.Empty())
                    {
                        string monthTitle = AssetMonth.Title;
                        AddGenLdItem(s, di.Account, di.Place, di.Center, di.Project, di.SubSb, di.Amount, 0, "بابت هزينه استهلاك " + monthTitle);
                        if (useReEvaluation && di.Amount2 != 0)
                            AddGenLdItem(s, CAssetMgr.Instance().AssetExtraReEvaluationDepreciationAccount, di.Place, di.Center, di.Project, di.SubSb, di.Amount2, 0, "بابت هزينه استهلاك تجديد ارزيابي " + monthTitle);
                        // The credit covers both debits. For example, monthly depreciation 500
                        // plus re-evaluation 50 credits 550 to accumulated depreciation.
                        AddGenLdItem(s, di.Group.CumulativeDepreciationAccount, di.Place, di.Center, di.Project, di.SubSb, 0, di.Amount + (useReEvaluation ? di.Amount2 : 0), "بابت استهلاك انباشته " + monthTitle);
                    }

                    if (!error.Empty())
                        errors += "گروه دارايي {0} :{1}".Translate(di.Group.Code, error);
                }
            }
            if(!errors.Empty())
                throw new CException(errors);

            GenericDoc.BrfGenLdItems(s);
            DocStatus = EDocStatus.Confirmed;
        }
    }
}
