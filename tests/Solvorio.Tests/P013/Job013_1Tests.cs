// 013.1: user reports on registered views. A module registers a view (base HQL, columns, conditions, orders); a user
// designs a report on it, saves it, loads it again and runs it: the HQL query, its rows, and the CReport2 built on them.
using Solvorio.Common;
using Solvorio.Report;
using Xunit;

namespace Solvorio.Tests.P013
{
    [Collection("Program")]
    public class Job013_1Tests
    {
        // The view lists the stored reports; the report picks a column and an order from it and keeps the view's
        // condition, so it finds itself by its name.
        [Fact]
        public void Job013_1()
        {
            var id = Guid.NewGuid().ToString("N");
            var view = ReportView.New("Job013_1_" + id, "گزارشها", "", "ReportInfo {0}");
            view.Columns.Selected.Add(new ColumnField("{RowNo}", "", null));
            view.Columns.Selected.Add(new ColumnField("Name", "{0}.Name", "نام", EFieldType.Text));
            view.Columns.Unselected.Add(new ColumnField("Title", "{0}.Title", "عنوان", EFieldType.Text));
            view.Conditions.Add(new ConditionField("{0}.Name", "نام", EFieldType.Text), EConditionType.Includes, id);
            view.Orders.Unselected.Add(new OrderField("Name", "نام", "{0}.Name", true));
            ReportView.RegisterReportView(view);

            var report = ReportInfo.New("R" + id, "گزارش " + id);
            report.ViewName = view.Name;
            report.Columns.Add(0);
            report.Orders.Add(0);
            report.Save();
            try
            {
                var loaded = ReportInfo.Load(" r" + id.ToUpper() + " ");
                Assert.Equal(report.ID, loaded.ID);
                Assert.Same(view, loaded.View);
                Assert.Equal(new[] { "{RowNo}", "Name", "Title" }, loaded.Columns.Selected.Select(c => c.Name));
                Assert.Equal("Select OBJECT_ALIAS.Name as Name,OBJECT_ALIAS.Title as Title From ReportInfo OBJECT_ALIAS" +
                    " Where (OBJECT_ALIAS.Name Like '%" + id + "%') Order By OBJECT_ALIAS.Name DESC", loaded.GetQuery());

                var rows = (IList<ViewModel>)loaded.Execute();
                Assert.Equal("گزارش " + id, Assert.Single(rows)["Title"]);

                var printed = loaded.GenerateReport();
                Assert.Equal(3, printed.Columns.Count);
                Assert.Equal("R" + id, Assert.Single((IList<ViewModel>)printed.DataSource)["Name"]);
            }
            finally
            {
                report.Delete();
            }
            Assert.Null(ReportInfo.Load("R" + id));
        }

        // A report needs a view, and its name and title are its own whatever their case and surrounding spaces.
        [Fact]
        public void Job013_1_Validate()
        {
            var id = Guid.NewGuid().ToString("N");
            var view = ReportView.New("Job013_1V_" + id, "گزارشها", "", "ReportInfo {0}");
            ReportView.RegisterReportView(view);
            var report = ReportInfo.New("V" + id, "V " + id, view);
            report.Save();
            try
            {
                Assert.Equal("نام متعلق به يك گزارش ديگر است", Assert.Throws<Exception>(() => ReportInfo.New("v" + id.ToUpper(), "W " + id, view).Save()).Message);
                Assert.Equal("گزارش ديگري با عنوان داده شده موجود است", Assert.Throws<Exception>(() => ReportInfo.New("W" + id, " v " + id.ToUpper() + " ", view).Save()).Message);
                Assert.Equal("ويو گزارش انتخاب نشده است", Assert.Throws<Exception>(() => ReportInfo.New("W" + id, "W " + id).Save()).Message);
            }
            finally
            {
                report.Delete();
            }
        }

        // A view of given SQL runs as SQL on the database, its conditions and sums written as SQL.
        [Fact]
        public void Job013_1_Sql()
        {
            var id = Guid.NewGuid().ToString("N");
            var view = ReportView.New("Job013_1S_" + id, "گزارشها", "", "(Select Name, ObjVer From ReportInfo) {0}", useSql: true);
            view.Columns.Selected.Add(new ColumnField("Versions", "{0}.ObjVer", "نسخه", EFieldType.Numeric, 10, false, true, null, AggregateType.Sum));
            view.Conditions.Add(new ConditionField("{0}.Name", "نام", EFieldType.Text), EConditionType.Includes, id);
            ReportView.RegisterReportView(view);
            var report = ReportInfo.New("S" + id, "S " + id);
            report.ViewName = view.Name;
            report.Save();
            try
            {
                report.Title += " 2";
                report.Save();
                Assert.Equal(2m, Convert.ToDecimal(Assert.Single((IList<ViewModel>)report.Execute())["Versions"]));
            }
            finally
            {
                report.Delete();
            }
        }

        // A report run twice: a value with an ampersand stays as typed, and the grouping follows the columns picked
        // since the first run.
        [Fact]
        public void Job013_1_Rerun()
        {
            var id = Guid.NewGuid().ToString("N");
            var view = ReportView.New("Job013_1R_" + id, "گزارشها", "", "ReportInfo {0}");
            view.Columns.Selected.Add(new ColumnField("Name", "{0}.Name", "نام", EFieldType.Text));
            view.Columns.Selected.Add(new ColumnField("Versions", "{0}.ObjVer", "نسخه", EFieldType.Numeric, 10, false, true, null, AggregateType.Sum));
            view.Columns.Unselected.Add(new ColumnField("Title", "{0}.Title", "عنوان", EFieldType.Text));
            view.Conditions.Add(new ConditionField("{0}.Name", "نام", EFieldType.Text), EConditionType.Includes, "R&D" + id);
            ReportView.RegisterReportView(view);
            var report = ReportInfo.New("R" + id, "R " + id);
            report.ViewName = view.Name;
            Assert.Equal("Select OBJECT_ALIAS.Name as Name,sum(OBJECT_ALIAS.ObjVer) as Versions From ReportInfo OBJECT_ALIAS" +
                " Where (OBJECT_ALIAS.Name Like '%R&D" + id + "%') Group By OBJECT_ALIAS.Name", report.GetQuery());

            report.Columns.Add(0);
            Assert.EndsWith(" Group By OBJECT_ALIAS.Name,OBJECT_ALIAS.Title", report.GetQuery());
        }
    }
}
