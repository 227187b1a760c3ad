// Job 004.13: view contracts and rows (IFactory/CFactory, IView, Form_Param, BViewModel, CViewModel, ViewModel).
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

public class Job004_13Tests
{
    /// <summary>
    /// A module's factory of rows: the rows whose Kind matches the view's parameter.
    /// </summary>
    class RowFactory : CFactory<BViewModel>
    {
        public readonly List<BViewModel> Rows = new()
        {
            new BViewModel { ID = 1, ["Kind"] = "a", ["Title"] = "one" },
            new BViewModel { ID = 2, IsIdle = true, ["Kind"] = "b", ["Title"] = "two" },
        };
        public override string System => "Test";
        public override bool AllowEdit => false;
        public override BViewModel NewBiz(object param, DBSession dbs) => new BViewModel();
        public override void Test() { }
        public override object GetView(object param, EViewAction action) => null;
        public override string GetViewDataConditionMaker(IView view, object param) => null;
        public override IList<BViewModel> GetList(object param) => Rows.Where(x => Equals(x["Kind"], param)).ToList();
        public override object GetViewData(IView view, object param) => GetList(param);
        public override Task<object> GetViewDataAsync(IView view, object param) => Task.FromResult(GetViewData(view, param));
    }

    /// <summary>
    /// The host's list view: both pieces of IView, and a refresh that asks for its data.
    /// </summary>
    class ListView : IDataView
    {
        public IFactory Factory { get; set; }
        public bool IsManager => true;
        public string GetCondition(string alias = "{0}", bool biz = false, bool notEmpty = false) => "";
        public string GetSqlCondition(string alias = "{0}", bool biz = false) => "";
        public string GetConditionTitle(string bizTitle = null, string emptyTitle = "") => emptyTitle;
        public EViewAction Action { get; set; }
        public void SetAction(EViewAction action) => Action = action;
        public string Caption { get; set; }
        public Image Image { get; set; }
        public void Close() { }
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public object Result => null;
        public object ResultValue => null;
        public object Parent { get; set; }
        public IView Owner { get; set; }
        public void SetParigoName(string id) { }
        public object ConditionParam { get; set; }
        public object DataSource { get; set; }
        public event CancelEventHandler BeforeRefresh;
        public void Refresh() => BeforeRefresh?.Invoke(this, new CancelEventArgs());
    }

    [Fact]
    public void Job004_13()
    {
        var factory = new RowFactory();
        var view = new ListView();
        factory.InitView(view, "b");
        Assert.Same(factory, view.Factory);
        view.Refresh();

        // The grid binds the loaded rows: their declared properties and then their other keys.
        var row = Assert.Single((IList<BViewModel>)view.DataSource);
        var props = TypeDescriptor.GetProperties(row);
        Assert.Equal(new[] { "ID", "IsIdle", "IsActive", "Kind", "Title" }, props.Cast<PropertyDescriptor>().Select(p => p.Name));
        Assert.Equal(2, props["ID"].GetValue(row));
        Assert.Equal(false, props["IsActive"].GetValue(row));
        props["Title"].SetValue(row, "dos");
        Assert.Equal("dos", row["Title"]);

        // The untyped factory reaches the module's typed list; insert and delete follow edit.
        Assert.Same(row, ((IFactory)factory).GetList("b")[0]);
        Assert.False(factory.AllowInsert);
        Assert.False(factory.AllowDelete);
    }

    [Theory]
    [InlineData(FormFieldType.Number, true, new object[] { 5, 1 }, "({0}.Amount Between 1 And 5)")]
    [InlineData(FormFieldType.Text, false, "ab", "({0}.Amount = 'ab')")]
    [InlineData(FormFieldType.CheckList, false, new object[] { 1, 2 }, "{0}.Amount in (1,2)")]
    [InlineData(FormFieldType.List, false, new object[] { "a", "b", "a" }, "{0}.Amount in ('a','b')")]
    [InlineData(FormFieldType.List, false, new object[] { 3, 4 }, "{0}.Amount in (3,4)")]
    [InlineData(FormFieldType.Tree, false, 7, "({0}.Amount = 7)")]
    [InlineData(FormFieldType.Amount, false, 1500, "({0}.Amount = 1500)")]
    public void Job004_13_FieldCondition(FormFieldType type, bool range, object value, string condition)
    {
        var field = new FormField { Name = "Amount", Title = "Amount", Type = type, IsRange = range };
        var control = new FormFieldControlImpl { Field = field, Value = value };
        Assert.True(control.HasValue);
        Assert.Equal(condition, control.GetCondition());
        Assert.Equal(condition.Replace("{0}.Amount", "d.Sum"), control.GetCondition("d.Sum"));
    }

    // Values posted as JSON, read by System.Text.Json (elements) or Json.NET (lists of longs), reach the controls as plain
    // values: a range, a selection of numbers, an empty selection.
    [Theory]
    [InlineData(FormFieldType.Date, true, """["1405/01/01", "1405/01/31"]""", "({0}.Amount Between '1405/01/01' And '1405/01/31')")]
    [InlineData(FormFieldType.List, false, "[3, 4]", "{0}.Amount in (3,4)")]
    [InlineData(FormFieldType.List, false, "[]", "")]
    public void Job004_13_FieldValuesFromJson(FormFieldType type, bool range, string value, string condition)
    {
        var fields = new FormFieldCollection();
        fields.Add(new FormField { Name = "Amount", Title = "Amount", Type = type, IsRange = range });
        fields.BuildControls();
        var json = $$"""{"Amount": {{value}}}""";
        foreach (var posted in new[] { System.Text.Json.JsonSerializer.Deserialize<ViewModel>(json), JsonConvert.DeserializeObject<ViewModel>(json) })
            Assert.Equal(condition, fields.SetValues(posted).Fields["Amount"].Control.GetCondition());
    }

    [Fact]
    public void Job004_13_FieldConditionParamAndTitle()
    {
        // A field's own condition wins unless it is ignored or the caller names an alias, which gets the built one at that
        // alias; its alias replaces the field's name.
        var field = new FormField { Name = "Kind", Title = "Kind", Type = FormFieldType.List, Condition = new ConditionParam("{0}.Kind.ID", v => "custom") };
        field.Lookup = new LookupInfo
        {
            ValueMember = nameof(TextValue.Value), DisplayMember = nameof(TextValue.Text),
            DataSource = new List<TextValue> { new("Sale", 1), new("Buy", 2), new("Cash", 3) },
        };
        var control = new FormFieldControlImpl { Field = field, Value = new object[] { 3, 1 } };
        Assert.Equal("custom", control.GetCondition());
        Assert.Equal("{0}.Kind.ID in (3,1)", control.GetCondition(ignoreCustom: true));
        Assert.Equal("d.Kind in (3,1)", control.GetCondition("d.Kind"));
        Assert.Equal("Kind: Sale Cash", control.ConditionTitle);

        var range = new FormFieldControlImpl { Field = new FormField { Name = "Date", Title = "Date", Type = FormFieldType.Date, IsRange = true } };
        range.Value = new object[] { "1403/01/01", "1403/12/29" };
        Assert.Equal("Date: از 1403/01/01 تا 1403/12/29", range.ConditionTitle);
        range.Value = new object[] { "", null };
        Assert.False(range.HasValue);
        Assert.Null(range.ConditionTitle);
    }

    [Fact]
    public void Job004_13_RowsFromJson()
    {
        // A row posted as JSON reads back as a row, nested objects as rows and arrays as lists, with typed reads.
        var row = JsonConvert.DeserializeObject<ViewModel>("{\"ID\":4,\"Count\":3,\"Action\":\"Review\",\"Doc\":{\"No\":12},\"Tags\":[1,2]}");
        Assert.Equal(4, row.Get<int>("ID"));
        Assert.Equal(3m, row.Get<decimal>("Count"));
        Assert.Equal(EViewAction.Review, row.Get<EViewAction>("Action"));
        Assert.Equal(12, row.GetViewModel("Doc").GetInt32("No"));
        Assert.Equal(new object[] { 1L, 2L }, (List<object>)row["Tags"]);
        Assert.Null(row["Missing"]);
        Assert.Equal(0, row.Get<int>("Missing"));

        // Query rows fill the row's own ID and IsIdle; other columns become keys.
        var viaQuery = (BViewModel)new AliasToBViewModelResultTransformer().TransformTuple(new object[] { 9, true, "x" }, new[] { "ID", "IsIdle", "Name" });
        Assert.Equal((9, false, "x", 1), (viaQuery.ID, viaQuery.IsActive, viaQuery["Name"], viaQuery.Count));

        // A row's own ID and IsIdle go through JSON and back with its keys (the web client's round trip).
        var back = JsonConvert.DeserializeObject<BViewModel>(JsonConvert.SerializeObject(viaQuery));
        Assert.Equal((9, true, "x", 1), (back.ID, back.IsIdle, back["Name"], back.Count));
    }
}
