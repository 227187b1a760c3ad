/*
 * Helpers for the WinForms DataGrid control that work through its first table style,
 * TableStyles[0], which is created with the MappingName "ArrayList" when the grid has none.
 * AddColumn and AddBoolColumn append column styles sized as a share of the grid's width. SetGrid
 * sets display options, and SetRowSelect makes the whole current row selected whenever the current
 * cell changes. GetListData copies an IList into a DataTable whose columns follow the grid's
 * column styles. SelectGridRow picks the row whose first column matches an id.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Solvorio.Common;

public class MyDataGrid
{
    public static void AddColumn(DataGrid xDataGrid, string xField, string xTitle, int xWidth,
        bool xVisible)
    {
        AddColumn(xDataGrid, xField, xTitle, xWidth, xVisible, true);
    }

    public static void AddColumn(DataGrid xDataGrid, string xField, string xTitle, int xWidth,
        bool xVisible, bool xFormatNumber)
    {
        if (xDataGrid.TableStyles.Count <= 0)
        {
            xDataGrid.TableStyles.Clear();
            xDataGrid.TableStyles.Add(new DataGridTableStyle());
            xDataGrid.TableStyles[0].MappingName = "ArrayList";
        }

        var col = new DataGridTextBoxColumn();
        col.MappingName = xField;
        col.HeaderText = xTitle;
        // Numbers show group separators and up to two decimals, negatives appear in parentheses
        // and zero shows as "0".
        if (xFormatNumber)
            col.Format = "#,#.##;(#,#.##);0";
        // xWidth is a percentage of the grid width minus the row header width and 21; e.g. grid
        // width 521, row header 0 and xWidth 50 give 50 * 500 / 100 = 250. Multiplying before the
        // integer division keeps precision.
        col.Width = (xWidth * (xDataGrid.Width - xDataGrid.TableStyles[0].RowHeaderWidth - 21)) / 100;
        col.TextBox.AcceptsReturn = false;
        col.NullText = "";
        xDataGrid.TableStyles[0].GridColumnStyles.Add(col);
    }

    public static void AddBoolColumn(DataGrid xDataGrid, string xField, string xTitle, int xWidth,
        bool xVisible)
    {
        if (xDataGrid.TableStyles.Count <= 0)
        {
            xDataGrid.TableStyles.Clear();
            xDataGrid.TableStyles.Add(new DataGridTableStyle());
            xDataGrid.TableStyles[0].MappingName = "ArrayList";
        }

        var col = new DataGridBoolColumn();
        col.MappingName = xField;
        col.HeaderText = xTitle;
        col.Width = xWidth * (xDataGrid.Width - xDataGrid.TableStyles[0].RowHeaderWidth - 21) / 100;
        col.NullText = "";
        xDataGrid.TableStyles[0].GridColumnStyles.Add(col);
    }


    public static void SetRowSelect(DataGrid xDataGrid)
    {
        xDataGrid.CurrentCellChanged += xDataGrid_CurrentCellChanged;
    }

    public static void xDataGrid_CurrentCellChanged(object sender, EventArgs e)
    {
        ((DataGrid)sender).Select(((DataGrid)sender).CurrentRowIndex);
    }

    public static void SetGrid(DataGrid xDataGrid, bool xSetRowSelect, bool xCaptionVisible,
        bool xReadOnly, bool xSetAltColor)
    {
        if (xSetRowSelect)
            SetRowSelect(xDataGrid);
        xDataGrid.CaptionVisible = xCaptionVisible;
        xDataGrid.ReadOnly = xReadOnly;
        // TableStyles[0] must already exist here, so AddColumn or AddBoolColumn is called before
        // this option is used.
        if (xSetAltColor)
            xDataGrid.TableStyles[0].AlternatingBackColor = System.Drawing.Color.Lavender;
    }

    public static DataTable GetListData(IList list, DataGrid dg)
    {
        //table(ds)   در ایجاد دیتا
        var table = new DataTable(dg.TableStyles[0].MappingName);

        foreach (DataGridColumnStyle cs in dg.TableStyles[0].GridColumnStyles)
            table.Columns.Add(new DataColumn(cs.MappingName));
        for (var i = 0; i < list.Count; i++) table.Rows.Add(table.NewRow());

        for (var i = 0; i < list.Count; i++)
        {
            var data = list[i];
            if (data.GetType().BaseType.FullName == "System.Array")
            {
                // For an array element, the properties of each item in it are written into the
                // same row i, so a later item overwrites an earlier one under the same column
                // name.
                foreach (var arr in (Array)list[i])
                foreach (var pi in arr.GetType().GetProperties())
                    if (table.Columns.Contains(pi.Name))
                        table.Rows[i][pi.Name] = pi.GetValue(arr, null);
            }
            else
            {
                foreach (var pi in data.GetType().GetProperties())
                    if (table.Columns.Contains(pi.Name))
                        table.Rows[i][pi.Name] = pi.GetValue(data, null);
            }
        }

        return table;
    }

    public static void SelectGridRow(DataGrid xGrid, int xID)
    {
        for (var i = 0; i < ((ICollection)xGrid.DataSource).Count; i++)
        {
            // The id is compared with column 0 through a cast to int, so that column must hold int
            // values.
            if ((int)xGrid[i, 0] == xID)
            {
                xGrid.CurrentRowIndex = i;
                xGrid.Select(i);
                return;
            }
        }

        //اگر آیتم مورد نظر یافت نشد، اولین سطر گرید را انتخاب کن
        if (((ICollection)xGrid.DataSource).Count > 0)
        {
            xGrid.CurrentRowIndex = 0;
            xGrid.Select(0);
        }
    }
}
