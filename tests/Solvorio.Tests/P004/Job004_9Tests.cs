// 004.9: Shamsi calendar. The program's culture (fa-IR in app.config) makes CalrenorDateTime.IsShamsi true.
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_9Tests
{
    [Fact]
    public void Job004_9()
    {
        Assert.True(CalrenorDateTime.IsShamsi);
        Assert.Equal("1403/01/01", CalrenorDateTime.M2S(new DateTime(2024, 3, 20)));
        Assert.Equal(new DateTime(2024, 3, 20), CalrenorDateTime.S2M("1403/01/01"));
        Assert.Equal("1403/01/01", CalrenorDateTime.AddDay("1402/12/29", 1));
        Assert.Equal("1403/02/15", CalrenorDateTime.AddMonth("1402/11/15", 3));
        Assert.Equal("1403/07/30", CalrenorDateTime.AddMonth("1403/06/31", 1));
    }

    // The new year starts on March 20 after a Gregorian leap day, else on March 21; the day before it is Esfand 30 in a
    // Shamsi leap year (1403) and Esfand 29 otherwise. Each case takes its own branch of M2S; S2M goes back. From 1404
    // the Persian calendar's leap years hold: 1408, not 1407.
    [Theory]
    [InlineData(2023, 3, 21, "1402/01/01")]
    [InlineData(2024, 3, 19, "1402/12/29")]
    [InlineData(2025, 3, 20, "1403/12/30")]
    [InlineData(2023, 3, 20, "1401/12/29")]
    [InlineData(2029, 3, 20, "1408/01/01")]
    public void Job004_9_YearEnd(int year, int month, int day, string shamsi)
    {
        var date = new DateTime(year, month, day);
        Assert.Equal(shamsi, CalrenorDateTime.M2S(date));
        Assert.Equal(date, CalrenorDateTime.S2M(shamsi));
    }

    // Loosely typed dates: other separators, day first, two-digit years, eight digits either way round, a bare year.
    [Theory]
    [InlineData("1402-3-5", "1402/03/05")]
    [InlineData("25/3/1402", "1402/03/25")]
    [InlineData("02/3/5", "1402/03/05")]
    [InlineData("75.1.9", "1375/01/09")]
    [InlineData("14020305", "1402/03/05")]
    [InlineData("25031402", "1402/03/25")]
    [InlineData("1402", "1402/01/01")]
    public void Job004_9_CorrectDate(string input, string expected)
    {
        Assert.Equal(expected, CalrenorDateTime.CorrectDate(input, true));
    }

    [Theory]
    [InlineData("1403/12/30", true)]
    [InlineData("1402/12/30", false)]
    public void Job004_9_ValidDate(string date, bool valid)
    {
        Assert.Equal(valid, CalrenorDateTime.ValidDate(date, true));
    }

    // Monthly ranges snap to the first of each month, end the day before the next one (Esfand 29 in 1402) and stop at the
    // last date.
    [Fact]
    public void Job004_9_Range()
    {
        var ranges = CalrenorDateTime.Range("1402/11/15", "1403/02/10", EDateDuration.Monthly);
        Assert.Equal(new[]
        {
            Tuple.Create("1402/11/15", "1402/11/30"),
            Tuple.Create("1402/12/01", "1402/12/29"),
            Tuple.Create("1403/01/01", "1403/01/31"),
            Tuple.Create("1403/02/01", "1403/02/10"),
        }, ranges);
    }
}
