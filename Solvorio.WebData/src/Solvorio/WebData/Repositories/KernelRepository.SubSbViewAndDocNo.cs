/*
 * Builds view-model dictionaries and lookup results for the kernel repository. It flattens a
 * subsidiary-ledger entity into a ViewModel, computes a document number and date from posted
 * values, and finds the ID of the next or previous document by number. It also assembles the
 * filter form and detail parameters for an account review screen. Where a business type is passed
 * by name it is resolved with Type.GetType, loading goes through CPersistable, and numbering and
 * feature switches come from the CKernelMgr and AccessMgr singletons. These methods read no
 * repository fields, and only getNextPrevDocIDAsync opens its own DBSession, which it closes in
 * finally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.WebData;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Tree;
using Solvorio.Kernel;

namespace Solvorio.WebData.Repositories
{
    public partial class KernelRepository : IKernelRepository
    {
        /// <summary>
        /// A null entity yields null. List mode returns five keys with IsLeaf forced to true.
        /// Otherwise the full record is built, with xGetX gating Accounts and Places and xGetPath
        /// gating Path.
        /// </summary>
        async Task<ViewModel> getSubSbVM(CSubSb xSubsb, bool xIsList, bool xGetX, bool xGetPath)
        {
            if (xSubsb == null) return null;
            if (xIsList) return new ViewModel {
                { "ID", xSubsb.ID },
                { "Code", xSubsb.Code },
                { "CodeName", xSubsb.CodeName},
                { "Name", xSubsb.Name},
                { "IsLeaf", true }
            };
            // Place IDs are only passed on when the place feature is on and extra data was
            // requested; otherwise this is null.
            var placeIDs = CKernelMgr.Instance().UsePlace && xGetX ? xSubsb.PlaceIDs?.Select(x => (int)x) : null;
            // An entity with no place IDs gets an empty list without a query; otherwise places are
            // loaded with an IN condition over placeIDs.
            var places = (xSubsb.PlaceIDs?.Count() ?? 0) == 0 ? new List<CPlace>() : await CPersistable.GetListAsync<CPlace>(Condition.MakeInNumeric("{0}", placeIDs));
            // CurrencyType is a comma-separated string: "3,,5" gives CurrencyType 3 and
            // CurrencyTypes [3,5], and a null string gives -1 and null. BankAccountNo and
            // BankAccountType are filled only for CBankAccount instances, and the extra BDCNO and
            // IBNO values fall back to "".
            return new ViewModel {
                { "ID", xSubsb.ID },
                { "Path", xGetPath? xSubsb.Path : null },
                { "ParentID", xSubsb.Parent?.ID ?? 0 },
                { "BizRefID", xSubsb.BizRef?.ID ?? 0 },
                { "BriefDsc", xSubsb.BriefDsc},
                { "Comments", xSubsb.Comments },
                { "CodeName", xSubsb.CodeName },
                { "Name", xSubsb.Name },
                { "Code", xSubsb.Code },
                { "IsLeaf", xSubsb.IsLeaf },
                { "IsActive", xSubsb.IsActive},

                { "Tel", xSubsb.Tel},
                { "Address", xSubsb.Address},
                { "PostalCode", xSubsb.PostalCode},
                { "EcoCode", xSubsb.EcoCode},
                { "SSN", xSubsb.SSN},
                { "IBNO", xSubsb.IBNO},
                { "BankAccountNo", (xSubsb as CBankAccount)?.BankAccountNo ?? null},
                { "BDCNO", xSubsb.BDCNO},
                { "IsBankAccount", xSubsb.IsBankAccount},
                { "PersonType", (int)xSubsb.PersonType},
                { "IncludeTaxType", (int)xSubsb.IncludeTaxType},
                { "CurrencyType", xSubsb.CurrencyType
                        ?.Split(',')?.Where(x => !string.IsNullOrEmpty(x))?.Select(x => int.Parse(x))?.FirstOrDefault() ?? -1},
                { "CurrencyTypes", xSubsb.CurrencyType?.Split(',')?.Where(x => !string.IsNullOrEmpty(x))?.Select(x => int.Parse(x)) },
                { "FName", xSubsb.FName},
                { "LName", xSubsb.LName},
                { "DisplayName", xSubsb.DisplayName },
                { "Fax", xSubsb.Fax},
                { "Mobile", xSubsb.Mobile},
                { "Email", xSubsb.Email},
                { "State", xSubsb.State},
                { "City", xSubsb.City},
                { "Foreign", xSubsb.Forigen},
                { "ExtraVals", xSubsb.ExtraVals},
                { "ExtraBDCNO", xSubsb.ExtraValsObject?["BDCNs"]?.ToString() ?? ""},
                { "ExtraIBNO", xSubsb.ExtraValsObject?["IBNOs"]?.ToString() ?? ""},
                { "BankAccountType", (xSubsb as CBankAccount)?.AccountType},

                { "Accounts", xGetX? xSubsb.Accounts?.Select(x => new ViewModel(new Dictionary<string, object> {
                    { "ID", x.ID }
                }))
                    : null},
                { "Places", CKernelMgr.Instance().UsePlace && xGetX? places?.Select(x => new ViewModel(new Dictionary<string, object> {
                    { "ID", x.ID },
                }))
                    : null},
            };
        }

        /// <summary>
        /// With no posted values a blank instance of the named type is used; otherwise the values
        /// are converted into a document of that type.
        /// </summary>
        async Task<ViewModel> getDocNoFromValuesJSONAsync(string xBizTypeName, string xDocType, EDocKind xDocKind,
        string xProperteis, ViewModel xValuesJson)
        {
            var bizType = System.Type.GetType(xBizTypeName);
            var finDoc = xValuesJson == null ? System.Activator.CreateInstance(bizType) as IFinDoc
                 : await ConvertVmToFinDoc(bizType, xValuesJson, 0, xDocType);

            // DocKind is only overwritten when document kinds are visible.
            if (AccessMgr.Instance().DocKindVisible) finDoc.DocKind = xDocKind;
            // Each comma-separated property name is assigned the same-named entry of xValuesJson.
            xProperteis?.Split(',')?.ToList()?.ForEach(p => finDoc.SetValue(p, xValuesJson[p]));
            int docNo = 0; string docDate = "";
            // The manager fills both number and date through the ref arguments, and they are
            // returned as DocNo and DocDate.
            CKernelMgr.Instance().GetDocNoDocDate(finDoc, ref docNo, ref docDate);
            return new ViewModel
            {
                { "DocNo",  docNo}, { "DocDate", docDate }
            };
        }

        /// <summary>
        /// Returns 0 for an empty type name.
        /// </summary>
        async Task<int> getNextPrevDocIDAsync(string xBizTypeName, int xDocID, int xDocNo, bool xIsNext, string xCnd, string xProperteis)
        {
            int ret = 0;
            if (Solvorio.Common.CalrenorOther.Empty(xBizTypeName)) return 0;

            var sess = new DBSession(false, true);
            try
            {
                var bizType = System.Type.GetType(xBizTypeName);
                // With ID 0, or when the stored document isn't found, a new instance of the type
                // is used so its range and user conditions can still be built.
                var xDoc = ((xDocID == 0 ? null : await CPersistable.GetAsync(bizType, xDocID))
                                ?? System.Activator.CreateInstance(bizType)) as IDoc;

                xProperteis?.Split(',')?.ToList()?.ForEach(p => xDoc.SetValue(p));

                var docNo = new QueryParam
                {
                    Select = "{0}.DocNo",
                    Condition = Condition.Merge(Condition.MakeNumeric("{0}", xDocID)),
                };
                // For an unsaved document (ID 0) the caller's xDocNo is the reference number;
                // otherwise the stored DocNo is read by ID.
                var retDocNo = xDocID == 0 ? xDocNo : (await CPersistable.GetAsync<int, CGenericDoc>(sess.Session, docNo));

                // The caller's condition, the document's number range and the user condition are
                // merged with a strict comparison on DocNo. The sort runs ascending for next and
                // descending for previous, so the first row is the nearest neighbour: for
                // reference 10 and next, DocNo > 10 ascending picks 11 if it exists.
                var cond = $@"{Condition.Merge(xCnd, xDoc.DocNoRangeCondition,
                            xDoc.GetUserCondition(),
                            xIsNext ? Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocNo", (double)retDocNo) : Condition.MakeNumericLessThan("{0}.GenericDoc.DocNo", (double)retDocNo))} order by {{0}}.GenericDoc.DocNo {(xIsNext ? "Asc" : "Desc")}";

                // The result is the ID of the first matching row.
                ret = await CPersistable.GetAsync<int>(sess.Session, xDoc.GetType(),
                    new QueryParam { Select = "{0}.ID", Condition = cond });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { await sess.CloseAsync(); }
            return ret;
        }

        async Task<ViewModel> getReviewInfoAccountsAsync(ERptReviewKernel xAccountType,
            ViewModel xFiltersValue, string xDetailName, int xMasterID, string xMasterPath)
        {
            var fieldCollection = new FormFieldCollection();
            var accountFactory = CKernelMgr.GetAccountFactory((EAccountType)xAccountType);
            // GenLD has no review info, so reviewInfo stays null on that path.
            var reviewInfo = xAccountType == ERptReviewKernel.GenLD ? null : (ReviewInfo)accountFactory.GetView(null, Solvorio.Common.EViewAction.Review);
            // GenLD and account types get different side views, both with no-op callbacks, and the
            // container is reset before use.
            var formContainer = (xAccountType == ERptReviewKernel.GenLD
                ? fieldCollection.AddGenLdReviewSideView(getExtBizObjects: () => null) :
            fieldCollection.AddAccountReviewSideView(reviewInfo, setOtherDicReviewParam: dic => { }, getExtBizObjects: () => null, xParam: null))
                .Reset();

            formContainer.BuildControls();
            // Filters are applied only after BuildControls, so the values land on controls that
            // already exist.
            if (xFiltersValue != null) formContainer.SetValues(xFiltersValue);
            // GenLD returns early with no detail or params.
            if (xAccountType == ERptReviewKernel.GenLD)
                return new ViewModel
                {
                    { "FormContainer", formContainer }, { "Detail", null },
                    { "Params", null }
                };

            var detail = new ReviewDataInfo();
            var param = new Dictionary<string, object>();
            if (!Solvorio.Common.CalrenorOther.Empty(xDetailName))
            {
                reviewInfo.Master.BuildDicParam();
                detail = reviewInfo.Details.Cast<ReviewDataInfo>().FirstOrDefault(d => d.Name == xDetailName);

                // The detail's parameters are cleared before the master parameters are copied into
                // it with Add.
                detail.ParamDic.Clear();
                var masterParam = reviewInfo.Master.ParamDic;
                var dtparam = detail.ParamDic;
                foreach (var r in masterParam.Keys) dtparam.Add(r, masterParam[r]);

                // When ParamDic is a Dictionary<string, object>, the entries added below also go
                // into detail.ParamDic.
                param = (detail?.ParamDic as Dictionary<string, object>) ?? new Dictionary<string, object>();
                param["detail"] = detail;
                // For master 42 this gives "{0}.ID=42".
                param["nodeCnd"] = "{0}.ID=" + xMasterID.ToString();
                param["masterNodePath"] = xMasterPath;
            }

            // Without a detail name, an empty ReviewDataInfo and an empty parameter dictionary are
            // returned.
            return new ViewModel
            {
                { "FormContainer", formContainer },
                { "Detail", detail },
                { "Params", param }
            };
        }
    }
}
