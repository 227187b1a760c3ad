// Resource manager of the program's texts and icons: a text is its own key, overridden by the Translate table.
using System;
using System.Drawing;
using System.Globalization;

namespace Solvorio.Resource
{
    public class ResourceMgr
    {
        private static readonly ResourceMgr instance = new ResourceMgr();

        public static ResourceMgr Instance()
        {
            return instance;
        }

        /// <summary>
        /// Set while a text is looked up in the Translate table, so texts that the lookup itself
        /// translates (e.g. in a database error) come back as they are instead of looking up again.
        /// </summary>
        [ThreadStatic]
        private static bool lookingUp;

        /// <summary>
        /// The culture of the program's texts, set from the application settings.
        /// </summary>
        public CultureInfo Culture { get; private set; } = CultureInfo.CurrentUICulture;

        public void SetCulture(CultureInfo culture)
        {
            Culture = culture;
        }

        /// <summary>
        /// The text in use for a source text: its value in the Translate table when one is stored
        /// there, else the text itself; then formatted with args when any are given.
        /// </summary>
        public string GetString(string text, params object[] args)
        {
            if (text == null)
                return null;
            string value = text;
            if (!lookingUp)
            {
                lookingUp = true;
                try
                {
                    if (Common.Translate.HasString(text))
                        value = Common.Translate.GetString(text);
                }
                finally
                {
                    lookingUp = false;
                }
            }
            return args == null || args.Length == 0 ? value : string.Format(value, args);
        }

        /// <summary>
        /// The key under which a text's translation is stored: the text in its source spelling.
        /// </summary>
        public string GetStringKey(string text)
        {
            return CorrectSourceString(text);
        }

        /// <summary>
        /// The source spelling of a text: the program's texts are written with Arabic yeh and kaf
        /// (ي ك), so the Persian keyboard letters ی ى ک are turned into them.
        /// </summary>
        public static string CorrectSourceString(string text)
        {
            return text?.Replace('ی', 'ي').Replace('ى', 'ي').Replace('ک', 'ك');
        }

        /// <summary>
        /// The icon of a name. No image resources ship with the program, so there is none (null)
        /// and the hosts show their own.
        /// </summary>
        public Image GetIcon(string name)
        {
            return null;
        }

        /// <summary>
        /// Lets name use the icon of iconName (e.g. a module showing another's icon). With no image
        /// resources shipped there is no icon to point at, so nothing changes.
        /// </summary>
        public void SetIconName(string name, string iconName)
        {
        }
    }
}
