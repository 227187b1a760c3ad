// 004.10: helpers. Log states go through Serializer, rounding carries its error, settings files go through CalrenorXmlVar,
// and ObjectReader imports a part's seed objects (CKernelMgr.CreateSchema does so with Solvorio.Kernel.xml).
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_10Tests
{
    // Log.AddLog stores a changed object's state as Serializer.Serialize(TextValues[]); Log.GetLogState reads it back.
    [Fact]
    public void Job004_10()
    {
        var state = new[]
        {
            new TextValues("نام", new object[] { "علي", "علي رضا" }),
            new TextValues("مبلغ", new object[] { 1500, 2.5 }),
        };
        var back = Serializer.Deserializer<TextValues[]>(Serializer.Serialize(state));
        Assert.Equal(new[] { "نام", "مبلغ" }, back.Select(x => x.Text));
        Assert.Equal(new object[] { "علي", "علي رضا" }, back[0].Values);
        Assert.Equal(new object[] { 1500, 2.5 }, back[1].Values);
    }

    // With an error holder the part lost by each rounding is carried into the next, so the sum stays right (0.4 x 3 gives 0, 1, 0);
    // without one it is a plain Math.Round.
    [Fact]
    public void Job004_10_RoundCarry()
    {
        double? err = 0;
        var rounded = new[] { 0.4, 0.4, 0.4 }.Select(x => x.CalrenorRound(0, ref err)).ToArray();
        Assert.Equal(new[] { 0.0, 1.0, 0.0 }, rounded);
        Assert.Equal(0.2, err.Value, 10);
        double? none = null;
        Assert.Equal(0.0, 0.4.CalrenorRound(0, ref none));
        Assert.Null(none);
    }

    // Persian letters, Alef madda, dashes and spaces are normalised before names are compared.
    [Theory]
    [InlineData("علی-رضا آبادی", "علي رضا ابادي", true)]
    [InlineData("علی رضا", "علي رضايي", false)]
    public void Job004_10_CalrenorEqual(string a, string b, bool equal)
    {
        Assert.Equal(equal, a.CalrenorEqual(b));
    }

    // setvar replaces an entry of the same name (case ignored); getvar falls back to the default for a missing name.
    [Fact]
    public void Job004_10_XmlVar()
    {
        var dir = Path.Combine(Path.GetTempPath(), "job004_10_" + Guid.NewGuid().ToString("N")).ToLowerInvariant();
        Directory.CreateDirectory(dir);
        try
        {
            var file = Path.Combine(dir, "options");
            CalrenorXmlVar.setvar("Theme", "Dark", file);
            CalrenorXmlVar.setvar("THEME", "Light", file);
            Assert.Equal("Light", CalrenorXmlVar.getvar(" theme ", file, "none"));
            Assert.Equal("none", CalrenorXmlVar.getvar("Font", file, "none"));
            Assert.Single(File.ReadAllText(file + ".xml").Split("<varname>").Where(x => x.StartsWith("THEME", StringComparison.OrdinalIgnoreCase)));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    // The file "<assembly>.<culture>.xml" names the assembly; each element naming a type is saved, enum values parse by
    // name, and a "param" attribute keeps the saved ID in Param.
    [Fact]
    public void Job004_10_ImportObjects()
    {
        var dir = Path.Combine(Path.GetTempPath(), "job004_10_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var report = "Job004_10_" + Guid.NewGuid().ToString("N");
        var paramKey = "Job004_10_FooterID";
        var file = Path.Combine(dir, "Solvorio.Common." + AppConfig.Instance().Application.Culture + ".xml");
        File.WriteAllText(file,
            $"<Objects><CReportFooter param=\"{paramKey}\"><SubSystem>Test</SubSystem><ReportName>{report}</ReportName>" +
            "<FooterName>زيرنويس آزمون</FooterName><Text>امضا</Text><ReportFooterLocation>EndOfReport</ReportFooterLocation>" +
            "</CReportFooter></Objects>");
        CReportFooter saved = null;
        try
        {
            var objects = ObjectReader.ImportObjects(file);
            saved = Assert.IsType<CReportFooter>(Assert.Single(objects));
            Assert.True(saved.ID > 0);
            Assert.Equal(saved.ID.ToString(), Param.GetParam(paramKey, false));
            var stored = CPersistable.Get<CReportFooter>(saved.ID);
            Assert.Equal(report, stored.ReportName);
            Assert.Equal(EReportFooterLocation.EndOfReport, stored.ReportFooterLocation);
        }
        finally
        {
            saved?.Delete();
            Param.DelParam(paramKey);
            Directory.Delete(dir, true);
        }
    }
}
