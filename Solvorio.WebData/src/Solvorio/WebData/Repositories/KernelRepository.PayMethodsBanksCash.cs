/*
 * Copies values between ViewModel dictionaries and the kernel entities for sub-ledger parties,
 * receive/pay methods and banks, and loads, lists, saves or deletes those entities and cash boxes
 * through CPersistable. It also lists the current year's documents of a given type and renumbers
 * documents after the user confirms. The converters change the entity they are given and return
 * that same instance, and saving is done separately by the Save methods. Several methods read the
 * shared CKernelMgr.Instance() singleton (current year, DocInfoCollection, UsePlace, CashAccount),
 * and the document listing also uses AccessMgr.Instance().
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Contract;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.TaxBook;
using Solvorio.Treasury;
using Solvorio.WebData.Repositories;
using NHibernate.Linq;
using System;
using System.Collections;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
    public partial class KernelRepository : IKernelRepository
    {
        /// <summary>
        /// Fills the given CSubSb from the model and returns that same object unsaved. Text fields
        /// are passed through CalrenorPersianCharNormalization, account links are reconciled by ID,
        /// and place IDs are replaced only when places are in use.
        /// </summary>
        public IGenericAccount ConvertViewModelToSubSb(CSubSb xSubSb, ViewModel xModel)
        {
            var code = xModel["Code"]?.ToString();
            // An empty code or "0" keeps the current Code. Any other text must parse as a long, or
            // long.Parse throws FormatException.
            xSubSb.Code = CalrenorOther.Empty( code) || code == "0" ? xSubSb.Code : long.Parse(code);
            xSubSb.PersonType = (ESubSbPersonType)Convert.ToInt32($"{xModel["PersonType"]}");
            xSubSb.FName = $"{xModel["FName"]}".CalrenorPersianCharNormalization();
            xSubSb.LName = $"{xModel["LName"]}".CalrenorPersianCharNormalization();
            // For the person type اشخاصحقيقي the Name is built from first and last name, so FName
            // "A" and LName "B" give "A B". Every other type takes Name from the model.
            xSubSb.Name = (xSubSb.PersonType != ESubSbPersonType.اشخاصحقيقي )
                        ? $"{xModel["Name"]}".CalrenorPersianCharNormalization()
                        : xSubSb.FName + " "+ xSubSb.LName;

            xSubSb.BriefDsc = $"{xModel["BriefDsc"]}".CalrenorPersianCharNormalization();
            xSubSb.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
            xSubSb.IncludeTaxType = (ESubsbTaxType)Convert.ToInt32($"{xModel["IncludeTaxType"]}");
            // CurrencyTypes arrives in list form, so stripping the brackets turns "[1,2]" into the
            // stored "1,2".
            xSubSb.CurrencyType = $"{xModel["CurrencyTypes"]}".Replace("[", "").Replace("]", "");
            xSubSb.Tel = $"{xModel["Tel"]}".CalrenorPersianCharNormalization();
            xSubSb.Fax = $"{xModel["Fax"]}".CalrenorPersianCharNormalization();
            xSubSb.Mobile = $"{xModel["Mobile"]}".CalrenorPersianCharNormalization();
            xSubSb.Email = $"{xModel["Email"]}".CalrenorPersianCharNormalization();
            xSubSb.Address = $"{xModel["Address"]}".CalrenorPersianCharNormalization();
            // Falls back to the lowercase "state" key when "State" is null.
            xSubSb.State = $"{xModel["State"] ?? xModel["state"]}".CalrenorPersianCharNormalization();
            xSubSb.City = $"{xModel["City"]}".CalrenorPersianCharNormalization();
            xSubSb.PostalCode = $"{xModel["PostalCode"]}".CalrenorPersianCharNormalization();
            xSubSb.EcoCode = $"{xModel["EcoCode"]}".CalrenorPersianCharNormalization();
            xSubSb.SSN = $"{xModel["SSN"]}";
            xSubSb.IBNO = $"{xModel["IBNO"]}";
            xSubSb.BDCNO = $"{xModel["BDCNO"]}";
            // Both flags must be text that Convert.ToBoolean accepts, such as "True" or "false". A
            // missing key becomes "" and throws FormatException. The Forigen property is read from
            // the "Foreign" key.
            xSubSb.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
            xSubSb.Forigen = Convert.ToBoolean($"{xModel["Foreign"]}");

            // AccountKeys must be a JSON array. Each element's text is converted to an int account
            // ID.
            var accountKeys = JsonDocument.Parse($"{xModel["AccountKeys"]}").RootElement.EnumerateArray();
            var oldAccountIDs = xSubSb.Accounts.Select(s => s.ID).ToList();
            var newAccountIDs = new List<int>();
            List<int> addedAccountID = new List<int>();

            // Every requested ID goes into newAccountIDs, and only IDs not yet linked go into
            // addedAccountID. With old IDs {3,5} and request [5,7], new is {5,7} and added is {7},
            // so the next loops remove 3 and add 7.
            foreach ( var accountKey in accountKeys)
            {
                var accountID = Convert.ToInt32($"{accountKey}");
                newAccountIDs.Add(accountID);
                var linkedIDs =  oldAccountIDs.Where(w => w == accountID);
                if (linkedIDs.Any()) continue;

                addedAccountID.Add(accountID);
            }

            // Loops over a ToList copy, so removing items from xSubSb.Accounts inside the loop
            // does not change the sequence being enumerated.
            foreach (var account in xSubSb.Accounts
                .CalrenorToNullableList()?.ToList()!)
            {
                if (account.ID == 0 ) continue; // ایف جدید برای افزودن به حساب در نظر گرفته شده
                if (!newAccountIDs.Contains(account.ID) ) xSubSb.Accounts.Remove(account);
            }
            if (addedAccountID.Any())
            {
                // Loads all newly requested accounts in one query through an IN condition on their
                // IDs.
                var accounts =  CPersistable.GetList<CAccount>(
                    Condition.MakeInNumeric("{0}", addedAccountID));
                xSubSb.Accounts.AddAll(accounts);
            }

            //افزودن محل ها
            if(CKernelMgr.Instance().UsePlace)
            {
                // PlaceIDs is reset to null first, so an empty array clears all places. Otherwise
                // it becomes an object[] of int IDs in the order they arrived. When UsePlace is
                // off, PlaceIDs is left untouched.
                var toPlaces = JsonDocument.Parse($"{xModel["PlaceIDs"]}").RootElement.EnumerateArray();
                xSubSb.PlaceIDs = null;
                if (toPlaces.Count() != 0)
                {
                    object[] toPlaceIDs = new object[toPlaces.Count()];
                    int i = 0;
                    foreach (var placeKey in toPlaces)
                    {
                        var placeID = Convert.ToInt32($"{placeKey}");
                        toPlaceIDs[i] = placeID;
                        i++;
                    }

                    xSubSb.PlaceIDs = toPlaceIDs;
                }
            }
            
            // The extra IBNO and BDCNO values are stored as raw text, without normalization, in
            // ExtraValsObject.
            xSubSb.ExtraValsObject["IBNOs"] = $"{xModel["ExtraIBNO"]}" ;
            xSubSb.ExtraValsObject["BDCNs"] = $"{xModel["ExtraBDCNO"]}";
            return xSubSb;
        }

        /// <summary>
        /// Picks the registered document prototype whose DocType equals xSourceEvent and queries
        /// its type. Results are limited to the current year's date range, the document-type
        /// condition, the user condition and the doc kinds the user may access, with the newest
        /// date and number first.
        /// </summary>
        public Task<IList<GenericDocProxy>> GetDocInfoDocs(string xSourceEvent)
        {
            var _doc = (IFinDoc?)
                CKernelMgr.Instance().DocInfoCollection.FirstOrDefault(f => f.Item1.DocType == xSourceEvent)?.Item1;

            var sourceGoodDoc = _doc as CFinDoc;
            var IgnoreDocKindForDocTypeCondition = sourceGoodDoc?.IgnoreDocKindForDocTypeCondition;
            // The flag is forced to true only while the conditions are built. The saved value is
            // put back right after, so the shared prototype keeps its previous setting.
            if(sourceGoodDoc!=null) sourceGoodDoc.IgnoreDocKindForDocTypeCondition = true;
            var cnd = Condition.Merge(
                    Condition.Make("{0}.GenericDoc.DocDate",
                            CKernelMgr.Instance().CurrentYear.StartDate,
                            CKernelMgr.Instance().CurrentYear.EndDate),
                    _doc.GetDocTypeCondition(),
                    _doc.GetUserCondition(),
                    AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"))
                    +" Order By {0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc";

            if (sourceGoodDoc != null) sourceGoodDoc.IgnoreDocKindForDocTypeCondition = IgnoreDocKindForDocTypeCondition!.Value;

            var xItemType = _doc!.GetType();
            // The Select aliases match GenericDocProxy's property names, because AliasToBean fills
            // the proxy by alias.
            var resultTransformer = new QueryParam()
            {
                Select = "{0}.ID as ID, {0}.GenericDoc.DocDate as DocDate, {0}.GenericDoc.DocNo as DocNo, {0}.GenericDoc.DocKind as DocKind, {0}.GenericDoc.Comments as Comments",

                ResultTransformer = NHibernate.Transform.Transformers.AliasToBean<Solvorio.Kernel.GenericDocProxy>()!,
                Condition = cnd
            };

            // The task is returned without being awaited, so the caller awaits the query.
            var rrResultTransformer = CPersistable.GetListAsync<GenericDocProxy>(xItemType, resultTransformer);

            return rrResultTransformer;
        }

        /// <summary>
        /// Renumbers documents of the chosen type starting at FromDocNo, using FromDocID to load
        /// the reference document. It returns "" when the user declines and a fixed completion
        /// message when the renumbering has run.
        /// </summary>
        public async Task<string?> SaveReArrangeDocNo(ViewModel model)
        {
            string sourceEvent = $"{model["SourceEvent"]}";
            var sourceGoodDocInfo = CKernelMgr.Instance().DocInfoCollection.FirstOrDefault(
                            a => ((IDoc?)a.Item1)?.DocType == sourceEvent)?.Item1;

            int fromDocNo = CalrenorOther.Empty($"{model["FromDocNo"]}") 
                            ? 0 
                            : Convert.ToInt32($"{model["FromDocNo"]}");
            
            int fromDocID = CalrenorOther.Empty($"{model["FromDocID"]}")
                            ? 0
                            : Convert.ToInt32($"{model["FromDocID"]}");
            CFinDoc? fromDoc = (CFinDoc?)await CPersistable.GetAsync(sourceGoodDocInfo?.GetType()!, Convert.ToInt32(fromDocID));

            // DraftOnly is true only when its text is exactly "1".
            var draftOnly = !CalrenorOther.Empty($"{model["DraftOnly"]}") && $"{model["DraftOnly"]}" == "1";

            if (fromDoc == null )
            {
                throw new Exception("رويداد انتخاب نشده است");
            }
            // The start number may not be lower than the kernel's minimum for this document. If
            // that minimum is 10, FromDocNo 7 throws the translated message.
            if(Convert.ToInt32(fromDocNo) < CKernelMgr.Instance().GetReArrangeDocNo(fromDoc))
            {
                throw new Exception(($"شماره رويداد بايد از {CKernelMgr.Instance().GetReArrangeDocNo(fromDoc)} به بعد باشد")
                        .Translate());
            }
            // When the user declines the confirmation, the method returns "" before any number is
            // changed.
            if(!CMessengerMgr.Instance().ShowConfirm("مرتب سازي موجب تغيير شمارهاي فعلي ميشود و در صورت وجود بايگاني يا چاپ كاغذي شماره هاي جديد  با آنها مغايرت خواهد داشت. واين فرايند غير قابل بازگشت مي باشد. آيا مرتب سازي انجام شود؟".Translate()))
            {
                return "";
            }
            try
            {
                CKernelMgr.Instance().ReArrangeDocNos(fromDoc, fromDocNo, draftOnly);
            }
            catch (Exception ex)
            {
                // Only the message is rethrown, so the original exception type and stack trace are
                // not kept.
                throw new Exception(ex.Message);
            }
            return "انجام شد";
        }

        /// <summary>
        /// The condition stays empty unless a method type is given. xGetIsIdle is inverted before
        /// the call, and the last argument is always true.
        /// </summary>
        public async Task<IList<CRcvPayMethod>?> GetPayMethods(bool xGetIsIdle = true, ERcvPayMethodType? xMethodType = null)
        {
             string cnd = "";

            if (xMethodType != null)
                cnd = Condition.Merge(cnd,
                        Condition.MakeNumeric("{0}.MethodType", (int)xMethodType));
            return await CRcvPayMethod.GetPayMethodsAsync(cnd, !xGetIsIdle, true);
        }

        /// <summary>
        /// Same filtering as GetPayMethods, but it calls the receive-side lookup.
        /// </summary>
        public async Task<IList<CRcvPayMethod>?> GetRcvMethods(bool xGetIsIdle = true, ERcvPayMethodType? xMethodType = null)
        {
            string cnd = "";

            if (xMethodType != null)
                cnd = Condition.Merge(cnd,
                        Condition.MakeNumeric("{0}.MethodType", (int)xMethodType));
            return await CRcvPayMethod.GetRcvMethodsAsync(cnd,!xGetIsIdle, true);
        }

        /// <summary>
        /// Returns null for an empty type. Otherwise it selects the users who created generic
        /// documents of that DocType, sorted by name, and doubles single quotes so the type stays
        /// inside the query's string literal.
        /// </summary>
        public async Task<IList<CAppUser>?> GetCreatorUser(string xDocType)
        {
            if (CalrenorOther.Empty(xDocType)) return null;
            var cnd = "{0} In (Select gd.Creator.ID From CGenericDoc gd Where gd.DocType='" +
                xDocType.Replace("'", "''") + "')";
            var users = await CPersistable.GetListAsync<CAppUser>(
                cnd + " order by {0}.Name");

            return users;
        }
        /// <summary>
        /// ID 0 gives a new unsaved method preset to the pays side and TransferMoney. Any other ID
        /// is loaded.
        /// </summary>
        public async Task<CRcvPayMethod?> GetPayMethod(int xID)
        {
            var result = (xID == 0) 
                ? new CRcvPayMethod(){Side = ERcvPayMethodSide.pays, MethodType = ERcvPayMethodType.TransferMoney }
                : await CPersistable.GetAsync<CRcvPayMethod>(xID);
            return result;
        }

        /// <summary>
        /// ID 0 gives a new unsaved method preset to the rcvs side and TransferMoney.
        /// </summary>
        public async Task<CRcvPayMethod?> GetRcvMethod(int xID)
        {
            var result = (xID == 0) 
                ? new CRcvPayMethod(){Side = ERcvPayMethodSide.rcvs, MethodType = ERcvPayMethodType.TransferMoney }
                : await CPersistable.GetAsync<CRcvPayMethod>(xID);
            return result;
        }

        /// <summary>
        /// Returns null for a null input. Otherwise it saves and returns the same instance.
        /// </summary>
        public CRcvPayMethod? SaveRcvPayMethod(CRcvPayMethod xRcvPay)
        {
            if (xRcvPay == null)
            {
                return null;
            }

            xRcvPay.Save();
           
            return xRcvPay;
        }

        /// <summary>
        /// Returns false when no row has this ID. It throws when CanDelete is false, and otherwise
        /// deletes the row and returns true.
        /// </summary>
        public async Task<bool> DeleteRcvPayMethod(int xID)
        {
            var _obj = await CPersistable.GetAsync<CRcvPayMethod>(xID);
            if (_obj == null)
            {
                return false;
            }

            if (!_obj.CanDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");

            await _obj.DeleteAsync()!;

            return true;
        }

        /// <summary>
        /// Side defaults to 1 when the key is missing. SubSb and Account are JSON objects whose
        /// "ID" property gives the foreign key, and a null value gives 0.
        /// </summary>
        public CRcvPayMethod ConvertViewModelToRcvPayMethod(CRcvPayMethod xRcvMethod, ViewModel xModel)
        {
            var rcvPay = xRcvMethod;
            rcvPay.Dsc = $"{xModel["Dsc"]}".CalrenorPersianCharNormalization();
            rcvPay.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
            rcvPay.Side = (ERcvPayMethodSide)Convert.ToInt32($"{xModel["Side"] ?? 1}");
            JsonElement? _subsb = xModel["SubSb"] == null ? null : 
                                JsonDocument.Parse( $"{xModel["SubSb"]}" )?.RootElement;
            rcvPay.SubSbID = Convert.ToInt32(_subsb==null ? 0 : $"{_subsb.Value.GetProperty("ID")}");
         
            JsonElement? _account = xModel["Account"] == null ? null :
                                JsonDocument.Parse($"{xModel["Account"]}")?.RootElement;
            rcvPay.AccountID = Convert.ToInt32(_account == null ? 0 : $"{_account.Value.GetProperty("ID")}");
            // MethodType must be present and numeric. A negative value such as -1 leaves the
            // method's current type unchanged.
            var methodType = Convert.ToInt32($"{xModel["MethodType"]}");
            if (methodType >= 0)
                rcvPay.MethodType = (ERcvPayMethodType)Convert.ToInt32($"{xModel["MethodType"]}");
            return xRcvMethod;
        }

        /// <summary>
        /// The nested SubSb and Account entries are small ViewModels holding only ID and CodeName
        /// (Account also has HasSubSb), or null when nothing is linked. IsActive defaults to true.
        /// </summary>
        public ViewModel? ConvertRcvPayMethodToViewModel(CRcvPayMethod? xInput)
        {
            if (xInput == null) return null;
            
            var result = new ViewModel
            {
                { "ID" , xInput?.ID },
                {"IsActive",xInput?.IsActive ?? true},
                {"Dsc",xInput?.Dsc },
                {"SubSbDsc",xInput?.SubSbDsc },
                {"SubSb",
                    xInput?.SubSb==null ? null:
                    new ViewModel
                    { {"ID" ,xInput?.SubSbID },
                       {"CodeName" ,xInput.SubSb?.CodeName} }
                },
                {"AccountDsc",xInput?.AccountDsc ?? null},
                {"Side",xInput?.Side },
                {"SideTitle",xInput?.SideTitle },
                {"Account",
                     xInput?.Account==null ? null :
                    new ViewModel
                    { {"ID" ,xInput?.AccountID },
                        {"CodeName" , xInput?.Account?.AccountCodeName}, 
                        {"HasSubSb" , xInput?.Account?.HasSubSb ?? false}
                    }
                },
                {"MethodType" ,xInput?.MethodType },
                {"MethodTypeTitle" ,xInput?.MethodTypeTitle },
            };
            return result;
        }

        /// <summary>
        /// ID 0 gives a new unsaved bank. Any other ID is loaded.
        /// </summary>
        public async Task<Solvorio.Kernel.CBank?> GetBank(int xID)
        {
            return (xID == 0) ? new CBank() : await CPersistable.GetAsync<CBank>(xID);
        }

        public Task<IList<CBank>> GetBanks()
        {
            // Lists all banks sorted by Name.
            return CPersistable.GetListAsync<CBank>("order by {0}.Name", true);
        }

        public CBank? SaveBank(CBank xBank)
        {
            xBank.Save();
            return xBank;
        }

        /// <summary>
        /// Follows the same not-found, permission and delete steps as DeleteRcvPayMethod.
        /// </summary>
        public async Task<bool> DeleteBank(int xID)
        {
            var _obj = await CPersistable.GetAsync<CBank>(xID);
            if (_obj == null) return false;

            if (!_obj.CanDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            await _obj.DeleteAsync()!;
            return true;
        }

        /// <summary>
        /// Each Index_ value defaults to 0 when null.
        /// </summary>
        public ViewModel? ConvertBankToViewModel(CBank? xBank)
        {
            if (xBank == null) return null; 

            var result = new ViewModel();
            result.Add("ID", xBank.ID);
            result.Add("Name", xBank?.Name);
            result.Add("IsActive", xBank?.IsActive ?? true);
            result.Add("Index_Comment", xBank?.Index_Comment ?? 0);
            result.Add("Index_Comment2", xBank?.Index_Comment2 ?? 0);
            result.Add("Index_Credit", xBank?.Index_Credit ?? 0);
            result.Add("Index_Debit", xBank?.Index_Debit ?? 0);
            result.Add("Index_DocDate", xBank?.Index_DocDate ?? 0);
            result.Add("Index_DocNo", xBank?.Index_DocNo ?? 0);
            return result;
        }

        /// <summary>
        /// A missing Index_ key is replaced by 0 before conversion, but a present non-numeric value
        /// throws FormatException.
        /// </summary>
        public CBank? ConvertViewModelToBank(CBank xBank, ViewModel xModel)
        {
            xBank.Name = $"{xModel["Name"]}".CalrenorPersianCharNormalization();
            xBank.Index_DocDate = Convert.ToInt32($"{xModel["Index_DocDate"] ?? 0}");
            xBank.Index_DocNo = Convert.ToInt32($"{xModel["Index_DocNo"] ?? 0}");
            xBank.Index_Credit = Convert.ToInt32($"{xModel["Index_Credit"] ?? 0}");
            xBank.Index_Debit = Convert.ToInt32($"{xModel["Index_Debit"] ?? 0}");
            xBank.Index_Comment= Convert.ToInt32($"{xModel["Index_Comment"] ?? 0}");
            xBank.Index_Comment2 = Convert.ToInt32($"{xModel["Index_Comment2"] ?? 0}");
            return xBank;
        }

        /// <summary>
        /// ID 0 gives a new cash box from CCash.New(). Any other ID is loaded.
        /// </summary>
        public async Task<CCash?> GetCash(int xID)
        {
            return (xID == 0) ? CCash.New() : await CPersistable.GetAsync<CCash?>(xID);
        }

        /// <summary>
        /// The Code filter is added only for a non-zero code, and the active-only condition only
        /// when xGetIsIdle is false. "Where " is prefixed only when some condition exists, so code
        /// 12 with xGetIsIdle false gives "Where &lt;code and active&gt; order by {0}.Name".
        /// </summary>
        public async Task<IList<CCash>?> GetCashs(bool xGetIsIdle = true, int xCode= 0)
        {
            string cnd = "";
            if (xCode!= 0)
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("{0}.Code", $"{xCode}"));
            if (!xGetIsIdle) cnd = Condition.Merge(cnd, Condition.GetActiveCondition("{0}"));
            return await CPersistable.GetListAsync<CCash>(
                (CalrenorOther.Empty(cnd) ? "" : "Where "+cnd ) +" order by {0}.Name");
        }

        /// <summary>
        /// Both parameters are ignored. It always returns the sub-ledger list of the kernel's cash
        /// account.
        /// </summary>
        public Task<IList<CSubSb>?> GetCashAccountSubSbList(bool xGetIsIdle = true, int xCode = 0)
        {
            return Solvorio.Kernel.CKernelMgr.Instance().CashAccount.GetSubSbListAsync();
        }

        /// <summary>
        /// Saves the given cash box and returns that same instance.
        /// </summary>
        public CCash? SaveCash(CCash? xCash)
        {
            xCash.Save();
            return xCash;
        }

    }
}
