/*
 * Holds the treasury settings and the cheque queries of the kernel manager. Each setting reads and
 * writes a named entry through Param. The object-valued settings throw a translated error when the
 * referenced record is not configured, and their setters store 0 when given null. The cheque
 * queries merge a side mask, a method-type mask, the caller's condition, the user condition and a
 * doc-kind condition, then load through CPersistable, and each synchronous method blocks on its
 * async twin through RunSync. A factory builds receipt and payment items from registered types,
 * event methods find or delete a cheque's latest event inside one DB session, and the confirm and
 * observe wrappers forward to the status-step methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Resource;
using Solvorio.AccessControl;
using Solvorio.Common;
using NHibernate.Criterion;
using NHibernate;

using Solvorio.Messenger;
using Newtonsoft.Json;
using Antlr.Runtime;
using System.Windows.Forms;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
	{
        /// <summary>
        /// Bank subsidiary group header, resolved from the ID stored under BankSubSbGroup_ID; a
        /// caller reading it must expect an exception rather than null when the setting is absent.
        /// </summary>
        public CSubSb BankSubSbGroup
        {
            get
            {
                // The lookup goes by ID, so a cleared setting (stored as 0) lands in the throw
                // below.
                CSubSb bankSubSbGroup = CPersistable.Get<CSubSb>(BankSubSbGroupID);
                if (bankSubSbGroup == null)
                    throw new Exception("در تنظيمات سر گروه تفصيلي حسابهاي بانكي را مشخص نماييد.".Translate());

                return bankSubSbGroup;
            }
            set
            {
                // Writes through BankSubSbGroupID, so the object and the ID property always share
                // one Param entry.
                this.BankSubSbGroupID = (value == null) ? 0 : value.ID;
            }
        }

        /// <summary>
        /// Raw ID behind BankSubSbGroup; the key BankSubSbGroup_ID is the only link between the two
        /// properties, so changing it here alone breaks the getter above.
        /// </summary>
        public int BankSubSbGroupID
        {
            get
            {
                return Param.GetIntParam("BankSubSbGroup_ID");
            }
            set
            {
                Param.SetParam("BankSubSbGroup_ID", value.ToString());
            }
        }

        #region BaseInfo
        /// <summary>
        /// Static, unlike the bank and cash groups, and it does not throw: whatever
        /// CPersistable.Get returns for the stored ID is passed on unchecked.
        /// </summary>
        public static CSubSb PersonSubSbGroup
        {
            get
            {
                return CPersistable.Get<CSubSb>(PersonSubSbGroupID);
            }
            set
            {
                PersonSubSbGroupID = (value == null) ? 0 : value.ID;
            }
        }

        public static int PersonSubSbGroupID
        {
            get
            {
                return Param.GetIntParam("PersonSubSbGroupID");
            }
            set
            {
                Param.SetParam("PersonSubSbGroupID", value.ToString());
            }
        }
        #endregion

        #region Chq BaseInfo
        /// <summary>
        /// Read-only flag; any stored integer above 0 turns it on, and 0 or a negative value turns
        /// it off.
        /// </summary>
        public bool ControlChqNo
        {
            get
            {
                return Param.GetIntParam("ControlChqNo") > 0;
            }
        }

        public string RcvChqDsc
        {
            get
            {
                // The coalesce turns a missing entry into an empty string, so callers never see
                // null.
                return Param.GetParam("RcvChqDsc") ?? "";
            }
            set
            {
                Param.SetParam("RcvChqDsc", value);
            }
        }

        public string PayChqDsc
        {
            get
            {
                return Param.GetParam("PayChqDsc") ?? "";
            }
            set
            {
                Param.SetParam("PayChqDsc", value);
            }
        }

        /// <summary>
        /// Stored as the enum's integer. An empty or missing entry reads as None, and any other
        /// text must parse as an int or int.Parse throws.
        /// </summary>
        public EPayChqCtrl PayChqCtrl
        {
            get
            {
                string strPayChqCtrl = Param.GetParam("PayChqCtrl") ?? "";
                if (strPayChqCtrl.Empty())
                    return EPayChqCtrl.None;

                return (EPayChqCtrl)int.Parse(strPayChqCtrl);
            }
            set
            {
                Param.SetParam("PayChqCtrl", ((int)value).ToString());
            }
        }
        #endregion

        #region Cash Box
        /// <summary>
        /// Same pattern as BankSubSbGroup, keyed on CashSubSbGroup_ID, with its own translated
        /// error when unset.
        /// </summary>
        public CSubSb CashSubSbGroup
        {
            get
            {
                CSubSb cashSubSbGroup = CPersistable.Get<CSubSb>(CashSubSbGroupID);
                if (cashSubSbGroup == null)
                    throw new Exception("در تنظيمات سر گروه تفصيلي صندوقها را مشخص نماييد.".Translate());

                return cashSubSbGroup;
            }
            set
            {
                CashSubSbGroupID = (value == null) ? 0 : value.ID;
            }
        }

        public int CashSubSbGroupID
        {
            get
            {
                return Param.GetIntParam("CashSubSbGroup_ID");
            }
            set
            {
                Param.SetParam("CashSubSbGroup_ID", value.ToString());
            }
        }

        /// <summary>
        /// Unlike the subsidiary groups, the account is read through GetCachedParam under the key
        /// CashAccount. CashAccountID writes that same key, so both properties view one entry.
        /// </summary>
        public CAccount CashAccount
        {
            get
            {
                CAccount cashAccount = Param.GetCachedParam<CAccount>("CashAccount");
                if (cashAccount == null)
                    throw new Exception("در تنظيمات حساب صندوق را مشخص نماييد.".Translate());

                return cashAccount;
            }
            set
            {
                CashAccountID = (value == null) ? 0 : value.ID;
            }
        }

        public int CashAccountID
        {
            get
            {
                return Param.GetIntParam("CashAccount");
            }
            set
            {
                Param.SetParam("CashAccount", value.ToString());
            }
        }

        /// <summary>
        /// Same shape as CashAccount, keyed on BankAccount; it throws its own translated error when
        /// the entry resolves to nothing.
        /// </summary>
        public CAccount BankAccount
        {
            get
            {
                CAccount cashAccount = Param.GetCachedParam<CAccount>("BankAccount");
                if (cashAccount == null)
                    throw new Exception("در تنظيمات حساب بانكي را مشخص نماييد.".Translate());

                return cashAccount;
            }
            set
            {
                BankAccountID = (value == null) ? 0 : value.ID;
            }
        }

        public int BankAccountID
        {
            get
            {
                return Param.GetIntParam("BankAccount");
            }
            set
            {
                Param.SetParam("BankAccount", value.ToString());
            }
        }
        #endregion

        #region General
        /// <summary>
        /// Stored value 2 maps to None and 1 to Warrning. Any other number, including 0, maps to
        /// Error, so an unknown value falls to the strictest mode.
        /// </summary>
        public ERcvPayDocNoCtrl RcvPayDocNoCtrl
        {
            get
            {
                int ctrl = Param.GetIntParam("RcvPayDocNoCtrl");
                switch (ctrl)
                {
                    case 2:
                        return ERcvPayDocNoCtrl.None;
                    case 1:
                        return ERcvPayDocNoCtrl.Warrning;
                    default: // 0 
                        return ERcvPayDocNoCtrl.Error;
                }
            }
            set
            {
                // The setter writes the enum's own integer, so a value read back only matches when
                // those integers line up with the switch above.
                Param.SetParam("RcvPayDocNoCtrl", ((int)value).ToString());
            }
        }

        /// <summary>
        /// Account used for documents in the collecting state, under key CollectingAccount. It
        /// throws when unset, like the other account settings.
        /// </summary>
        public CAccount CollectingAccount
        {
            get
            {
                CAccount account = Param.GetCachedParam<CAccount>("CollectingAccount");
                if (account == null)
                    throw new Exception("در تنظيمات حساب اسناد در جريان وصول را مشخص نماييد.".Translate());

                return account;
            }
            set
            {
                CollectingAccountID = (value == null) ? 0 : value.ID;
            }
        }
        public int CollectingAccountID
        {
            get
            {
                return Param.GetIntParam("CollectingAccount");
            }
            set
            {
                Param.SetParam("CollectingAccount", value.ToString());
            }
        }

        /// <summary>
        /// Boolean settings are stored as 1 or 0. On read, any value above 0 counts as true.
        /// </summary>
        public bool UseReverseGenldItemForDocItem
        {
            get
            {
                return Param.GetIntParam("UseReverseGenldItemForDocItem") > 0;
            }
            set
            {
                Param.SetParam("UseReverseGenldItemForDocItem", value ? "1" : "0");
            }
        }

        public bool TaxRateGrouping
        {
            get
            {
                return Param.GetIntParam("TaxRateGrouping") > 0;
            }
            set
            {
                Param.SetParam("TaxRateGrouping", value ? "1" : "0");
            }
        }

        /// <summary>
        /// The getter and ReciveableAccountID share the key AccResiveAbleID; the key's spelling
        /// must stay as it is to keep reading existing settings.
        /// </summary>
        public CAccount ReciveableAccount
        {
            get
            {
                CAccount account = Param.GetCachedParam<CAccount>("AccResiveAbleID");
                if (account == null)
                    throw new Exception("در تنظيمات حساب دريافتني را مشخص نماييد.".Translate());

                return account;
            }
            set
            {
                ReciveableAccountID = (value == null) ? 0 : value.ID;
            }
        }
        public int ReciveableAccountID
        {
            get
            {
                return Param.GetIntParam("AccResiveAbleID");
            }
            set
            {
                Param.SetParam("AccResiveAbleID", value.ToString());
            }
        }

        public CAccount ReciveableDocAccount
        {
            get
            {
                CAccount account = Param.GetCachedParam<CAccount>("AccDocResiveAbleID");
                if (account == null)
                    throw new Exception("در تنظيمات حساب اسناد دريافتني را مشخص نماييد.".Translate());

                return account;
            }
            set
            {
                ReciveableDocAccountID = (value == null) ? 0 : value.ID;
            }
        }
        public int ReciveableDocAccountID
        {
            get
            {
                return Param.GetIntParam("AccDocResiveAbleID");
            }
            set
            {
                Param.SetParam("AccDocResiveAbleID", value.ToString());
            }
        }

        public CAccount PayableAccount
        {
            get
            {
                CAccount account = Param.GetCachedParam<CAccount>("AccPayAbleID");
                if (account == null)
                    throw new Exception("در تنظيمات حساب پرداختني را مشخص نماييد.".Translate());

                return account;
            }
            set
            {
                PayableAccountID = (value == null) ? 0 : value.ID;
            }
        }
        public int PayableAccountID
        {
            get
            {
                return Param.GetIntParam("AccPayAbleID");
            }
            set
            {
                Param.SetParam("AccPayAbleID", value.ToString());
            }
        }

        /// <summary>
        /// Keyed on PayableDocAccountID, the same string as the ID property's name, unlike the
        /// receivable keys.
        /// </summary>
        public CAccount PayableDocAccount
        {
            get
            {
                CAccount account = Param.GetCachedParam<CAccount>("PayableDocAccountID");
                if (account == null)
                    throw new Exception("در تنظيمات حساب اسناد پرداختني را مشخص نماييد.".Translate());

                return account;
            }
            set
            {
                PayableDocAccountID = (value == null) ? 0 : value.ID;
            }
        }
        public int PayableDocAccountID
        {
            get
            {
                return Param.GetIntParam("PayableDocAccountID");
            }
            set
            {
                Param.SetParam("PayableDocAccountID", value.ToString());
            }
        }

        /// <summary>
        /// Account for cancelled cheques, under key CanceledChqAccount. It throws when unset, like
        /// the other account settings.
        /// </summary>
        public CAccount CanceledChqAccount
        {
            get
            {
                CAccount account = Param.GetCachedParam<CAccount>("CanceledChqAccount");
                if (account == null)
                    throw new Exception("در تنظيمات حساب چك\u200Cهاي ابطالي را مشخص نماييد.".Translate());

                return account;
            }
            set
            {
                CanceledChqAccountID = (value == null) ? 0 : value.ID;
            }
        }
        public int CanceledChqAccountID
        {
            get
            {
                return Param.GetIntParam("CanceledChqAccount");
            }
            set
            {
                Param.SetParam("CanceledChqAccount", value.ToString());
            }
        }

        /// <summary>
        /// Plain auto-property: not stored through Param, so it lasts only for this instance and
        /// resets to false.
        /// </summary>
        public bool AllowDraftChqForSpend { get; set; }
        #endregion

        #region Chq
        public static IList<CChq> GetRcvChqWithLastEvent(string cnd, int chqStatus, string dateChqBook)
        {
            // Blocks the caller until the async query finishes.
            return CalrenorOther.RunSync(() => GetRcvChqWithLastEventAsync(cnd, chqStatus, dateChqBook));
        }

        /// <summary>
        /// Receive-side cheques, optionally as they stood on the date dateChqBook. The status is
        /// recomputed from events up to that date, results are filtered by the bit mask chqStatus
        /// (0 means no filter), and each cheque gets a ChqEventInfo text.
        /// </summary>
        public static async Task<IList<CChq>> GetRcvChqWithLastEventAsync(string cnd, int chqStatus, string dateChqBook)
        {
            // Keeps receive-side cheque methods only and limits them to documents dated on or
            // before dateChqBook.
            cnd = Condition.Merge(
                 Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Rcv),
                 Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.Chq),
                 cnd,
                Condition.MakeLessThanOrEqual("gd.DocDate", dateChqBook));
            // The user condition is added only when the caller's text does not already contain it.
            // Both use the gd alias that the Join below introduces.
            cnd = Condition.MergeIfNotContains(cnd, CGenericDoc.UserCondition("gd"))
                            .AddDocKindCondition("gd.DocKind");
            // Row layout: [0] the cheque; [1] the subsidiary name on its latest receive event;
            // [2], [3], [4] the subsidiary, date and number of the document of its latest spend
            // record. When a date is given there are two more: [5] the doc type of the latest
            // event dated on or before it, and [6] the latest spend record ID on or before it.
            // Quotes in the date are doubled so it stays one literal.
            var lst = await CPersistable.GetListAsync<object[], CChq>(new QueryParam
            {
                Select = "{0}," +
                         @"
                (select ce.SubSb.Name from CRcvChqEvent ce where ce.ID=(select max(cee.ID) from CRcvChqEvent cee where cee.Chq.ID={0}.ID)) as ceSubsbName, 
                (select sp.GenericDoc.SubSb.Name from CSpentChq sp where sp.ID=(select max(spp.ID) from CSpentChq spp where spp.RcvChq.ID={0}.ID)) as spSubsbName,
                (select sp.GenericDoc.DocDate from CSpentChq sp where sp.ID=(select max(spp.ID) from CSpentChq spp where spp.RcvChq.ID={0}.ID)) as spDocDate,
                (select sp.GenericDoc.DocNo from CSpentChq sp where sp.ID=(select max(spp.ID) from CSpentChq spp where spp.RcvChq.ID={0}.ID)) as spDocNo" +
                         (dateChqBook.Empty() ? "" : (@",
                (select ceeg.DocType from CRcvChqEvent cee left join cee.GenericDoc ceeg where cee.Chq.ID = {0}.ID And ceeg.DocDate <= '" + dateChqBook.Replace("'", "''") + @"' order by cee.ID desc take 1) as ceeID ,
                (select max(spp.ID) from CSpentChq spp  where spp.RcvChq.ID={0}.ID And spp.GenericDoc.DocDate <= '" + dateChqBook.Replace("'", "''") + @"') as spChqEvent")),
                Join = "left join {0}.GenericDoc gd",
                Condition = cnd
            }, false);
            // Columns [5] and [6] exist only when a date is given, and the code reads them only
            // under that same test.
            IList<CChq> chqEventList = new List<CChq>();
            foreach (var a in lst)
            {
                CChq chq = (CChq)a[0];
                string chqInfo = "";
                // Stamped on every row, even an empty date, so later event lookups for this cheque
                // use the same cut-off.
                chq.DateChqBook = dateChqBook;
                //چنانچه تاریخ بروزرسانی شده باشد وضعیت را براساس تاریخ بروزرسانی محاسبه نماید
                if (!dateChqBook.Empty())
                {
                    // A spend record dated on or before the cut-off outranks any event, so the
                    // cheque counts as spent as of that date.
                    if(a[6] != null)
                    {
                        chq.Status = ERcvPayDocDueableStatus.Spend;
                    }
                    else
                    {
                        // With an event in range, its doc type is prefixed with C; with none, the
                        // cheque's own document type decides the status through GetChqStatus.
                        string cmd = a[5] != null ? "C" + a.GetStringArrayValue(5) : chq.GenericDoc.DocType;
                        chq.Status = chq.GetChqStatus(cmd);
                    }
                    
                }

                //اگر فیلتر هم داشت فیلتر اعمال شود
                if (dateChqBook.Empty() || chqStatus == 0 || (chqStatus & (int)chq.Status) != 0)
                {
                    // Runs only for rows kept by the filter above. With no date, every row passes;
                    // otherwise a non-zero mask keeps only statuses whose bit it shares. Transfer
                    // and Collect show the latest event's subsidiary name.
                    if ((chq.Status == ERcvPayDocDueableStatus.Transfer || chq.Status == ERcvPayDocDueableStatus.Collect))
                    {
                        chqInfo = (chq.Status == ERcvPayDocDueableStatus.Transfer ? "واگذار به ".Translate() : "وصول از ".Translate()) + a[1]?.ToString();
                    }
                    //اگر رسید پرداخت وجود داشت
                    else if (chq.Status == ERcvPayDocDueableStatus.Spend)
                    {
                        // Format arguments go as name [2], number [4], date [3], matching the
                        // order of the placeholders in the text.
                        chqInfo = "واگذار به {0} طي رسيد پرداخت {1} مورخ {2}".Translate(a[2], a[4], a[3]);
                    }
                    // در غیر اینصورت اطلاعات بانک نمایش داده شود
                    else
                    {
                        // Cheques not transferred, collected or spent show their bank, branch,
                        // branch code and account number.
                        chqInfo = "بانك:{0} شعبه:{1} كد:{2} شماره حساب:{3}".Translate(chq.Bank, chq.Branch, chq.BranchCode, chq.AccountNo);
                    }
                    chq.ChqEventInfo = chqInfo;
                    chqEventList.Add(chq);
                }
            }
            return chqEventList;
        }

        /// <summary>
        /// Blocks on GetRcvChqAsync.
        /// </summary>
        public IList<ViewModel> GetRcvChq(string cnd)
        {
            return CalrenorOther.RunSync(() => GetRcvChqAsync(cnd));
        }

        /// <summary>
        /// Lighter receive-cheque list returned as ViewModel projections, newest due date first,
        /// with no date cut-off or event text.
        /// </summary>
        public async Task<IList<ViewModel>> GetRcvChqAsync(string cnd)
        {
            cnd = Condition.Merge(
                 Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Rcv),
                 Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.Chq),
                 cnd);
            cnd = Condition.MergeIfNotContains(cnd, CGenericDoc.UserCondition("{0}.GenericDoc"))
                            .AddDocKindCondition("{0}.GenericDoc.DocKind");
            // The Bank column joins bank and branch with isnull, so a missing part yields an empty
            // piece instead of a null column.
            var chqList = await CPersistable.GetListAsync<ViewModel, CChq>(new QueryParam
            {
                Select = @"
                        {0}.ID as ID,
                        {0}.DueDate as DueDate, 
                        {0}.Amount as Amount, 
                        s.Name as SubSbName, 
                        {0}.Comments as Comments, 
                        {0}.DocNo as DocNo, 
                        isnull({0}.Bank,'') +' '+ isnull({0}.Branch ,'') as Bank 
                        ",
                Join = "left join {0}.GenericDoc g left join g.SubSb s",
                Condition = cnd + " Order By {0}.DueDate Desc",
            }, true);
            // Every row's Selected is reset to false through dynamic. The projected ViewModel must
            // accept that member, or the assignment fails at run time.
            if (chqList != null && chqList.Any())
            {
                foreach (dynamic chq in chqList)
                {
                    chq.Selected = false;
                }
            }
            return chqList;
        }

        /// <summary>
        /// Blocks on GetPayChqAsync with the same arguments.
        /// </summary>
        public IList<CPayChq> GetPayChq(string cnd, string dateChqBook = null, int chqStatus = 0)
        {
            return CalrenorOther.RunSync(() => GetPayChqAsync(cnd, dateChqBook, chqStatus));
        }

        /// <summary>
        /// Pay-side counterpart of the receive queries. With a date it goes to
        /// CPayChq.GetPayChqWithLastEventAsync, which gets the status mask. Without one, chqStatus
        /// is ignored and a plain list ordered by due date descending comes back.
        /// </summary>
        public async Task<IList<CPayChq>> GetPayChqAsync(string cnd, string dateChqBook = null, int chqStatus = 0)
        {
            cnd = Condition.Merge(
                 Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Pay),
                 Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.Chq),
                 cnd);
            cnd = Condition.MergeIfNotContains(cnd, CGenericDoc.UserCondition("{0}.GenericDoc"))
                            .AddDocKindCondition("{0}.GenericDoc.DocKind");
            if (!dateChqBook.Empty())
            {
                return await CPayChq.GetPayChqWithLastEventAsync(cnd, dateChqBook, chqStatus);
            }
            return await CPayChq.GetListAsync<CPayChq>(cnd + " Order By {0}.DueDate Desc", false);
        }
        #endregion

        /// <summary>
        /// Total amount of received cheques for a person whose status shares a bit with xChqStatus.
        /// A null or unsaved person returns 0 without a query.
        /// </summary>
        public double GetPersonRcvChqAmount(IPerson xPerson, int xChqStatus)
        {
            if (xPerson == null || xPerson.IsNew)
                return 0;

            QueryParam qp = new QueryParam();
            qp.Select = "sum({0}.Amount)";
            qp.Condition = Condition.Merge(
                Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Rcv),
                Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.Chq),
                Condition.MakeNumeric("{0}.SubSb", xPerson.ID),
                Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status", xChqStatus));

            return Convert.ToDouble(CPersistable.Get<double?, CRcvPayDocDueable>(qp));
        }

        public IList<CChqDeck> GetChqDecks(EChqDeckStatus xStatus)
        {
            // Matches decks whose Status equals the enum's integer exactly, not as a bit mask.
            return GetChqDecks(Condition.MakeNumeric("{0}.Status", (int)xStatus));
        }

        public IList<CChqDeck> GetChqDecks(string cnd = "")
        {
            return CChqDeck.GetList<CChqDeck>(cnd, true);
        }

        /// <summary>
        /// Registers the business types for one method type: index 0 holds the receive type and
        /// index 1 the pay type, the order GetRcvPayDocBizType reads them in.
        /// </summary>
        public void RegisterRcvPayDocBizMethod(ERcvPayMethodType methodType, System.Type bizRcvType, System.Type bizPayType)
        {
            rcvPayDocBizTypes.Add(methodType, new System.Type[] { bizRcvType, bizPayType });
        }

        public void RegisterRcvPayDocUIMethod(ERcvPayMethodType methodType, System.Type uiRcvType, System.Type uiPayType)
        {
            // Same layout as the business registry, index 0 receive and index 1 pay, kept in its
            // own table.
            rcvPayDocUITypes.Add(methodType, new System.Type[] { uiRcvType, uiPayType });
        }

        /// <summary>
        /// The business type registered for the method on the receive or the pay side.
        /// </summary>
        public System.Type GetRcvPayDocBizType(ERcvPayMethodType methodType, bool isRcv)
        {
            return rcvPayDocBizTypes[methodType][isRcv ? 0 : 1];
        }

        /// <summary>
        /// Builds a receipt or payment item of the type registered for the method and side. It sets
        /// the starting status: a pay cheque is drawn (Collect) at once when it is a day cheque and
        /// paid (InCash) otherwise, and a received cheque starts InCash. Reciever is filled only
        /// on the pay side.
        /// </summary>
        public CRcvPayDoc RcvPayDocFactory(IFinDoc xRcvPay, CRcvPayMethod xMethod)
        {
            bool isRcv = xMethod?.IsRcv ?? false;
            // The registered type is built with Activator.CreateInstance, so it needs a public
            // parameterless constructor, and it must derive from CRcvPayDoc or the cast throws.
            CRcvPayDoc retVal = (CRcvPayDoc)Activator.CreateInstance(GetRcvPayDocBizType(xMethod.MethodType, isRcv));
            retVal.Method = xMethod;
            retVal.GenericDoc = xRcvPay.GenericDoc;

            CPayChq payChq = retVal as CPayChq;
            // The pay-cheque test runs first, so a type that is both CPayChq and CChq gets the pay
            // rule. IsDayChq is read on the fresh instance, before any caller sets fields.
            if (payChq != null)
                payChq.Status = (payChq.IsDayChq ? ERcvPayDocDueableStatus.Collect : ERcvPayDocDueableStatus.InCash);
            else
            {
                CChq chq = retVal as CChq;
                if (chq != null)
                    chq.Status = ERcvPayDocDueableStatus.InCash;
            }
            CRcvPayDocDueable dueable = retVal as CRcvPayDocDueable;
            if (dueable != null)
            {
                // Any dueable item starts as not delivered, whichever side it is on.
                dueable.WasDelivered = false;

                if (!isRcv)
                    dueable.Reciever = xRcvPay?.SubSb?.NameWithPayInfo ?? "";
            }

            // The method's subsidiary is copied only when its account takes subsidiaries and the
            // method names one; otherwise SubSb keeps the new instance's value.
            if (xMethod.Account != null && xMethod.Account.HasSubSb) 
            {
                if (xMethod.SubSb != null)
                {
                    retVal.SubSb = xMethod.SubSb;
                }
            }
            // The place comes from the kernel singleton's DefaultPlace, not from this instance.
            retVal.Place = CKernelMgr.Instance().DefaultPlace;
            return retVal;
        }

        public IFinDoc GetLastRcvEventDoc(CChq chq, bool excludeFinDoc = false)
        {
            if (chq != null)
            {
                // Opens a DB session only for a non-null cheque and runs the session overload
                // inside it.
                return CalrenorOther.RunWithDBSession(dbs =>
                {
                    return GetLastRcvEventDoc(chq, dbs, excludeFinDoc);
                });
            }

            return null;
        }
        
        /// <summary>
        /// Returns the document of the cheque's latest event up to its DateChqBook. A spend
        /// document comes first, then the newest receive event by ID, and finally the cheque's own
        /// parent document unless excludeFinDoc is set. A null or unsaved cheque yields null.
        /// </summary>
        public IFinDoc GetLastRcvEventDoc(CChq chq, DBSession dbs, bool excludeFinDoc = false)
        {
            if (chq == null || chq.IsNew)
                return null;

            chq.DateChqBook = chq.DateChqBook ?? ""; //اگر اصلا فیلد تاریخ بروزرسانی ارسال نشده باشد تاریخ بروزرسانی باشد 

            // A spend record is looked up only when the status is Spend.
            CGenericDoc spendChqDoc = chq.Status == ERcvPayDocDueableStatus.Spend
            ? CSpentChq.Get(dbs, chq).GenericDoc : null; // سند پرداخت چک
            //اگر سند پرداخت همراه بود چنانچه تاریخ بروزرسانی وارد نشده باشد یا تاریخ سند پرداخت کوچکتر یا مساوی تاریخ بروزرسانی بود سند را برگرداند
            if (spendChqDoc != null)
            {
                // Dates are compared as strings, which relies on a fixed-width format whose text
                // order matches date order. For example, a spend dated after the cut-off is
                // skipped and the receive events are searched instead.
                if (!chq.DateChqBook.ValidDate() || spendChqDoc?.DocDate.CompareTo(chq.DateChqBook) <= 0)
                {
                    spendChqDoc.LoadParentDoc(dbs);
                    return spendChqDoc.ParentDoc;
                }
            }

            // Newest event by ID among those whose document date is on or before the cut-off.
            CRcvChqEvent retEvent = chq == null || chq.IsNew ? null : CPersistable.GetX<CRcvChqEvent>(dbs, new QueryParam
            {
                Condition = Condition.Merge(Condition.MakeNumeric("{0}.Chq", chq.ID),
                                            Condition.MakeLessThanOrEqual("{0}.GenericDoc.DocDate", chq.DateChqBook), true)
                                            +" order by {0}.ID desc",
            });

            if (retEvent != null)
                return retEvent;

            // Falls back to the parent of the cheque's own document, the one that received it.
            if (!excludeFinDoc)
                return chq.GenericDoc.LoadParentDoc(dbs, false, true);

            return null;
        }
        /// <summary>
        /// Deletes the cheque's latest receive event in a single transaction. Only a CRcvChqEvent
        /// can be removed here; any other document raises a translated error that names it.
        /// </summary>
        public void CancelLastRcvEvent(CChq chq)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                // excludeFinDoc is true, so the receiving document itself is never offered for
                // deletion, and a cheque with no event gets null.
                var doc = GetLastRcvEventDoc(chq, dbs, true); // می باید وجود داشته باشد
                if (doc == null)
                    throw new Exception("برگشت عمليات ممكن نيست زيرا مستند مربوط به آخرين عمليات از طريق برگشت عمليات قابل حذف نمي باشد.".Translate());

                if (doc is CRcvChqEvent)
                {
                    doc.Delete(dbs);
                    dbs.Commit();
                }
                else
                    throw new Exception("براي حذف {0} از فهرست مربوطه استفاده نماييد".Translate(doc.DocDescriptionDate));
            }
            finally
            {
                // Rollback in finally runs on every exit, so a throw after the lookup leaves
                // nothing deleted; on success it runs after Commit.
                dbs.Rollback();
            }
        }

        /// <summary>
        /// Opens a DB session for a non-null cheque and defers to the session overload.
        /// </summary>
        public IFinDoc GetLastPayEvent(CPayChq chq, bool excludeFinDoc = false)
        {
            if (chq != null)
            {
                return CalrenorOther.RunWithDBSession(dbs =>
                {
                    return GetLastPayEvent(chq, dbs, excludeFinDoc);
                });
            }

            return null;
        }

        /// <summary>
        /// Pay-side version of the receive lookup without the spend step: the newest pay event by
        /// ID dated on or before the cheque's DateChqBook, else the parent of its own document
        /// unless excluded.
        /// </summary>
        public IFinDoc GetLastPayEvent(CPayChq chq, DBSession xDbs, bool excludeFinDoc = false)
        {
            CPayChqEvent retEvent = chq == null || chq.IsNew ? null : CPersistable.GetX<CPayChqEvent>(xDbs, new QueryParam
            {
                Condition = Condition.Merge(Condition.MakeNumeric("{0}.Chq", chq.ID),
                                            Condition.MakeLessThanOrEqual("{0}.GenericDoc.DocDate", chq.DateChqBook), true)
                                            + " order by {0}.ID desc",
            });

            if (retEvent != null)
                return retEvent;

            if (!excludeFinDoc)
                return chq.GenericDoc.LoadParentDoc(xDbs, false, true);

            return null;
        }
        public void CancelLastPayEvent(CPayChq chq)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                // With excludeFinDoc set, the result is either a CPayChqEvent or null, so no type
                // check is needed before the delete.
                var doc = GetLastPayEvent(chq, dbs, true); // می باید وجود داشته باشد
                if (doc == null)
                    throw new Exception("برگشت عمليات ممكن نيست زيرا مستند مربوط به آخرين عمليات از طريق برگشت عمليات قابل حذف نمي باشد.".Translate());

                doc.Delete(dbs);
                dbs.Commit();
            }
            finally
            {
                // Same transaction pattern as CancelLastRcvEvent: a throw anywhere leaves the
                // delete undone.
                dbs.Rollback();
            }

        }

        /// <summary>
        /// Documents of all pay events of the cheque, latest date first. The ID is put straight
        /// into the condition, so a null cheque throws NullReferenceException.
        /// </summary>
        public IList<CGenericDoc> GetAllPayEvent(CPayChq chq)
        {
            return CPersistable.GetList<CGenericDoc, CPayChqEvent>(new QueryParam
            {
                Select = "{0}.GenericDoc",
                Condition = "{0}.Chq ="+ chq.ID + " Order By {0}.GenericDoc.DocDate Desc"
            }, false);
        }

        public void UpToConfirm(IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            // Blocks on the sessionless async version, which opens its own session.
            CalrenorOther.RunSync(()=> UpToConfirmAsync(doc, generateGenldItems, xCurrentUser));
        }

        public void UpToConfirm(NHibernate.ISession s, IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            // Uses the caller's session. It skips the null-document check and the current-user
            // default of the sessionless overload.
            CalrenorOther.RunSync(() => UpToConfirmAsync(s, doc, generateGenldItems, xCurrentUser));
        }

        /// <summary>
        /// A null document returns at once. A null user falls back to the access manager's current
        /// user before the session opens, and the work then runs in a session from
        /// DoAsyncWithDBISession.
        /// </summary>
        public async Task UpToConfirmAsync(IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;

            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;

            await CalrenorOther.DoAsyncWithDBISession(s =>
            {
                return UpToConfirmAsync(s, doc, generateGenldItems, xCurrentUser);
            });
        }

        /// <summary>
        /// Confirms the document in the caller's session (UpToConfirm in CKernelMgr.StatusSteps.cs).
        /// </summary>
        public Task UpToConfirmAsync(NHibernate.ISession s, IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            return UpToConfirm(doc, xCurrentUser, s, generateGenldItems);
        }

        /// <summary>
        /// Blocks on UpToObservedAsync without a session.
        /// </summary>
        public void UpToObserved(IFinDoc doc, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => UpToObservedAsync(doc, xCurrentUser));
        }

        public void UpToObserved(DBSession dbs, IFinDoc doc, CAppUser xCurrentUser = null)
        {
            // Unwraps the DBSession to its NHibernate session, so the observe step shares the
            // caller's transaction.
            CalrenorOther.RunSync(()=>  UpToObservedAsync(dbs.Session, doc, xCurrentUser));
        }
    }
}
