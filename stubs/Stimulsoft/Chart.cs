// Plain stand-in for the Stimulsoft report engine: chart settings (areas, axes, legend, series) stored, nothing drawn.
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    public enum StiChartTitleDock { Top, Bottom }

    public enum StiLabelsPlacement { OneLine }

    public enum StiDirection { LeftToRight, TopToBottom, BottomToTop }

    public enum StiArrowStyle { None }

    public enum StiShowXAxis { Both }

    public enum StiShowYAxis { Both }

    public enum StiLegendHorAlignment { Left, LeftOutside }

    public enum StiLegendVertAlignment { Top }

    public enum StiLegendDirection { LeftToRight }

    public enum StiSeriesLabelsValueType { Value, ValueArgument }

    public enum StiShowSeriesLabels { None, FromSeries }

    public enum StiSeriesSortType { None, Value }

    public enum StiSeriesSortDirection { Ascending }

    public abstract class StiChartStyle
    {
    }

    public class StiStyle14 : StiChartStyle
    {
    }

    /// <summary>
    /// A chart cell: data from DataSourceName through DataRelationName, drawn by its area, legend,
    /// labels and series.
    /// </summary>
    public class StiChart : StiComponent
    {
        public bool AllowApplyStyle { get; set; }
        public StiComponent MasterComponent { get; set; }
        public string DataSourceName { get; set; }
        public string DataRelationName { get; set; }
        public string CustomStyleName { get; set; }
        public string[] Sort { get; set; }
        public string Guid { get; set; }
        public object Interaction { get; set; }
        public StiChartStyle Style { get; set; }
        public StiChartTitle Title { get; set; } = new StiChartTitle();
        public StiCollection<StiSeries> Series { get; } = new StiCollection<StiSeries>();
        public StiArea Area { get; set; }
        public StiLegend Legend { get; set; }
        public StiSeriesLabels SeriesLabels { get; set; }
        public double VertSpacing { get; set; }
        public double HorSpacing { get; set; }
    }

    public class StiChartTitle
    {
        public Font Font { get; set; }
        public string Text { get; set; }
        public StiBrush Brush { get; set; }
        public bool Antialiasing { get; set; }
        public StringAlignment Alignment { get; set; }
        public StiChartTitleDock Dock { get; set; }
        public double Spacing { get; set; }
        public bool AllowApplyStyle { get; set; }
        public bool Visible { get; set; }

        public StiChartTitle()
        {
        }

        public StiChartTitle(Font font, string text, StiBrush brush, bool antialiasing, StringAlignment alignment,
            StiChartTitleDock dock, double spacing, bool allowApplyStyle, bool visible)
        {
            Font = font;
            Text = text;
            Brush = brush;
            Antialiasing = antialiasing;
            Alignment = alignment;
            Dock = dock;
            Spacing = spacing;
            AllowApplyStyle = allowApplyStyle;
            Visible = visible;
        }
    }

    /// <summary>
    /// What the parts of a chart share: the chart they belong to, style use, frame colour and fill.
    /// </summary>
    public abstract class StiChartPart
    {
        public StiChart Chart { get; set; }
        public bool AllowApplyStyle { get; set; }
        public Color BorderColor { get; set; }
        public StiBrush Brush { get; set; }
    }

    public abstract class StiArea : StiChartPart
    {
    }

    public class StiPieArea : StiArea
    {
    }

    public abstract class StiAxisArea : StiArea
    {
        public StiGridLinesHor GridLinesHor { get; set; }
        public StiGridLinesHor GridLinesHorRight { get; set; }
        public StiGridLinesVert GridLinesVert { get; set; }
        public StiInterlacingHor InterlacingHor { get; set; }
        public StiInterlacingVert InterlacingVert { get; set; }
        public StiAxis XAxis { get; set; }
        public StiAxis XTopAxis { get; set; }
        public StiAxis YAxis { get; set; }
        public StiAxis YRightAxis { get; set; }
    }

    public class StiClusteredColumnArea : StiAxisArea
    {
    }

    public abstract class StiGridLines
    {
        public Color Color { get; set; }
        public StiPenStyle Style { get; set; }
        public bool Visible { get; set; }
        public Color MinorColor { get; set; }
        public StiPenStyle MinorStyle { get; set; }
        public bool MinorVisible { get; set; }
        public int MinorCount { get; set; }
        public bool AllowApplyStyle { get; set; }

        protected StiGridLines(Color color, StiPenStyle style, bool visible, Color minorColor, StiPenStyle minorStyle,
            bool minorVisible, int minorCount, bool allowApplyStyle)
        {
            Color = color;
            Style = style;
            Visible = visible;
            MinorColor = minorColor;
            MinorStyle = minorStyle;
            MinorVisible = minorVisible;
            MinorCount = minorCount;
            AllowApplyStyle = allowApplyStyle;
        }
    }

    public class StiGridLinesHor : StiGridLines
    {
        public StiGridLinesHor(Color color, StiPenStyle style, bool visible, Color minorColor, StiPenStyle minorStyle,
            bool minorVisible, int minorCount, bool allowApplyStyle)
            : base(color, style, visible, minorColor, minorStyle, minorVisible, minorCount, allowApplyStyle)
        {
        }
    }

    public class StiGridLinesVert : StiGridLines
    {
        public StiGridLinesVert(Color color, StiPenStyle style, bool visible, Color minorColor, StiPenStyle minorStyle,
            bool minorVisible, int minorCount, bool allowApplyStyle)
            : base(color, style, visible, minorColor, minorStyle, minorVisible, minorCount, allowApplyStyle)
        {
        }
    }

    public abstract class StiInterlacing
    {
        public StiBrush Brush { get; set; }
        public bool AllowApplyStyle { get; set; }
        public bool Visible { get; set; }

        protected StiInterlacing(StiBrush brush, bool allowApplyStyle, bool visible)
        {
            Brush = brush;
            AllowApplyStyle = allowApplyStyle;
            Visible = visible;
        }
    }

    public class StiInterlacingHor : StiInterlacing
    {
        public StiInterlacingHor(StiBrush brush, bool allowApplyStyle, bool visible) : base(brush, allowApplyStyle, visible)
        {
        }
    }

    public class StiInterlacingVert : StiInterlacing
    {
        public StiInterlacingVert(StiBrush brush, bool allowApplyStyle, bool visible) : base(brush, allowApplyStyle, visible)
        {
        }
    }

    public class StiAxisLabels
    {
        public string Format { get; set; }
        public string TextBefore { get; set; }
        public string TextAfter { get; set; }
        public float Angle { get; set; }
        public Font Font { get; set; }
        public bool Antialiasing { get; set; }
        public StiLabelsPlacement Placement { get; set; }
        public Color Color { get; set; }
        public float Width { get; set; }
        public StiHorAlignment TextAlignment { get; set; }
        public float Step { get; set; }
        public bool AllowApplyStyle { get; set; }
        public bool WordWrap { get; set; }

        public StiAxisLabels(string format, string textBefore, string textAfter, float angle, Font font, bool antialiasing,
            StiLabelsPlacement placement, Color color, float width, StiHorAlignment textAlignment, float step,
            bool allowApplyStyle, bool wordWrap)
        {
            Format = format;
            TextBefore = textBefore;
            TextAfter = textAfter;
            Angle = angle;
            Font = font;
            Antialiasing = antialiasing;
            Placement = placement;
            Color = color;
            Width = width;
            TextAlignment = textAlignment;
            Step = step;
            AllowApplyStyle = allowApplyStyle;
            WordWrap = wordWrap;
        }
    }

    public class StiAxisRange
    {
        public bool Auto { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }

        public StiAxisRange(bool auto, double minimum, double maximum)
        {
            Auto = auto;
            Minimum = minimum;
            Maximum = maximum;
        }
    }

    public class StiAxisTitle
    {
        public Font Font { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; }
        public bool Antialiasing { get; set; }
        public StringAlignment Alignment { get; set; }
        public StiDirection Direction { get; set; }
        public bool AllowApplyStyle { get; set; }

        public StiAxisTitle(Font font, string text, Color color, bool antialiasing, StringAlignment alignment,
            StiDirection direction, bool allowApplyStyle)
        {
            Font = font;
            Text = text;
            Color = color;
            Antialiasing = antialiasing;
            Alignment = alignment;
            Direction = direction;
            AllowApplyStyle = allowApplyStyle;
        }
    }

    public class StiAxisTicks
    {
        public bool Visible { get; set; }
        public float Length { get; set; }
        public bool MinorVisible { get; set; }
        public float MinorLength { get; set; }
        public int MinorCount { get; set; }
        public int Step { get; set; }
        public float LengthUnderLabels { get; set; }

        public StiAxisTicks(bool visible, float length, bool minorVisible, float minorLength, int minorCount, int step,
            float lengthUnderLabels)
        {
            Visible = visible;
            Length = length;
            MinorVisible = minorVisible;
            MinorLength = minorLength;
            MinorCount = minorCount;
            Step = step;
            LengthUnderLabels = lengthUnderLabels;
        }
    }

    public class StiAxisInteraction
    {
        public bool ShowScrollBar { get; set; }
        public bool RangeScrollEnabled { get; set; }

        public StiAxisInteraction(bool showScrollBar, bool rangeScrollEnabled)
        {
            ShowScrollBar = showScrollBar;
            RangeScrollEnabled = rangeScrollEnabled;
        }
    }

    /// <summary>
    /// What the four axes share.
    /// </summary>
    public abstract class StiAxis
    {
        public StiAxisLabels Labels { get; set; }
        public StiAxisRange Range { get; set; }
        public StiAxisTitle Title { get; set; }
        public StiAxisTicks Ticks { get; set; }
        public StiAxisInteraction Interaction { get; set; }
        public StiArrowStyle ArrowStyle { get; set; }
        public StiPenStyle LineStyle { get; set; }
        public Color LineColor { get; set; }
        public float LineWidth { get; set; }
        public bool Visible { get; set; }
        public bool StartFromZero { get; set; }
        public bool ShowEdgeValues { get; set; }
        public bool AllowApplyStyle { get; set; }

        protected StiAxis(StiAxisLabels labels, StiAxisRange range, StiAxisTitle title, StiAxisTicks ticks,
            StiAxisInteraction interaction, StiArrowStyle arrowStyle, StiPenStyle lineStyle, Color lineColor,
            float lineWidth, bool visible, bool startFromZero, bool allowApplyStyle)
        {
            Labels = labels;
            Range = range;
            Title = title;
            Ticks = ticks;
            Interaction = interaction;
            ArrowStyle = arrowStyle;
            LineStyle = lineStyle;
            LineColor = lineColor;
            LineWidth = lineWidth;
            Visible = visible;
            StartFromZero = startFromZero;
            AllowApplyStyle = allowApplyStyle;
        }
    }

    public class StiXBottomAxis : StiAxis
    {
        public StiShowXAxis ShowXAxis { get; set; }

        public StiXBottomAxis(StiAxisLabels labels, StiAxisRange range, StiAxisTitle title, StiAxisTicks ticks,
            StiAxisInteraction interaction, StiArrowStyle arrowStyle, StiPenStyle lineStyle, Color lineColor,
            float lineWidth, bool visible, bool startFromZero, StiShowXAxis showXAxis, bool showEdgeValues, bool allowApplyStyle)
            : base(labels, range, title, ticks, interaction, arrowStyle, lineStyle, lineColor, lineWidth, visible, startFromZero, allowApplyStyle)
        {
            ShowXAxis = showXAxis;
            ShowEdgeValues = showEdgeValues;
        }
    }

    public class StiXTopAxis : StiAxis
    {
        public StiXTopAxis(StiAxisLabels labels, StiAxisRange range, StiAxisTitle title, StiAxisTicks ticks,
            StiAxisInteraction interaction, StiArrowStyle arrowStyle, StiPenStyle lineStyle, Color lineColor,
            float lineWidth, bool visible, bool startFromZero, bool showEdgeValues, bool allowApplyStyle)
            : base(labels, range, title, ticks, interaction, arrowStyle, lineStyle, lineColor, lineWidth, visible, startFromZero, allowApplyStyle)
        {
            ShowEdgeValues = showEdgeValues;
        }
    }

    public class StiYLeftAxis : StiAxis
    {
        public StiShowYAxis ShowYAxis { get; set; }

        public StiYLeftAxis(StiAxisLabels labels, StiAxisRange range, StiAxisTitle title, StiAxisTicks ticks,
            StiAxisInteraction interaction, StiArrowStyle arrowStyle, StiPenStyle lineStyle, Color lineColor,
            float lineWidth, bool visible, bool startFromZero, StiShowYAxis showYAxis, bool allowApplyStyle)
            : base(labels, range, title, ticks, interaction, arrowStyle, lineStyle, lineColor, lineWidth, visible, startFromZero, allowApplyStyle)
        {
            ShowYAxis = showYAxis;
        }
    }

    public class StiYRightAxis : StiAxis
    {
        public StiYRightAxis(StiAxisLabels labels, StiAxisRange range, StiAxisTitle title, StiAxisTicks ticks,
            StiAxisInteraction interaction, StiArrowStyle arrowStyle, StiPenStyle lineStyle, Color lineColor,
            float lineWidth, bool visible, bool startFromZero, bool allowApplyStyle)
            : base(labels, range, title, ticks, interaction, arrowStyle, lineStyle, lineColor, lineWidth, visible, startFromZero, allowApplyStyle)
        {
        }
    }

    public class StiLegend : StiChartPart
    {
        public Font Font { get; set; }
        public Font TitleFont { get; set; }
        public Color TitleColor { get; set; }
        public Color LabelsColor { get; set; }
        public Size MarkerSize { get; set; }
        public bool Visible { get; set; } = true;
        public StiLegendHorAlignment HorAlignment { get; set; }
        public StiLegendVertAlignment VertAlignment { get; set; }
        public StiLegendDirection Direction { get; set; }
        public int Columns { get; set; }
    }

    /// <summary>
    /// How values are labelled on the chart.
    /// </summary>
    public abstract class StiSeriesLabels : StiChartPart
    {
        public Font Font { get; set; }
        public Color LabelColor { get; set; }
        public Size MarkerSize { get; set; }
        public string Format { get; set; }
        public string ValueTypeSeparator { get; set; }
        public StiSeriesLabelsValueType ValueType { get; set; }
        public StiSeriesLabelsValueType LegendValueType { get; set; }
        public bool WordWrap { get; set; }
        public bool ShowNulls { get; set; } = true;
        public bool ShowZeros { get; set; } = true;
        public bool ShowInPercent { get; set; }
        public bool PreventIntersection { get; set; }
        public bool AutoRotate { get; set; }
    }

    public class StiNoneLabels : StiSeriesLabels
    {
    }

    public class StiLeftAxisLabels : StiSeriesLabels
    {
    }

    public class StiTwoColumnsPieLabels : StiSeriesLabels
    {
    }

    public class StiTitleExpression : StiExpression
    {
        public StiTitleExpression(string value) : base(value)
        {
        }
    }

    /// <summary>
    /// One set of values: arguments and values are read from the named data columns.
    /// </summary>
    public abstract class StiSeries : StiChartPart
    {
        public string ArgumentDataColumn { get; set; }
        public string ValueDataColumn { get; set; }
        public StiSeriesLabels SeriesLabels { get; set; }
        public StiShowSeriesLabels ShowSeriesLabels { get; set; }
        public StiTitleExpression Title { get; set; }
        public StiSeriesSortType SortBy { get; set; }
        public StiSeriesSortDirection SortDirection { get; set; }
    }

    public class StiClusteredColumnSeries : StiSeries
    {
    }

    public class StiPieSeries : StiSeries
    {
    }
}
