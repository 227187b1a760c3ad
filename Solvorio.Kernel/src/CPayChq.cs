/*
 * Specialises the cheque for the paying side. Bank, branch, account and sub-ledger are read from
 * the attached cheque deck, so writes to those properties are ignored, and the printed number is
 * the deck prefix plus DocNo. OfferDocNo proposes the next free number from the deck, and
 * AddGenLdItems produces the ledger lines for the payment. GetPayChqWithLastEventAsync loads paid
 * cheques and, for a cut-off date, recomputes each status from the latest cancel or draw event on
 * or before that date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Resource;
using NHibernate;

#pragma warning disable S3442, S2094, S3457, S6963

namespace Solvorio.Kernel
{

    public class CPayChq : CChq
    {
        public override CRcvPayDoc Clone()
        {
            // Shallow copy: the clone shares ChqDeck, GenericDoc and other references with the
            // source.
            return (CPayChq)base.MemberwiseClone();
        }

        public override bool IsCollectable
        {
            get { return base.IsCollectable; }
        }

        public bool IsCancelAble
        {
            // Every status except Cancel allows cancelling.
            get { return !(Status == ERcvPayDocDueableStatus.Cancel); }
        }

        public CChqDeck ChqDeck { get; set; }
        public int ChqDeckID
        {
            get { return ChqDeck?.ID ?? 0; }
            // Setting the ID loads the deck through the persistence layer; reading gives 0 when no
            // deck is attached.
            set { ChqDeck = CPersistable.Get<CChqDeck>(value); }
        }

        public string PreChqDocNo
        {
            get
            {
                if (ChqDeck == null)
                    return "";
                return ChqDeck.PreChqDocNo;
            }
        }

        public string ChqNo
        {
            get
            {
                // For example, a deck prefix "A-" with DocNo "25" gives "A-25"; without a deck the
                // prefix is empty and ChqNo equals DocNo.
                return PreChqDocNo + DocNo;
            }
        }
        public override CSubSb SubSb
        {
            // The sub-ledger is the deck's bank account, or null without a deck. Assignments are
            // discarded here and in the bank fields below.
            get => ChqDeck?.BankAccount;
            set { /*do nothing*/}
        }

        public override string Bank
        {
            get => ChqDeck?.Bank;
            set { /*do nothing*/}
        }
        public override string Branch
        {
            get => ChqDeck?.Branch;
            set { /*do nothing*/}
        }
        public override string BranchCode
        {
            get => ChqDeck?.BranchCode;
            set { /*do nothing*/}
        }
        public override string AccountNo
        {
            get => ChqDeck?.AccountNo;
            set { /*do nothing*/}
        }

        public string GetDsc(bool withSubsb = true, bool withDate = true, bool withBank = true)
        {
            // Uses ChqNo, so the deck prefix appears. The payee, due date and account/bank/branch
            // parts are each gated by an argument, and the last two also by substrings of the
            // PayChqDsc setting.
            string dsc = "چك ".Translate() + ChqNo;
            if (withSubsb && GenericDoc.SubSb != null)
                dsc += " دروجه ".Translate() + GenericDoc.SubSb?.Name.TrimEnd(' ');
            if (withDate && CKernelMgr.Instance().PayChqDsc.Contains("Date"))
                dsc += " سررسيد ".Translate() + DueDate;
            if (withBank && CKernelMgr.Instance().PayChqDsc.Contains("AccInfo"))
                dsc += " جاري ".Translate() + AccountNo +
                        " بانك ".Translate() + Bank + " شعبه ".Translate() + Branch;
            return dsc;
        }

        public override string Dsc
        {
            get
            {
                // CustomDsc wins; otherwise the full description is built with all three parts
                // allowed.
                if (!CalrenorOther.Empty(CustomDsc))
                    return CustomDsc;
                return GetDsc();

            }
        }
        public void OfferDocNo(bool xCheckControlChqNo = true)
        {
            // A number is proposed only when a deck is attached and no number is set yet.
            // ControlChqNo must also be on, unless the argument switches that check off.
            if (ChqDeck == null || !CalrenorOther.Empty(DocNo) || (xCheckControlChqNo && !CKernelMgr.Instance().ControlChqNo))
                return;

            var firstNo = ChqDeck.GetFirstUseableChqNo(GenericDoc);

            // Cheques from the same deck already in this document push the offer past their
            // highest numeric DocNo, and non-numeric numbers count as 0. Example: first usable
            // 105, with others numbered "107" and "x", gives a maximum of 107, which is at least
            // 105, so the offer becomes 108.
            var otherChqs = GenericDoc.DocItems.OfType<CPayChq>().Where(x => x.ChqDeckID == this.ChqDeckID);
            int maxDocNo = otherChqs != null && otherChqs.Any() ?
                otherChqs.Max(x => int.TryParse(x.DocNo, out int chqNo) ? chqNo : 0) : 0;
            if (maxDocNo > 0 && maxDocNo >= firstNo)
                firstNo = maxDocNo + 1;

            // The offer is kept only when it lies within the deck's FirstNo–LastNo range;
            // otherwise DocNo stays empty.
            if (CalrenorOther.Between(firstNo, ChqDeck.FirstNo, ChqDeck.LastNo))
                DocNo = firstNo.ToString();
        }

        public override CGenLdItem[] AddGenLdItems(NHibernate.ISession s, CFinDoc doc)
        {
            try
            {
                var genLedgerItems = new List<CGenLdItem>();

                CAccount AllBankAccount = CKernelMgr.Instance().BankAccount;
                // For a day cheque, this applies when the bank account uses sub-ledgers and the
                // deck's bank account has a support account. Two lines of equal amount on opposite
                // sides then move funds from the support sub-ledger to the deck's bank account
                // ahead of the payment line.
                if (IsDayChq && AllBankAccount.HasSubSb)
                {
                    if (ChqDeck.BankAccount?.Support != null)
                    {
                        genLedgerItems.Add(doc.AddGenLdItem(s, AllBankAccount, Place, null,
                            CKernelMgr.Instance().ProjectIsRequired ? Project : null, ChqDeck.BankAccount?.Support, 0, Amount,
                            "تامين موجودي از پشتيبان جهت برداشت چك {0} {1}".Translate(DocNo,
                                GenericDoc.SubSb?.Name ?? GenericDoc.DocDescription), DocNo, 0, CurrentCurrency));
                        genLedgerItems.Add(doc.AddGenLdItem(s, AllBankAccount, Place, null,
                            CKernelMgr.Instance().ProjectIsRequired ? Project : null, ChqDeck.BankAccount, Amount, 0,
                            "تامين موجودي از پشتيبان جهت برداشت چك {0} {1}".Translate(DocNo,
                                GenericDoc.SubSb?.Name ?? GenericDoc.DocDescription), DocNo, 0, CurrentCurrency));
                    }
                }
                // The sub-ledger is the deck's bank account for day cheques and notes, otherwise
                // the document's party. The text is Dsc when Comments is empty, Comments as is
                // when it already contains DocNo, else the cheque prefix and number before
                // Comments. For example, DocNo "123" and Comments "rent" give the prefix then "123
                // rent". This item's ID is passed only when projects are required and the method
                // is a cheque.
                genLedgerItems.Add(doc.AddGenLdItem(s, Method.Account, Place, null, CKernelMgr.Instance().ProjectIsRequired ? Project : null,
                    IsDayChq || IsNote ? ChqDeck.BankAccount : GenericDoc.SubSb, 0, Amount, CalrenorOther.Empty(Comments) ? Dsc :
                    Comments.Contains(this.DocNo) ? Comments : "چك ".Translate() + DocNo + " " + Comments, DocNo,
                    CKernelMgr.Instance().ProjectIsRequired && Method.MethodType == ERcvPayMethodType.Chq ? this.ID : 0, CurrentCurrency));
                // Null results from AddGenLdItem are dropped.
                return genLedgerItems.Where(x => x != null).ToArray();
            }
            catch (Exception e)
            {
                // Any failure is rethrown with the method description prefixed to the message.
                throw new Exception("خطا در آرتيکل روش پرداخت با روش ".Translate() + MethodDsc + " : " + e.Message);
            }
        }

        public static IList<CPayChq> GetPayChqWithLastEvent(string cnd, string dateChqBook, int chqStatus)
        {
            // Blocking wrapper over the async version.
            return CalrenorOther.RunSync(() => GetPayChqWithLastEventAsync(cnd, dateChqBook, chqStatus));
        }

        public static async Task<IList<CPayChq>> GetPayChqWithLastEventAsync(string cnd, string dateChqBook, int chqStatus)
        {
            // The cut-off date is merged into the caller's condition as an upper bound on the
            // document date.
            cnd = Condition.Merge(
                cnd,
                Condition.MakeLessThanOrEqual("gd.DocDate", dateChqBook),
                true);
            // Each row is an object array: [0] is the cheque. When a date is given, [1] is the
            // DocType of its newest CPayChqEvent (highest ID) dated on or before the cut-off, or
            // null. Single quotes in the date are doubled so it stays one SQL string literal.
            var ChqsId = await CPersistable.GetListAsync<object[], CPayChq>(new QueryParam
            {
                Select = "{0}" + (CalrenorOther.Empty(dateChqBook) ? "" : ",\r\n                (select ceeg.DocType from CPayChqEvent cee left join cee.GenericDoc ceeg where cee.Chq.ID = {0}.ID And ceeg.DocDate <= '" + dateChqBook.Replace("'", "''") + "' order by cee.ID desc take 1) as ceeID"),
                Join = "left join {0}.GenericDoc gd",
                Condition = cnd
            });

            long AccountOfBankTree = CKernelMgr.Instance().BankAccount.Code;
            List<CPayChq> pcs = new List<CPayChq>();
            if (!CalrenorOther.Empty(dateChqBook))
            {
                foreach (object[] ChqIDs in ChqsId)
                {
                    var pc = (CPayChq)ChqIDs[0];
                    pc.DateChqBook = dateChqBook;
                    // Cheques posted to the bank account tree keep their stored status. Others
                    // take the status of their last event, prefixed with "C" to match the
                    // GetChqStatus names, or of their own document type when no event exists.
                    if (pc.Method.AccountCode != AccountOfBankTree)
                    {
                        string checkEvent = ChqIDs[1] != null ? "C" + CalrenorOther.GetStringArrayValue(ChqIDs, 1) : pc.GenericDoc.DocType;
                        pc.Status = pc.GetChqStatus(checkEvent);
                    }
                    // A cheque is kept when chqStatus is 0 or shares at least one bit with the
                    // cheque's status value.
                    var Chq = (Int32)(pc.Status) & chqStatus;
                    if (chqStatus == 0 || Chq != 0)
                        pcs.Add(pc);
                }
            }
            return pcs;
        }

        /// <summary>
        /// Hides the base mapping for paid cheques: only cancel (Cancel) and draw (Collect) are
        /// recognised, the statuses those events store on the cheque.
        /// </summary>
        public ERcvPayDocDueableStatus GetChqStatus(string Doctype)
        {
            // Any other name, including the transfer, reject and collect names the base class
            // maps, yields InCash.
            ERcvPayDocDueableStatus s = ERcvPayDocDueableStatus.InCash;
            if (Doctype == "CChqCancel") s = ERcvPayDocDueableStatus.Cancel;
            if (Doctype == "CChqDraw") s = ERcvPayDocDueableStatus.Collect;

            return s;
        }
    }
}
