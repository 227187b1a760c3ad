/*
 * Maps treasury pay events and paid cheques between domain objects and ViewModel dictionaries, as
 * one part of TreasuryRepository. ConvertViewModelToPayBondEvent works inbound: it copies
 * submitted fields onto an event the caller already holds, loads the linked cheque and subsidiary
 * through CPersistable by their IDs, and ends with an object-version check. The other three
 * methods work outbound and build nested ViewModels. The cheque-event converter embeds the detail
 * shape of the cheque converter, which itself asks the CKernelMgr singleton for the pay events of
 * that cheque. The outbound key names match those the inbound method reads, such as ID, DocNo,
 * Comments, SubSb and ObjVer.
 */
using System.Text.Json;
using Solvorio.Common;
using TaxCollectData.Library;
using Solvorio.Kernel;
using Solvorio.Treasury;

namespace Solvorio.WebData.Repositories
{

    public partial class TreasuryRepository : ITreasuryRepository
    {
        /// <summary>
        /// Fills the given event in place and returns that same instance, so the caller supplies
        /// either a loaded object or a new one. Missing numeric entries in xModel read as "0", and
        /// missing text entries read as an empty string. Convert.ToInt32 throws FormatException on
        /// non-numeric text, so a value like "12a" fails the whole conversion.
        /// </summary>
        public async Task<CBankNoteEvent> ConvertViewModelToPayBondEvent(CBankNoteEvent xBankNoteEvent, ViewModel xModel, bool xIsChangeStatus = false)
        {
            // ID is overwritten only for a positive value. A model with ID "37" sets ID to 37,
            // while "0", a negative number or a missing entry keeps whatever ID the event already
            // has.
            if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
                xBankNoteEvent.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");

            // Interpolating a null entry gives an empty string, so DocDate and Comments always
            // pass through CalrenorPersianCharNormalization. The ?? keeps each field non-null even
            // if that call returns null.
            xBankNoteEvent.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization() ?? "";
            xBankNoteEvent.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization() ?? "";

            // DocNo follows the same positive-only rule as ID: a value of 0 or less leaves the
            // event's current DocNo unchanged.
            if (Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0") > 0)
                xBankNoteEvent.DocNo = Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0");

            // Chq arrives as JSON text, or as an object whose string form is JSON, and its root
            // element is read. A null entry gives a null element and skips parsing.
            JsonElement? chq = xModel["Chq"] == null ? null : JsonDocument.Parse($"{xModel["Chq"]}")?.RootElement;
            // GetProperty throws KeyNotFoundException when the object has no ID member, so a Chq
            // that is present must carry one. If CalrenorOther.Empty reports the ID as empty, the
            // result is 0, the same as when Chq is missing.
            int chqID = chq != null && !CalrenorOther.Empty($"{chq.Value.GetProperty("ID")}") ? Convert.ToInt32($"{chq.Value.GetProperty("ID")}") : 0;
            // The cheque is reassigned from the load for chqID on every call, including when chqID
            // is 0. A model without a cheque therefore replaces any cheque the event held with
            // whatever GetXAsync yields for 0.
            xBankNoteEvent.Chq = await CPersistable.GetXAsync<CRcvPayDocDueable>(chqID);


            JsonElement? subsb = xModel["SubSb"] == null ? null : JsonDocument.Parse($"{xModel["SubSb"]}")?.RootElement;
            int subsbID = subsb != null && !CalrenorOther.Empty($"{subsb.Value.GetProperty("ID")}") ? Convert.ToInt32($"{subsb.Value.GetProperty("ID")}") : 0;
            // The subsidiary lookup follows the same steps as the cheque: optional JSON, an ID
            // member required when the object is present, 0 when it is absent, and an
            // unconditional reassignment of SubSb.
            xBankNoteEvent.SubSb = await CPersistable.GetXAsync<CSubSb>(subsbID);

            // A missing ObjVer becomes 0. The event's own ObjVer and the submitted value are then
            // passed to ValidateObjectVersion, along with the linked document's description, or an
            // empty string when GenericDoc is null. The check runs after every assignment, so it
            // acts on an event that has already been changed in place.
            int objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xBankNoteEvent.ObjVer, objVer,
                xBankNoteEvent.GenericDoc?.DocDescription ?? "");

            return xBankNoteEvent;
        }
        /// <summary>
        /// Returns null for a null event. The note part is built by the note's own converter.
        /// </summary>
        public ViewModel ConvertPayBondEventToViewModel(CBankNoteEvent xPayChqEvent)
        {
            if (xPayChqEvent == null) return null;

            // The nested Chq view comes from ConvertPayBondBookToViewModel and is built before the
            // outer dictionary.
            ViewModel chq = ConvertPayBondBookToViewModel(xPayChqEvent?.Chq);

            // SubSb appears twice in the result: as flat SubSbID, SubSbCode and SubSbName keys,
            // and as a nested object with ID, Code, CodeText and Name. The nested object is the
            // shape whose ID the inbound converter reads.
            return new ViewModel()
             {
                    {"ID" , xPayChqEvent.ID },
                    {"ObjVer" , xPayChqEvent.ObjVer },
                    {"FullChqNo", xPayChqEvent.FullChqNo },
                    {"Bank", xPayChqEvent.Bank  },
                    {"DocDescription", xPayChqEvent.DocDescription  },
                    {"UserAllowConfirm", xPayChqEvent?.UserAllowConfirm() ?? true  },
                    {"DocDate", xPayChqEvent.DocDate },
                    {"DocNo", xPayChqEvent.DocNo },
                    {"Comments", xPayChqEvent.Comments },
                    {"DocType", xPayChqEvent.DocType },
                    {"DocTypeTitle", xPayChqEvent.DocTypeTitle },
                    {"DocKind", xPayChqEvent.DocKind },
                    {"DocKindTitle", xPayChqEvent.DocKindTitle },
                    {"DocStatus", xPayChqEvent.DocStatus },
                    {"DocStatusTitle", xPayChqEvent.DocStatusTitle },
                    {"DocTypeKindTitle", xPayChqEvent.DocTypeKindTitle },
                    {"ClassName", xPayChqEvent.ClassName },
                    {"ChqAmount", xPayChqEvent.ChqAmount },
                    {"ChqNo", xPayChqEvent.ChqNo},
                    {"SubSbName", xPayChqEvent.SubSbName},
                    {"SubSbCode", xPayChqEvent.SubSbCode},
                    {"SubSbID", xPayChqEvent.SubSbID },
                    {"SubSb", new ViewModel{
                        {"ID", xPayChqEvent.SubSbID },
                        {"Code", xPayChqEvent.SubSbCode},
                        {"CodeText",xPayChqEvent.SubSbCodeText},
                        {"Name",xPayChqEvent.SubSbName}
                    } },
                    { "Chq" , chq},
            };

        }

        /// <summary>
        /// Builds one of two shapes for a cheque. With xIsList true it returns a light row without
        /// ObjVer, cheque deck or pay history. Otherwise it returns a detail view with the cheque
        /// deck, its bank account, the payment method and an Items array of related pay events.
        /// Both shapes read xPayChq and its GenericDoc without null checks, so both must be
        /// non-null. Only GenericDoc.SubSb is optional, and its nested values become null when it
        /// is missing.
        /// </summary>
        public ViewModel ConvertPayChqBookToViewModel(CPayChq xPayChq, bool xIsList = false)
        {
            ViewModel viewModel = new ViewModel();

            if (xIsList)
            {
                // In this shape the collectable flag is keyed IsCollectable, while the detail
                // shape sends the same value as IsDrawAble. The nested GenericDoc's Name entry
                // carries its Comments.
                viewModel = new ViewModel(){
                    {"ID" , xPayChq.ID },
                    {"RcvPayDate" , xPayChq.RcvPayDate },
                    {"DueDate" , xPayChq.DueDate },
                    {"Comments" , xPayChq.Comments },
                    {"Status" , xPayChq.Status },
                    {"Amount" , xPayChq.Amount },
                    {"ChqNo" , xPayChq.ChqNo },
                    {"AccountNo" , xPayChq.AccountNo },
                    {"MethodDsc" , xPayChq.MethodDsc },
                    {"Reciever" , xPayChq.Reciever },
                    {"WasDelivered" , xPayChq.WasDelivered },
                    {"MethodName" , xPayChq.MethodName },
                    {"IsCancelAble" , xPayChq.IsCancelAble },
                    {"StatusText" , xPayChq.StatusText },
                    {"IsCollectable" , xPayChq.IsCollectable },
                    {"GenericDoc" , new ViewModel
                        {
                            {"ID" , xPayChq.GenericDoc.ID },
                            {"DocDate" , xPayChq.GenericDoc.DocDate },
                            {"DocNo" , xPayChq.GenericDoc.DocNo },
                            {"SubSbCode" , xPayChq.GenericDoc.SubSbCode },
                            {"SubSbName" , xPayChq.GenericDoc.SubSbName },
                            {"SubSb" , new ViewModel
                                {
                                    {"ID" , xPayChq?.GenericDoc?.SubSb?.ID },
                                    {"Code" , xPayChq?.GenericDoc?.SubSb?.Code },
                                    {"Name" , xPayChq?.GenericDoc?.SubSb?.Name },
                                    {"CodeName" , xPayChq?.GenericDoc?.SubSb?.CodeName },
                                } },
                            {"DocStatusTitle" , xPayChq.GenericDoc.DocStatusTitle },
                            {"DocDescription" , xPayChq.GenericDoc.DocDescription },
                            {"DocStatus" , xPayChq.GenericDoc.DocStatus },
                            {"Name" , xPayChq.GenericDoc.Comments },

                        } },
                };

            }
            else
            {
                // The detail shape also requires ChqDeck, ChqDeck.BankAccount and Method to be
                // non-null. Account is optional, and HasSubSb is false when it is null. A null
                // BankAccountOwner is sent as an empty string.
                ViewModel att = new ViewModel(){
                    {"ID" , xPayChq.ID },
                    {"ObjVer" , xPayChq.ObjVer },
                    {"DueDate" , xPayChq.DueDate },
                    {"RcvPayNo" , xPayChq.RcvPayNo },
                    {"RcvPayDate" , xPayChq.RcvPayDate },
                    {"ChqNo" , xPayChq.ChqNo },
                    {"Amount" , xPayChq.Amount },
                    {"Status" , xPayChq.Status },
                    {"StatusText" , xPayChq.StatusText },
                    {"Bank" , xPayChq.Bank },
                    {"AccountNo" , xPayChq.AccountNo },
                    {"Branch" , xPayChq.Branch },
                    {"ChqDeck", new ViewModel
                        {
                            {"ID" , xPayChq.ChqDeck.ID },
                            {"Bank" , xPayChq.ChqDeck.Bank },
                            {"Branch" , xPayChq.ChqDeck.Branch },
                            {"Dsc" , xPayChq.ChqDeck.Dsc },
                            {"BankAccount", new ViewModel{
                                {"ID" , xPayChq.ChqDeck.BankAccount.ID },
                                {"Name" , xPayChq.ChqDeck.BankAccount.Name },
                                {"Bank" , xPayChq.ChqDeck.BankAccount.Bank },
                                {"Branch" , xPayChq.ChqDeck.BankAccount.Branch },
                                {"AccountNo" , xPayChq.ChqDeck.BankAccount.AccountNo },
                                {"BankAccountOwner" , xPayChq.ChqDeck.BankAccount.BankAccountOwner ?? "" },
                                {"IsBankAccount" , xPayChq.ChqDeck.BankAccount.IsBankAccount},
                                {"AccountCodeName" , xPayChq.ChqDeck.BankAccount.AccountCodeName},
                            } },
                            {"AccountNo" , xPayChq.ChqDeck.AccountNo },
                        } },
                    {"SubSbID" , xPayChq.SubSbID },
                    {"SubSbName" , xPayChq.SubSbName },
                    {"SubSb" , new ViewModel
                        {
                            {"ID" , xPayChq.SubSbID },
                            {"Code" , xPayChq.SubSbCode },
                            {"CodeText" , xPayChq.SubSbCodeText },
                            {"Name" , xPayChq.SubSbName },
                        } },
                    {"GenericDoc" , new ViewModel
                        {
                            {"ID" , xPayChq.GenericDoc.ID },
                            {"DocDate" , xPayChq.GenericDoc.DocDate },
                            {"DocNo" , xPayChq.GenericDoc.DocNo },
                            {"DocStatusTitle" , xPayChq.GenericDoc.DocStatusTitle },
                            {"DocDescription" , xPayChq.GenericDoc.DocDescription },
                            {"DocStatus" , xPayChq.GenericDoc.DocStatus },
                            {"Name" , xPayChq.GenericDoc.Comments },
                            {"SubSbCode" , xPayChq.GenericDoc.SubSbCode },
                            {"SubSbName" , xPayChq.GenericDoc.SubSbName },
                            {"SubSb" , new ViewModel
                                {
                                    {"ID" , xPayChq?.GenericDoc?.SubSb?.ID },
                                    {"Code" , xPayChq?.GenericDoc?.SubSb?.Code },
                                    {"Name" , xPayChq?.GenericDoc?.SubSb?.Name },
                                    {"CodeName" , xPayChq?.GenericDoc?.SubSb?.CodeName },
                                } },
                        } },
                    {"DocNo" , xPayChq.DocNo},
                    {"DocDate" , xPayChq.DocDate },
                    {"Comments" , xPayChq.Comments },
                    {"Method" , new ViewModel
                        {
                            {"AccountID" , xPayChq.Method.AccountID},
                            {"SubSbCode" , xPayChq.Method.SubSbCode},
                            {"AccountCode" , xPayChq.Method.AccountCode},
                            {"AccountDsc" , xPayChq.Method.AccountDsc},
                            {"ID" , xPayChq.Method.ID },
                            {"HasSubSb" , xPayChq.Account?.HasSubSb ?? false },
                            {"Dsc" , xPayChq.Method.Dsc  },
                        } },
                    {"Reciever", xPayChq.Reciever},
                    {"WasDelivered", xPayChq.WasDelivered},
                    {"IsCancelAble" , xPayChq.IsCancelAble},
                    {"IsDrawAble" , xPayChq.IsCollectable},
                };
                viewModel = att;

                // Pay events for this cheque come from the CKernelMgr singleton. A null result
                // yields an empty Items array, so the key is still present.
                IList<CGenericDoc> AllPayEvents = CKernelMgr.Instance().GetAllPayEvent(xPayChq);

                // The array size and the loop bound use the same null-to-zero fallback. With 3
                // events, indices 0 to 2 fill slots 0 to 2; with a null result the loop never
                // runs.
                ViewModel[] items = new ViewModel[AllPayEvents?.Count ?? 0];
                for (int i = 0; i < ((AllPayEvents?.Count) ?? 0); i++)
                {
                    // Each item copies only document-level fields, in the order the returned list
                    // holds them.
                    CGenericDoc item = AllPayEvents.ToList()[i];
                    items[i] = new ViewModel
                    {
                        {"ID" , item.ID},
                        {"DocNo" , item.DocNo},
                        {"Comments" , item.Comments},
                        {"DocDate" , item.DocDate},
                        {"DocDescription" , item.DocDescription},
                        {"DocStatus" , item.DocStatus},
                        {"DocStatusTitle" , item.DocStatusTitle},
                        {"DocKind" , item.DocKind},
                        {"DocType" , item.DocType},
                        {"ClassName" , item.ClassName}
                    };

                }
                // Items is added only in the detail branch, so list rows never carry it.
                viewModel["Items"] = items;

            }


            return viewModel;
        }

        /// <summary>
        /// Like the bond event conversion, but it builds Chq with the cheque's own converter, and
        /// adds ChqDueDate and AttachmentCount.
        /// </summary>
        public ViewModel ConvertPayChqEventToViewModel(CPayChqEvent xPayChqEvent)
        {
            // A null event returns null before Chq is touched.
            if (xPayChqEvent == null) return null;

            // Passing false selects the detail shape, so the nested Chq includes the deck, the
            // method and Items with the cheque's pay events. Chq must be non-null because that
            // converter reads its ID directly.
            ViewModel chq = ConvertPayChqBookToViewModel(xPayChqEvent.Chq, false);

            return new ViewModel
            {
                {"ID" , xPayChqEvent.ID },
                {"ObjVer" , xPayChqEvent.ObjVer },
                {"FullChqNo", xPayChqEvent.FullChqNo },
                {"Bank", xPayChqEvent.Bank  },
                {"DocDescription", xPayChqEvent.DocDescription  },
                {"UserAllowConfirm", xPayChqEvent?.UserAllowConfirm() ?? true  },
                {"DocDate", xPayChqEvent.DocDate },
                {"DocNo", xPayChqEvent.DocNo },
                {"Comments", xPayChqEvent.Comments },
                {"DocType", xPayChqEvent.DocType },
                {"DocTypeTitle", xPayChqEvent.DocTypeTitle },
                {"DocKind", xPayChqEvent.DocKind },
                {"DocKindTitle", xPayChqEvent.DocKindTitle },
                {"DocStatus", xPayChqEvent.DocStatus },
                {"DocStatusTitle", xPayChqEvent.DocStatusTitle },
                {"DocTypeKindTitle", xPayChqEvent.DocTypeKindTitle },
                {"ClassName", xPayChqEvent.ClassName },
                {"ChqAmount", xPayChqEvent.ChqAmount },
                {"ChqDueDate", xPayChqEvent.ChqDueDate },
                {"ChqNo", xPayChqEvent.ChqNo},
                {"SubSbName", xPayChqEvent.SubSbName},
                {"SubSbCode", xPayChqEvent.SubSbCode},
                {"SubSbID", xPayChqEvent.SubSbID },
                {"SubSb", new ViewModel{
                    {"ID", xPayChqEvent.SubSbID },
                    {"Code", xPayChqEvent.SubSbCode},
                    {"CodeText",xPayChqEvent.SubSbCodeText},
                    {"Name",xPayChqEvent.SubSbName}
                } },
                { "Chq" , chq},
                { "AttachmentCount" , xPayChqEvent.AttachmentCount},
            };

        }


    }

}
