// Plain stand-in for the Stimulsoft report engine: the component tree (pages, bands, texts, images) with its settings stored, nothing drawn.
using System.Drawing;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    public enum StiPageOrientation { Portrait, Landscape }

    public enum StiTextQuality { Standard, Wysiwyg }

    public enum StiShiftMode { None, OnlyInWidthOfComponent }

    public enum StiGroupSortDirection { Ascending, Descending }

    public enum StiConditionBorderSides { None, Bottom }

    /// <summary>
    /// A text or expression such as "{Item.Name}"; a string converts to it.
    /// </summary>
    public class StiExpression
    {
        public string Value { get; set; }

        public StiExpression()
        {
        }

        public StiExpression(string value)
        {
            Value = value;
        }

        public static implicit operator StiExpression(string value) => new StiExpression(value);

        public override string ToString() => Value;
    }

    /// <summary>
    /// Space kept inside a page or a text, in report units.
    /// </summary>
    public class StiMargins
    {
        public double Left { get; }
        public double Right { get; }
        public double Top { get; }
        public double Bottom { get; }

        public StiMargins(double left, double right, double top, double bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
    }

    /// <summary>
    /// Any placed element of a report: a page, a band or a cell.
    /// </summary>
    public class StiComponent
    {
        public string Name { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public double Right => Left + Width;
        public double Bottom => Top + Height;
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool GrowToHeight { get; set; }
        public StiShiftMode ShiftMode { get; set; }
        public StiBorder Border { get; set; } = new StiBorder();
        public StiBrush Brush { get; set; }
        public StiBeforePrintEvent BeforePrintEvent { get; set; }

        /// <summary>
        /// The container whose Components hold this one, or null.
        /// </summary>
        public StiContainer Parent { get; internal set; }

        public RectangleD ClientRectangle
        {
            get { return new RectangleD(Left, Top, Width, Height); }
            set
            {
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Moves this component one place back, before the one ahead of it in its parent's order.
        /// </summary>
        public void MoveBackward()
        {
            var list = Parent?.Components;
            int index = list?.IndexOf(this) ?? -1;
            if (index <= 0)
                return;
            list.RemoveAt(index);
            list.Insert(index - 1, this);
        }
    }

    /// <summary>
    /// The children of a container; adding a component makes the container its parent.
    /// </summary>
    public class StiComponentsCollection : StiCollection<StiComponent>
    {
        readonly StiContainer owner;

        public StiComponentsCollection(StiContainer owner)
        {
            this.owner = owner;
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((StiComponent)value).Parent = owner;
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((StiComponent)value).Parent = null;
        }
    }

    public class StiContainer : StiComponent
    {
        public StiComponentsCollection Components { get; }
        public bool CanBreak { get; set; }

        public StiContainer()
        {
            Components = new StiComponentsCollection(this);
        }
    }

    /// <summary>
    /// A page: its paper size and orientation set PageWidth and PageHeight (millimetres); Width and
    /// Height are the space inside the margins.
    /// </summary>
    public class StiPage : StiContainer
    {
        PaperKind paperSize = PaperKind.A4;
        StiPageOrientation orientation;

        public double PageWidth { get; set; } = 210;
        public double PageHeight { get; set; } = 297;
        public StiMargins Margins { get; set; } = new StiMargins(10, 10, 10, 10);
        public bool RightToLeft { get; set; }
        public bool UnlimitedHeight { get; set; }
        public int NumberOfCopies { get; set; } = 1;
        public PaperSourceKind PaperSourceFirstPage { get; set; }
        public PaperSourceKind PaperSourceOtherPages { get; set; }

        public PaperKind PaperSize
        {
            get { return paperSize; }
            set
            {
                paperSize = value;
                setPageSize();
            }
        }

        public StiPageOrientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                setPageSize();
            }
        }

        public override double Width
        {
            get { return PageWidth - Margins.Left - Margins.Right; }
            set { PageWidth = value + Margins.Left + Margins.Right; }
        }

        public override double Height
        {
            get { return PageHeight - Margins.Top - Margins.Bottom; }
            set { PageHeight = value + Margins.Top + Margins.Bottom; }
        }

        /// <summary>
        /// Known paper sizes set the page size, the long side down in portrait; a custom size keeps
        /// the one given.
        /// </summary>
        void setPageSize()
        {
            double w, h;
            switch (paperSize)
            {
                case PaperKind.A3: w = 297; h = 420; break;
                case PaperKind.A4: w = 210; h = 297; break;
                case PaperKind.A5: w = 148; h = 210; break;
                case PaperKind.Letter: w = 215.9; h = 279.4; break;
                case PaperKind.Legal: w = 215.9; h = 355.6; break;
                default: return;
            }
            bool landscape = orientation == StiPageOrientation.Landscape;
            PageWidth = landscape ? h : w;
            PageHeight = landscape ? w : h;
        }
    }

    public class StiBand : StiContainer
    {
        public bool PrintOnAllPages { get; set; }
    }

    public class StiPageHeaderBand : StiBand
    {
    }

    public class StiPageFooterBand : StiBand
    {
    }

    public class StiHeaderBand : StiBand
    {
    }

    public class StiFooterBand : StiBand
    {
        public bool PrintIfEmpty { get; set; }
    }

    /// <summary>
    /// Repeats once for each row of the data source named in DataSourceName.
    /// </summary>
    public class StiDataBand : StiBand
    {
        public string DataSourceName { get; set; }
    }

    /// <summary>
    /// Starts a group each time the value of Condition changes.
    /// </summary>
    public class StiGroupHeaderBand : StiBand
    {
        public StiExpression Condition { get; set; } = new StiExpression();
        public StiGroupSortDirection SortDirection { get; set; }
        public bool NewPageBefore { get; set; }
        public bool ResetPageNumber { get; set; }
    }

    public class StiGroupFooterBand : StiBand
    {
    }

    public class StiTextOptions
    {
        public bool RightToLeft { get; set; }
    }

    /// <summary>
    /// A text cell: its Text holds plain text or an expression in braces.
    /// </summary>
    public class StiText : StiComponent
    {
        public StiExpression Text { get; set; } = new StiExpression();
        public StiTextOptions TextOptions { get; } = new StiTextOptions();
        public Font Font { get; set; }
        public StiTextHorAlignment HorAlignment { get; set; }
        public StiVertAlignment VertAlignment { get; set; }
        public StiBrush TextBrush { get; set; }
        public bool WordWrap { get; set; }
        public bool ShrinkFontToFit { get; set; }
        public StiTextQuality TextQuality { get; set; }
        public StiFormatService TextFormat { get; set; }
        public bool HideZeros { get; set; }
        public float Angle { get; set; }
        public StiMargins Margins { get; set; } = new StiMargins(0, 0, 0, 0);
        public StiConditionsCollection Conditions { get; } = new StiConditionsCollection();
    }

    /// <summary>
    /// A picture given directly or read from a data column.
    /// </summary>
    public class StiImage : StiComponent
    {
        public string DataColumn { get; set; }
        public Image Image { get; set; }
        public bool Stretch { get; set; }
    }

    /// <summary>
    /// Changes a component's colours, font, style or borders on rows where Expression is true.
    /// </summary>
    public class StiCondition
    {
        public string Expression { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public bool Enabled { get; set; }
        public bool CanAssignExpression { get; set; }
        public string AssignExpression { get; set; }
        public string Style { get; set; }
        public StiConditionBorderSides BorderSides { get; set; }

        public StiCondition(string expression, Color textColor, Color backColor, Font font, bool enabled)
        {
            Expression = expression;
            TextColor = textColor;
            BackColor = backColor;
            Font = font;
            Enabled = enabled;
        }

        public StiCondition(string expression, Color textColor, Color backColor, Font font, bool enabled,
            bool canAssignExpression, string assignExpression, string style, StiConditionBorderSides borderSides)
            : this(expression, textColor, backColor, font, enabled)
        {
            CanAssignExpression = canAssignExpression;
            AssignExpression = assignExpression;
            Style = style;
            BorderSides = borderSides;
        }
    }

    public class StiConditionsCollection : StiCollection<StiCondition>
    {
    }
}
