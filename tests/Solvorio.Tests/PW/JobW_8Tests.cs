// W.8: the repositories, reached through the started program's services. The class's collection and fixture are
// declared here once; each area's file (JobW_8Tests.<Area>.cs) adds its methods JobW_8_<Repository>.
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public partial class JobW_8Tests(WebProgramFixture program)
{
}
