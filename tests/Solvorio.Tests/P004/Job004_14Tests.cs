using System.Diagnostics;
using Xunit;

namespace Solvorio.Tests.P004;

public class Job004_14Tests
{
    // Runs the README example (examples/WinGrid, built by `dotnet build Solvorio.sln -c Release`) under Mono and Xvfb,
    // the way a desktop host lays out its legacy DataGrid and runs its customize-handler chain.
    [Fact]
    public void Job004_14()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Solvorio.sln")))
            root = Path.GetDirectoryName(root.TrimEnd('/')) ?? throw new InvalidOperationException("Solvorio.sln not found");
        var exe = Path.Combine(root, "examples", "WinGrid", "bin", "Release", "net48", "WinGrid.exe");
        Assert.True(File.Exists(exe), exe + " is missing: build Solvorio.sln in Release");

        var psi = new ProcessStartInfo("xvfb-run", $"-a mono \"{exe}\"")
            { RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi)!;
        var err = p.StandardError.ReadToEndAsync();
        var lines = p.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.True(p.WaitForExit(120_000), "WinGrid did not exit");
        Assert.True(p.ExitCode == 0, $"exit {p.ExitCode}: {err.Result}");

        // Widths are percents of 500 - 35 (row header) - 21 = 444px, rounded down; only AddColumn's
        // default overload sets the number format.
        Assert.Equal(new[]
        {
            "grid width=500 rowHeader=35 style=ArrayList",
            "column ID \"No.\" width=44 format=",
            "column Title \"Title\" width=199 format=",
            "column Amount \"Amount\" width=133 format=#,#.##;(#,#.##);0",
            "column Active \"Active\" width=66 bool",
            "current row=1 (ID 2)",
            "handler result=edit1/edit2",
            "panel control lbledit1",
            "panel control lbledit1/edit2",
        }, lines);
    }
}
