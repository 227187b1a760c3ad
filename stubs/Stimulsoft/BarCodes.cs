// Plain stand-in for the Stimulsoft report engine: a barcode cell that keeps its code and type, nothing drawn.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.BarCodes
{
    public abstract class StiBarCodeTypeService
    {
    }

    public class StiCode128AutoBarCodeType : StiBarCodeTypeService
    {
    }

    public class StiBarCodeExpression : StiExpression
    {
        public StiBarCodeExpression(string value) : base(value)
        {
        }
    }

    public class StiBarCode : StiComponent
    {
        public StiBarCodeTypeService BarCodeType { get; set; }
        public StiBarCodeExpression Code { get; set; }
        public StiHorAlignment HorAlignment { get; set; }
        public bool AutoScale { get; set; }

        public StiBarCode()
        {
        }

        public StiBarCode(RectangleD rect)
        {
            ClientRectangle = rect;
        }
    }
}
