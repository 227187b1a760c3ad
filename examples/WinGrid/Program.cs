using System;
using System.Collections;
using System.Windows.Forms;
using Solvorio.Common;

// A desktop host's list form in small: a legacy DataGrid laid out with MyDataGrid over an ArrayList
// of rows, and a CPersistableWinCustomizeHandler chain that adds controls to the form's custom panel.
public class Row
{
    public int ID { get; set; }
    public string Title { get; set; }
    public decimal Amount { get; set; }
    public bool Active { get; set; }
}

public class AddLabelHandler : CPersistableWinCustomizeHandler
{
    public override object Handle(Control view, Control customPanel = null, IBizObject bizObject = null,
        string action = null, object preRes = null, bool xCreateControl = true, params object[] otherParams)
    {
        var text = (preRes == null ? "" : preRes + "/") + action + (customPanel.Controls.Count + 1);
        if (xCreateControl)
            customPanel.Controls.Add(new Label { Name = "lbl" + text, Text = text });
        return base.Handle(view, customPanel, bizObject, action, text, xCreateControl, otherParams) ?? text;
    }
}

public static class Program
{
    [STAThread]
    public static int Main()
    {
        var rows = new ArrayList
        {
            new Row { ID = 1, Title = "Cash", Amount = 1250.5m, Active = true },
            new Row { ID = 2, Title = "Bank", Amount = -300m, Active = false },
        };
        var form = new Form { Text = "WinGrid", Width = 640, Height = 400 };
        var grid = new DataGrid { Width = 500, Height = 200 };
        var panel = new Panel { Dock = DockStyle.Bottom, Height = 60 };
        form.Controls.Add(grid);
        form.Controls.Add(panel);

        MyDataGrid.AddColumn(grid, "ID", "No.", 10, true, false);
        MyDataGrid.AddColumn(grid, "Title", "Title", 45, true, false);
        MyDataGrid.AddColumn(grid, "Amount", "Amount", 30, true);
        MyDataGrid.AddBoolColumn(grid, "Active", "Active", 15, true);
        MyDataGrid.SetGrid(grid, true, false, true, true);
        grid.DataSource = rows;

        var handler = new AddLabelHandler { Next = new AddLabelHandler() };
        var result = handler.Handle(form, panel, null, "edit");

        // Printed while the form is up: closing it disposes the grid and the panel's controls.
        form.Shown += (s, e) =>
        {
            MyDataGrid.SelectGridRow(grid, 2);
            var style = grid.TableStyles[0];
            Console.WriteLine("grid width={0} rowHeader={1} style={2}", grid.Width, style.RowHeaderWidth, style.MappingName);
            foreach (DataGridColumnStyle col in style.GridColumnStyles)
                Console.WriteLine("column {0} \"{1}\" width={2} {3}", col.MappingName, col.HeaderText, col.Width,
                    col is DataGridTextBoxColumn t ? "format=" + t.Format : "bool");
            Console.WriteLine("current row={0} (ID 2)", grid.CurrentRowIndex);
            Console.WriteLine("handler result={0}", result);
            foreach (Control c in panel.Controls)
                Console.WriteLine("panel control {0}", c.Name);
            var timer = new Timer { Interval = 300 };
            timer.Tick += (_, __) => { timer.Stop(); form.Close(); };
            timer.Start();
        };
        Application.Run(form);
        return 0;
    }
}
