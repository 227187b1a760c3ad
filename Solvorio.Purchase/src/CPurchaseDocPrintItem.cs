/*
 * Stores whether a printed item and its title are shown, plus its left and top position, and
 * converts it to and from a semicolon-separated string. Serialize writes the four fields in the
 * same order that Deserialize reads them, so one's output can be fed back into the other.
 */
using System;

namespace Solvorio.Purchase
{
    public class CPurchaseDocPrintItem
    {
        private bool visible;
        private bool titleVisible;
        private float left;
        private float top;

        /// <summary>
        /// Format is "visible;titleVisible;left;top". Missing trailing fields default to false or
        /// 0, and an empty string gives an all-default item. Left and Top must be numbers,
        /// otherwise Convert throws.
        /// </summary>
        public static CPurchaseDocPrintItem Deserialize(string Str)
        {
            string[] Strs = Str.Split(';');
            bool Visible = false;
            bool TitleVisible = false;
            float Left = 0;
            float Top = 0;
            // An empty first field makes the parser skip every later field, so ";1;5;6" gives an
            // all-default item.
            if (Strs.Length > 0 && Strs[0] != "")
            {
                // Any positive integer counts as true, so "2" is visible, while "0" or "-1" is
                // not.
                Visible = Convert.ToInt32(Strs[0].Trim()) > 0;
                if (Strs.Length > 1)
                {
                    TitleVisible = Convert.ToInt32(Strs[1].Trim()) > 0;
                }
                if (Strs.Length > 2)
                {
                    Left = Convert.ToSingle(Strs[2].Trim());
                }
                if (Strs.Length > 3)
                {
                    Top = Convert.ToSingle(Strs[3].Trim());
                }
            }
            return new CPurchaseDocPrintItem(Visible, TitleVisible, Left, Top);
        }
        public CPurchaseDocPrintItem(bool Visible, bool TitleVisible, float Left, float Top)
        {
            this.visible = Visible;
            this.titleVisible = TitleVisible;
            this.left = Left;
            this.top = Top;
        }
        public string Serialize()
        {
            string Ret = null;
            // Ret starts as null, but concatenating null with a string yields just the string. For
            // example, visible true, title hidden, left 10 and top 20 gives "1;0;10;20".
            Ret = Ret + Convert.ToString(this.visible ? 1 : 0) + ";";
            Ret = Ret + Convert.ToString(this.titleVisible ? 1 : 0) + ";";
            // A fractional Left or Top is written with decimals.
            Ret = Ret + Convert.ToString(this.left) + ";";
            Ret = Ret + Convert.ToString(this.top);
            return Ret;
        }

        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; }
        }
        public bool TitleVisible
        {
            get { return this.titleVisible; }
            set { this.titleVisible = value; }
        }
        public float Left
        {
            get { return this.left; }
            set { this.left = value; }
        }
        public float Top
        {
            get { return this.top; }
            set { this.top = value; }
        }
    }
}
