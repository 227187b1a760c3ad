using Stimulsoft.Report.Components;

namespace Solvorio.Common
{
    /// <summary>
    /// An Image cell in report structure
    /// </summary>
    public class CPicture2 : StiImage
    {
        private string bandName;

        /// <summary>
        /// Name of the band containing this Cell
        /// </summary>
        public string BandName { get => bandName; set => bandName = value; }
    }

    /// <summary>
    /// A Barcode cell in report structure
    /// </summary>
    public class CBarCode2 : Stimulsoft.Report.BarCodes.StiBarCode
    {
    }
}
