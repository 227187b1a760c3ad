/*
 * Holds the print placement of one sale-document item, meaning whether it and its title are
 * visible plus its left and top position. It converts that placement to and from a
 * semicolon-separated string.
 */
using System;

namespace Solvorio.Sale
{
    public class CSaleDocPrintItem
    {
        private bool visible;
        private bool titleVisible;
        private float left;
        private float top;

        /// <summary>
        /// An empty first field or missing trailing fields leave the defaults false and 0. For
        /// example, "1;0;12.5;30" yields visible, title hidden, Left 12.5 and Top 30. Non-numeric
        /// fields make the Convert calls throw.
        /// </summary>
        public static CSaleDocPrintItem Deserialize(string Str)
        {
            string[] strArray = Str.Split(new char[] { ';' });
            bool x = false;
            bool y = false;
            float z = 0;
            float w = 0;
            if (strArray.Length > 0)
                if (strArray[0] != "")
                {
                    x = Convert.ToInt32(strArray[0].Trim()) > 0;
                    if (strArray.Length > 1)
                        y = Convert.ToInt32(strArray[1].Trim()) > 0;
                    if (strArray.Length > 2)
                        z = Convert.ToSingle(strArray[2].Trim());
                    if (strArray.Length > 3)
                        w = Convert.ToSingle(strArray[3].Trim());
                }
            return new CSaleDocPrintItem(x, y, z, w);
        }

        public CSaleDocPrintItem(bool Visible, bool TitleVisible, float Left, float Top)
        {
            visible = Visible;
            titleVisible = TitleVisible;
            left = Left;
            top = Top;
        }

        /// <summary>
        /// Writes the flags as 1 or 0 in the order Deserialize reads them, e.g. "1;0;12.5;30".
        /// Starting from null is harmless because string concatenation treats null as empty. Floats
        /// are formatted with the current culture.
        /// </summary>
        public string Serialize()
        {
            string g = null;
            g = g + Convert.ToString(visible ? 1 : 0) + ";";
            g = g + Convert.ToString(titleVisible ? 1 : 0) + ";";
            g = g + Convert.ToString(left) + ";";
            return g + Convert.ToString(top);
        }

        public bool Visible {
            get { return visible; }
            set { visible = value; }
        }
        public bool TitleVisible {
            get { return titleVisible; }
            set { titleVisible = value; }
        }
        public float Left {
            get { return left; }
            set { left = value; }
        }
        public float Top {
            get { return top; }
            set { top = value; }
        }
    }
}
