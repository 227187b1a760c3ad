/*
 * Column settings shared by the import column kinds: name, title, format, value type (string by
 * default) and width (80 by default).
 */
using System;

namespace Solvorio.Market
{
    public class AbstractImportColumn
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Format { get; set; }
        public Type Type { get; set; } = typeof(string);
        public int Width { get; set; } = 80;
        public bool FillWeight { get; set; }
    }
}
