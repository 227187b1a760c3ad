/*
 * Persistable entity carrying only a Title, tagged GetOrNew on Title.
 */
namespace Solvorio.Kernel {
    using Solvorio.Common;

    [GetOrNew("Title", Solvorio.Common.EGetOrNewMatchOptions.AllStrings)]
    public class CBondUsage : CPersistable {
        public string Title { get; set; }
    }
}
