using System;
using System.Drawing;
using Solvorio.Resource;
using Stimulsoft.Report.Components;

namespace Solvorio.Common
{
    #region table column add
    /// <summary>
    /// Info of a column in report grid
    /// </summary>
    public class CReportColumn2
    {
        private int no;
        private string topTitle;
        private string title;
        private EReportCellType cellType;
        private ContentAlignment alignment;
        private double width;
        private bool hasGroupAgg;
        private bool hasTotalAgg;
        private bool canGrowWidth;
        private int lineNo;
        private bool headerVisible;
        private string groupSumExpression;
        private string totalSumExpression;
        private Font valueFont;
        private Font tagedFont;
        private Color tagedForeColor;
        private Color tagedBackColor;
        private StiConditionsCollection conditions;

        public int DecimalDigits { get; set; }
        public string DisplayFormat { get; set; } 

        public StiConditionsCollection Conditions 
        { 
            get 
            {
                // Created lazily so callers can add conditions without a null check.
                if (conditions == null)
                    conditions = new StiConditionsCollection();
                return conditions; 
            } 
            set => conditions = value; 
        }
        
        public EAggType AggType { get; set; }
        public Color TagedBackColor { get => tagedBackColor; set => tagedBackColor = value; }
        public Color TagedForeColor { get => tagedForeColor; set => tagedForeColor = value; }
        public Font TagedFont { get => tagedFont; set => tagedFont = value; }
        public Font ValueFont { get => valueFont; set => valueFont = value; }
        public string TotalSumExpression { get => totalSumExpression; set => totalSumExpression = value; }
        public string GroupSumExpression { get => groupSumExpression; set => groupSumExpression = value; }
        public bool HeaderVisible { get => headerVisible; set => headerVisible = value; }
        public bool CanGrowWidth { get => canGrowWidth; set => canGrowWidth = value; }

        public CReportColumn2()
        {

        }
        /// <summary>
        /// با استفاه از سازنده ستون جدول را ایجاد کن
        /// </summary>
        /// <param name="xTitle">عنوان ستون در گزارش</param>
        /// <param name="xWidth">پهنای ستون همواره مجموع تمام ستون ها باید کمتر یا مساوی با عرض صفحه گزارش باشد</param>
        /// <param name="xCanGrowWidth">اگر این مقدار ست شود در صورتی که محتوای موجود در ستون بزرگتر از عرض ستون باشد باعث افزیش عرض ستون می گردد</param>
        /// <param name="xValue">مقدار موجود در ستون مورد نظر که می تواند یک فرمول یا متغییر باشد</param>
        /// <param name="xAlignment">تراز متن در ستون این پارامتر می تواند مقدار های زیر را اتخاذ کند</param>
        /// <param name="xHasGroupAgg">آیا تجمیع جمع گروهی داشته باشد</param>
        /// <param name="xHasTotalAgg">آیا تجمیع جمع کل داشته باشد</param>
        /// <param name="xLineNo">شماره خطی که این ستون در آن قرار دارد، همواره باید از یک شروع شود</param>
        /// <param name="xNo">شماره این ستون برای تهیه نام یکتا که با استفاده از این نام بتوجان به ستون در تمام قسمت ها از گروه گرفته تا توضیحات و سربرگ دسترسی داشت این پارامتر جای استفاده ندارد و خودبخود مقدار دهی خواهد شد</param>

        public CReportColumn2(EReportCellType xCellType, string xTopTitle, string xTitle,
            double xWidth, bool xCanGrowWidth, string xValue, ContentAlignment xAlignment,
            bool xHasGroupAgg, bool xHasTotalAgg, int xLineNo, int xNo , EAggType xAggType)
        {
            HeaderVisible = true;
            CellType = xCellType;
            Title = xTitle;
            TopTitle = xTopTitle;
            Width = xWidth;
            CanGrowWidth = xCanGrowWidth;
            Value = xValue;
            Alignment = xAlignment;
            HasGroupAgg = xHasGroupAgg;
            HasTotalAgg = xHasTotalAgg;
            LineNo = xLineNo;
            No = xNo;
            AggType = xAggType;
            TagedForeColor = Color.Black;
            TagedBackColor = Color.White;
        }

        /// <summary>
        /// Short form for a single-line column: no top title, no group aggregate, line 1, and No
        /// left at zero.
        /// </summary>
        public CReportColumn2(
            EReportCellType xCellType,
            string xTitle,      // عنوان ستون در گزارش
            double xWidth,      // پهنای ستون همواره مجموع تمام ستون 
                                //ها باید کمتر یا مساوی با عرض صفحه گزارش باشد
            bool xCanGrowWidth, // اگر این مقدار ست شود در صورتی که محتوای موجود 
                                //در ستون بزرگتر از عرض ستون باشد باعث افزیش عرض ستون می گردد
            string xValue,      // مقدار موجود در ستون مورد نظر که می تواند
                                // یک فرمول یا متغییر باشد
            ContentAlignment xAlignment = ContentAlignment.TopRight, // تراز متن در ستون این پارامتر
                                // می تواند مقدار های زیر را اتخاذ کند
            bool xHasTotalAgg = false  // آیا تجمیع جمع کل داشته باشد

            )
        {
            // Headers are visible by default only through these constructors; the parameterless
            // one leaves HeaderVisible false and the tag colours unset.
            HeaderVisible = true;

            CellType = xCellType;
            Title = xTitle;
            TopTitle = "";
            Width = xWidth;
            CanGrowWidth = xCanGrowWidth;
            Value = xValue;
            Alignment = xAlignment;
            HasGroupAgg = false;
            HasTotalAgg = xHasTotalAgg;
            // Line numbers start at one, so the short form places the column on the first line.
            LineNo = 1;
            TagedForeColor = Color.Black;
            TagedBackColor = Color.White;
        }

        /// <summary>
        /// شماره این ستون برای تهیه نام یکتا که با استفاده از این نام بتوجان
        /// به ستون در تمام قسمت ها از گروه گرفته تا توضیحات و سربرگ دسترسی داشت
        /// این پارامتر جای استفاده ندارد و خودبخود مقدار دهی خواهد شد
        /// </summary>
        public int No { get { return no; } set { no = value; } }

        /// <summary>
        /// عنوان بالایی ستون
        /// </summary>
        public string TopTitle { get { return topTitle; } set { topTitle = value; } }

        /// <summary>
        /// عنوان ستون
        /// </summary>
        public string Title { get { return title; } set { title = value; } }

        /// <summary>
        /// نوع حتی المکان
        /// </summary>
        public EReportCellType CellType { get { return cellType; } set { cellType = value; } }

        /// <summary>
        /// تراز ستون
        /// </summary>
        public ContentAlignment Alignment { get { return alignment; } set { alignment = value; } }

        /// <summary>
        /// پهنای ستون
        /// </summary>
        public double Width { get { return width; } set { width = value; } }

        public double DetailHeight { get; set; }

        /// <summary>
        /// آیا تجمیع های مربوط به هر گروه ایجاد شود
        /// </summary>
        public bool HasGroupAgg { get { return hasGroupAgg; } set { hasGroupAgg = value; } }

        /// <summary>
        /// آیا تجمیع های مربوط به کل فایل ایجاد شود
        /// </summary>
        public bool HasTotalAgg { get { return hasTotalAgg; } set { hasTotalAgg = value; } }

        /// <summary>
        /// شماره خطی که ستون مورد نظر از گزارش در آن قرار دارد
        /// همواره باید مقدار داده می شود باید از یک شروع شود
        /// </summary>
        public int LineNo { get { return lineNo; } set { lineNo = value; } }

        /// <summary>
        /// مقدار ستون می تواند یک فرمول، متغییر یا یک ثابت باشد
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// نام ستون سربرگ که به صورت اتوماتیک تهیه می گردد
        /// </summary>
        public string HeaderCellName { get { return "column" + No.ToString().Trim() + "Header"; } }

        /// <summary>
        /// نام ستون حاوی مقدار که به صورت اتوماتیک تهیه می گردد
        /// </summary>
        public string DetailCellName { get { return "column" + No.ToString().Trim(); } }
        /// <summary>
        /// نام ستون حاوی جمع کل که به صورت اتوماتیک تهیه می گردد
        /// </summary>
        public string TotalSumCellName { get { return DetailCellName.Trim() + "TotalSum"; } }

        /// <summary>
        /// تولید نام یکتا برای حاوی تجمیع های هر گروه
        /// </summary>
        /// <param name="xGroupIndex">شماره گروهی که
        /// ستون مجموع مربوط به آن می خواهد تولید گردد</param>
        /// <returns>نام ستون تجمیع گروه مربوطه</returns>
        public string GetGroupSumCellName(int xGroupIndex)
        {
            // For example column No 3 in group 2 gives "column3Grp2Sum".
            return DetailCellName.Trim() + "Grp" + xGroupIndex.ToString().Trim() + "Sum";
        }
    }
    #endregion
}
