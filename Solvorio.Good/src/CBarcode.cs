// One barcode of a good.
using Solvorio.Common;

namespace Solvorio.Good
{
    public class CBarcode : CPersistable
    {
        public IGood Good { get; set; }
        public string Code { get; set; }
    }
}
