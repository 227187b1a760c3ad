/*
 * Holds one good's line in an inventory adjustment: its system stock and up to three physical
 * counts, with -1 marking a count not yet taken. The static helpers map a counting level (1 to 3)
 * to the property being edited and the one it is compared against. Validate(int) enforces the
 * order in which levels may be entered, Validate() checks that every needed count exists, and
 * Difference picks which count decides the final adjustment.
 */
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    [GetOrNew("InvAdjust,Good,Batch", "SystemCount,Counting1,Counting2,Counting3")]
    public class CInvAdjustItem : CPersistable
    {
        /// <summary>
        /// Indexed by counting level, so index 0 is unused and levels 1 to 3 pick the ordinal
        /// title.
        /// </summary>
        private static readonly string[] levelsTitles =
            { "", "اول".Translate(), "دوم".Translate(), "سوم".Translate() };

        #region Persistent Properties
        private CBatch batch;
        public CBatch Batch { get{ return batch; } set{ batch = value; } }

        private CInvAdjust invAdjust;
        public CInvAdjust InvAdjust { get{ return invAdjust; } set{ invAdjust = value; } }

        private IGood good;
        public IGood Good { get{ return good; } set{ good = value; } }

        private Tree.ITreeNode parentGood;
        public Tree.ITreeNode ParentGood { get{ return parentGood; } set{ parentGood = value; } }
        public string ParentGoodName { get { return ParentGood?.Name; } }

        private double systemCount;
        public double SystemCount { get{ return systemCount; } set{ systemCount = value; } }

        private double counting1;
        public double Counting1 { get{ return counting1; } set{ counting1 = value; } }

        private double counting2;
        public double Counting2 { get{ return counting2; } set{ counting2 = value; } }

        private double counting3;
        public double Counting3 { get{ return counting3; } set{ counting3 = value; } }
        #endregion

        public long GoodCode
        {
            get { return Good != null ? Good.Code : 0; }
        }

        public string GoodName
        {
            get { return Good != null ? Good.Name : ""; }
        }

        public string GoodUnitName
        {
            get { return Good != null ? Good.Unit.Name : ""; }
        }

        public string GoodLocation
        {
            // Throws InvalidCastException if Good does not implement IInvGood.
            get { return Good != null ? ((IInvGood)Good).LocationTitle : ""; }
        }

        /// <summary>
        /// Each DifferenceN yields 0 while its count is still -1, so an untaken count never shows
        /// as a shortfall.
        /// </summary>
        public double Difference1
        {
            get { return Counting1 == -1 ? 0 : Counting1 - SystemCount; }
        }

        /// <summary>
        /// Compares the second count with the first count, not with SystemCount.
        /// </summary>
        public double Difference2
        {
            get { return Counting2 == -1 ? 0 : Counting2 - Counting1; }
        }

        public double Difference3
        {
            get { return Counting3 == -1 ? 0 : Counting3 - SystemCount; }
        }

        /// <summary>
        /// The first count settles the line when it matches the system, a second count that agrees
        /// with it settles it next, and otherwise the third count decides. Example: system 10,
        /// counts 8 and 8 gives -2; counts 8, 9 and then 7 gives -3.
        /// </summary>
        public double Difference
        {
            get
            {
                if (SystemCount == Counting1)
                    return 0;
                else if (Counting1 == Counting2)
                    return Counting1 - SystemCount;
                else
                    return Counting3 - SystemCount;
            }
        }

        public double Amount { get; set; }


        public CInvAdjustItem() {}

        public CInvAdjustItem(IGood xGood, double xSupply, CBatch xBatch, double xAmount = 0)
        {
            good = xGood;
            systemCount = xSupply;
            batch = xBatch;
            // -1 is the "not counted" marker read by the Difference properties and both Validate
            // methods.
            this.Counting1 = -1;
            this.Counting2 = -1;
            this.Counting3 = -1;
            this.Amount = xAmount;
        }

        /// <summary>
        /// Level 2 is checked against the first count; every other level is checked against system
        /// stock.
        /// </summary>
        public static string GetBaseProperty(int xLevel)
        {
            if (xLevel == 2) return "Counting1";
            return "SystemCount";
        }

        public static string GetBasePropertyTitle(int xLevel)
        {
            if (xLevel == 2) return "شمارش اول".Translate();
            return "موجودي سيستم".Translate();
        }

        public static string GetEditProperty(int xLevel)
        {
            // Level 3 gives "Counting3", matching the property names.
            return "Counting" + xLevel.ToString().Trim();
        }

        public static string GetEditPropertyTitle(int xLevel)
        {
            return GetFarsiLevel(xLevel);
        }

        public static string GetFarsiLevel(int xLevel)
        {
            // A level outside 0 to 3 throws IndexOutOfRangeException from levelsTitles.
            return "شمارش {0}".Translate(levelsTitles[xLevel]);
        }

        public string BatchNo
        {
            get { return Batch != null ? Batch.BatchNo : ""; }
            set
            {
                // Single quotes are doubled before the number is put into the lookup filter; with
                // no Good, Batch is set to null.
                Batch = Good == null ? null :
                    CBatch.Get(Good, "{0}.BatchNo='" + value?.Replace("'", "''") + "'");
            }
        }

        public void Validate(int xLevel)
        {
            switch (xLevel)
            {
                case 1:
                    // The first count cannot be re-entered once the second count exists.
                    if (Counting2 != -1)
                        throw new CException("شمارش اول قبلا انجام شده است".Translate());
                    break;

                case 2:
                    if (Counting1 == -1)
                        throw new CException("شمارش اول هنوز تکميل نشده است".Translate());

                    if (Counting3 != -1)
                        throw new CException("شمارش دوم قبلا انجام شده است".Translate());
                    break;

                case 3:
                    // A third count is needed only when the first count disagreed with the system,
                    // so the second must exist first.
                    if (SystemCount != Counting1 && Counting2 == -1)
                        throw new CException("شمارش دوم هنوز تکميل نشده است".Translate());
                    break;
            }
        }

        public void Validate()
        {
            if (Counting1 == -1)
                throw new CException("شمارش اول تکميل نشده است".Translate());

            if (SystemCount != Counting1 && Counting2 == -1)
                throw new CException("شمارش دوم تکميل نشده است".Translate());

            // A third count is required only when the first count differs from the system and the
            // second count does not confirm it.
            if (SystemCount != Counting1 && Counting1 != Counting2 && Counting3 == -1)
                throw new CException("شمارش سوم تکميل نشده است".Translate());
        }
    }
}
