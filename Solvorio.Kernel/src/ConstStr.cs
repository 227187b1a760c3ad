// ConstStr: the kernel's message texts, translated and formatted with their arguments.
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public static class ConstStr
    {
        /// <summary>
        /// The text in use for a source text, formatted with args, as "...".Translate(args).
        /// </summary>
        public static string id(string text, params object[] args)
        {
            return text.Translate(args);
        }
    }
}
