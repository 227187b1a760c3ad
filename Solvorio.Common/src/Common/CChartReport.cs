/*
 * Builds a Stimulsoft report that draws one bar or pie chart for each CChartData added to it.
 * Callers set the public options, add chart data, then call GenerateReport. That method lays out a
 * page header from the owner name, title and comments, and flattens the chart data into a
 * Parent/Child DataSet joined by the relation "PCR". It then places a data band that repeats over
 * the Parent rows. The chart built by addBarChart or addPieChart sits in that band and reads only
 * the child rows of the current parent, so each parent row yields its own chart, captioned with
 * its title. Dashboard settings change the page size, spacing and fonts, and decide which header
 * lines appear.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System.Drawing.Printing;
using Stimulsoft.Base.Drawing;

namespace Solvorio.Common
{
    public class CChartReport
    {
        public enum EReportType { [Description("Bar")]Bar, [Description("Pie")]Pie, eBar = Bar, eLine = Pie } // eBar, eLine: the purchase charts' names (the sale charts draw the same pair)
        /// <summary>
        /// Chooses both the column layout of the child table and which chart builder runs; the
        /// constructor sets Bar.
        /// </summary>
        public EReportType eReportType;
        public string ReportTitle { get; set; }
        public string XTitle { get; set; }
        public string YTitle { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// When true, the header's first line shows the owner name, except on dashboards with two
        /// or more items.
        /// </summary>
        public bool HasOwnerName { get; set; }
        /// <summary>
        /// When false, only the first value of each item is copied into Value1 and any other value
        /// columns stay DBNull. When true, each item needs at least SeriesCount values.
        /// </summary>
        public bool HasCompare { get; set; }
        /// <summary>
        /// The constructor creates this with SeriesCount null entries. The bar chart takes series
        /// i's legend title from entry i-1, so a replacement array needs at least SeriesCount
        /// entries.
        /// </summary>
        public string[] ValueTitles { get; set; }
        public PaperKind PaperSize;

        /// <summary>
        /// Sets how many Value columns the child table gets and how many column series the bar
        /// chart draws; the pie chart reads only the first. Changing it after construction leaves
        /// ValueTitles at its old length.
        /// </summary>
        public int SeriesCount { get; set; }

        public StiPageOrientation Orientation { get; set; }

        public List<CChartData> ChartDataList { get; set; }

        /// <summary>
        /// A new StiReport comes with one page, which GenerateReport fills. The millimetre unit set
        /// in the constructor governs the sizes and positions given below.
        /// </summary>
        public StiReport Report { get; set; }

        public bool ShowLegened { get; set; }

        /// <summary>
        /// Switches per-series value labels on the bars and pie slices between FromSeries and None.
        /// </summary>
        public bool ShowSeriesLabels { get; set; }

        /// <summary>
        /// In dashboard mode with DashboardItemCount above 1, the page is enlarged, the owner name
        /// and comments are left out of the header, and the pie chart uses larger fonts. The pie
        /// legend is hidden in any dashboard mode.
        /// </summary>
        public bool SetAsDashborad { get; set; }
        public int DashboardItemCount { get; set; }//تعدادند آیتم ها چنانچه داشبورد است

        /// <summary>
        /// Font lookup runs first. The remaining lines set the defaults: A4 landscape, owner name,
        /// legend and comparison on, value labels off, bar chart.
        /// </summary>
        public CChartReport(string xReportTitle, int xSeriesCount = 1)
        {
            init();
            this.ReportTitle = xReportTitle;
            this.SeriesCount = xSeriesCount;
            this.PaperSize = PaperKind.A4;
            this.Orientation = StiPageOrientation.Landscape;
            HasOwnerName = true;
            ChartDataList = new List<CChartData>();
            this.Report = new StiReport();
            Report.Unit = new StiMillimetersUnit();
            ShowLegened = true;
            ValueTitles = new string[xSeriesCount];
            ShowSeriesLabels = false;
            eReportType = EReportType.Bar;
            HasCompare = true;
        }

        public System.Drawing.Font DetailFont { get; set; }

        public System.Drawing.Font HeaderFont { get; set; }

        public System.Drawing.Font TextFont { get; set; }

        public System.Drawing.Font ValueFont { get; set; }

        /// <summary>
        /// Fonts are read from stored report parameters only while HBFactory reports a connection.
        /// Any font still null afterwards, whether from no connection or a null lookup, falls back
        /// to a fixed bold font, so these three are set after construction.
        /// </summary>
        private void init()
        {
            if (HBFactory.Instance().Connected)
            {
                this.TextFont = CalrenorFont.getFont(Param.GetParam("DefaultReportHeaderFont", true));
                this.ValueFont = CalrenorFont.getFont(Param.GetParam("DefaultReportBodyFont", true));
                this.HeaderFont = CalrenorFont.getFont(Param.GetParam("DefaultReportTitleFont", true));
            }
            if (this.TextFont == null)
            {
                TextFont = new System.Drawing.Font("Nazanin",10,System.Drawing.FontStyle.Bold);
            }
            if (this.ValueFont == null)
            {
                ValueFont = new System.Drawing.Font("Badr", 11, System.Drawing.FontStyle.Bold);
            }
            if (this.HeaderFont == null)
            {
                HeaderFont = new System.Drawing.Font("Nazanin", 12, System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// Items are charted in the order added; the list position plus one becomes the parent ID.
        /// </summary>
        public void AddChartData(CChartData xChartData)
        {
            ChartDataList.Add(xChartData);
        }
        /// <summary>
        /// Mutates Report and its first page. A second call on the same instance adds another
        /// header band and data band and, in dashboard mode, enlarges the page again.
        /// </summary>
        public StiReport GenerateReport()
        {
            var page = Report.Pages[0];

            // Set paper size and orientation
            page.PaperSize = PaperSize;
            page.Orientation = Orientation;

            var isDashboardMultipleItems = SetAsDashborad && DashboardItemCount > 1;

            if (isDashboardMultipleItems)
            {
                // A two-item dashboard grows the page by 240 in width and 220 in height; three or
                // more items grow it by 224 and 22. For example, with DashboardItemCount 3 a
                // landscape A4 page becomes 224 wider and 22 taller.
                page.PageWidth += DashboardItemCount > 2 ? 224 : 240;
                page.PageHeight += DashboardItemCount > 2 ? 22 : 220;
            }

            // Auto grow page
            page.CanGrow = true;
            page.CanShrink = true;

            // Tracks the running height of the header lines. The final value is added to the
            // header band and becomes the data band's top.
            var top = 0.0;

            // Page header
            var pageHeaderBand = new StiPageHeaderBand();
            pageHeaderBand.Name = "OwnerPageHeader";
            pageHeaderBand.Width = page.Width;
            page.Components.Add(pageHeaderBand);

            if (HasOwnerName)
            {
                // Only dashboards of two or more items drop this line; a dashboard with zero or
                // one item keeps it.
                if (!SetAsDashborad || SetAsDashborad && DashboardItemCount < 2)
                {
                    var companyText = addText(pageHeaderBand, 0, top, pageHeaderBand.Width, 10, global::Solvorio.Common.AppConfig.OwnerName.Invoke());
                    top += companyText.Height;
                }
            }

            if (!CalrenorOther.Empty(ReportTitle))
            {
                // Each header line is a fixed-height text (10, 13, 10) stacked under the previous
                // one. With owner name, title and comments all present, top ends at 33.
                var reportTitleText = addText(pageHeaderBand, 0, top, pageHeaderBand.Width, 13, ReportTitle);
                top += reportTitleText.Height;
            }


            if (!CalrenorOther.Empty(Comments))
            {
                if (!SetAsDashborad || SetAsDashborad && DashboardItemCount < 2)
                {
                    var commentsTitleText = addText(pageHeaderBand, 0, top, pageHeaderBand.Width, 10, Comments);
                    top += commentsTitleText.Height;
                }
            }

            // Adds the stacked lines to the band's default height; the data band then gets only
            // what remains of the page.
            pageHeaderBand.Height += top;

            // Holds one row per chart: an ID from 1 to n and the chart's title, printed later
            // through {Parent.Text}.
            DataTable parent = new DataTable("Parent");
            parent.Columns.Add("ID", typeof(int));
            parent.Columns.Add("Text", typeof(string));

            // Creaing child tabel
            DataTable child = new DataTable("Child");
            child.Columns.Add("ParentID", typeof(int));
            // A bar chart reads its argument from column Text and a pie chart from Text1, so the
            // two types build differently named text columns.
            if (eReportType == EReportType.Bar)
            {
                child.Columns.Add("Text", typeof(string));
            }
            for (int i = 1; i <= SeriesCount; i++)
            {
                // Value columns are numbered from 1, so SeriesCount 2 gives Value1 and Value2. In
                // pie mode a Text column with the same number follows each one, but rows only ever
                // fill Text1.
                child.Columns.Add("Value" + i.ToString().Trim(), typeof(double));
                if (eReportType == EReportType.Pie)
                {
                    child.Columns.Add("Text" + i.ToString().Trim(), typeof(string));
                }
            }

            // Counting from 1 lets each child row's ParentID equal the ID of the parent row built
            // in the same pass.
            for (int i = 1; i <= ChartDataList.Count; i++)
            {
                var chartData = ChartDataList[i - 1];
                var parentRow = parent.NewRow();
                parentRow["ID"] = i;
                parentRow["Text"] = chartData.ChartTitle;
                parent.Rows.Add(parentRow);

                // Each data item becomes one child row, and its Text is the bar or slice argument.
                foreach (CChartDataItem itm in chartData.Items)
                {
                    var childRow = child.NewRow();
                    childRow["ParentID"] = i;

                    if (eReportType == EReportType.Bar)
                    {
                        childRow["Text"] = itm.Text;
                    }
                    else
                    {
                        childRow["Text" + "1".Trim()] = itm.Text;
                    }

                    if (HasCompare)
                    {
                        for (int j = 1; j <= SeriesCount; j++)
                        {
                            // Values is read by position, so value j-1 lands in column Valuej;
                            // Values must hold at least SeriesCount entries here.
                            childRow["Value" + j.ToString().Trim()] = itm.Values.GetValue(j - 1);
                        }
                    }
                    else
                    {
                        childRow["Value" + "1".Trim()] = itm.Values.GetValue(0);
                    }

                    child.Rows.Add(childRow);
                }
            }

            // Create data set
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(parent);
            dataSet.Tables.Add(child);
            // The chart builders bind to the table names Parent and Child and the relation name
            // PCR, so renaming any of them here breaks the charts.
            dataSet.Relations.Add("PCR", dataSet.Tables["Parent"].Columns["ID"], dataSet.Tables["Child"].Columns["ParentID"]);

            // Register data set
            Report.RegData("ds", dataSet);

            // Create data band
            var dataBand = new StiDataBand();
            // The band repeats once per Parent row, and each copy holds one chart and its caption.
            dataBand.Name = "dataBand";
            page.Components.Add(dataBand);
            dataBand.DataSourceName = "Parent";
            dataBand.Left = 0;
            dataBand.Width = page.Width;
            dataBand.Top = top;
            // Each band copy is as tall as the page minus the header, so every chart fills about
            // the rest of a page.
            dataBand.Height = page.Height - pageHeaderBand.Height;

            double xPos = 0;
            // The bottom 12 of each band copy is kept for the caption. The bar chart's height
            // leaves it out, while the pie chart uses the full height, so there the caption lies
            // over the chart's bottom strip.
            double dataBandTitleheight = 12;

            if (eReportType == EReportType.Bar)
            {
                addBarChart(dataBand, xPos, 0, dataBand.Width, dataBand.Height - dataBandTitleheight,
                ValueTitles, XTitle, YTitle);
            }
            else if (eReportType == EReportType.Pie)
            {
                addPieChart(dataBand, xPos, 0, dataBand.Width, dataBand.Height,
                ValueTitles, XTitle, YTitle);
            }

            // The expression is evaluated for each band copy and prints the current Parent row's
            // chart title.
            addText(dataBand, xPos, dataBand.Height - dataBandTitleheight, dataBand.Width, dataBandTitleheight, "{Parent.Text}");

            // StiOptions is static, so this setting holds for every report viewed afterwards in
            // the process, not only this one.
            StiOptions.Viewer.DotMatrix.AutoRefresh = true;
            // Builds the report dictionary from the DataSet registered above, so that the Parent,
            // Child and PCR names used by the band and charts resolve; it must follow RegData.
            Report.Dictionary.Synchronize();

            if (CReport2.StimulDebug)
            {
                // In debug mode the designer opens instead, and the report is returned without
                // being rendered.
                Report.Design();
            }
            else
            {
                // The argument is Stimulsoft's show-progress flag, so dashboard reports render
                // without a progress window.
                Report.Render(!SetAsDashborad);
            }
            return Report;
        }

        /// <summary>
        /// ایجاد یک متغیر متن و افزودن آن به یک باند
        /// </summary>
        /// <param name="xBand"></param>
        /// <param name="xX"></param>
        /// <param name="xY"></param>
        /// <param name="xWidth"></param>
        /// <param name="xHeight"></param>
        /// <param name="xText"></param>
        private StiText addText(StiBand xBand, double xX, double xY, double xWidth, double xHeight, string xText)
        {
            // Every text uses TextFont and is right-to-left and centred both ways. Growing and
            // shrinking are off, so the height passed in is exactly what the caller adds to its
            // running top.
            var text = new StiText();
            text.Font = TextFont;
            text.Text = xText;
            text.Left = xX;
            text.Top = xY;
            text.Height = xHeight;
            text.Width = xWidth;
            text.TextOptions.RightToLeft = true;
            text.HorAlignment = StiTextHorAlignment.Center;
            text.VertAlignment = StiVertAlignment.Center;
            text.CanShrink = false;
            text.CanGrow = false;
            xBand.Components.Add(text);
            return text;
        }

        /// <summary>
        /// ایجاد نمودار ستونی و افزودن آن به باند اصلی پیغام
        /// </summary>
        /// <param name="xBand"></param>
        /// <param name="xX"></param>
        /// <param name="xY"></param>
        /// <param name="xWidth"></param>
        /// <param name="xHeight"></param>
        private void addBarChart(StiDataBand xBand, double xX, double xY, double xWidth, double xHeight, string[] xValueTitles, string xTitle = "", string yTitle = "")
        {
            // Add chart
            var chart = new StiChart();
            // The band is the master and PCR is the relation, so each chart copy sees only the
            // child rows whose ParentID matches the band's current Parent row.
            chart.AllowApplyStyle = true;
            xBand.Components.Add(chart);
            chart.MasterComponent = xBand;
            chart.DataSourceName = "Child";
            chart.DataRelationName = "PCR";

            chart.ClientRectangle = new RectangleD(xX, xY, xWidth, xHeight);
            chart.CustomStyleName = "";
            chart.Name = "Chart 1";
            chart.Sort = new string[0];

            chart.Border = new StiBorder(StiBorderSides.None, System.Drawing.Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black));
            chart.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(255))));
            chart.Guid = null;
            chart.Interaction = null;
            chart.Style = new StiStyle14();

            var font = ValueFont;
            // The chart's own title is empty text docked at the bottom; the visible caption is the
            // text GenerateReport places under the chart.
            chart.Title = new StiChartTitle(font, "", new StiSolidBrush(System.Drawing.Color.FromArgb(255, 95, 72, 29)), true, System.Drawing.StringAlignment.Center, StiChartTitleDock.Bottom, 2, false, true);
            chart.Title.Visible = true;
            chart.Series.Clear();

            #region chart area

            var area = new StiClusteredColumnArea();
            area.BorderColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29)));
            area.Brush = new StiGradientBrush(System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(255))), System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(219))), 90);

            area.GridLinesHor = new StiGridLinesHor(System.Drawing.Color.FromArgb(((byte)(100)), ((byte)(95)), ((byte)(72)), ((byte)(29))), StiPenStyle.Dot, true, System.Drawing.Color.FromArgb(((byte)(100)), ((byte)(95)), ((byte)(72)), ((byte)(29))), StiPenStyle.Dot, false, 0, true);
            area.GridLinesHorRight = new StiGridLinesHor(System.Drawing.Color.Silver, StiPenStyle.Dot, false, System.Drawing.Color.Gainsboro, StiPenStyle.Dot, false, 0, true);
            area.GridLinesVert = new StiGridLinesVert(System.Drawing.Color.FromArgb(((byte)(100)), ((byte)(95)), ((byte)(72)), ((byte)(29))), StiPenStyle.Dot, true, System.Drawing.Color.FromArgb(((byte)(100)), ((byte)(95)), ((byte)(72)), ((byte)(29))), StiPenStyle.Dot, false, 0, true);

            area.InterlacingHor = new StiInterlacingHor(new StiSolidBrush(System.Drawing.Color.FromArgb(((byte)(10)), ((byte)(145)), ((byte)(122)), ((byte)(79)))), true, true);
            area.InterlacingVert = new StiInterlacingVert(new StiSolidBrush(System.Drawing.Color.FromArgb(((byte)(10)), ((byte)(145)), ((byte)(122)), ((byte)(79)))), true, true);

            var axisFont = ValueFont;

            // The bottom axis carries xTitle and the left axis carries yTitle; the top and right
            // axes get empty titles.
            area.XAxis = new StiXBottomAxis(new StiAxisLabels("", "", "", 45, axisFont, true, StiLabelsPlacement.OneLine, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), 0F, StiHorAlignment.Right, 0F, true, false),
                new StiAxisRange(true, 0, 0),
                new StiAxisTitle(axisFont, xTitle, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), true, System.Drawing.StringAlignment.Center, StiDirection.LeftToRight, true),
                new StiAxisTicks(true, 5, false, 2, 4, 0, 5),
                new StiAxisInteraction(false, true), StiArrowStyle.None, StiPenStyle.Solid, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), 1F, true, true, StiShowXAxis.Both, false, true);

            area.XTopAxis = new StiXTopAxis(new StiAxisLabels("", "", "", 0, axisFont, true, StiLabelsPlacement.OneLine, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), 0F, StiHorAlignment.Right, 0F, true, false),
                new StiAxisRange(true, 0, 0),
                new StiAxisTitle(axisFont, "", System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), true, System.Drawing.StringAlignment.Center, StiDirection.LeftToRight, true),
                new StiAxisTicks(true, 5, false, 2, 4, 0, 5),
                new StiAxisInteraction(false, true), StiArrowStyle.None, StiPenStyle.Solid, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), 1F, false, true, false, true);

            // "#,#" groups thousands and prints zero as an empty label; for example, 1234567 shows
            // as 1,234,567 under a comma separator.
            area.YAxis = new StiYLeftAxis(new StiAxisLabels("#,#", "", "", 0, axisFont, true, StiLabelsPlacement.OneLine, System.Drawing.Color.Black, 0F, StiHorAlignment.Right, 0F, true, false),
                new StiAxisRange(true, 0, 0),
                new StiAxisTitle(axisFont, yTitle, System.Drawing.Color.Black, true, System.Drawing.StringAlignment.Center, StiDirection.BottomToTop, true),
                new StiAxisTicks(true, 5, false, 2, 4, 0, 5),
                new StiAxisInteraction(false, true), StiArrowStyle.None, StiPenStyle.Solid, System.Drawing.Color.Black, 1F, true, true, StiShowYAxis.Both, true);

            area.YRightAxis = new StiYRightAxis(new StiAxisLabels("", "", "", 0, axisFont, true, StiLabelsPlacement.OneLine, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), 0F, StiHorAlignment.Right, 0F, true, false),
                new StiAxisRange(true, 0, 0),
                new StiAxisTitle(axisFont, "", System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), true, System.Drawing.StringAlignment.Center, StiDirection.TopToBottom,true),
                new StiAxisTicks(true, 5, false, 2, 4, 0, 5),
                new StiAxisInteraction(false, true), StiArrowStyle.None, StiPenStyle.Solid, System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29))), 1F, false, true,true);

            chart.Area = area;
            area.Chart = chart;

            #endregion

            #region legend

            var legend = new StiLegend();
            legend.BorderColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29)));
            legend.LabelsColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29)));
            legend.MarkerSize = new System.Drawing.Size(10, 10);
            legend.TitleColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(95)), ((byte)(72)), ((byte)(29)));
            legend.Brush = new StiGradientBrush(System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(255))), System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(242)), ((byte)(199))), 90);
            legend.Font = font;
            // The legend follows ShowLegened and lists one entry per series, titled from the value
            // titles.
            legend.Visible = ShowLegened;
            chart.Legend = legend;
            legend.Chart = chart;
            legend.HorAlignment = StiLegendHorAlignment.Left;

            #endregion

            #region SeriesLabels

            // The chart-level labels draw nothing; any visible labels come from each series' own
            // labels set below.
            var seriesLabelsU = new StiNoneLabels();
            seriesLabelsU.MarkerSize = new System.Drawing.Size(8, 6);
            seriesLabelsU.ValueTypeSeparator = "-";
            seriesLabelsU.Chart = chart;
            chart.SeriesLabels = seriesLabelsU;

            #endregion

            // Adds one clustered column series per value column. Series i takes its argument from
            // Child.Text and its height from Child.Valuei, so with SeriesCount 3 each argument
            // gets three columns side by side.
            for (int i = 1; i <= SeriesCount; i++)
            {
                //چنانچه لازم باشد بر روی هر ستون ، عدد مربوط به آن شود فعال می شود
                var seriesLabels1 = new StiLeftAxisLabels();
                seriesLabels1.BorderColor = System.Drawing.Color.Black;
                seriesLabels1.LabelColor = System.Drawing.Color.Black;
                seriesLabels1.MarkerSize = new System.Drawing.Size(8, 6);
                seriesLabels1.ValueTypeSeparator = "-";
                seriesLabels1.Brush = new StiSolidBrush(System.Drawing.Color.White);
                seriesLabels1.Font = font;
                seriesLabels1.Chart = chart;
                // Bar values use the same "#,#" grouping as the axis, so a zero value gets no
                // label text.
                seriesLabels1.Format = "#,#";

                var clusteredColumn1 = new StiClusteredColumnSeries();
                clusteredColumn1.ArgumentDataColumn = "Child.Text";
                clusteredColumn1.BorderColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(94)), ((byte)(17)), ((byte)(0)));
                clusteredColumn1.ValueDataColumn = "Child.Value" + i.ToString().Trim();
                clusteredColumn1.Brush = new StiGlareBrush(System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(144)), ((byte)(67)), ((byte)(3))), System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(194)), ((byte)(117)), ((byte)(53))), 0, 0.5f, 1f);
                clusteredColumn1.Chart = chart;
                clusteredColumn1.SeriesLabels = seriesLabels1;
                // The labels object stays attached even when ShowSeriesLabels is false; only the
                // show mode hides it.
                clusteredColumn1.ShowSeriesLabels = (ShowSeriesLabels ? StiShowSeriesLabels.FromSeries : StiShowSeriesLabels.None);

                chart.Series.Add(clusteredColumn1);

                // Series i's legend text is entry i-1 of the value titles.
                clusteredColumn1.Title = new StiTitleExpression((string)xValueTitles.GetValue(i - 1));
            }
        }

        /// <summary>
        /// Builds one pie per parent row from the first text and value columns. Most of its
        /// spacing, font and legend choices depend on dashboard mode and DashboardItemCount.
        /// </summary>
        private void addPieChart(StiDataBand xBand, double xX, double xY, double xWidth, double xHeight, string[] xValueTitles, string xTitle = "", string yTitle = "")
        {
            // Add chart
            var defaultFont = "Badr";

            var chart = new StiChart();
            chart.AllowApplyStyle = true;
            xBand.Components.Add(chart);
            chart.MasterComponent = xBand;
            chart.DataSourceName = "Child";
            chart.DataRelationName = "PCR";
            chart.ClientRectangle = new RectangleD(xX, xY, xWidth, xHeight);
            chart.CustomStyleName = "";
            chart.Name = "Chart 1";
            chart.Sort = new string[0];

            chart.Border = new StiBorder(StiBorderSides.None, System.Drawing.Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black));
            chart.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(255))));
            chart.Guid = null;
            chart.Interaction = null;
            chart.Style = new StiStyle14();

            chart.CanGrow = true;
            chart.CanShrink = true;

            // The pie keeps the default title object that StiChart creates and only centres it.
            chart.Title.Alignment = System.Drawing.StringAlignment.Center;


            chart.Series.Clear();

            // VertSpacing is 395 for a dashboard with exactly two items, 87 for other dashboards
            // and 45 otherwise. HorSpacing looks at DashboardItemCount alone, so a count of 2
            // gives 12 even outside dashboard mode; any other count gives 20.
            chart.VertSpacing = SetAsDashborad? DashboardItemCount==2?395: 87:45;
            chart.HorSpacing = DashboardItemCount == 2 ? 12 : 20;

            #region chart area

            var area = new StiPieArea();
            area.AllowApplyStyle = true;
            area.BorderColor = System.Drawing.Color.FromArgb((byte)(255), (byte)(95), (byte)(72), (byte)(29));
            area.Brush = new StiGradientBrush(System.Drawing.Color.FromArgb((byte)(255), (byte)(255), (byte)(255), (byte)(255)), System.Drawing.Color.FromArgb((byte)(255), (byte)(255), (byte)(255), (byte)(219)), 90);
            chart.Area = area;
            area.Chart = chart;

            #endregion

            #region legend

            var legend = new StiLegend();
            legend.AllowApplyStyle = true;
            legend.BorderColor = System.Drawing.Color.FromArgb((byte)(255), (byte)(95), (byte)(72), (byte)(29));
            legend.LabelsColor = System.Drawing.Color.FromArgb((byte)(255), (byte)(95), (byte)(72), (byte)(29));
            legend.MarkerSize = new System.Drawing.Size(18, 16);
            legend.Direction = StiLegendDirection.LeftToRight;
            // The test uses SeriesCount, not the number of slices, so with the default SeriesCount
            // of 1 the legend gets one column. Above 14, the legend keeps its default columns, and
            // outside dashboard mode the spacing set above is replaced by 65 and 30.
            if (SeriesCount <= 14)
            {
                legend.Columns = 1;
            }
            else if(!SetAsDashborad)
            {
                chart.VertSpacing = 65;
                chart.HorSpacing = 30;
            }
            legend.HorAlignment = StiLegendHorAlignment.LeftOutside;
            legend.VertAlignment = StiLegendVertAlignment.Top;
            legend.TitleColor = System.Drawing.Color.FromArgb((byte)(255), (byte)(95), (byte)(72), (byte)(29));
            legend.Brush = new StiGradientBrush(System.Drawing.Color.FromArgb((byte)(255), (byte)(255), (byte)(255), (byte)(255)), System.Drawing.Color.FromArgb((byte)(255), (byte)(255), (byte)(242), (byte)(199)), 90);
            legend.Font = new System.Drawing.Font(defaultFont, 14F, System.Drawing.FontStyle.Bold);
            // The legend title is 26 point on dashboards of two or more items and 17 point
            // otherwise; the next line hides the legend in any dashboard mode.
            legend.TitleFont = SetAsDashborad && DashboardItemCount >1 ? 
                 new System.Drawing.Font(defaultFont, 26F, System.Drawing.FontStyle.Bold): new System.Drawing.Font(defaultFont, 17F, System.Drawing.FontStyle.Bold);
            legend.Visible = !SetAsDashborad;
            chart.Legend = legend;
            legend.Chart = chart;

            #endregion

            #region SeriesLabels

            var seriesLabels1 = new StiNoneLabels();
            seriesLabels1.AllowApplyStyle = true;
            seriesLabels1.MarkerSize = new System.Drawing.Size(8, 6);
            seriesLabels1.ValueTypeSeparator = " - ";
            seriesLabels1.Format = "#,#";
            // Legend entries show the value and the argument joined by " - ", formatted with
            // "#,#". Null and zero values are left out.
            seriesLabels1.LegendValueType = StiSeriesLabelsValueType.ValueArgument;
            seriesLabels1.WordWrap = false;
            seriesLabels1.Chart = chart;
            seriesLabels1.ShowNulls = false;
            seriesLabels1.ShowZeros = false;
            chart.SeriesLabels = seriesLabels1;

            #endregion

            #region SeriesLabels

            // Slice labels are drawn in two columns around the pie, are kept from overlapping and
            // rotate as needed. Nulls and zeros are skipped here too.
            var seriesLabels2 = new StiTwoColumnsPieLabels();
            seriesLabels2.AllowApplyStyle = true;
            seriesLabels2.BorderColor = System.Drawing.Color.DarkCyan;
            seriesLabels2.LabelColor = System.Drawing.Color.Black;
            seriesLabels2.PreventIntersection = true;
            seriesLabels2.AutoRotate = true;
            // Dashboards label each slice with its value and argument joined by "-"; other reports
            // show the value alone.
            seriesLabels2.ValueType = SetAsDashborad ? StiSeriesLabelsValueType.ValueArgument : StiSeriesLabelsValueType.Value;
            seriesLabels2.ValueTypeSeparator = "-";
            seriesLabels2.Font = SetAsDashborad && DashboardItemCount > 1 ? new System.Drawing.Font(defaultFont, 28F, System.Drawing.FontStyle.Bold) : 
                                                                              new System.Drawing.Font(defaultFont, 15F, System.Drawing.FontStyle.Bold);
            seriesLabels2.ShowNulls = false;
            seriesLabels2.ShowZeros = false;
            seriesLabels2.Chart = chart;
            seriesLabels2.Format = "#,#";



            // The labelled value becomes the slice's share of the whole pie, so slices of 30 and
            // 70 are shown as 30 and 70 percent.
            seriesLabels2.ShowInPercent = true;
            #endregion

            // Only Text1 and Value1 feed the pie, with slices ordered by ascending value. Any
            // further value columns that HasCompare filled are not drawn.
            var pieSeries1 = new StiPieSeries();
            pieSeries1.SortBy = StiSeriesSortType.Value;
            pieSeries1.SortDirection = StiSeriesSortDirection.Ascending;
            pieSeries1.ArgumentDataColumn = "Child.Text" + 1.ToString().Trim();
            pieSeries1.BorderColor = System.Drawing.Color.FromArgb((byte)(255), (byte)(94), (byte)(17), (byte)(0));
            pieSeries1.ValueDataColumn = "Child.Value" + 1.ToString().Trim();
            pieSeries1.Brush = new StiGlareBrush(System.Drawing.Color.FromArgb((byte)(255), (byte)(144), (byte)(67), (byte)(3)), System.Drawing.Color.FromArgb((byte)(255), (byte)(194), (byte)(117), (byte)(53)), 0, 0.5f, 1f);
            
            pieSeries1.Chart = chart;
            pieSeries1.SeriesLabels = seriesLabels2;
            // Uses the same ShowSeriesLabels switch as the bar chart; when it is false, the
            // two-column labels built above are not shown.
            pieSeries1.ShowSeriesLabels = ShowSeriesLabels ? StiShowSeriesLabels.FromSeries : StiShowSeriesLabels.None;

            chart.Series.Add(pieSeries1);
        }
    }
}
