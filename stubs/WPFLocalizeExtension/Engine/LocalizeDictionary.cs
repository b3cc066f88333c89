// Stand-in for WPFLocalizeExtension.Engine.LocalizeDictionary: the one shared holder of the
// interface language (Culture). LORRIRIA never changes the language.
using System.Globalization;

namespace WPFLocalizeExtension.Engine
{
    public sealed class LocalizeDictionary
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();
        private readonly CultureInfo culture = CultureInfo.CurrentUICulture;

        private LocalizeDictionary()
        {
        }

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        /// <summary>The interface language: the thread's UI culture.</summary>
        public CultureInfo Culture
        {
            get { return culture; }
        }
    }
}
