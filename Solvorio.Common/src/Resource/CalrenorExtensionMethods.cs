// The Translate extension: a program text as the user sees it (see ResourceMgr.GetString).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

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

        // Iran System (the DOS Persian code page of the social insurance's DBF files): for each letter, its byte when
        // not joined to the next letter (final or isolated) and when joined to it (initial or medial). Letters of
        // more forms (ا ع غ ه ی) and the ligature لا (F2) are in WinToIranSystem.
        private static readonly string isLetters = "آبپتثجچحخدذرزژسشصضطظفقکگلمنوءئ";
        private static readonly byte[] isFinal = { 0x8D, 0x92, 0x94, 0x96, 0x98, 0x9A, 0x9C, 0x9E, 0xA0, 0xA2, 0xA3, 0xA4,
            0xA5, 0xA6, 0xA7, 0xA9, 0xAB, 0xAD, 0xAF, 0xE0, 0xE9, 0xEB, 0xED, 0xEF, 0xF1, 0xF4, 0xF6, 0xF8, 0x8F, 0xFC };
        private static readonly byte[] isJoined = { 0x8D, 0x93, 0x95, 0x97, 0x99, 0x9B, 0x9D, 0x9F, 0xA1, 0xA2, 0xA3, 0xA4,
            0xA5, 0xA6, 0xA8, 0xAA, 0xAC, 0xAE, 0xAF, 0xE0, 0xEA, 0xEC, 0xEE, 0xF0, 0xF3, 0xF5, 0xF7, 0xF8, 0x8F, 0x8E };
        // Letters that join the letter after them.
        private static readonly string isDualJoining = "بپتثجچحخسشصضطظعغفقکگلمنهیئ";

        // One spelling a letter: Arabic forms as the Persian ones, ة as ه, ؤ as و, أ and إ as ا.
        private static char persianLetter(char ch)
        {
            switch (ch)
            {
                case 'ي': case 'ى': return 'ی';
                case 'ك': return 'ک';
                case 'ة': return 'ه';
                case 'ؤ': return 'و';
                case 'أ': case 'إ': return 'ا';
                default: return ch;
            }
        }

        private static bool isPersianLetter(char ch) => ch == 'ا' || ch == 'ع' || ch == 'غ' || ch == 'ه' || ch == 'ی' || isLetters.IndexOf(ch) >= 0;

        // Visual order: the text reversed, each run of Latin characters and digits kept left to right. Its own inverse.
        private static byte[] toVisualOrder(byte[] bytes)
        {
            var result = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++) result[i] = bytes[bytes.Length - 1 - i];
            for (int start = 0, end; start < result.Length; start = end + 1)
            {
                for (end = start; end < result.Length && (result[end] > 0x20 && result[end] < 0x7F || result[end] >= 0x80 && result[end] <= 0x89); end++) ;
                Array.Reverse(result, start, end - start);
            }
            return result;
        }

        /// <summary>
        /// Persian text of the social insurance's DBF files (read as Windows-1256 characters) as Windows text: the
        /// field's bytes taken in Iran System, the code page the files are written in (see WinToIranSystem), put back
        /// in logical order, each letter form as its Windows letter (ی as ي, as the callers compare "ايراني"), the
        /// Persian digits as 0-9. Other characters stay.
        /// </summary>
        public static string sinatowin(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var win = Encoding.GetEncoding(1256);
            var result = new StringBuilder();
            foreach (var b in toVisualOrder(win.GetBytes(text)))
            {
                int i = Array.IndexOf(isJoined, b) >= 0 ? Array.IndexOf(isJoined, b) : Array.IndexOf(isFinal, b);
                if (b >= 0x80 && b <= 0x89) result.Append((char)('0' + b - 0x80));
                else if (b == 0x90 || b == 0x91) result.Append('ا');
                else if (b >= 0xE1 && b <= 0xE4) result.Append('ع');
                else if (b >= 0xE5 && b <= 0xE8) result.Append('غ');
                else if (b >= 0xF9 && b <= 0xFB) result.Append('ه');
                else if (b >= 0xFC && b <= 0xFE) result.Append('ي');
                else if (b == 0xF2) result.Append("لا");
                else if (b == 0x8A) result.Append('،');
                else if (b == 0x8B) result.Append('ـ');
                else if (b == 0x8C) result.Append('؟');
                else if (b == 0xFF) result.Append(' ');
                else if (b >= 0x80 && i >= 0) result.Append(isLetters[i]);
                else result.Append(win.GetString(new[] { b }));
            }
            return result.ToString();
        }

        /// <summary>
        /// Windows text in the Iran System code page of the social insurance's DBF files, one character a byte: each
        /// letter in its form by the letters beside it, digits as the Persian ones, in visual order.
        /// </summary>
        public static string WinToIranSystem(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var chars = text.Select(persianLetter).ToArray();
            var bytes = new List<byte>();
            for (int i = 0; i < chars.Length; i++)
            {
                char ch = chars[i];
                bool joinsPrev = i > 0 && isDualJoining.IndexOf(chars[i - 1]) >= 0;
                bool joinsNext = i + 1 < chars.Length && isDualJoining.IndexOf(ch) >= 0 && isPersianLetter(chars[i + 1]);
                if (ch == 'ل' && i + 1 < chars.Length && chars[i + 1] == 'ا') { bytes.Add(0xF2); i++; }
                else if (ch == 'ا') bytes.Add(joinsPrev ? (byte)0x91 : (byte)0x90);
                else if (ch == 'ع' || ch == 'غ') bytes.Add((byte)((ch == 'ع' ? 0xE1 : 0xE5) + (joinsNext ? (joinsPrev ? 2 : 3) : (joinsPrev ? 1 : 0))));
                else if (ch == 'ه') bytes.Add(joinsNext ? (joinsPrev ? (byte)0xFA : (byte)0xFB) : (byte)0xF9);
                else if (ch == 'ی') bytes.Add(joinsNext ? (byte)0xFE : joinsPrev ? (byte)0xFC : (byte)0xFD);
                else if (isLetters.IndexOf(ch) >= 0) bytes.Add(joinsNext ? isJoined[isLetters.IndexOf(ch)] : isFinal[isLetters.IndexOf(ch)]);
                else if (ch >= '0' && ch <= '9' || ch >= '۰' && ch <= '۹' || ch >= '٠' && ch <= '٩') bytes.Add((byte)(0x80 + (ch >= '۰' ? ch - '۰' : ch >= '٠' ? ch - '٠' : ch - '0')));
                else if (ch == '،') bytes.Add(0x8A);
                else if (ch == 'ـ') bytes.Add(0x8B);
                else if (ch == '؟') bytes.Add(0x8C);
                else if (ch == '\u200C') continue;
                else bytes.Add(ch < 0x80 ? (byte)ch : (byte)'?');
            }
            return new string(toVisualOrder(bytes.ToArray()).Select(b => (char)b).ToArray());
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
