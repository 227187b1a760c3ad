// Plain stand-in for the Stimulsoft report engine: drawing values (borders, brushes, alignments, rectangles).
using System;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    [Flags]
    public enum StiBorderSides
    {
        None = 0,
        Top = 1,
        Left = 2,
        Right = 4,
        Bottom = 8,
        All = Top | Left | Right | Bottom
    }

    public enum StiPenStyle { Solid, Dot, Double }

    public enum StiVertAlignment { Top, Center, Bottom }

    public enum StiTextHorAlignment { Left, Center, Right }

    public enum StiHorAlignment { Left, Right, Width }

    /// <summary>
    /// The sides, colour, size and style of a component's frame.
    /// </summary>
    public class StiBorder
    {
        public StiBorderSides Side { get; set; }
        public Color Color { get; set; } = Color.Black;
        public double Size { get; set; } = 1;
        public StiPenStyle Style { get; set; }
        public bool DropShadow { get; set; }
        public double ShadowSize { get; set; }
        public StiBrush ShadowBrush { get; set; }

        public StiBorder()
        {
        }

        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style)
        {
            Side = side;
            Color = color;
            Size = size;
            Style = style;
        }

        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style, bool dropShadow, double shadowSize, StiBrush shadowBrush)
            : this(side, color, size, style)
        {
            DropShadow = dropShadow;
            ShadowSize = shadowSize;
            ShadowBrush = shadowBrush;
        }
    }

    /// <summary>
    /// Base of the fills.
    /// </summary>
    public abstract class StiBrush
    {
    }

    public class StiSolidBrush : StiBrush
    {
        public Color Color { get; set; }

        public StiSolidBrush(Color color)
        {
            Color = color;
        }
    }

    public class StiGradientBrush : StiBrush
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public double Angle { get; set; }

        public StiGradientBrush(Color startColor, Color endColor, double angle)
        {
            StartColor = startColor;
            EndColor = endColor;
            Angle = angle;
        }
    }

    public class StiGlareBrush : StiGradientBrush
    {
        public float Focus { get; set; }
        public float Scale { get; set; }

        public StiGlareBrush(Color startColor, Color endColor, double angle, float focus, float scale)
            : base(startColor, endColor, angle)
        {
            Focus = focus;
            Scale = scale;
        }
    }

    /// <summary>
    /// A rectangle in report units.
    /// </summary>
    public struct RectangleD
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public RectangleD(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }
}
