/*
 * Holds chart data as a title plus a list of labelled rows, each row carrying an array of numeric
 * values; AddItem wraps a label and its values into a new row and appends it.
 */
using System.Collections.Generic;

namespace Solvorio.Common
{
    public class CChartData
    {
        public string ChartTitle { get; set; }

        public List<CChartDataItem> Items { get; set; }

        public CChartData()
        {
            Items = new List<CChartDataItem>();
        }

        public CChartData(string xChartTitle)
        {
            Items = new List<CChartDataItem>();
            ChartTitle = xChartTitle;
        }

        public void AddItem(string xText, double[] xValues)
        {
            this.Items.Add(new CChartDataItem(xText, xValues));
        }
    }

    public class CChartDataItem
    {
        public string Text { get; set; }

        public double[] Values { get; set; }

        public CChartDataItem()
        {
            // The parameterless row starts with ten zero values, while the other constructor keeps
            // the caller's array reference as given.
            Values = new double[10];
        }

        public CChartDataItem(string xText, double[] xValues)
        {
            Text = xText;
            Values = xValues;
        }
    }
}
