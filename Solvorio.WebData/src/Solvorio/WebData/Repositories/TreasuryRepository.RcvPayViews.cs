/*
 * Turns receive/pay treasury documents and their line items into nested ViewModel dictionaries for
 * the client. ConvertRcvPayToViewModel builds the document header, a SubSb block and edit flags,
 * then fills three arrays by passing each subject item and each document item to its own
 * converter. ConvertDocItemToViewModel builds the keys that every item gets, then adds more keys
 * chosen by the item's runtime type. ConvertSbjDocToViewModel does the same for subject documents
 * and sends CPayPermitItem to its own converter. Several SubSb blocks come from
 * _kernelRepository.ConvertSubSbToViwModel, run synchronously through CalrenorOther.RunSync, so
 * these converters block until that call finishes.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using System.Linq;

namespace Solvorio.WebData.Repositories
{
    public partial class TreasuryRepository : ITreasuryRepository
    {
        #region Convert to ViewModel

        #region public
        //ConvertRcvPayToViewModel
        public ViewModel ConvertRcvPayToViewModel(CRcvPay xRcvPay)
        {
            // A new document shows the value of CalrenorDateTime.ShamsiToday() as its DocDate, not
            // its stored date. The currency title joins symbol and title with " - ": symbol "$"
            // and title "Dollar" give "$ - Dollar", and two nulls give " - ", because
            // concatenation treats null as empty. A missing CurrentCurrency falls back to
            // default(ECurrency), the enum's zero value. DocStatus is cast to int, so the client
            // gets a number.
            ViewModel result = new ViewModel
            { 
                { nameof(CRcvPay.ID),xRcvPay.ID },
                { nameof(CRcvPay.DocType),xRcvPay.DocType },
                { nameof(CRcvPay.CurrentCurrency),xRcvPay?.CurrentCurrency??default(ECurrency) },
                { nameof(CRcvPay.CurrencyAgreementRate),xRcvPay?.CurrencyAgreementRate??"" },
                { nameof(CRcvPay.CurrentCurrencyTitle),xRcvPay?.CurrentCurrencySymbol+" - "+xRcvPay?.CurrentCurrencyTitle },
                { nameof(CRcvPay.DocNo),xRcvPay.DocNo },
                { nameof(CRcvPay.Comments),xRcvPay.Comments },
                { nameof(CRcvPay.DocDate),xRcvPay.IsNew?CalrenorDateTime.ShamsiToday():xRcvPay.DocDate },
                { nameof(CRcvPay.ObjVer),xRcvPay?.ObjVer??0 },
                { nameof(CRcvPay.DocKind),xRcvPay.DocKind },
                { nameof(CRcvPay.DocStatus),(int)xRcvPay.DocStatus },
                { nameof(CRcvPay.DocStatusTitle),xRcvPay.DocStatusTitle },
                { nameof(CRcvPay.DocDescription),xRcvPay.DocDescription },

            };
            // The ID comes from SubSbID, not SubSb.ID, so it is filled even when the SubSb object
            // is not loaded. Code is SubSbCodeText only when SubSb.Code is non-zero. A missing
            // SubSb or a code of 0 gives "".
            result.Add(nameof(CRcvPay.SubSb), new ViewModel
            {
                {nameof(CRcvPay.SubSb.ID), xRcvPay.SubSbID },
                {nameof(CRcvPay.SubSb.Code), (xRcvPay?.SubSb?.Code??0) !=0? xRcvPay.SubSbCodeText:"" },
                {nameof(CRcvPay.SubSb.CodeName), xRcvPay?.SubSb?.CodeName },
                {nameof(CRcvPay.SubSb.IsLeaf), xRcvPay?.SubSb?.IsLeaf??false },
                {nameof(CRcvPay.SubSb.Name), xRcvPay?.SubSb?.Name },
            });

            // Readonly is always the negation of CanEdit, so both keys come from one flag and
            // never disagree.
            result.Add("Readonly", !xRcvPay.CanEdit);
            result.Add("CanEdit", xRcvPay.CanEdit);
            result.Add("AttachmentCount", xRcvPay.AttachmentCount);

            // Each pass calls ToList() and takes element i, so the array keeps the collection's
            // enumeration order. An empty collection gives an empty array, not null.
            ViewModel[] rcvSbjItems = new ViewModel[xRcvPay.RcvSbjItems.Count];
            for (int i = 0; i < xRcvPay.RcvSbjItems.Count; i++)
            {
                CRcvSbjItem fItem = xRcvPay.RcvSbjItems.ToList()[i];
                rcvSbjItems[i] = ConvertRcvSbjItemToViewModel(fItem, false);
            }
            result["RcvSbjItems"] = rcvSbjItems;
            ViewModel[] paySbjItems = new ViewModel[xRcvPay.PaySbjItems.Count];
            for (int i = 0; i < xRcvPay.PaySbjItems.Count; i++)
            {
                CPaySbjItem fItem = xRcvPay.PaySbjItems.ToList()[i];
                paySbjItems[i] = ConvertPaySbjItemToViewModel(fItem, false);
            }
            result["PaySbjItems"] = paySbjItems;
            // ConvertDocItemToViewModel returns null for a null item, so this array can hold null
            // entries.
            ViewModel[] docItems = new ViewModel[xRcvPay.DocItems.Count];
            for (int i = 0; i < xRcvPay.DocItems.Count; i++)
            {
                CRcvPayDoc fItem = xRcvPay.DocItems.ToList()[i];
                docItems[i] = ConvertDocItemToViewModel(fItem);
            }
            result["DocItems"] = docItems;

            return result;
        }
        //ConvertSbjDocToViewModel
        public ViewModel ConvertSbjDocToViewModel(ISubjectDoc xSubjectDoc)
        {
            // The type test runs before the null check. `is` is false for null, so a null input
            // falls through and returns null below.
            if (xSubjectDoc is CPayPermitItem payPermitItem)
                return ConvertPayPermitItemToViewmodel(payPermitItem);


            if (xSubjectDoc == null)
                return null;

            // SbjAmount is always 0 here, whatever amount the input carries.
            ViewModel result = new ViewModel
            {
                { nameof(ISubjectDoc.ID) , xSubjectDoc?.ID },
                { nameof(ISubjectDoc.SbjAmount) , 0 },
                { nameof(ISubjectDoc.SbjComments) , xSubjectDoc?.SbjComments },
            };
            // SubSb is null when the input has no SubSb, not an empty ViewModel. Code 0 becomes
            // "", and any other code becomes its digits, for example 1203 becomes "1203".
            result.Add(nameof(ISubjectDoc.SubSb), xSubjectDoc?.SubSb != null ? new ViewModel
            {
                { nameof(CSubSb.ID), xSubjectDoc?.SubSb?.ID },
                { nameof(CSubSb.Code), xSubjectDoc?.SubSb?.Code == 0 ? "" : xSubjectDoc?.SubSb?.Code.ToString() ?? "" },
                { nameof(CSubSb.CodeName), xSubjectDoc?.SubSb?.CodeName },
                { nameof(CSubSb.Name), xSubjectDoc?.SubSb?.Name ??""},
                { nameof(CSubSb.IsLeaf), xSubjectDoc?.SubSb?.IsLeaf??false },
            } : null);
            // Place follows the same null and zero-code rules as SubSb but has no Name key.
            result.Add(nameof(ISubjectDoc.Place), xSubjectDoc?.Place != null ? new ViewModel
            {
                { nameof(CPlace.ID), xSubjectDoc?.Place?.ID },
                { nameof(CPlace.Code), xSubjectDoc?.Place?.Code==0? "" : xSubjectDoc?.Place?.Code.ToString() ?? "" },
                { nameof(CPlace.CodeName), xSubjectDoc?.Place?.CodeName},
                { nameof(CPlace.IsLeaf), xSubjectDoc?.Place?.IsLeaf ?? false },
            } : null);
            return result;
        }
        //ConvertDocItemToViewModel
        public ViewModel ConvertDocItemToViewModel(CRcvPayDoc xRcvPayDoc)
        {
            if (xRcvPayDoc == null)
                return null;
            // GenericDoc and Method are read without null checks, so both must be set before this
            // call. nameof on a member chain gives only the last name, so
            // nameof(CRcvPayDoc.Method.Account.ID) is just "ID". The Account block reads
            // xRcvPayDoc.Account, not Method.Account. Its Code has no zero check: a code of 0
            // gives "0" and a missing Account gives null. The GenericDoc SubSb Code gives "" for 0
            // but null when that SubSb is missing. Place takes its ID from PlaceID.
            ViewModel result = new ViewModel
            {
                {nameof(CRcvPayDoc.ID),xRcvPayDoc.ID },
                {nameof(CRcvPayDoc.ItemNo),xRcvPayDoc.ItemNo },
                {nameof(CRcvPayDoc.Amount),xRcvPayDoc.Amount },
                {nameof(CRcvPayDoc.BaseCurrencyAmount),xRcvPayDoc.BaseCurrencyAmount },
                {nameof(CRcvPayDoc.CurrentCurrencyRate),xRcvPayDoc.CurrentCurrencyRate },
                {nameof(CRcvPayDoc.Comments),xRcvPayDoc.Comments },
                {nameof(CRcvPayDoc.CurrencyType),xRcvPayDoc.CurrencyType },
                {nameof(CRcvPayDoc.DocNo),xRcvPayDoc.DocNo },
                {nameof(CRcvPayDoc.CurrentCurrency),xRcvPayDoc?.CurrentCurrency??default(ECurrency) },
                {nameof(CRcvPayDoc.CurrentCurrencySymbol),xRcvPayDoc?.CurrentCurrencySymbol??"" },
                {nameof(CRcvPayDoc.RcvPayNo),xRcvPayDoc?.RcvPayNo},
                {nameof(CRcvPayDoc.RcvPayDate),xRcvPayDoc?.RcvPayDate},
                {nameof(CRcvPayDoc.HasMultiCurrency),xRcvPayDoc?.HasMultiCurrency},
                {nameof(CRcvPayDoc.MethodName),xRcvPayDoc?.MethodName},
                {nameof(CRcvPayDoc.RcvAmount),xRcvPayDoc?.RcvAmount},
                {nameof(CRcvPayDoc.PayAmount),xRcvPayDoc?.PayAmount},
                {
                    nameof(CRcvPayDoc.GenericDoc),new ViewModel
                    {
                        { nameof(CGenericDoc.ID), xRcvPayDoc.GenericDoc.ID},
                        { nameof(CGenericDoc.DocDate), xRcvPayDoc.GenericDoc.DocDate},
                        { nameof(CGenericDoc.DocNo), xRcvPayDoc.GenericDoc.DocNo},
                        { nameof(CGenericDoc.DocDescription), xRcvPayDoc.GenericDoc?.DocDescription},
                        { nameof(CGenericDoc.Comments), xRcvPayDoc.GenericDoc?.Comments},
                        {
                            nameof(CFinDoc.SubSb), new ViewModel
                            {
                                {nameof(CFinDoc.SubSb.ID),  xRcvPayDoc.GenericDoc?.SubSb?.ID},
                                {nameof(CFinDoc.SubSb.Code),  xRcvPayDoc.GenericDoc?.SubSb?.Code==0?"": xRcvPayDoc.GenericDoc?.SubSb?.Code.ToString()},
                                {nameof(CFinDoc.SubSb.Name),  xRcvPayDoc.GenericDoc?.SubSb?.Name},
                                {nameof(CFinDoc.SubSb.CodeName),  xRcvPayDoc.GenericDoc?.SubSb?.CodeName},
                                {nameof(CFinDoc.SubSb.IsLeaf),  xRcvPayDoc.GenericDoc?.SubSb?.IsLeaf??false},
                            }
                        },
                    }
                },
                { nameof(CFinDoc.SubSb),  CalrenorOther.RunSync(() => _kernelRepository.ConvertSubSbToViwModel(xRcvPayDoc?.SubSb))},
                {
                    nameof(CRcvPayDoc.Place),new ViewModel
                    {
                        { nameof(CPlace.ID), xRcvPayDoc.PlaceID},
                        { nameof(CPlace.Code), xRcvPayDoc.Place?.Code ==0? "": xRcvPayDoc.Place?.Code.ToString()??"" },
                        { nameof(CPlace.CodeName), xRcvPayDoc.Place?.CodeName},
                        { nameof(CPlace.IsLeaf), xRcvPayDoc.Place?.IsLeaf??false},
                    }

                },
                {
                    nameof(CRcvPayDoc.Method),new ViewModel
                    {
                        { nameof(CRcvPayDoc.Method.ID), xRcvPayDoc.MethodID},
                        { nameof(CRcvPayDoc.Method.IsActive), xRcvPayDoc.Method.IsActive},
                        { nameof(CRcvPayDoc.Method.Dsc), xRcvPayDoc.Method.Dsc},
                        { nameof(CRcvPayDoc.Method.SubSbDsc), xRcvPayDoc.Method.SubSbDsc},
                        { nameof(CRcvPayDoc.Method.SubSb),  CalrenorOther.RunSync(() => _kernelRepository.ConvertSubSbToViwModel(xRcvPayDoc?.Method?.SubSb))},
                        { nameof(CRcvPayDoc.Method.AccountDsc), xRcvPayDoc.Method?.AccountDsc},
                        {
                            nameof(CRcvPayDoc.Method.Account),new ViewModel
                            {
                                { nameof(CRcvPayDoc.Method.Account.ID), xRcvPayDoc?.Account?.ID},
                                { nameof(CRcvPayDoc.Method.Account.Code),   xRcvPayDoc?.Account?.Code.ToString()},
                                { nameof(CRcvPayDoc.Method.Account.CodeName), xRcvPayDoc?.Account?.CodeName},
                                { nameof(CRcvPayDoc.Method.Account.IsLeaf), xRcvPayDoc.Account?.IsLeaf?? false},
                                { nameof(CRcvPayDoc.Method.Account.HasSubSb), xRcvPayDoc.Account?.HasSubSb ??false},
                                { nameof(CRcvPayDoc.Method.Account.HasCenter), xRcvPayDoc.Account?.HasCenter ??false},
                                { nameof(CRcvPayDoc.Method.Account.HasProject), xRcvPayDoc.Account?.HasProject ??false},
                                { nameof(CRcvPayDoc.Method.Account.HasMultiCurrency), xRcvPayDoc.Account?.HasMultiCurrency ??false},
                            }

                        },
                        { nameof(CRcvPayDoc.Method.MethodType), xRcvPayDoc.Method?.MethodType},
                        { nameof(CRcvPayDoc.Method.MethodTypeTitle), xRcvPayDoc.Method?.MethodTypeTitle},
                    }
                },
                {nameof(CRcvPayDoc.IsRcv),xRcvPayDoc.IsRcv },
            };

            // The type tests run in this order and only the first match adds keys. An item that
            // would pass more than one test gets only the earlier branch's keys. Items that match
            // none get only the common keys.
            if (xRcvPayDoc is CSpentChq xSpentChq)
            {
                // ConvertChqToViewModel receives the spent cheque's RcvChq together with the spent
                // cheque itself, and its result goes under RcvChq.
                result["RcvChq"] = ConvertChqToViewModel(xSpentChq.RcvChq, true, xSpentChq);

            }
            else if (xRcvPayDoc is CChq xRcvChq && xRcvChq.Method.IsRcv && xRcvChq.Method.MethodType == ERcvPayMethodType.CashnChq)
            {
                // This branch runs only for a CChq whose Method is a receive method of type
                // CashnChq. Any other CChq that is not caught by a later test gets only the common
                // keys.
                result["Bank"] = xRcvChq.Bank;
                result["Branch"] = xRcvChq.Branch;
                result["BranchCode"] = xRcvChq.BranchCode;
                result["AccountNo"] = xRcvChq.AccountNo;
                result["DueDate"] = xRcvChq.DueDate;
                result["ChqEventInfo"] = xRcvChq.ChqEventInfo;
                // Status is cast to int here, matching the header's DocStatus.
                result["Status"] = (int)xRcvChq.Status;
                // This replaces the SubSb entry from the common block with the conversion of the
                // cheque's own SubSb.
                result["SubSb"] = CalrenorOther.RunSync(() => _kernelRepository.ConvertSubSbToViwModel(xRcvChq?.SubSb));
            }
            else if (xRcvPayDoc is CRcvPayDocDueable xRcvBond && xRcvBond.IsRcv && xRcvBond.IsNote)
            {
                // This branch runs only for a received due-dated item flagged IsNote. A paid note,
                // or a received item without IsNote, gets none of these keys.
                result["DocDate"] = xRcvBond.DocDate;
                result["DueDate"] = xRcvBond.DueDate;
                result["Status"] = (int)xRcvBond.Status;
                result["UsageID"] = xRcvBond.UsageID;
                result["Branch"] = xRcvBond.Branch;
                result["Bank"] = xRcvBond.Bank;
                // The Usage block takes its ID from UsageID and its Title from UsageTitle.
                // IsActive is false when Usage is not loaded.
                result["Usage"] = new ViewModel
                {
                    {nameof(CBondUsage.ID), xRcvBond.UsageID},
                    {nameof(CBondUsage.IsActive), xRcvBond.Usage?.IsActive??false},
                    {nameof(CBondUsage.Title), xRcvBond.UsageTitle},
                };
                // SubSb2 gets its own key beside the common SubSb and is converted through the
                // kernel repository in the same way.
                result["SubSb2"] = CalrenorOther.RunSync(() => _kernelRepository.ConvertSubSbToViwModel(xRcvBond?.SubSb2));
            }
            else if (xRcvPayDoc is CPayChq xPayChq)
            {
                // A pay cheque adds its cheque fields. MethodName is written again from the same
                // object, so it holds the same value as in the common block.
                result["DueDate"] = xPayChq.DueDate;
                result["ChqNo"] = xPayChq.ChqNo;
                result["Reciever"] = xPayChq.Reciever;
                result["DocDate"] = xPayChq.DocDate;
                result["Bank"] = xPayChq.Bank;
                result["Branch"] = xPayChq.Branch;
                result["AccountNo"] = xPayChq.AccountNo;
                result["WasDelivered"] = xPayChq.WasDelivered;
                result["MethodName"] = xPayChq.MethodName;
                // The deck's Dsc goes under the key "DscText". The BankAccount ID and BankTypeID
                // fall back to 0 when the deck or account is missing. BankType is built from the
                // account's BankTypeID and its Bank value, not from a loaded bank object.
                result["ChqDeck"] = new ViewModel
                {
                    { nameof(CChqDeck.ID), xPayChq.ChqDeckID },
                    { nameof(CChqDeck.IdleSheets), xPayChq.ChqDeck?.IdleSheets },
                    { nameof(CChqDeck.FirstNo), xPayChq.ChqDeck?.FirstNo },
                    { nameof(CChqDeck.IssueCount), xPayChq.ChqDeck?.IssueCount },
                    { nameof(CChqDeck.RegisterDate), xPayChq.ChqDeck?.RegisterDate },
                    { nameof(CChqDeck.DeckNo), xPayChq.ChqDeck?.DeckNo },
                    { nameof(CChqDeck.Status), xPayChq.ChqDeck?.Status },
                    { "DscText", xPayChq.ChqDeck?.Dsc },
                    { nameof(CChqDeck.ChqConfigID), xPayChq.ChqDeck?.ChqConfigID },
                    {
                        nameof(CChqDeck.BankAccount),
                        new ViewModel
                        {
                            { nameof(CBankAccount.ID), xPayChq.ChqDeck?.BankAccount?.ID??0 },
                            { nameof(CBankAccount.Code), xPayChq.ChqDeck?.BankAccount?.Code },
                            { nameof(CBankAccount.Name), xPayChq.ChqDeck?.BankAccount?.Name },
                            { nameof(CBankAccount.Branch), xPayChq.ChqDeck?.BankAccount?.Branch },
                            { nameof(CBankAccount.BankTypeID), xPayChq.ChqDeck?.BankAccount?.BankTypeID??0 },
                            {
                                nameof(CBankAccount.BankType),
                                new ViewModel
                                {
                                    { nameof(CBank.ID), xPayChq.ChqDeck?.BankAccount?.BankTypeID ??0},
                                    { nameof(CBank.Name), xPayChq.ChqDeck?.BankAccount?.Bank },
                                }
                            },
                            { nameof(CBankAccount.AccountNo), xPayChq.ChqDeck?.BankAccount?.AccountNo },
                        }
                    },
                };

                if (xRcvPayDoc is CPayChq xDrawChq)
                {
                    // Status is stored here without an int cast, unlike the other branches, so the
                    // client gets the enum value as ViewModel holds it. The key IsDrawAble carries
                    // IsCollectable.
                    result["Status"] = xDrawChq.Status;
                    result["DateChqBook"] = xDrawChq.DateChqBook;
                    result["IsDrawAble"] = xDrawChq.IsCollectable;
                    result["IsCancelAble"] = xDrawChq.IsCancelAble;
                    result["StatusText"] = xDrawChq.StatusText;
                }
            }
            else if (xRcvPayDoc is CBankNote xBankNote)
            {
                // A bank note adds only its Status, cast to int, on top of the common keys.
                result["Status"] = (int)xBankNote.Status;
            }
            // The caller gets the common keys plus at most one type branch's keys, or null only
            // when the input itself was null.
            return result;
        }
        #endregion
        #endregion
    }
}
