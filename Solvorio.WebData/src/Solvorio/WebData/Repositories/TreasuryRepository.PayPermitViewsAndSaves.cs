/*
 * Moves pay-permit documents between their entity form and the ViewModel dictionaries used by the
 * web layer, and saves pay permits and receive/pay documents inside a database session.
 * ConvertPayPermitToViewModel writes the header and hands each item to
 * ConvertPayPermitItemToViewmodel. ConvertViewModelToPayPermit reads the same keys back onto an
 * existing entity: it matches items by ID, adds new ones and removes stored items that were not
 * posted. The two save methods share one pattern: open a DBSession, save, optionally change status
 * in the same session, then commit. If the doc number is rejected they take a new number and save
 * again, and the session is closed in every case. The remaining members build a report review
 * form, resolve a tree-type key for lookups and assemble SubSb form containers.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Messenger;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Tree;
using Solvorio.Treasury;
using Solvorio.WebData.RestApiResult;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public partial class TreasuryRepository : ITreasuryRepository
    {
        /// <summary>
        /// Flattens one item into a ViewModel with nested ViewModels for Sbj, SubSb, Place, Center
        /// and Project. Its keys (ID, ItemNo, CurrentCurrency, Amount, Comments and each nested ID)
        /// are the ones ConvertViewModelToPayPermit reads back.
        /// </summary>
        public ViewModel ConvertPayPermitItemToViewmodel(CPayPermitItem xPayPermitItem)
        {
            ViewModel v = new();
            v.Add("ID", xPayPermitItem.ID);
            v.Add("ItemNo", xPayPermitItem.ItemNo);
            // When the item has no parent permit, PayPermitID falls back to 0, while DocRefNo and
            // Comments become null.
            v.Add("PayPermitID", xPayPermitItem.PayPermit?.ID ?? 0);
            v.Add("PayPermitDocNo", xPayPermitItem.DocNo);
            v.Add("PayPermitDocRefNo", xPayPermitItem.PayPermit?.DocRefNo);
            v.Add("PayPermitDocDate", xPayPermitItem.Date);
            v.Add("PayPermitComments", xPayPermitItem.PayPermit?.Comments);
            v.Add("Amount", xPayPermitItem.Amount);
            v.Add("RemainedAmount", xPayPermitItem.RemainedAmount);
            v.Add("PaidAmount", xPayPermitItem.PaidAmount);
            v.Add("PaidAmountAsBaseCurrency", xPayPermitItem.PaidAmountAsBaseCurrency);
            v.Add("CurrentCurrencyRate", xPayPermitItem.CurrentCurrencyRate);
            v.Add("Comments", xPayPermitItem.Comments);
            // A missing currency defaults to IRR and a missing symbol or pay info to an empty
            // string, so the client never gets null for these keys.
            v.Add("CurrentCurrency", xPayPermitItem?.CurrentCurrency ?? ECurrency.IRR);
            v.Add("CurrentCurrencySymbol", xPayPermitItem?.CurrentCurrencySymbol ?? "");
            v.Add("SubSbPayInfo", xPayPermitItem?.SubSbPayInfo ?? "");


            // ID comes from the item's own SbjID even when Sbj is not loaded. BizRefID and
            // ParentID fall back to 0 and the other subject fields to null.
            v.Add("Sbj", new ViewModel()
            {
                { "ID", xPayPermitItem.SbjID},
                { "Code", xPayPermitItem.Sbj?.Code},
                { "CodeName", xPayPermitItem.Sbj?.CodeName},
                { "IsActive", xPayPermitItem.Sbj?.IsActive },
                { "IsLeaf", xPayPermitItem.Sbj?.IsLeaf },
                { "BizRefID",xPayPermitItem.Sbj?.BizRef?.ID??0 },
                { "ParentID",xPayPermitItem.Sbj?.Parent?.ID??0 },
                { "Name",xPayPermitItem.SbjName },
                { "DisplayName",xPayPermitItem.Sbj?.DisplayName },
                { "IsForceDetail",xPayPermitItem.Sbj?.IsForceDetail },
                { "SubSbDsc",xPayPermitItem?.Sbj?.SubSbDsc },
                { "SubSb",new ViewModel()
                    {
                        {"ID",xPayPermitItem.Sbj?.SubSbID },
                        {"CodeName",xPayPermitItem.Sbj?.SubSb?.CodeName}
                    }
                },
                { "AccountDsc",xPayPermitItem.Sbj?.AccountDsc },
                { "Account",new ViewModel()
                    {
                        {"ID",xPayPermitItem?.Account?.ID },
                        {"Code",xPayPermitItem?.Account?.Code.ToString() },
                        {"CodeName",xPayPermitItem?.Account?.CodeName},
                        {"IsLeaf",xPayPermitItem?.Account?.IsLeaf??false },
                        {"HasSubSb",xPayPermitItem?.Account?.HasSubSb??false  },
                        {"HasCenter",xPayPermitItem?.Account?.HasCenter??false },
                        {"HasProject",xPayPermitItem?.Account?.HasProject??false },
                        {"HasMultiCurrency", xPayPermitItem?.Account?.HasMultiCurrency??false },

                    }
                },
                { "SubjectTitle",xPayPermitItem.Sbj?.SubjectTitle},
                { "PaySubjectClass",xPayPermitItem.Sbj?.PaySubjectClass},
            });

            // Code is empty when there is no SubSb or its code is 0; otherwise it is
            // SubSbCodeText, not the raw number.
            v.Add("SubSb", new ViewModel()
            {
                { "ID", xPayPermitItem.SubSbID},
                { "Code", (xPayPermitItem.SubSb?.Code??0) != 0 ? xPayPermitItem.SubSbCodeText : ""},
                { "CodeName",xPayPermitItem.SubSb?.CodeName},
                { "IsLeaf", xPayPermitItem.SubSb?.IsLeaf??false}
            });

            // Place, Center and Project use the plain number as text, so Code 12 gives "12", and a
            // code of 0 or a missing entity gives "".
            v.Add("Place", new ViewModel()
            {
                { "ID", xPayPermitItem.PlaceID},
                { "Code",(xPayPermitItem.Place?.Code??0) != 0 ? xPayPermitItem.Place.Code.ToString() : ""},
                { "CodeName",xPayPermitItem.Place?.CodeName},
                { "IsLeaf",xPayPermitItem.Place?.IsLeaf??false}
            });

            v.Add("Center", new ViewModel()
            {
                { "ID", xPayPermitItem.CenterID},
                { "Code",(xPayPermitItem?.Center?.Code??0) != 0 ? xPayPermitItem.Center.Code.ToString() : ""},
                { "CodeName",xPayPermitItem.Center?.CodeName},
                { "IsLeaf",xPayPermitItem.Center?.IsLeaf??false}
            });

            v.Add("Project", new ViewModel()
            {
                { "ID", xPayPermitItem.ProjectID},
                { "Code",(xPayPermitItem?.Project?.Code??0) != 0 ? xPayPermitItem.Project.Code.ToString() : ""},
                { "CodeName",xPayPermitItem.Project?.CodeName},
                { "IsLeaf",xPayPermitItem.Project?.IsLeaf??false}
            });

            return v;
        }

        /// <summary>
        /// Builds the header ViewModel of a permit and attaches its items as an array of item
        /// ViewModels under "Items".
        /// </summary>
        public ViewModel ConvertPayPermitToViewModel(CPayPermit xPayPermit)
        {
            ViewModel v = new ViewModel();
            v.Add("ID", xPayPermit.ID);
            v.Add("DocType", xPayPermit.DocType);
            v.Add("CurrentCurrency", xPayPermit != null ? xPayPermit.CurrentCurrency : ECurrency.IRR);
            v.Add("CurrencyAgreementRate", xPayPermit?.CurrencyAgreementRate ?? "");
            v.Add("CurrentCurrencyTitle", xPayPermit?.CurrentCurrencySymbol + " - " +  xPayPermit?.CurrentCurrencyTitle);
            v.Add("DocNo", xPayPermit.DocNo);
            v.Add("DocRefNo", xPayPermit.DocRefNo);
            v.Add("ObjVer", xPayPermit.ObjVer);
            v.Add("Comments", xPayPermit.Comments);
            // A new document shows the date from CalrenorDateTime.ShamsiToday() instead of its
            // stored DocDate.
            v.Add("DocDate", xPayPermit.IsNew ? CalrenorDateTime.ShamsiToday() : xPayPermit.DocDate);
            v.Add("DocKind", xPayPermit.DocKind);
            // DocStatus is sent as its integer value, and DocStatusTitle carries the display text.
            v.Add("DocStatus", (int)xPayPermit.DocStatus);
            v.Add("DocStatusTitle", xPayPermit.DocStatusTitle);
            v.Add("DocDescription", xPayPermit.DocDescription);
            v.Add("SubSb",new ViewModel() {
                {"ID",xPayPermit.SubSbID },
                {"Code",(xPayPermit? .SubSb?.Code ?? 0 )!= 0 ? xPayPermit.SubSbCodeText : "" },
                {"CodeName",xPayPermit != null ? xPayPermit.SubSb?.CodeName : null},
                {"IsLeaf",xPayPermit?.SubSb?.IsLeaf ?? false }
            });
            // Readonly is the inverse of CanEdit, so the client receives the lock flag directly.
            v.Add("Readonly", !xPayPermit.CanEdit);
            v.Add("AttachmentCount", xPayPermit.AttachmentCount);
          
            // The array has one slot per item, filled in the collection's enumeration order: the
            // i-th enumerated item goes to slot i.
            ViewModel[] l = new ViewModel[xPayPermit.Items.Count];

            for (int i = 0; i < xPayPermit.Items.Count; i++)
            {
                var row = xPayPermit.Items.ToList()[i];
                l[i] = this.ConvertPayPermitItemToViewmodel(row);
            }

            v["Items"] = l;
            return v;
        }


        /// <summary>
        /// Writes the posted values onto the given entity and returns the same instance. Nothing is
        /// saved here.
        /// </summary>
        public async Task<CPayPermit> ConvertViewModelToPayPermit(CPayPermit xPayPermit, ViewModel xModel)
        {
            // A missing or empty DocNo is turned into 0 before parsing, and 0 leaves the current
            // DocNo unchanged. For example, "" keeps the stored number and "105" sets it to 105.
            if ((xModel["DocNo"]?.ToString() ?? "") == "") xModel["DocNo"] = 0;
            int invoiceNo = Convert.ToInt32(xModel["DocNo"]?.ToString());
            if (invoiceNo != 0) xPayPermit.DocNo = invoiceNo;

            
            
            xPayPermit.DocRefNo = xModel["DocRefNo"]?.ToString();

            


            xPayPermit.DocDate = xModel["DocDate"]?.ToString();
            // A missing ObjVer becomes 0. The value is compared with the entity's version,
            // together with the generic doc description or an empty string.
            int objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            //تغییر مشخصات سند توسط یک کاربر دیگر و قبل از ثبت نهایی تغییرات کاربر کنونی.
            CPersistable.ValidateObjectVersion(xPayPermit.ObjVer, objVer,xPayPermit?.GenericDoc?.DocDescription??"");

            // Comments are passed through CalrenorPersianCharNormalization and become null when
            // absent.
            xPayPermit.Comments = xModel["Comments"]?.ToString().CalrenorPersianCharNormalization();
            // CurrentCurrency must be present and numeric, because Convert.ToInt32 on an empty
            // string throws a FormatException.
            xPayPermit.CurrentCurrency = (ECurrency)Convert.ToInt32($"{xModel["CurrentCurrency"]}");


            // The agreement rate is only handled in multi-currency mode. It is replaced only when
            // the posted string is non-empty and differs from the stored one, and it is stored in
            // the form returned by the kernel repository.
            if (CKernelMgr.Instance().UseMultiCurrency)
            {
                string currencyAgreementRate = xModel["CurrencyAgreementRate"]?.ToString() ?? "";
                if (!CalrenorOther.Empty(currencyAgreementRate) && currencyAgreementRate != xPayPermit.CurrencyAgreementRate)
                    xPayPermit.CurrencyAgreementRate = _kernelRepository.ConvertCurrencyRateToKeyValuePairJson(currencyAgreementRate);
            }

            xPayPermit.DocKind = (EDocKind)Convert.ToInt32($"{xModel["DocKind"]}");
            // The posted SubSb value is serialized as text and parsed as a JSON object, which must
            // contain an ID property.
            JsonElement subsb = JsonDocument.Parse($"{xModel["SubSb"]}").RootElement;
            xPayPermit.SubSbID = Convert.ToInt32($"{subsb.GetProperty("ID")}");
            // A status of None becomes Draft, and every other status is left as it is.
            if (xPayPermit.DocStatus == EDocStatus.None)
                xPayPermit.DocStatus = EDocStatus.Draft;


            // Items must be a JSON array. GetProperty throws KeyNotFoundException, so each element
            // needs every property read below.
            JsonElement items = JsonDocument.Parse(xModel["Items"].ToString()).RootElement;
            var itemsarr = items.EnumerateArray();

            // Collects the IDs of the posted existing items. Stored items missing from this list
            // are removed after the loop.
            List<int> editedIds = new List<int>();

            foreach (var i in itemsarr)
            {
                // The items variable is reused as a scratch element for each property read.
                items = i.GetProperty("ID");
                int id = Convert.ToInt32(items.ToString());
                if (id != 0) editedIds.Add(id);

                // A new permit or a posted ID of 0 always creates an item, and so does a non-zero
                // ID not found in Items. For example, with posted IDs [7, 0] and stored items 7
                // and 9: item 7 is updated, a new item is created, and item 9 is removed below.
                var existedItem = xPayPermit.IsNew || id == 0 ? null : xPayPermit.Items.Where(w => w.ID == id)
                    .FirstOrDefault();

                var newItem = existedItem ?? xPayPermit.NewItem();

                items = i.GetProperty("ItemNo");
                newItem.ItemNo = Convert.ToInt32(items.ToString());

                items = i.GetProperty("CurrentCurrency");
                newItem.CurrentCurrency = (ECurrency)Convert.ToInt32(items.ToString());

                items = i.GetProperty("Amount");
                // Invariant culture makes "1234.5" parse with a decimal point whatever the server
                // culture is.
                newItem.Amount = Convert.ToDouble(items.ToString(), CultureInfo.InvariantCulture);

                items = i.GetProperty("Sbj");
                items = items.GetProperty("ID");
                newItem.SbjID = Convert.ToInt32(items.ToString());

                items = i.GetProperty("Comments");
                newItem.Comments = items.ToString();

                items = i.GetProperty("SubSb");
                items = items.GetProperty("ID");
                int subSbID = Convert.ToInt32(items.ToString());
                // Each reference entity is loaded by its posted ID with CPersistable.GetAsync, one
                // awaited call after another for every item.
                newItem.SubSb = await CPersistable.GetAsync<CSubSb>(subSbID);

                items = i.GetProperty("Place");
                items = items.GetProperty("ID");
                int placeID = Convert.ToInt32(items.ToString());
                newItem.Place = await CPersistable.GetAsync<CPlace>(placeID);

                items = i.GetProperty("Center");
                items = items.GetProperty("ID");
                int cnterID = Convert.ToInt32(items.ToString());
                newItem.Center = await CPersistable.GetAsync<CCenter>(cnterID);

                items = i.GetProperty("Project");
                items = items.GetProperty("ID");
                int projectID = Convert.ToInt32(items.ToString());
                newItem.Project = await CPersistable.GetAsync<CProject>(projectID);

                // Currency is validated only after amount, currency and references are all set on
                // the item.
                newItem.ValidateCurrency();

                // Matched items are already in the collection, so only newly created ones are
                // added.
                if (newItem.IsNew)
                    xPayPermit.Items.Add(newItem);
            }

            // Iterates over a copy so that removing from Items during the loop is allowed. Items
            // with ID 0 are never removed here.
            var iList = xPayPermit.Items?.ToList();
            foreach (var i in iList)
                if (i.ID != 0 && !editedIds.Contains(i.ID))
                    xPayPermit.Items.Remove(i);

            editedIds = new List<int>();


            return xPayPermit;
        }

        /// <summary>
        /// Chooses the receive or pay subject review info by xIsRcv and builds its side-view form,
        /// filling it with the filter values if given. When a detail name is supplied, it also
        /// prepares that detail's parameters for a master row.
        /// </summary>
        public async Task<ViewModel> RptSbjReviewFactory(bool xIsRcv, ViewModel xFiltersValue = null , string? xDetailName=null, int xMasterID=0, string? xMasterPath=null)
        {
            FormFieldCollection review = new();
            var reviewInfo =xIsRcv?
                (ReviewInfo)CRcvSubjectFactory.Instance().GetView(null, EViewAction.ReportReview) :
                (ReviewInfo)CPaySubjectFactory.Instance().GetView(null, EViewAction.ReportReview);

            // The two callbacks do nothing, and the container is Reset before BuildControls
            // creates its controls.
            var formContainer = review.AddRcvSbjPaySbjReviewSideView
                        (reviewInfo, (dic) => { }, () => null, xIsRcv).Reset();
              

            formContainer.BuildControls();
          

            if (xFiltersValue != null)
                formContainer.SetValues(xFiltersValue);

            ReviewDataInfo detail = new();
            Dictionary<string, object> param  = new();

            if (xDetailName != null)
            {
                // BuildDicParam fills Master.ParamDic, which is then copied into the detail.
                reviewInfo.Master.BuildDicParam();
                // The match is by exact name, so xDetailName must name one of reviewInfo.Details
                // for the Clear below to run.
                detail = reviewInfo.Details
                    .Cast<ReviewDataInfo>().FirstOrDefault(w => w.Name.Equals(xDetailName));
                detail.ParamDic.Clear();

                var src = reviewInfo.Master.ParamDic;
                var dst = detail.ParamDic;
                // The destination was just cleared, so Add cannot meet an existing key.
                foreach (var k in src.Keys)
                    dst.Add(k, src[k]);


                // param is the detail's own ParamDic, so the three entries added next are also
                // visible through detail.
                param = detail?.ParamDic ?? new Dictionary<string, object>();
                param["detail"] = detail;
                // The placeholder {0} is kept for later formatting. For example, xMasterID 42
                // gives "{0}.ID=42".
                param["nodeCnd"] = "{0}.ID=" + xMasterID.ToString();
                param["masterNodePath"] = xMasterPath;
            }



            // Without a detail name, Detail is an empty ReviewDataInfo and Params is an empty
            // dictionary.
            ViewModel vm = new();
            vm.Add("FormContainer",formContainer);
            vm.Add("Detail", detail);
            vm.Add("Params", param);
            return vm;
        }



        /// <summary>
        /// Returns "" for a null lookup or factory. The kernel repository is asked first, and only
        /// when it returns an empty result do the receive and pay subject factories map to RcvSbj
        /// and PaySbj. Any other factory gives "".
        /// </summary>
        public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
        {
            if (xLookupInfo?.Factory == null) return "";


            string accTreeType = "";

            accTreeType = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo);


            if (!CalrenorOther.Empty(accTreeType)) return accTreeType;

            if (xLookupInfo.Factory is CRcvSubjectFactory)
                accTreeType = "RcvSbj";
            else if (xLookupInfo.Factory is CPaySubjectFactory)
                accTreeType = "PaySbj";

           

            return accTreeType;
        }


        public async Task<CalrenorOkResult> SaveChangesOfPayPermitToDB(CPayPermit xPayPermit, bool xIsChangeState)
        {
            DBSession session = new(false);
            try
            {
                // This relies on the enum order: any status above InProcess rejects the save
                // before anything is written.
                if (xPayPermit.DocStatus > EDocStatus.InProcess)
                    throw new Exception("در وضعيت رسيدگي قرار دارد و قابل تغيير نيست");

                xPayPermit.CheckSubSbPayInfo();

                xPayPermit.Save(session);
                // The status change uses the same session, so it is committed together with the
                // save or not at all.
                if (xIsChangeState)
                {
                    ChangeStatusPayPermit(xPayPermit, session.Session, true);
                }

                session.Commit();
            }
            catch (Exception ex)
            {

                // If validation found InvalidDocNoException, or DocNoExistException on a new
                // permit, a fresh number is taken and the save runs once more in the same session.
                // An exception in this second attempt leaves the catch block unchanged.
                if (xPayPermit?.ValidationExceptions?.Any
                    (x => x is InvalidDocNoException || xPayPermit.IsNew && x is DocNoExistException) == true)
                {
                    //try again for new invoice
                    xPayPermit.DocNo = xPayPermit.GetNewDocNo();
                    xPayPermit.Save(session);
                    if (xIsChangeState)
                    {
                        ChangeStatusPayPermit(xPayPermit, session.Session, true);
                    }

                    session.Commit();
                }
                else if (xPayPermit.IsNew && ex is DocNoExistException)
                {
                    xPayPermit.DocNo = xPayPermit.GetNewDocNo();

                    try
                    {
                        xPayPermit.Save(session);
                        if (xIsChangeState)
                        {
                            ChangeStatusPayPermit(xPayPermit, session.Session, true);
                        }

                        session.Commit();
                    }
                    catch (Exception e)
                    {
                        // The error is rethrown as a plain Exception, so callers get only the
                        // message text and not the original type.
                        throw new Exception(e.Message);
                    }
                }

                else
                    throw new Exception(ex.Message);
            }
            finally
            {
                // The session is closed after a commit and after a rethrow alike.
                session.Close();
            }

            // Data is the same entity that was passed in, now carrying any new DocNo.
            return new CalrenorOkResult { Data = xPayPermit, Message = "" };
        }


        public async Task<CalrenorOkResult> SaveChangesOfRcvPayToDB(CRcvPay xRcvPay, bool xIsChangeState)
        {
            DBSession session = new(false);
            try
            {
                // CanSave runs before Save, so its checks come before anything is written.
                xRcvPay.CanSave();

                xRcvPay.Save(session);

                // The cheque is saved only when PersonInput is non-empty, the complete financial
                // model is on and nChq exists. The retry paths below save only the document and
                // its status.
                if (!CalrenorOther.Empty(xRcvPay.PersonInput))
                {
                    CChq nchq = xRcvPay.nChq;

                    if (CKernelMgr.Instance().IsCompleteFinancialModel && nchq != null)
                    {
                        nchq.Save(session);
                    }
                }


                if (xIsChangeState)
                {
                    ChangeStatusRcvPay(xRcvPay, session.Session, true);
                }


               

                session.Commit();
            }
            catch (Exception ex)
            {

                // Uses the same doc-number retry rule as the pay-permit save: take a new number,
                // save, optionally change status, then commit.
                if (xRcvPay?.ValidationExceptions?.Any
                    (x => x is InvalidDocNoException || xRcvPay.IsNew && x is DocNoExistException) == true)
                {
                    //try again for new invoice
                    xRcvPay.DocNo = xRcvPay.GetNewDocNo();
                    xRcvPay.Save(session);
                    if (xIsChangeState)
                    {
                        ChangeStatusRcvPay(xRcvPay, session.Session, true);
                    }

                    session.Commit();
                }
                else if (xRcvPay.IsNew && ex is DocNoExistException)
                {
                    xRcvPay.DocNo = xRcvPay.GetNewDocNo();

                    try
                    {
                        xRcvPay.Save(session);
                        if (xIsChangeState)
                        {
                            ChangeStatusRcvPay(xRcvPay, session.Session, true);
                        }

                        session.Commit();
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                }
                else
                    throw new Exception(ex.Message);
            }
            finally
            {
                session.Close();
            }

            return new CalrenorOkResult { Data = xRcvPay, Message = "" };
        }


        /// <summary>
        /// Builds the SubSb form container of the document and nests the one for its method's SubSb
        /// under MethodFormContainer. A missing document or method is passed on as null.
        /// </summary>
        public async Task<ViewModel> GetSubSbFormContainerByDoc(CRcvPayDoc xRcvPayDoc)
        {
            var formContainer = await _kernelRepository.ConvertSubSbToViwModel(xRcvPayDoc?.SubSb);
            var methodFormContainer = await _kernelRepository.ConvertSubSbToViwModel(xRcvPayDoc?.Method?.SubSb);

            formContainer.Add("MethodFormContainer", methodFormContainer);
            return formContainer;
        }
        public async Task<ViewModel> GetSubSbFormContainerByChq(CChq xRcvChq)
        {
            var formContainer = await _kernelRepository.ConvertSubSbToViwModel(xRcvChq?.SubSb);
            // A cheque has no method, but the key is still added with null so the result has the
            // same shape as the document version.
            formContainer.Add("MethodFormContainer", null);
            return formContainer;
        }
        /// <summary>
        /// Puts the container for SubSb2 under BondFormContainer, inside the container for SubSb.
        /// </summary>
        public async Task<ViewModel> GetSubSbFormContainerByBond(CRcvPayDocDueable xRcvBond)
        {
            var formContainer = await _kernelRepository.ConvertSubSbToViwModel(xRcvBond?.SubSb);
            var bondFormContainer = await _kernelRepository.ConvertSubSbToViwModel(xRcvBond?.SubSb2);

            formContainer.Add("BondFormContainer", bondFormContainer);
            return formContainer;
        }



    } 
}
