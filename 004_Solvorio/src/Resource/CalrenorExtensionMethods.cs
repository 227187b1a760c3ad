// The Translate extension: a program text as the user sees it (see ResourceMgr.GetString).
namespace Solvorio.Resource
{
    public static class CalrenorExtensionMethods
    {
        /// <summary>
        /// The text in use for a source text, formatted with args, e.g.
        /// "سطر {0}".Translate(3) gives "سطر 3" when the Translate table does not override it.
        /// </summary>
        public static string Translate(this string text, params object[] args)
        {
            return ResourceMgr.Instance().GetString(text, args);
        }

        /// <summary>
        /// Short form of Translate.
        /// </summary>
        public static string R(this string text, params object[] args)
        {
            return Translate(text, args);
        }

        /// <summary>
        /// Short form of Translate for a bare call in files that import this class with "using static".
        /// </summary>
        public static string D(string text, params object[] args)
        {
            return Translate(text, args);
        }

        /// <summary>
        /// Text of the social insurance's DBF files (Sina code page) as Windows text. The code page's table is not in
        /// the repository, so the conversion is not written: it stops here.
        /// </summary>
        public static string sinatowin(this string text)
        {
            throw new System.NotSupportedException("Sina code page: its table is not in the repository");
        }

        /// <summary>
        /// Windows text in the Iran System code page of the insurance files; not written, as sinatowin.
        /// </summary>
        public static string WinToIranSystem(this string text)
        {
            throw new System.NotSupportedException("Iran System code page: its table is not in the repository");
        }

        /// <summary>
        /// The same for a bare Translate(...) call in files that import this class with
        /// "using static", which does not bring in extension methods.
        /// </summary>
        public static string Translate(object text, params object[] args)
        {
            return Translate(text as string ?? text?.ToString(), args);
        }
    }
}
