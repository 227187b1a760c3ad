/*
 * Models a cheque deck, a run of numbered sheets from FirstNo to LastNo on one bank account, and
 * answers queries about the paid cheques (CPayChq) that point to it by this deck's ID. ChqHeadItem
 * is a separate helper that totals cheque amounts and their amount-weighted durations. OnValidate
 * collects every input error instead of stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using System.Collections;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    [GetOrNew("BankAccount,DeckNo,RegisterDate", "FirstNo,PreChqDocNo", EGetOrNewConflictOptions.ThrowException, EGetOrNewMatchOptions.MatchAll)]
    public class CChqDeck : CPersistable, ILoggable
    {
        /// <summary>
        /// Comma-separated sheet numbers that are skipped when choosing the next cheque. Entries
        /// are matched as exact strings, so they must carry no spaces. Null skips nothing.
        /// </summary>
        public string IdleSheets { get; set; }

        /// <summary>
        /// Returns the sheet after the highest numeric DocNo already used in this deck, skipping
        /// idle sheets, or 0 when none is left. Gaps below that highest number are not reused.
        /// Cheques of excludeDoc are ignored so that a document being edited keeps its own number.
        /// </summary>
        public int GetFirstUseableChqNo(CGenericDoc excludeDoc)
        {
            int first;

            {
                var param = new QueryParam();
                param.Select = "0+max(convert(int, {0}.DocNo))";
                param.Condition = Condition.Merge(
                    Condition.MakeNumeric("{0}.ChqDeck", this.ID, true),
                    "IsNumeric({0}.DocNo) = 1",
                    Condition.MakeNumeric("convert(int, {0}.DocNo)", this.FirstNo, this.LastNo, true),
                    Condition.MakeNumericNotEqual("{0}.GenericDoc", excludeDoc == null ? 0 : excludeDoc.ID, true)
                    );

                // Only numeric DocNo values within FirstNo..LastNo count. With no match the result
                // is null and becomes 0.
                first = Get<Int32?, CPayChq>(param).GetValueOrDefault();
            }

            // Example: FirstNo 100 with 25 sheets (LastNo 124), highest used 110 and IdleSheets
            // "111,112" gives 113. If the highest used is 124, the result 125 exceeds LastNo and 0
            // is returned.
            first = first == 0 ? FirstNo : first + 1;

            while (first <= LastNo)
            {
                if (!(IdleSheets?.Split(',').Contains(first.ToString()) ?? false))
                {
                    break;
                }
                first++;
            }

            return first > LastNo ? 0 : first;
        }


        /// <summary>
        /// True when another cheque in this deck already has the same DocNo. An empty DocNo is
        /// never treated as used.
        /// </summary>
        public bool ChqIsUsed(CPayChq xChq)
        {
            if (xChq.DocNo.Empty()) return false;
            return Exist<CPayChq>(
                Condition.Merge(
                    Condition.MakeNumeric("{0}.ChqDeck", this.ID, true),
                    Condition.Make("{0}.DocNo", xChq.DocNo),
                    Condition.MakeNumericNotEqual("{0}", xChq.ID, true)
                )
            );
        }

        public bool UsedChqDeck()
        {
            return Exist<CPayChq>(Condition.MakeNumeric("{0}.ChqDeck", this.ID, false));
        }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            if (this.DeckNo == 0)
            {
                AddValidationException(" شماره دسته چك را وارد كنيد".Translate());
            }
            if (this.RegisterDate == "")
            {
                AddValidationException("  تاريخ صدور را وارد كنيد ".Translate());
            }
            if (this.FirstNo == 0)
            {
                AddValidationException("  شماره برگه اول را وارد كنيد".Translate());
            }
            if ((int)this.IssueCount == 0)
            {
                AddValidationException("  تعداد نسخ را وارد كنيد".Translate());
            }
        }

        public CBankAccount BankAccount { get; set; }

        public CChqConfig ChqConfig { get; set; }

        public int FirstNo { get; set; }

        /// <summary>
        /// The numeric value of IssueCount is the sheet count, so FirstNo 5001 with 50 sheets gives
        /// LastNo 5050.
        /// </summary>
        public int LastNo => (int)IssueCount + FirstNo - 1;

        public EChqDeckIssue IssueCount { get; set; }

        public string ChqDeckIssueText => ((int)this.IssueCount).ToString();

        public Int32 DeckNo { get; set; }

        //شناسه چک اولیه
        public string PreChqDocNo { get; set; }

        public String RegisterDate { get; set; }

        public EChqDeckStatus Status { get; set; }

        //-------------------- functions
        public string Bank => BankAccount?.Bank;
        public string Branch => BankAccount?.Branch;
        public string BranchCode => BankAccount?.BranchCode;
        public string AccountNo => BankAccount?.AccountNo;

        public string Dsc => "{0} {1} حساب {2} دچ {3} نوع {4}".Translate(Bank, Branch, AccountNo, this.DeckNo, ChqConfig?.NameChqCfg ?? "-");

        public string DscChq => "دسته چك {0} بانك {1} شعبه {2} حساب {3}".Translate(this.DeckNo, Bank, Branch, AccountNo);

        public int ChqConfigID
        {
            get => ChqConfig?.ID ?? 0;
            // Zero clears the configuration; any other value loads it by ID.
            set => ChqConfig = value == 0 ? null : (CChqConfig)Get(typeof(CChqConfig), value);
        }

        // ---------------------- ILoggable members
        public virtual String LogSystem { get { return "Kernel"; } }
        public virtual String LogDocTitle { get { return "دسته چک".Translate(); } }
        public String LogDocDate { get { return RegisterDate; } }
        public virtual long LogDocNo { get { return DeckNo; } }
        public override String LogDescription { get { return Dsc; } }
    }

    public class ChqHeadItem
    {
        public ChqHeadItem()
        {
            this.StartDate = CalrenorDateTime.ShamsiToday();
        }

        /// <summary>
        /// Duration is the Amount-weighted average: 10 days at 100 and 30 days at 300 give amount
        /// 400 and duration (1000 + 9000) / 400 = 25. A zero total falls back to the plain sum of
        /// durations, which avoids a division by zero.
        /// </summary>
        public static void CalcChqHead(IList<ChqHeadItem> items, out double duration, out double amount)
        {
            amount = items.Sum(i => i.Amount);
            duration = amount == 0 ? items.Sum(i => i.Duration) : items.Sum(i => i.Duration * i.Amount) / amount;
        }

        public String StartDate
        {
            get;
            set;
        }

        public String EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// Days from StartDate to EndDate after S2M conversion. An empty date, or an end before the
        /// start, gives 0.
        /// </summary>
        public double Duration
        {
            get
            {
                if (this.StartDate.Empty() || this.EndDate.Empty()) return 0;

                var days = (this.EndDate.S2M() - this.StartDate.S2M()).TotalDays;

                return days < 0 ? 0 : days;
            }
        }

        public double Amount
        {
            get;
            set;
        }
    }
}
