/*
 * Repository methods for currency rates, fiscal years, merging of ledger records, and lists of
 * accounts, SubSbs and places. Form data arrives as a ViewModel and is copied onto entities by the
 * ConvertViewModelTo* methods. The matching Convert*ToViewModel methods go the other way. Many
 * synchronous entity or factory calls are wrapped in a Task that is started at once, so the work
 * runs on the thread pool and any exception reaches the caller when the task is awaited. The
 * current and default fiscal year are read from and written to the shared CKernelMgr instance, so
 * a change made here is seen by every later caller of that instance.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Asset;
using Solvorio.Good;
using Solvorio.Human;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.SibGood;
using Solvorio.TaxBook;
using Solvorio.TaxGov;
using Solvorio.Treasury;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate.Criterion;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using TaxCollectData.Library;

namespace Solvorio.WebData.Repositories
{
    public partial class KernelRepository : IKernelRepository
    {
        public async Task<CCurrencyRate> GetCurrencyRate(int xID)
        {
            // An ID of 0 yields a new, unsaved rate whose FromDate is today's date from
            // CalrenorDateTime.ShamsiToday. Any other ID is loaded through GetXAsync.
            CCurrencyRate currencyRate = xID == 0 ? new CCurrencyRate() { FromDate = CalrenorDateTime.ShamsiToday() } : await CCurrencyRate.GetXAsync<CCurrencyRate>(xID);
            return (currencyRate);
        }
        public async Task<bool> DeleteCurrencyRate()
        {
            // CCurrencyRate.DeleteLast acts on the last rate record, not on one chosen by ID. The
            // task's result is always true, and a failure inside DeleteLast surfaces as an
            // exception when the task is awaited.
            Task<bool> tsk = new Task<bool>(() => { CCurrencyRate.DeleteLast(); return true; });
            tsk.Start();
            return await tsk;
        }
        public async Task<CCurrencyRate> SaveCurrencyRate(CCurrencyRate xCurrencyRate)
        {
            // UpdateLast is handed the caller's instance, and that same instance is returned, so
            // the caller sees whatever UpdateLast changed on it.
            Task<CCurrencyRate> tsk = new Task<CCurrencyRate>(() => { CCurrencyRate.UpdateLast(xCurrencyRate); return xCurrencyRate; });
            tsk.Start();
            return await tsk;
        }

        public CCurrencyRate ConvertViewModelToCurrencyRate(CCurrencyRate xCurrencyRate, ViewModel xModel)
        {
            // The Rates field is first normalized into the stored name/rate list. For example, a
            // form value {"USD":"42000"} becomes one pair, USD with the number ValDouble gives for
            // "42000".
            xCurrencyRate.Rates = ConvertCurrencyRateToKeyValuePairJson($"{xModel["Rates"]}".CalrenorPersianCharNormalization() ?? "");
            xCurrencyRate.FromDate = $"{xModel["FromDate"]}".CalrenorPersianCharNormalization() ?? "";
            // IsExchange is only overwritten when the form sent a non-empty value.
            // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
            // FormatException on anything else.
            if (!CalrenorOther.Empty($"{xModel["IsExchange"]}")) xCurrencyRate.IsExchange = Convert.ToBoolean($"{xModel["IsExchange"]}");
            // The ID is only copied when it parses above 0, so a new record (ID 0 or missing)
            // keeps the entity's own ID. A non-numeric ID throws FormatException here.
            if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0) xCurrencyRate.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");
            return xCurrencyRate;
        }

        /// <summary>
        /// The rates as the stored list of currency name and rate: an object of name and rate from the form becomes
        /// that list, a list already of that form (Key, Value) stays as it is.
        /// </summary>
        public string ConvertCurrencyRateToKeyValuePairJson(string ratesJson)
        {
            // An empty input is returned as it is, skipping Parse, which would throw on empty
            // text. Input that is not valid JSON throws from JToken.Parse.
            if (CalrenorOther.Empty(ratesJson)) return ratesJson;
            var token = Newtonsoft.Json.Linq.JToken.Parse(ratesJson);
            // Two shapes are accepted. An object maps each property name to its value, for example
            // {"EUR":5} gives (EUR, 5). Anything else has its object children read as Key/Value,
            // for example [{"Key":"EUR","Value":5}] gives (EUR, 5). Children that are not objects
            // are skipped, so a bare scalar yields an empty list.
            var rates = token is Newtonsoft.Json.Linq.JObject obj
                ? obj.Properties().Select(p => new KeyValuePair<string, double>(p.Name, CalrenorOther.ValDouble($"{p.Value}")))
                : token.Children<Newtonsoft.Json.Linq.JObject>().Select(r => new KeyValuePair<string, double>($"{r["Key"]}", CalrenorOther.ValDouble($"{r["Value"]}")));
            return CurrencyUtility.WriteCurrencyRateToJson(rates.ToList());
        }

        /// <summary>
        /// Forwards every argument unchanged to getReviewInfoAccountsAsync.
        /// </summary>
        public Task<ViewModel> RptReviewFactory(ERptReviewKernel xAccountType, ViewModel xFiltersValue = null, string xDetailName = null, int xMasterID = 0, string xMasterPath = null)
            => getReviewInfoAccountsAsync(xAccountType, xFiltersValue, xDetailName, xMasterID, xMasterPath);

        /// <summary>
        /// Of these keys, ConvertViewModelToCurrencyRate reads back only ID, FromDate, Rates and
        /// IsExchange. The other keys are for display only.
        /// </summary>
        public ViewModel ConvertCurrencyRateTOViewModel(CCurrencyRate xCurrencyRate)
        {
            ViewModel viewModel = new ViewModel();
            viewModel.Add("ID", xCurrencyRate.ID);
            viewModel.Add("IsActive", xCurrencyRate.IsActive);
            viewModel.Add("CurrentCurrencyTitle", xCurrencyRate.CurrentCurrencyTitle);
            viewModel.Add("FromDate", xCurrencyRate.FromDate);
            viewModel.Add("DocDate", xCurrencyRate.DocDate);
            viewModel.Add("DocType", xCurrencyRate.DocType);
            viewModel.Add("DocTypeTitle", xCurrencyRate.DocTypeTitle);
            viewModel.Add("DocNo", xCurrencyRate.DocNo);
            viewModel.Add("DocAmount", xCurrencyRate.DocAmount);
            viewModel.Add("Rates", xCurrencyRate.Rates);
            viewModel.Add("IsExchange", xCurrencyRate.IsExchange);

            return viewModel;
        }

        public async Task<IList<CFYear>> GetFYears(bool xIsBrief = false)
        {
            if (xIsBrief)
            {
                // The brief list projects only ID and Title. It is ordered by Ordr descending,
                // with ties broken by StartDate descending.
                var list = await CFYear.GetHqlListAsync<object[]>("Select fy.ID AS ID, fy.Title As Title From CFYear fy Order By fy.Ordr desc, fy.StartDate desc");
                // The CFYear objects built here carry only ID and Title, so any other property
                // read from them holds its default value. A null query result gives a null list.
                return list?.Select(s => (new CFYear() { ID = Convert.ToInt32($"{s[0]}"), Title = (string)$"{s[1]}" })).ToList();
            }
            else
            {
                return await CFYear.GetListAsync();
            }
        }

        public async Task<IList<string>> GetRealYears()
        {
            // CFYear.GetRealYears is synchronous, so it is run on the thread pool.
            var tsk = new Task<IList<string>>(() =>
            {
                return CFYear.GetRealYears();
            });
            tsk.Start();
            return await tsk;
        }

        public async Task<CFYear> GetLastFYear()
        {
            return await CFYear.GetLastAsync();
        }

        public CFYear ConvertViewModelToFYear(CFYear xFyear, ViewModel xModel)
        {
            xFyear.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization() ?? "";
            xFyear.StartDate = $"{xModel["StartDate"]}".CalrenorPersianCharNormalization() ?? "";
            xFyear.EndDate = $"{xModel["EndDate"]}".CalrenorPersianCharNormalization() ?? "";
            xFyear.Dsc = $"{xModel["Dsc"]}".CalrenorPersianCharNormalization() ?? "";
            // As with currency rates, ID and Ordr are only assigned when they parse above 0. An
            // Ordr of 0 or less therefore leaves the existing Ordr unchanged.
            if (Convert.ToInt32((xModel["ID"]?.ToString() ?? "0")) > 0) xFyear.ID = Convert.ToInt32((xModel["ID"]?.ToString() ?? "0"));
            if (Convert.ToInt32((xModel["Ordr"]?.ToString() ?? "0")) > 0) xFyear.Ordr = Convert.ToInt32((xModel["Ordr"]?.ToString() ?? "0"));
            return xFyear;
        }

        public ViewModel ConvertFYearToViewModel(CFYear xFyear)
        {
            ViewModel viewModel = new ViewModel();
            viewModel.Add("ID", xFyear.ID);
            viewModel.Add("Title", xFyear.Title);
            viewModel.Add("StartDate", xFyear.StartDate);
            viewModel.Add("EndDate", xFyear.EndDate);
            viewModel.Add("Dsc", xFyear.Dsc);
            viewModel.Add("Ordr", xFyear.Ordr);

            return viewModel;
        }

        public async Task<CFYear> GetFYear(int xID = 0, bool xHasNew = false)
        {
            // An ID of 0 does not load anything. With xHasNew it asks the manager to create a new
            // year. Otherwise it returns the manager's CurrentYear, which may be whatever
            // SetCurrentFYear last stored.
            if (xID == 0)
            {
                if (xHasNew) return CKernelMgr.Instance().NewFYear();
                else return CKernelMgr.Instance().CurrentYear;
            }
            return await CFYear.GetAsync<CFYear>(xID);
        }

        public async Task<bool?> SetCurrentFYear(int xID, bool xIsDefault = false)
        {
            // Because GetFYear is called without xHasNew, an xID of 0 resolves to the current year
            // and simply re-assigns it.
            var fyear = await GetFYear(xID);
            // Null tells the caller that no year with that ID exists. True means the switch was
            // made.
            if (fyear == null) return null;
            // DefaultYear is changed only on request. CurrentYear is set in every successful call,
            // and both live on the shared CKernelMgr instance.
            if (xIsDefault) CKernelMgr.Instance().DefaultYear = fyear;
            CKernelMgr.Instance().CurrentYear = fyear;
            return true;
        }

        public async Task<CFYear> SaveFYear(CFYear xFYear)
        {
            // A null year is returned as null without saving anything.
            Task<CFYear> tsk = new Task<CFYear>(() => { xFYear?.Save(); return xFYear; });
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Returns the started task without awaiting it, so the caller owns the await and sees any
        /// exception there.
        /// </summary>
        public Task<IList> GetAccounts(bool xGetIsIdle = true, int xSubSbID = 0, ETTMSChapter xTTMSChapterType = ETTMSChapter.NotSet, int xCode = 0)
        {
            var tsk = new Task<IList>(() =>
            {
                //فیلتر تعاریف سند جاری بر اساس گروه های کاربر جاری
                var acclist = xSubSbID == 0 ? CKernelMgr.AccountFactory.GetUserTreeList(xIsIdle: xGetIsIdle, xId: xCode) :
                    CKernelMgr.SubSbFactory.GetUserTreeList(null, xIsIdle: xGetIsIdle, xId: xSubSbID).Cast<CSubSb>().FirstOrDefault()?.GetAccountFrames()
                    .Where(th => (xTTMSChapterType == th.TTMSChapter || xTTMSChapterType == ETTMSChapter.NotSet))
                    .Distinct().ToList();
                return acclist;
            });
            tsk.Start();
            return tsk;
        }

        public async Task<CAccount> MergeAccount(int xSourceID, int xDestinationID)
        {
            // Both records are loaded before any check runs, so a missing source is reported first
            // even when the destination is also missing.
            CAccount src = await CAccount.GetXAsync<CAccount>(xSourceID);

            CAccount dst = await CAccount.GetXAsync<CAccount>(xDestinationID);
            if (src == null)
            {
                throw new Exception(" مبدا نامشخص است");
            }
            if (dst == null)
            {
                throw new Exception(" مقصد نامشخص است");
            }
            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            // The two accounts must agree on balance nature, SubSb link, SubSb count, center link
            // and project link before any merge. Each mismatch throws with its own message fetched
            // through ResourceMgr.
            if (src.Nature != dst.Nature)
            {
                throw new Exception(ResourceMgr.Instance().GetString("ماهيت مانده حسابهاي مبدا و مقصد يكسان نيست"));
            }

            if (src.HasSubSb != dst.HasSubSb)
            {

                throw new Exception(ResourceMgr.Instance().GetString("ارتباط با تفصيلي در حسابهاي مبدا و مقصد يكسان نيست"));

            }

            if (src.SubSbs.Count != dst.SubSbs.Count)
            {
                throw new Exception(ResourceMgr.Instance().GetString("تفصيلي ها مرتبط در حسابهاي مبدا و مقصد يكسان نيست"));
            }

            if (src.HasCenter != dst.HasCenter)
            {
                throw new Exception(ResourceMgr.Instance().GetString("ارتباط با ") + ResourceMgr.Instance().GetString("مركزهزينه") + ResourceMgr.Instance().GetString(" در حسابهاي مبدا و مقصد يكسان نيست"));
            }

            if (src.HasProject != dst.HasProject)
            {
                throw new Exception(ResourceMgr.Instance().GetString("ارتباط با ") + ResourceMgr.Instance().GetString("پروژه") + ResourceMgr.Instance().GetString(" در حسابهاي مبدا و مقصد يكسان نيست"));
            }

            // Every source SubSb ID must also appear among the destination's SubSbs. For example,
            // source {3,5} against destination {5,3} passes, but source {3,5} against destination
            // {3,7} throws on 5. Together with the equal-count check above, this requires the two
            // accounts to share the same set of SubSbs.
            foreach (CSubSb srcSubSb in src.SubSbs)
            {
                bool exist = false;

                foreach (CSubSb dstSubSb in dst.SubSbs)
                {
                    if (exist = (srcSubSb.ID == dstSubSb.ID)) { break; }

                }
                if (!exist) { throw new Exception(ResourceMgr.Instance().GetString("تفصيلي ها مرتبط در حسابهاي مبدا و مقصد يكسان نيست")); }
            }

            // The merge runs on the thread pool. Any failure is rethrown as a plain Exception
            // carrying only the original message. The destination is returned as the surviving
            // record.
            Task<CAccount> tsk = new Task<CAccount>(() => { try { CKernelMgr.AccountFactory.Merge(src, dst); } catch (Exception ex) { throw new Exception(ex.Message); } return dst; });
            tsk.Start();
            return await tsk;
        }

        public async Task<CSubSb> MergeSubSb(int xSourceID, int xDestinationID)
        {
            // SubSbs, places, centers and projects are only checked for existence and distinct IDs
            // before merging, with none of the account compatibility rules.
            CSubSb src = await CSubSb.GetXAsync<CSubSb>(xSourceID);

            CSubSb dst = await CSubSb.GetXAsync<CSubSb>(xDestinationID);
            if (src == null)
            {
                throw new Exception(" مبدا نامشخص است");
            }
            if (dst == null)
            {
                throw new Exception(" مقصد نامشخص است");
            }
            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            // The Merge overload of CKernelMgr.AccountFactory is chosen by the argument type at
            // compile time, here CSubSb.
            Task<CSubSb> tsk = new Task<CSubSb>(() => { try { CKernelMgr.AccountFactory.Merge(src, dst); } catch (Exception ex) { throw new Exception(ex.Message); } return dst; });
            tsk.Start();
            return await tsk;
        }

        public async Task<CPlace> MergePlace(int xSourceID, int xDestinationID)
        {
            CPlace src = await CPlace.GetXAsync<CPlace>(xSourceID);

            CPlace dst = await CPlace.GetXAsync<CPlace>(xDestinationID);
            if (src == null)
            {
                throw new Exception(" مبدا نامشخص است");
            }
            if (dst == null)
            {
                throw new Exception(" مقصد نامشخص است");
            }
            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            // Same pattern as MergeSubSb, with the Merge overload taking CPlace.
            Task<CPlace> tsk = new Task<CPlace>(() => { try { CKernelMgr.AccountFactory.Merge(src, dst); } catch (Exception ex) { throw new Exception(ex.Message); } return dst; });
            tsk.Start();
            return await tsk;
        }

        public async Task<CCenter> MergeCenter(int xSourceID, int xDestinationID)
        {
            CCenter src = await CCenter.GetXAsync<CCenter>(xSourceID);

            CCenter dst = await CCenter.GetXAsync<CCenter>(xDestinationID);

            if (src == null)
            {
                throw new Exception(" مبدا نامشخص است");
            }
            if (dst == null)
            {
                throw new Exception(" مقصد نامشخص است");
            }
            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            // Same pattern as MergeSubSb, with the Merge overload taking CCenter.
            Task<CCenter> tsk = new Task<CCenter>(() => { try { CKernelMgr.AccountFactory.Merge(src, dst); } catch (Exception ex) { throw new Exception(ex.Message); } return dst; });
            tsk.Start();
            return await tsk;
        }

        public async Task<CProject> MergeProject(int xSourceID, int xDestinationID)
        {
            CProject src = await CProject.GetXAsync<CProject>(xSourceID);

            CProject dst = await CProject.GetXAsync<CProject>(xDestinationID);

            if (src == null)
            {
                throw new Exception(" مبدا نامشخص است");
            }
            if (dst == null)
            {
                throw new Exception(" مقصد نامشخص است");
            }
            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            if (xSourceID == xDestinationID)
            {
                throw new Exception("مبدا و مقصد يکسان است");
            }

            // Same pattern as MergeSubSb, with the Merge overload taking CProject.
            Task<CProject> tsk = new Task<CProject>(() => { try { CKernelMgr.AccountFactory.Merge(src, dst); } catch (Exception ex) { throw new Exception(ex.Message); } return dst; });
            tsk.Start();
            return await tsk;
        }

        public async Task<IList<CSubSb>> GetSubSbs(int AccountID = 0, bool xGetIsIdle = true, bool xGetSourceRelatedToAccount = false, int xParentID = 0, int xCode = 0)
        {
            // Asking for the SubSbs related to an account without naming one gives an empty list
            // rather than null.
            if (AccountID == 0 & xGetSourceRelatedToAccount) return new List<CSubSb>();

            if (AccountID == 0)
            {
                var bizCnd = "";
                // The conditions are strings with a "{0}" placeholder for the entity alias. They
                // start from the tree under the current user's root SubSb IDs, and each filter
                // below is combined in with Condition.Merge.
                var parentcnd = CKernelMgr.SubSbFactory.GetTreeCondition(ETreePart.ALL,"{0}", Condition.MakeIn("{0}", CKernelMgr.SubSbFactory.GetUserRootIDs(AccessMgr.Instance().CurrentUser)));

                if (xParentID != 0) { 
                    parentcnd = Condition.Merge(parentcnd, Condition.MakeNumeric("{0}.Parent.ID", xParentID));                
                }
                // Excluding idle records adds the active condition both to the tree condition and
                // to bizCnd. Otherwise bizCnd stays empty.
                if (xGetIsIdle == false)
                {
                    bizCnd = Condition.Merge(bizCnd, Condition.GetActiveCondition("{0}"));
                    parentcnd = Condition.Merge(parentcnd, Condition.GetActiveCondition("{0}"));
                }       
                if (xCode != 0) parentcnd = Condition.Merge(parentcnd, Condition.MakeNumeric("{0}.Code", $"{xCode}"));

                // The result is sorted by CodeName. A null from the factory gives a null list.
                var subsbs = await CKernelMgr.SubSbFactory.GetTreeListForUserAsync(null, parentcnd, bizCnd, true);
                return subsbs?.Cast<CSubSb>()?.OrderBy(a => a.CodeName)?.ToList();
            }
            else
            {
                CAccount acc;
                // The related-source path loads the account with GetAsync and asks it for its
                // SubSb list. The other path loads it with GetXAsync and uses its SubSbs
                // collection.
                if (xGetSourceRelatedToAccount) acc = await CAccount.GetAsync<CAccount>(AccountID);
                else acc = await CAccount.GetXAsync<CAccount>(AccountID);

                IList<CSubSb> subsbList;
                if (xGetSourceRelatedToAccount) subsbList = await acc.GetSubSbListAsync();
                else subsbList = acc.HasSubSb ? acc.SubSbs?.ToList() : null;

                // The code filter is an exact match on Code, applied in memory after loading.
                if (xCode != 0) subsbList = subsbList?.Where(w => w.Code == xCode)?.ToList();
                return subsbList?.OrderBy(a => a.CodeName)?.ToList();
            }

        }

        public async Task<CSubSb> GetSubSb(int xID)
        {
            // GetXX is synchronous, so it is run on the thread pool.
            Task<CSubSb> tsk = new Task<CSubSb>(() =>
            {
                return CSubSb.GetXX(xID);
            });
            tsk.Start();
            return await tsk;
        }

        public async Task<IList> GetPlaces(bool xGetIsIdle = true, int xCode = 0)
        {
            Task<IList> tsk = new Task<IList>(() =>
            {
                var bizCnd = "";
                // Builds the same kind of condition as GetSubSbs' account-less branch, but without
                // a parent filter. It then runs the synchronous GetTreeListForUser inside the
                // task.
                var parentcnd = CKernelMgr.PlaceFactory.GetTreeCondition(ETreePart.ALL,"{0}", Condition.MakeIn("{0}", CKernelMgr.PlaceFactory.GetUserRootIDs(AccessMgr.Instance().CurrentUser)));

                if (xGetIsIdle == false)
                {
                    bizCnd = Condition.Merge(bizCnd, Condition.GetActiveCondition("{0}"));
                    parentcnd = Condition.Merge(parentcnd, Condition.GetActiveCondition("{0}"));
                }
                if (xCode != 0)
                {
                    parentcnd = Condition.Merge(parentcnd, Condition.MakeNumeric("{0}.Code", $"{xCode}"));
                }
                // The result is cast to CPlace and sorted by CodeName. A null from the factory
                // gives a null result.
                return CKernelMgr.PlaceFactory.GetTreeListForUser(null, parentcnd, bizCnd, true)?.Cast<CPlace>()?.OrderBy(a => a.CodeName)?.ToList();
            });
            tsk.Start();
            return await tsk;
        }
    }
}
