/*
 * Turns selected bank statement rows into saved receipt or payment documents, one per distinct row
 * date. Before that, it can record card numbers and IBANs found in the row comments on each row's
 * SubSb. CreateRcvPayDocs first runs the local SaveCardIban step, which uses ExtractNumbers and
 * asks the user to confirm before saving any SubSb. It then builds and saves the documents with
 * the same DBSession. Separately, BuildSubSbIndex and AddIfValid build normalized card and IBAN
 * lookup tables over active SubSb records that hold such numbers.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Treasury
{
    public class CBankTransactionRcvPay
    {
        /// <summary>
        /// Group 1 captures the first 16-digit run after the leading keyword pattern that has no
        /// digit before it and ends at a word boundary. The lazy `.*?` makes the earliest such run
        /// win.
        /// </summary>
        private static readonly Regex FromCardRegex = new Regex(@"از\s+(?:شماره\s*کارت|کارت|سپرده)?\s*.*?(?<!\d)(\d{16})\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Same shape for IBANs: group 1 is "IR" plus 24 digits. Because of IgnoreCase, a
        /// lower-case "ir" also matches, so ExtractNumbers upper-cases the result.
        /// </summary>
        private static readonly Regex FromIbanRegex = new Regex(@"از\s+(?:شماره\s*شبا|شبا)?\s*.*?(IR\d{24})\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Persist new documents from a list of view models
        /// </summary>
        public static IList<CFinDoc> CreateRcvPayDocs(DBSession dbs, bool xIsRcv, CRcvPayMethod method, ISbj sbj, IList<CBankTransactionItem> rows, EDocKind xDocKind, CBankAccount xBankAccount)
        {
            // Runs once before any document is built, using the captured rows, and may save SubSb
            // records through dbs.
            var SaveCardIban = new Action(() =>
            {
                // Keyed by SubSb code so that at most one pending entry exists per SubSb, even
                // when several rows point to it.
                var pendings = new Dictionary<long, CardIbanInfo>();

                foreach (var row in rows)
                {
                    // Only SubSbs that already have a pending entry are skipped. A SubSb whose
                    // earlier row needed nothing is checked again on its later rows.
                    if (row.SubSbCode <= 0 || pendings.ContainsKey(row.SubSbCode))
                        continue;

                    var subSb = CTree<CSubSb>.GetByCode(row.SubSbCode);
                    if (subSb == null)
                        continue;

                    // A null comment becomes an empty string, because Regex.Match throws on null
                    // input.
                    ExtractNumbers(row.Comment ?? "", out var cards, out var ibans);
                    var card = cards.FirstOrDefault();
                    var iban = ibans.FirstOrDefault();
                    var needsSave = false;

                    // The card takes priority: when a comment yields both a card and an IBAN, only
                    // the card is checked and later saved.
                    if (!CalrenorOther.Empty(card))
                    {
                        var extraCards = subSb.ExtraValsObject?["BDCNs"]?.ToString() ?? "";
                        // A card counts as new only when it differs from BDCNO and does not occur
                        // anywhere inside the BDCNs text. The check is a case-insensitive
                        // substring test, so a card contained in a longer stored entry counts as
                        // known.
                        if ((CalrenorOther.Empty(subSb.BDCNO) || subSb.BDCNO != card) && extraCards.IndexOf(card, StringComparison.OrdinalIgnoreCase) < 0)
                            needsSave = true;
                    }
                    else if (!CalrenorOther.Empty(iban))
                    {
                        var extraIbans = subSb.ExtraValsObject?["IBNOs"]?.ToString() ?? "";
                        if ((CalrenorOther.Empty(subSb.IBNO) || subSb.IBNO != iban) && extraIbans.IndexOf(iban, StringComparison.OrdinalIgnoreCase) < 0)
                            needsSave = true;
                    }

                    if (needsSave)
                        pendings[row.SubSbCode] = new CardIbanInfo(card, iban, subSb.Name);
                }

                // Saving pendings
                if (pendings.Any())
                {
                    // Each prompt line shows the SubSb name followed by the card, or by the IBAN
                    // when no card was found.
                    var lines = pendings.Values.Select(v => "- " + v.Name + ": " + (string.IsNullOrEmpty(v.Card) ? v.Iban : v.Card)).ToList();
                    var message = "تفصیلی\u200Cهای زیر شماره کارت یا شبا ندارند یا متفاوت هستند. آیا مایلید آنها ثبت شوند؟\n\n" + string.Join("\n", lines);

                    // Nothing is saved unless the user confirms. Declining does not stop document
                    // creation below.
                    if (CMessengerMgr.Instance().ShowConfirm(message))
                    {
                        foreach (var pending in pendings)
                        {
                            var subSb = CTree<CSubSb>.GetByCode(pending.Key);
                            if (subSb == null)
                                continue;

                            var card = pending.Value.Card;
                            var iban = pending.Value.Iban;

                            // The number fills the empty main field first; otherwise it is
                            // appended to the extra list with ';'. Trim(';') drops the separator
                            // when the list was empty, e.g. "" + ";" + card gives just the card.
                            if (!CalrenorOther.Empty(card))
                                if (CalrenorOther.Empty(subSb.BDCNO))
                                    subSb.BDCNO = card;
                                else
                                    subSb.ExtraValsObject["BDCNs"] = $"{subSb.ExtraValsObject?["BDCNs"]};{card}".Trim(';');
                            else if (!CalrenorOther.Empty(iban))
                                if (CalrenorOther.Empty(subSb.IBNO))
                                    subSb.IBNO = iban;
                                else
                                    subSb.ExtraValsObject["IBNOs"] = $"{subSb.ExtraValsObject?["IBNOs"]};{iban}".Trim(';');
                            // Each changed SubSb is saved in the same session that later saves the
                            // documents.
                            subSb.Save(dbs);
                        }
                    }
                }
            });

            // xIsRcv = Rcv else = Pay.
            SaveCardIban();

            List<CFinDoc> res = new List<CFinDoc>();
            // Receipts take rows with Debit > 0 and payments take rows with Credit > 0. Rows are
            // grouped by ItemDate in ascending order, so three rows on two dates give two
            // documents, the earlier date first.
            var groups = rows.Where(x => xIsRcv ? x.Debit > 0 : x.Credit > 0).GroupBy(x => x.ItemDate).OrderBy(x => x.Key).ToList();

            if (groups.Any())
            {
                // Persist new documents
                var subsb = default(CSubSb);
                foreach (var group in groups)
                {
                    var finalDate = group.Key;
                    // An invalid date throws, but documents for earlier dates have already had
                    // Save called on dbs.
                    if (!finalDate.ValidDate())
                        throw new Exception("سطر جاری تاریخ معتبری ندارد".Translate());

                    // Create harkat
                    CRcvPay docByGroupDate = !xIsRcv ? CTreasuryMgr.Instance().NewPay(finalDate) : CTreasuryMgr.Instance().NewRcv(finalDate);
                    docByGroupDate.SetDocKind(xDocKind);

                    foreach (var vm in group)
                    {
                        // Each row becomes one method item whose SubSb is the bank account. Its
                        // amount is Credit for payments and Debit for receipts.
                        var rcvpayDoc = CKernelMgr.Instance().RcvPayDocFactory(docByGroupDate, method);
                        rcvpayDoc.Method = method;
                        rcvpayDoc.Amount = !xIsRcv ? vm.Credit : vm.Debit;
                        rcvpayDoc.DocNo = vm.DocNo;
                        rcvpayDoc.SubSb = xBankAccount;
                        rcvpayDoc.Comments = vm.Comment;
                        // Item numbers are 1-based and follow insertion order within the date's
                        // document.
                        rcvpayDoc.ItemNo = docByGroupDate.DocItems.Count + 1;
                        docByGroupDate.DocItems.Add(rcvpayDoc);

                        // Without a subject, only method items are added and the document's SubSb
                        // is left as created.
                        if (sbj != null)
                        {
                            // Creation of SbjItems
                            var rcvpaySbjItem = !xIsRcv ? docByGroupDate.NewPaySbjItem() : (ISbjItem)docByGroupDate.NewRcvSbjItem();
                            rcvpaySbjItem.Sbj = sbj;
                            // The row's own SubSb is used when its code is positive and resolves;
                            // otherwise the subject's default SubSb is used.
                            rcvpaySbjItem.SubSb = (vm.SubSbCode > 0 ? CTree<CSubSb>.GetByCode(vm.SubSbCode) : null) ?? sbj.SubSb;
                            // Center and project are set only when the kernel enables them and the
                            // row gives a positive code; otherwise they are null.
                            rcvpaySbjItem.Center = CKernelMgr.Instance().UseCenter && vm.CenterCode > 0 ? CTree<CCenter>.GetByCode(vm.CenterCode) : null;
                            rcvpaySbjItem.Project = CKernelMgr.Instance().UseProject && vm.ProjectCode > 0 ? CTree<CProject>.GetByCode(vm.ProjectCode) : null;
                            rcvpaySbjItem.Amount = rcvpayDoc.Amount;
                            rcvpaySbjItem.Comments = vm.Comment;
                            rcvpaySbjItem.ItemNo = docByGroupDate.RcvSbjItems.Count + 1;
                            docByGroupDate.AddSbjItem(rcvpaySbjItem);
                        }
                    }

                    // A document without a SubSb takes the first subject item's SubSb, but only
                    // when every subject item has that same ID. Mixed SubSbs leave it null.
                    if (docByGroupDate.SubSb == null)
                    {
                        subsb = docByGroupDate.SbjItems.FirstOrDefault()?.SubSb;
                        if (subsb != null)
                        {
                            if (docByGroupDate.SbjItems.All(x => x.SubSb?.ID == subsb.ID))
                                docByGroupDate.SubSb = subsb;
                        }
                    }

                    docByGroupDate.Save(dbs);
                    res.Add(docByGroupDate);
                }
            }
            else
                throw new Exception("{0} وجود ندارد و یا سطرهای مناسب انتخاب نشده است.".Translate(!xIsRcv ? "برداشتی".Translate() : "واریزی".Translate()));

            // Documents come back in ascending date order, one per date.
            return res;
        }


        /// <summary>
        /// Extracts card number and IBAN from a transaction description.
        /// </summary>
        public static void ExtractNumbers(string text, out List<string> cards, out List<string> ibans)
        {
            // Each list ends with at most one entry, the first match. Both lists are empty, never
            // null, when nothing matches.
            cards = new List<string>();
            ibans = new List<string>();

            var cardMatch = FromCardRegex.Match(text);
            if (cardMatch.Success)
                cards.Add(cardMatch.Groups[1].Value);

            var ibanMatch = FromIbanRegex.Match(text);
            if (ibanMatch.Success)
                ibans.Add(ibanMatch.Groups[1].Value.ToUpper());
        }

        /// <summary>
        /// Covers active SubSb records with a main card, a main IBAN or any extra values. Main and
        /// extra numbers all map to the same SubSb, and when two SubSbs share a number the first
        /// one listed keeps it.
        /// </summary>
        public static SubSbIndex BuildSubSbIndex()
        {
            var index = new SubSbIndex();
            var items = CKernelMgr.SubSbFactory.GetList(Condition.GetActiveCondition()).Cast<CSubSb>();
            var allDetails = items?.Where(item => !CalrenorOther.Empty(item.BDCNO) || !CalrenorOther.Empty(item.IBNO) || !CalrenorOther.Empty(item.ExtraVals)).ToList();

            foreach (var sub in allDetails)
            {
                AddIfValid(index.CardMap, sub.BDCNO, sub);
                // Extra numbers are stored as one ';'-joined string; empty segments are dropped.
                foreach (var card in (sub.ExtraValsObject?["BDCNs"] ?? "").ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    AddIfValid(index.CardMap, card, sub);

                AddIfValid(index.IbanMap, sub.IBNO, sub);
                foreach (var iban in (sub.ExtraValsObject?["IBNOs"] ?? "").ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    AddIfValid(index.IbanMap, iban, sub);
            }

            return index;
        }

        public static void AddIfValid(Dictionary<string, CSubSb> map, string key, CSubSb subSb)
        {
            if (CalrenorOther.Empty(key))
                return;

            // Keys are normalized by trimming, removing dashes and spaces and upper-casing, e.g. "
            // ir12-34 " becomes "IR1234". A duplicate key keeps its first SubSb.
            key = key.Trim().Replace("-", "").Replace(" ", "").ToUpper();

            if (!map.ContainsKey(key))
                map.Add(key, subSb);
        }
    }

    /// <summary>
    /// Maintains fast lookup tables for SubSb by BDCN and IBAN.
    /// </summary>
    public class SubSbIndex
    {
        public Dictionary<string, CSubSb> CardMap = new Dictionary<string, CSubSb>();
        public Dictionary<string, CSubSb> IbanMap = new Dictionary<string, CSubSb>();
    }

    /// <summary>
    /// Carries the card or IBAN found for one SubSb from the scan to the confirm-and-save step. A
    /// non-empty Card takes precedence over Iban in both steps.
    /// </summary>
    public class CardIbanInfo
    {
        public string Card { get; set; }
        public string Iban { get; set; }
        public string Name { get; set; }
        public CardIbanInfo(string card, string iban, string name)
        {
            Card = card;
            Iban = iban;
            Name = name;
        }
    }
}
