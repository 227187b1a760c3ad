// 004.5: a program text is its own key; the Translate table (read when the program is connected) overrides it.
using Solvorio.Common;
using Solvorio.Resource;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_5Tests
{
    // The key is stored in the source spelling (Arabic ي ك) even when the text is typed with the Persian ی ک.
    [Fact]
    public void Job004_5()
    {
        const string text = "سطر {0} کالای آزمون";
        Assert.Equal("سطر 3 کالای آزمون", text.Translate(3));
        try
        {
            Translate.SetString(text, "Row {0} of the test goods");
            Assert.Equal("Row 3 of the test goods", text.Translate(3));
            Assert.Equal("Row 3 of the test goods", ResourceMgr.CorrectSourceString(text).Translate(3));
        }
        finally
        {
            Translate.SetString(text, null);
        }
        Assert.Equal("سطر 3 کالای آزمون", text.Translate(3));

        // A GUID-keyed resource name that no reader can see comes back as it is: nothing decodes it.
        const string hidden = "00015f7a-5d51-4ab0-bbb9-5612153609de";
        Assert.Equal(hidden, ResourceMgr.Instance().GetString(hidden));
    }

    // A second SetString updates the row, and a text already shown with the old value still finds the new one.
    [Fact]
    public void Job004_5_Replace()
    {
        const string text = "عنوان آزمون ترجمه";
        try
        {
            Translate.SetString(text, "First title");
            Translate.SetString(text, "Second title");
            Assert.Equal("Second title", text.Translate());
            Assert.Equal("Second title", "First title".Translate());
        }
        finally
        {
            Translate.SetString(text, null);
        }
        Assert.Equal(text, text.Translate());
    }
}
