/*
 * Serves treasury receive and pay subjects to the web layer. It lists, loads, saves and deletes
 * them through the CTreasuryMgr subject factories, reassigns accounts on receive/pay documents,
 * and reshapes pay subject items into ViewModel dictionaries. Filters are built as Condition
 * strings with a {0} placeholder, merged, and handed to the manager or factory that runs the
 * query. Blocking manager calls run off the caller's thread through CalrenorOther.RunAsync or a
 * started Task, so all the data methods here return a Task except the two Save methods and the
 * converter. The delete methods reuse the Get methods to find the record before they check delete
 * permission.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.Tree;

namespace Solvorio.WebData.Repositories
{
    public partial class TreasuryRepository : ITreasuryRepository
    {
        /// <summary>
        /// Kernel repository supplied through the constructor and stored by it.
        /// </summary>
        private readonly IKernelRepository _kernelRepository = null;
        public TreasuryRepository(IKernelRepository kernelRepository)
        {
            this._kernelRepository = kernelRepository;
        }
        /// <summary>
        /// Reads the filter fields from the posted model and builds a document filter and an
        /// account filter. It then passes them, with the flags and the source and destination
        /// sub-account, center and project IDs, to the treasury manager. It runs as a background
        /// task and yields true once the manager call returns without throwing.
        /// </summary>
        public Task<bool> ChangeRcvPayAccounts(ViewModel model) => CalrenorOther.RunAsync(() =>
            {
                // A model posted through System.Text.Json holds JSON elements; read again through the
                // ViewModel's Json.NET converter, its numbers are the longs and its flags the booleans
                // that the fields below unbox.
                model = Newtonsoft.Json.JsonConvert.DeserializeObject<ViewModel>(System.Text.Json.JsonSerializer.Serialize(model));
                // Defaults used when a key is absent are empty strings, zero IDs and false flags.
                // A model with no DocNo bounds therefore passes 0 and 0 to the range condition.
                string fromDate = "";
                string toDate = "";
                string accountIDs = "";
                int docKind = 0;
                int fromDocNo = 0;
                int toDocNo = 0;
                int srcSubSbID = 0;
                int srcCenterID = 0;
                int srcProjectID = 0;
                int destSubSbID = 0;
                int destCenterID = 0;
                int destProjectID = 0;
                bool isGetCancelDocs = false;
                bool paySbj = false;
                bool rcvSbj = false;
                foreach (var pair in model) {
                    switch (pair.Key) {
                        case "FromDate": fromDate = pair.Value.ToString(); break;
                        case "ToDate": toDate = pair.Value.ToString(); break;
                        // A value whose string form is empty becomes 0. Otherwise it must be a
                        // boxed long, because unboxing a boxed long straight to int would throw
                        // InvalidCastException.
                        case "FromDocNo": fromDocNo = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "ToDocNo": toDocNo = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        // Like the other numeric fields, DocKind is unboxed as a long and then
                        // narrowed to int.
                        case "DocKind": docKind = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "AccountIDs": accountIDs = pair.Value.ToString(); break;
                        // Flags follow the same rule: empty text gives false, and anything else
                        // must be a boxed bool or the cast throws.
                        case "RcvSbj": rcvSbj = CalrenorOther.Empty(pair.Value.ToString()) ? false : (bool)pair.Value; break;
                        case "PaySbj": paySbj = CalrenorOther.Empty(pair.Value.ToString()) ? false : (bool)pair.Value; break;
                        case "SrcSubSbID": srcSubSbID = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "SrcCenterID": srcCenterID = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "SrcProjectID": srcProjectID = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "DestSubSbID": destSubSbID = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "DestCenterID": destCenterID = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        case "DestProjectID": destProjectID = CalrenorOther.Empty(pair.Value.ToString()) ? 0 : (int)(long)pair.Value; break;
                        // Every key not listed above is read into isGetCancelDocs, so its value
                        // must be empty or a boxed bool.
                        default: isGetCancelDocs = CalrenorOther.Empty(pair.Value.ToString()) ? false : (bool)pair.Value; break;
                    }
                }
                var topCondition = Condition.Merge(
						Condition.MakeInNumeric("{0}.GenericDoc.DocNo", fromDocNo, toDocNo),
						Condition.MakeBitMask<int>("{0}.GenericDoc.DocKind", docKind));
				// AccountIDs goes to MakeIn as text, so the list string the client sent is used as
				// it is.
				var condition = Condition.MakeIn("{0}", accountIDs);
                
                // Dates travel as the raw strings read above, alongside both conditions, the two
                // subject flags and the six source and destination IDs.
                CTreasuryMgr.Instance().ChangeRcvPayAccounts(topCondition, fromDate, toDate, rcvSbj, paySbj, condition,
                    srcSubSbID, srcCenterID, srcProjectID, destSubSbID, destCenterID, destProjectID, isGetCancelDocs);
                return true;
            } );
        /// <summary>
        /// Builds the receive-subject list on a new Task. A Task made with its constructor is cold,
        /// so the Start call below is required; without it, awaiting the result would never
        /// complete.
        /// </summary>
        public Task<IList> GetRcvSubjects(bool xGetIsIdle = true, IUser xUser = null, int xCode = 0)
        {
            Task<IList> result = new Task<IList>(() =>
            {
                // A null user falls back to the current user, and this fallback runs inside the
                // task.
                xUser ??= AccessMgr.Instance().CurrentUser;
                string condition = "";
                // codeCondition limits the tree query to nodes and leaves under the root IDs the
                // factory returns for the user. condition starts empty and is filled only when
                // idle items are excluded.
                string codeCondition = CTreasuryMgr.RcvSbjFactory.GetTreeCondition(ETreePart.NODE_LEAF, "{0}",
                    Condition.MakeIn("{0}", CTreasuryMgr.RcvSbjFactory.GetUserRootIDs(xUser)));
                // When xGetIsIdle is false, the active-only filter is merged into both conditions
                // passed to GetTreeListForUser.
                if (!xGetIsIdle)
                {
                    condition = Condition.Merge(condition, Condition.GetActiveCondition("{0}"));
                    codeCondition = Condition.Merge(codeCondition, Condition.GetActiveCondition("{0}"));
                }
                // A non-zero xCode narrows codeCondition to that Code; for example, xCode 120 adds
                // a numeric match of {0}.Code with "120". A value of 0 means no code filter.
                if (xCode != 0)
                {
                    codeCondition = Condition.Merge(codeCondition, Condition.MakeNumeric("{0}.Code", $"{xCode}"));
                }
                // Results are cast to CRcvSbj and ordered by DisplayName. If the factory returns
                // null, the null-conditional chain returns null instead of throwing.
                return CTreasuryMgr.RcvSbjFactory.GetTreeListForUser(xUser, codeCondition, condition, true)?
                    .Cast<CRcvSbj>()?.OrderBy(a => a.DisplayName)?.ToList();
            });
            result.Start();
            return result;
        }

        /// <summary>
        /// Mirrors GetRcvSubjects over PaySbjFactory and CPaySbj; the same filter rules and the
        /// required Start call apply.
        /// </summary>
        public Task<IList> GetPaySubjects(bool xGetIsIdle = true, IUser xUser = null, int xCode = 0)
        {
            Task<IList> result = new Task<IList>(() =>
            {
                xUser ??= AccessMgr.Instance().CurrentUser;
                string condition = "";
                string codeCondition = CTreasuryMgr.PaySbjFactory.GetTreeCondition(ETreePart.NODE_LEAF, "{0}",
                    Condition.MakeIn("{0}", CTreasuryMgr.PaySbjFactory.GetUserRootIDs(xUser)));
                if (!xGetIsIdle)
                {
                    condition = Condition.Merge(condition, Condition.GetActiveCondition("{0}"));
                    codeCondition = Condition.Merge(codeCondition, Condition.GetActiveCondition("{0}"));
                }
                if (xCode != 0)
                {
                    codeCondition = Condition.Merge(codeCondition, Condition.MakeNumeric("{0}.Code", $"{xCode}"));
                }
                return CTreasuryMgr.PaySbjFactory.GetTreeListForUser(xUser, codeCondition, condition, true)?
                    .Cast<CPaySbj>()?.OrderBy(a => a.DisplayName)?.ToList();
            });
            result.Start();
            return result;
        }

        /// <summary>
        /// When xId is 0, the method returns a fresh subject from CRcvSbj.New under xParent without
        /// querying. Otherwise xIsLeaf picks the leaf or node list, and the first match is
        /// returned, or null when none matches. For example, (5, null, false) searches the node
        /// list with a condition on 5.
        /// </summary>
        public async Task<CRcvSbj> GetRcvSubject(int xId = 0, CRcvSbj xParent = null, bool xIsLeaf = true)
        {
            if (xId == 0) return CRcvSbj.New(xParent, xIsLeaf);
            var condition = Condition.Make("{0}", $"{xId}");
            return xIsLeaf
                ? (await CTreasuryMgr.RcvSbjFactory.GetLeafListAsync(condition))?.Cast<CRcvSbj>()?.FirstOrDefault()
                : (await CTreasuryMgr.RcvSbjFactory.GetNodeListAsync(condition))?.Cast<CRcvSbj>()?.FirstOrDefault();

        }
        /// <summary>
        /// Same lookup as GetRcvSubject, for pay subjects through PaySbjFactory.
        /// </summary>
        public async Task<CPaySbj> GetPaySubject(int xId = 0, CPaySbj xParent = null, bool xIsLeaf = true)
        {
            if (xId == 0) return CPaySbj.New(xParent, xIsLeaf);
            var condition = Condition.Make("{0}", $"{xId}");
            return xIsLeaf
                ? (await CTreasuryMgr.PaySbjFactory.GetLeafListAsync(condition))?.Cast<CPaySbj>()?.FirstOrDefault()
                : (await CTreasuryMgr.PaySbjFactory.GetNodeListAsync(condition))?.Cast<CPaySbj>()?.FirstOrDefault();
        }
        /// <summary>
        /// Saves the subject in place and returns the same instance it was given.
        /// </summary>
        public CRcvSbj SaveRcvSbj(CRcvSbj xRcv)
        {
            xRcv.Save();
            return xRcv;
        }
        public CPaySbj SavePaySbj(CPaySbj xPay)
        {
            xPay?.Save();
            return xPay;
        }

        /// <summary>
        /// Returns false when no subject is found for xID, before any permission check. It throws
        /// when RcvSbjFactory.AllowDelete is false; otherwise it deletes the subject and returns
        /// true.
        /// </summary>
        public async Task<bool> DeleteRcvSbj(int xID, bool xIsLeaf)
        {
            CRcvSbj rcvSbj = await GetRcvSubject(xID, null, xIsLeaf);
            if (rcvSbj == null) return false;
            var relatedFactory = CTreasuryMgr.RcvSbjFactory;
            if (!relatedFactory.AllowDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            // xIsLeaf decides which list the lookup searched, but IsLeaf on the loaded object
            // decides the delete path. Leaves go through DeleteLeafWithBizRef with the factory on
            // a background task, and nodes use their own DeleteAsync.
            if (rcvSbj?.IsLeaf ?? false)
                await CalrenorOther.RunAsync(() => CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, rcvSbj));
            else await rcvSbj?.DeleteAsync();
            return true;
        }

        /// <summary>
        /// Same rules as DeleteRcvSbj, using PaySbjFactory and the pay subject lookup.
        /// </summary>
        public async Task<bool> DeletePaySbj(int xID, bool xIsLeaf)
        {
            CPaySbj paySbj = await GetPaySubject(xID, null, xIsLeaf);
            if (paySbj == null) return false;
            var relatedFactory = CTreasuryMgr.PaySbjFactory;
            if (!relatedFactory.AllowDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            if (paySbj?.IsLeaf ?? false)
                await CalrenorOther.RunAsync(() => CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, paySbj));
            else await paySbj?.DeleteAsync();
            return true;
        }
        /// <summary>
        /// Both wrap the synchronous manager lookups of items for a subject document ID in a
        /// background task.
        /// </summary>
        public Task<IList<CRcvSbjItem>> GetRcvForSubject(int xID) => CalrenorOther.RunAsync(() => CTreasuryMgr.Instance().GetRcvItemsForSubjectDoc(xID));
        public Task<IList<CPaySbjItem>> GetPayForSubject(int xID) => CalrenorOther.RunAsync(() => CTreasuryMgr.Instance().GetPayItemsForSubjectDoc(xID));

        /// <summary>
        /// Returns null for a null item. With xGetList true it yields a flat row with document
        /// number, date, description and status. Otherwise it yields the detail shape with nested
        /// Sbj, SubSb, Place, Center and Project models. Both shapes embed SubjDoc through
        /// ConvertSbjDocToViewModel.
        /// </summary>
        public ViewModel ConvertPaySbjItemToViewModel(CPaySbjItem xItem, bool xGetList = false)
        {
            if (xItem == null) return null;
            if (xGetList)
                return new ViewModel()
                {
                    {"ID", xItem.ID},
                    {"RcvPayID", xItem?.RcvPayID},
                    {"RcvPayDocDate", xItem?.RcvPayDocDate},
                    {"Comments", xItem?.Comments},
                    {"RcvPayDocNo", xItem?.RcvPayDocNo},
                    {"SbjDsc", xItem.SbjDsc},
                    {"DocDescription", (xItem.SubjDoc as IFinDoc)?.DocDescription ?? ""},
                    {"Amount", xItem.Amount},
                    {"DocStatusTitle", xItem.DocStatusTitle},
                    {"SubjDocID", xItem.SubjDocID},
                    {"SubjDoc", ConvertSbjDocToViewModel(xItem?.SubjDoc)},
                };
            // In the detail shape, currency falls back to IRR and its symbol to an empty string
            // when the item gives null. The Code of Place, Center and Project becomes an empty
            // string when the code is 0 or the object is missing; a Center with Code 12 gives
            // "12", and one with Code 0 gives "". SubSb shows SubSbCodeText only when its code is
            // non-zero.
            return new ViewModel()
            {
                {"ID", xItem.ID},
                {"RcvPayID", xItem?.RcvPayID},
                {"ItemNo", xItem.ItemNo},
                {"Amount", xItem.Amount},
                {"BaseCurrencyAmount", xItem.BaseCurrencyAmount},
                {"CurrentCurrencyRate", xItem.CurrentCurrencyRate},
                {"DetailSymbol", xItem.DetailSymbol},
                {"Comments", xItem.Comments},
                {"CurrentCurrency", xItem?.CurrentCurrency ?? ECurrency.IRR},
                {"CurrentCurrencySymbol", xItem?.CurrentCurrencySymbol ?? ""},
                {"SubjDocID", xItem.SubjDocID},
                {"SubjDoc", ConvertSbjDocToViewModel(xItem?.SubjDoc)},
                { "Sbj", new ViewModel()
                    {
                        {"ID", xItem.SbjID},
                        {"Code", xItem.Sbj?.Code ?? 0},
                        {"CodeName", xItem.Sbj?.CodeName},
                        {"IsActive", xItem.Sbj?.IsActive},
                        {"IsLeaf", xItem.Sbj?.IsLeaf},
                        {"BizRefID", xItem.Sbj?.BizRef?.ID ?? 0},
                        {"ParentID", xItem.Sbj?.Parent?.ID ?? 0},
                        {"Name", xItem.SbjName},
                        {"DisplayName", xItem.Sbj?.DisplayName},
                        {"IsForceDetail", xItem.Sbj?.IsForceDetail},
                        {"SubSbDsc", xItem?.Sbj?.SubSbDsc},
                        { "SubSb", new ViewModel()
                        {
                            {"ID", xItem.Sbj?.SubSbID},
                            {"CodeName", xItem.Sbj?.SubSb?.CodeName}
                        } },
                        {"AccountDsc", xItem.Sbj?.AccountDsc},
                        { "Account", new ViewModel()
                        {
                            {"ID", xItem?.Account?.ID},
                            {"Code", xItem?.Account?.Code.ToString()},
                            {"CodeName", xItem?.Account?.CodeName},
                            {"IsLeaf", xItem.Account?.IsLeaf ?? false},
                            {"HasSubSb", xItem.Account?.HasSubSb ?? false},
                            {"HasCenter", xItem.Account?.HasCenter ?? false},
                            {"HasProject", xItem.Account?.HasProject ?? false},
                            {"HasMultiCurrency", xItem.Account?.HasMultiCurrency ?? false}
                        } },
                        {"SubjectTitle", xItem.Sbj?.SubjectTitle},
                        {"PaySubjectClass", xItem.Sbj?.PaySubjectClass}
                    }
                },
                { "SubSb", new ViewModel()
                    {
                        {"ID", xItem.SubSbID},
                        {"Code", (xItem.SubSb?.Code ?? 0) != 0 ? xItem.SubSbCodeText:"" },
                        {"CodeName", xItem.SubSb?.CodeName},
                        {"IsLeaf", xItem.SubSb?.IsLeaf??false}
                    }
                },
                { "Place", new ViewModel()
                    {
                        {"ID", xItem.PlaceID},
                        {"Code", (xItem.Place?.Code ?? 0) == 0 ? "":xItem.Place?.Code.ToString()},
                        {"CodeName", xItem.Place?.CodeName},
                        {"IsLeaf", xItem.Place?.IsLeaf??false}
                    }
                },
                { "Center", new ViewModel()
                    {
                        {"ID", xItem.CenterID},
                        {"Code", (xItem.Center?.Code ?? 0) == 0 ? "":xItem.Center?.Code.ToString()},
                        {"CodeName", xItem.Center?.CodeName},
                        {"IsLeaf", xItem.Center?.IsLeaf??false}
                    }
                },
                { "Project", new ViewModel()
                    {
                        {"ID", xItem.ProjectID},
                        {"Code", (xItem.Project?.Code ?? 0) == 0 ? "":xItem.Project?.Code.ToString()},
                        {"CodeName", xItem.Project?.CodeName},
                        {"IsLeaf", xItem.Project?.IsLeaf??false}
                    }
                },
            };
        }
    }
}
