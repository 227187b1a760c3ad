// Reads a font setting written as "family; size; style", e.g. "Badr; 10; Bold".
using System;
using System.Drawing;
using System.Globalization;

namespace Solvorio.Common
{
    public static class CalrenorFont
    {
        /// <summary>
        /// The font of a setting; an empty setting gives null. A missing size is 10 and a missing
        /// style Regular.
        /// </summary>
        public static Font getFont(string setting)
        {
            if (setting.Empty())
                return null;
            var parts = setting.Split(';');
            float size = parts.Length > 1 && !parts[1].Empty() ? float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture) : 10;
            var style = parts.Length > 2 && !parts[2].Empty() ? (FontStyle)Enum.Parse(typeof(FontStyle), parts[2].Trim()) : FontStyle.Regular;
            return new Font(parts[0].Trim(), size, style);
        }
    }
}
