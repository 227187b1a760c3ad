/*
 * Defines a wage base item: a stored definition of one value column in EmployeeCycle, with its
 * type, limits, bill display group and a unique Latin variable name (VarName). Static helpers look
 * items up by trimmed VarName, each through its own short-lived DBSession. AddIfNew builds unsaved
 * items for seeding, and only when no item with that name exists yet. Validate packs
 * EBaseItemError flags into an int, which GetErrorMessage turns back into text lines. On save, a
 * deferred action gives the item a free ValueIndex below CHumanMgr's BaseItemCount and clears the
 * matching Value column; save, update, delete and SwapDisplayOrder all end by calling
 * CHumanMgr.WageItemsModified.
 */
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Classic;
using System;
using System.Collections.Generic;
using System.Linq;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Human
{
    public class CBaseItem : CPersistable, ILoggable
    {
        private EItemType itemType;
        private string varName;
        private bool readOnly;
        private int displayOrder;

        /// <summary>
        /// Both collections start as empty BindingSets, because the properties have no initializer
        /// and would otherwise be null. NewValueSelection and OnGetX dereference them.
        /// </summary>
        public static CBaseItem New()
        {
            return new CBaseItem { ValueSelections = new BindingSet<CValueSelection>(), WageCycles = new BindingSet<CWageCycle>() };
        }

        /// <summary>
        /// The existence check looks only at the database, so two calls with the same name before
        /// any save both add an item. The new item is only appended to xList and never saved here.
        /// ResetOnNextMonth is assigned after ItemType, so the explicit xResetOnNextMonth replaces
        /// whatever the ItemType setter forced.
        /// </summary>
        public static void AddIfNew(List<CBaseItem> xList, string xVarName, EItemType xItemType, string xTitle, string xFullTitle, bool xHasSum, bool xReadOnly, bool xResetOnNextMonth, EBillDisplay xBillDisplay, bool xVisible = true)
        {
            var f = LoadByVarName(xVarName);
            if (f != null)
                return;
            f = New();
            f.VarName = xVarName;
            f.ItemType = xItemType;
            f.Title = xTitle;
            f.FullTitle = xFullTitle;
            f.HasSum = xHasSum;
            f.ReadOnly = xReadOnly;
            f.ResetOnNextMonth = xResetOnNextMonth;
            f.BillDisplay = xBillDisplay;
            f.Visible = xVisible;
            xList.Add(f);
        }

        /// <summary>
        /// Tag is true only for items whose ID appears in the current wage cycle's base item IDs.
        /// When there is no current cycle, every item gets false. Items come back ordered by
        /// DisplayOrder.
        /// </summary>
        public static System.Collections.Generic.IList<CBaseItem> GetBaseItemsForCompareToWageCycle()
        {
            System.Collections.Generic.IList<int> baseItemUsedIDs = CHumanMgr.Instance().CurrentWageCycle?.GetBaseItemIDs();
            System.Collections.Generic.IList<CBaseItem> r = GetList<CBaseItem>("order by {0}.DisplayOrder", false);
            foreach (CBaseItem c in r)
            {
                c.Tag = baseItemUsedIDs != null && baseItemUsedIDs.Any(x => x == c.ID);
            }
            return r;
        }

        public string Title { get; set; }

        public string FullTitle { get; set; }

        public bool HasSum { get; set; }

        public EItemType ItemType
        {
            get
            {
                return itemType;
            }
            // Types that cannot carry over force ResetOnNextMonth to true; Editable and Selective
            // leave the flag as it was. For example, switching from Editable with Continuous true
            // to Calculative sets Continuous to false, and switching back does not restore it.
            set
            {
                itemType = value;
                if (!CanContinuous(itemType))
                    ResetOnNextMonth = true;
            }
        }

        public string ItemTypeTitle { get { return GetEnumDescription<EItemType>(ItemType); } }

        public EReportCellType ReportType
        {
            // Editable and Calculative items report as numeric cells; Selective, Undefined and any
            // other type report as strings.
            get
            {
                switch (ItemType)
                {
                    case EItemType.Editable:
                    case EItemType.Calculative:
                        return EReportCellType.Numeric;

                    default:
                        return EReportCellType.String;
                }
            }
        }

        public ISet<CValueSelection> ValueSelections { get; set; }

        public string VarName
        {
            get
            {
                return varName;
            }

            set
            {
                varName = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }

            set
            {
                readOnly = value;
            }
        }

        public bool NotReadOnly { get { return !ReadOnly; } }

        public int DisplayOrder
        {
            get
            {
                return displayOrder;
            }

            set
            {
                displayOrder = value;
            }
        }

        /// <summary>
        /// Slot number N of the EmployeeCycle column Value{N} that holds this item's value. OnSave
        /// assigns it, OnUpdate requires it to be in range, and Index exposes the same number.
        /// </summary>
        public int ValueIndex { get; set; }
        public int Index => ValueIndex;

        /// <summary>
        /// The kinds of row a column of the web's batch sheet may set (by name and value). A month's row holds plain
        /// values only (BiVALUE), so no column sets another kind.
        /// </summary>
        public const int BiVALUE = 0;
        /// <summary>
        /// A new empty list is built on every read.
        /// </summary>
        public static List<TextValue> Types => new List<TextValue>();

        /// <summary>The current month's items, each with its index in the values (the web's batch sheet).</summary>
        public static IList<CBaseItem> GetActiveBaseItems() =>
            CBaseItemHelper.GetWageCycleItemsList(CHumanMgr.Instance().CurrentWageCycle, false, EBaseItemOrder.DisplayOrder);

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public double DefaultValue { get; set; }

        public bool Visible { get; set; }

        public bool Required { get; set; }

        public EBillDisplay BillDisplay { get; set; }

        public bool ResetOnNextMonth { get; set; }

        /// <summary>
        /// No separate field; this is the inverse of ResetOnNextMonth, so setting either one
        /// changes the other.
        /// </summary>
        public bool Continuous
        {
            get
            {
                return !ResetOnNextMonth;
            }
            set
            {
                ResetOnNextMonth = !value;
            }
        }

        [Exportable(false)]
        public ISet<CWageCycle> WageCycles { get; set; }

        /// <summary>
        /// Validate compares these after trimming and lower-casing, so "Tax" or "NMONTH" is
        /// rejected.
        /// </summary>
        private static string[] reservedWords = new string[] { "tax", "b4", "nmonth" };

        /// <summary>
        /// Excludes this item's own ID, so an item keeps its own name without counting as a
        /// duplicate. Both sides are trimmed before comparing. VarName must not be null; Validate
        /// checks this before calling.
        /// </summary>
        public bool ExistVarName()
        {
            var dbs = new DBSession(false, true);
            var result = (dbs.Session.CreateQuery("select b.ID from CBaseItem b where b.ID <> " + ID.ToString() + " and ltrim(rtrim(b.VarName)) = :varName").SetString("varName", VarName.Trim()).List().Count > 0);
            dbs.Close();
            return result;
        }

        /// <summary>
        /// Unlike the instance version, this matches every item, including the caller's own.
        /// xVarName must not be null.
        /// </summary>
        public static bool ExistVarName(string xVarName)
        {
            var dbs = new DBSession(false, true);
            var result = (dbs.Session.CreateQuery("select b.ID from CBaseItem b where ltrim(rtrim(b.VarName)) = :varName").SetString("varName", xVarName.Trim()).List().Count > 0);
            dbs.Close();
            return result;
        }

        /// <summary>
        /// A null name is searched as an empty string. The result is the first matching row, or
        /// null when none matches.
        /// </summary>
        public static CBaseItem LoadByVarName(string xVarName)
        {
            var xV = xVarName?.Trim() ?? "";
            var dbs = new DBSession(false, true);
            var l = dbs.Session.CreateQuery("from CBaseItem b where ltrim(rtrim(b.VarName)) = :varName").SetString("varName", xV).List();
            dbs.Close();
            return l.Count > 0 ? (CBaseItem)l[0] : null;
        }

        /// <summary>
        /// Returns the OR of all failed checks, with 0 meaning valid. For example, a Selective item
        /// with HasSum set and an empty Title returns InvalidHasSum | InvalidTitle. Because of
        /// ExistVarName, this queries the database.
        /// </summary>
        public int Validate()
        {
            var ec = EBaseItemError.None;
            if (MinValue > MaxValue)
                ec = ec | EBaseItemError.InvalidMinMax;
            if (Empty(Title))
                ec = ec | EBaseItemError.InvalidTitle;
            if (Empty(FullTitle))
                ec = ec | EBaseItemError.InvalidFullTitle;
            if (ItemType == Human.EItemType.Undefined)
                ec = ec | EBaseItemError.InvalidItemType;
            if (ItemType == EItemType.Selective && HasSum)
                ec = ec | EBaseItemError.InvalidHasSum;
            if (Empty(VarName))
                ec = ec | EBaseItemError.EmptyVarName;
            // Only ASCII letters and digits are allowed; one bad character sets the flag once. A
            // null VarName is treated as empty here, as it was flagged just above.
            foreach (char ch in (VarName ?? "").ToCharArray())
            {
                if (ch >= '0' && ch <= '9')
                    continue;
                if (ch >= 'a' && ch <= 'z')
                    continue;
                if (ch >= 'A' && ch <= 'Z')
                    continue;
                ec = ec | EBaseItemError.InvalidVarName;
                break;
            }
            // An empty but non-null VarName still runs this query, matching other items whose
            // trimmed name is also empty.
            if (VarName != null && ExistVarName())
                ec = ec | EBaseItemError.RepetitiveVarName;
            foreach (var w in reservedWords)
            {
                if ((VarName ?? "").Trim().ToLower() == w.Trim().ToLower())
                    ec = ec | EBaseItemError.ReservedVarName;
            }
            return (int)ec;
        }

        /// <summary>
        /// Each set flag appends one line, in this fixed order rather than flag order. The final
        /// Trim drops the leading newline, and None yields an empty string.
        /// </summary>
        public static string GetErrorMessage(EBaseItemError xErrorCode)
        {
            string s = "";
            if ((xErrorCode & EBaseItemError.InvalidTitle) != 0)
                s += Environment.NewLine + "عنوان نامشخص است";
            if ((xErrorCode & EBaseItemError.InvalidFullTitle) != 0)
                s += Environment.NewLine + "عنوان كامل نامشخص است";
            if ((xErrorCode & EBaseItemError.InvalidItemType) != 0)
                s += Environment.NewLine + "نوع آيتم نامشخص است";
            if ((xErrorCode & EBaseItemError.EmptyVarName) != 0)
                s += Environment.NewLine + "نام لاتين نامشخص است";
            if ((xErrorCode & EBaseItemError.InvalidVarName) != 0)
                s += Environment.NewLine + "نام لاتين نامعتبر است";
            if ((xErrorCode & EBaseItemError.RepetitiveVarName) != 0)
                s += Environment.NewLine + "نام لاتين قبلا استفاده شده است";
            if ((xErrorCode & EBaseItemError.ReservedVarName) != 0)
                s += Environment.NewLine + "نام لاتين كلمه رزرو شده است";
            if ((xErrorCode & EBaseItemError.InvalidMinMax) != 0)
                s += Environment.NewLine + "ترتيب مقادير مجاز نامعتبر است";
            if ((xErrorCode & EBaseItemError.InvalidHasSum) != 0)
                s += Environment.NewLine + "جمع پذير براي اين نوع آيتم مجاز نيست";
            return s.Trim();
        }

        /// <summary>
        /// Text is FullTitle and value is VarName for every base item, ordered by title.
        /// </summary>
        public static List<TextValue> GetColumnTypes()
        {
            return CBaseItemHelper.GetList(EBaseItemOrder.Title).Select(x => new TextValue(x.FullTitle, x.VarName)).ToList();
        }

        public static List<TextValue> GetCurrentCycleColumnTypes()
        {
            var c = CHumanMgr.Instance().CurrentWageCycle;
            return GetWageCycleColumnTypes(c);
        }

        /// <summary>
        /// Same text/value pairs as GetColumnTypes, but only for the items of the given wage cycle.
        /// </summary>
        public static List<TextValue> GetWageCycleColumnTypes(CWageCycle xWageCycle)
        {
            return CBaseItemHelper.GetWageCycleItemsList(xWageCycle, false, EBaseItemOrder.Title)
                .Select(x => new TextValue(x.FullTitle, x.VarName)).ToList();
        }

        /// <summary>
        /// MAX over an empty table yields null, which becomes 0.
        /// </summary>
        public static int GetMaxDisplayOrder()
        {
            var dbs = new DBSession(false, true);
            var queryResult = dbs.Session.CreateQuery("select max(i.DisplayOrder) from CBaseItem i").List<int?>();
            dbs.Close();
            if (queryResult[0] == null)
                return 0;
            return queryResult[0].Value;
        }

        /// <summary>
        /// Only neighbours may swap: orders 4 and 5 work, 4 and 6 throw. i2 is read again after i1
        /// is saved, and it receives i1's old order from the local dspOrder.
        /// </summary>
        public static void SwapDisplayOrder(int xID1, int xID2)
        {
            CBaseItem i1 = Get<CBaseItem>(xID1);
            CBaseItem i2 = Get<CBaseItem>(xID2);
            if (i1 == null)
                throw new ArgumentNullException("آیتم جاری مشخص نیست!");
            if (i2 == null)
                throw new ArgumentNullException("آیتم بعدی/قبلی مشخص نیست!");
            if (Math.Abs(i1.DisplayOrder - i2.DisplayOrder) != 1)
                throw new InvalidOperationException("جابه‌جایی قابل انجام نیست!");
            int dspOrder = i1.DisplayOrder;
            i1.DisplayOrder = i2.DisplayOrder;
            i1.Save();
            i2 = Get<CBaseItem>(xID2);
            i2.DisplayOrder = dspOrder;
            i2.Save();
            CHumanMgr.WageItemsModified();
        }

        /// <summary>
        /// Log entries for these items use system "WAGE", the item ID as document number, no date,
        /// and Title as description.
        /// </summary>
        public virtual string LogSystem { get { return "WAGE"; } }

        public virtual string LogDocTitle { get { return "آيتم پايه"; } }

        public string LogDocDate { get { return null; } }

        public virtual long LogDocNo { get { return ID; } }

        public override string LogDescription { get { return Title; } }

        /// <summary>
        /// Maps an EBillDisplay value, given as int, to its fixed label; any other number gives an
        /// empty string.
        /// </summary>
        public static string GetFarsiBillDisplay(int i)
        {
            switch (i)
            {
                case (int)EBillDisplay.None: return "عدم چاپ";
                case (int)EBillDisplay.Income: return "مزايا";
                case (int)EBillDisplay.Outcome: return "كسورات";
                case (int)EBillDisplay.Other: return "ساير";
                default: return "";
            }
        }

        /// <summary>
        /// Only Editable and Selective items may keep their value into the next month; ItemType's
        /// setter relies on this.
        /// </summary>
        public static bool CanContinuous(EItemType xItemType)
        {
            return xItemType == EItemType.Editable || xItemType == EItemType.Selective;
        }

        public string BillDisplayTitle { get { return GetEnumDescription<EBillDisplay>(BillDisplay); } }

        /// <summary>
        /// Slot assignment runs in a deferred action with direct SQL on the BaseItem table. The
        /// first item gets 0, and each later one gets max+1. If that reaches the limit, the lowest
        /// gap is reused: with limit 10 and slots 0–2 and 4–9 taken, max+1 is 10, the gap query
        /// finds 2 (since 3 is unused) and returns 3. OnUpdate registers its action under this same
        /// key.
        /// </summary>
        public override LifecycleVeto OnSave(ISession s)
        {
            LifecycleVeto result = base.OnSave(s);
            AddPersisableAcions("AfterSaved.BaseItem#" + ID.ToString(), ss =>
            {
                int currBaseItemCount = CHumanMgr.Instance().BaseItemCount;
                int Cnt = System.Convert.ToInt32(DBOpr.GetSqlScaler("Select Count(ID) From BaseItem"));
                ValueIndex = (Cnt == 0) ? 0 : System.Convert.ToInt32(DBOpr.GetSqlScaler("Select Max(ValueIndex) From BaseItem")) + 1;
                if (ValueIndex >= currBaseItemCount)
                    ValueIndex = System.Convert.ToInt32(DBOpr.GetSqlScaler("Select Min(ValueIndex) From BaseItem Where ValueIndex+1 Not In (Select ValueIndex From BaseItem)")) + 1;
                if (ValueIndex >= currBaseItemCount)
                    throw new Exception("تعداد آيتمهاي پايه از حد مجاز " + currBaseItemCount.ToString() + " بيشتر است");
                DBOpr.DoNonQuerySQL("Update BaseItem Set ValueIndex=" + ValueIndex.ToString() + " where ID = " + ID.ToString());
                // The NOT EXISTS is not tied to the row, so it clears Value{N} in every
                // EmployeeCycle row at once, or in none when another item already owns slot N.
                // This keeps a reused slot from showing an earlier item's values.
                DBOpr.DoNonQuerySQL($@"Update EmployeeCycle Set Value{ValueIndex}=Null 
                    where not exists (select * from BaseItem where ID <> {ID} and ValueIndex={ValueIndex})");
                CHumanMgr.WageItemsModified();
            });
            return result;
        }

        /// <summary>
        /// Updates never move the slot; they only require 0 ≤ ValueIndex &lt; BaseItemCount and
        /// throw otherwise.
        /// </summary>
        public override LifecycleVeto OnUpdate(ISession s)
        {
            LifecycleVeto result = base.OnUpdate(s);
            AddPersisableAcions("AfterSaved.BaseItem#" + ID.ToString(), ss =>
            {
                if (ValueIndex < 0 || ValueIndex >= CHumanMgr.Instance().BaseItemCount)
                    throw new Exception("Illegal ValueIndex");
                CHumanMgr.WageItemsModified();
            });
            return result;
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            LifecycleVeto result = base.OnDelete(s);
            AddPersisableAcions("AfterDeleted.BaseItem#" + ID.ToString(), ss =>
            {
                CHumanMgr.WageItemsModified();
            });
            return result;
        }

        /// <summary>
        /// Read-only items always throw, and unsaved ones return 0. The item is reloaded to read
        /// its WageCycles, and any cycle that is not Editable blocks the delete with an exception
        /// naming that cycle's WageDoc title.
        /// </summary>
        public override int Delete()
        {
            if (ReadOnly)
                throw new Exception("اين آيتم قابل حذف نيست".Translate());
            if (IsNew)
                return 0;
            CBaseItem i = CPersistable.GetX<CBaseItem>(this.ID);
            if (i == null)
                return 0;
            foreach (CWageCycle cc in i.WageCycles)
            {
                if (!cc.Editable)
                    throw new Exception("به دليل صدور سند حسابداري در " + cc.WageDoc.Title + " اين آيتم قابل حذف نيست");
            }
            return base.Delete();
        }

        /// <summary>
        /// The counts are not kept. Reading Count on NHibernate lazy collections loads them while
        /// this session is open, so they can be used after it closes.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            int n1 = WageCycles.Count;
            int n2 = ValueSelections.Count;
        }

        /// <summary>
        /// Returns null when no item has this trimmed name. xVarName must not be null.
        /// </summary>
        public static int? GetValueIndex(string xVarName)
        {
            return CPersistable.Get<int?, CBaseItem>(new QueryParam
            {
                Select = "{0}.ValueIndex",
                Condition = Condition.Make("ltrim(rtrim({0}.VarName))", xVarName.Trim())
            });
        }

        /// <summary>
        /// The new value is the largest existing Value plus one, and never below 0. An empty set
        /// gives 0, values 0,1,5 give 6, and a largest value of -3 gives 0. The selection points to
        /// this item but is not added to ValueSelections.
        /// </summary>
        public CValueSelection NewValueSelection()
        {
            return new CValueSelection() { BaseItem = this, Value = Math.Max(0, ValueSelections.Any() ? ValueSelections.Max(x => x.Value) + 1 : 0) };
        }
    }
}
