// Plain stand-in for the Stimulsoft report engine: namespaces that the parts import without using a type from them.
namespace Stimulsoft.Base.Errors
{
    internal static class NamespaceMarker
    {
    }
}

namespace Stimulsoft.Report.Engine
{
    internal static class NamespaceMarker
    {
    }
}

namespace Stimulsoft.Report.Preview
{
    internal static class NamespaceMarker
    {
    }
}

namespace Stimulsoft.Report.CrossTab
{
    internal static class NamespaceMarker
    {
    }
}

namespace Stimulsoft.Report.CrossTab.Core
{
    internal static class NamespaceMarker
    {
    }
}
