// Starts the parts as WebSolvorio does (WebDataMgr and Program.cs): AppConfig.Instance() reads the shipped app.config,
// HBFactory connects to the project's MariaDB (scripts/db.sh) and maps the app.config assemblies, and the code pages
// that ExcelDataReader needs are registered. Tests that need it join the "Program" collection.
using System.Collections;
using System.Text;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests;

public sealed class ProgramFixture
{
    public AppConfig Config { get; }

    public ProgramFixture()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Config = AppConfig.Instance();
        var hbFactory = HBFactory.Instance();
        if (!hbFactory.Connected)
        {
            var dbConfig = Config.Databases[0];
            hbFactory.AssemblyNames = new ArrayList(Config.Assemblies.Select(s => s.Name).ToArray());
            hbFactory.Connect($"Server={dbConfig.ServerName};Database={dbConfig.DatabaseName};" +
                              $"User Id={dbConfig.UserId};Password={AppConfig.Decode(dbConfig.Password)}");
        }
    }
}

[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<ProgramFixture>
{
}
