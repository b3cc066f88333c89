// Stand-in for WPFLocalizeExtension.Engine.LocalizeDictionary: the one shared holder of the
// interface language (Culture), which tells listeners when it changes.
using System;
using System.ComponentModel;
using System.Globalization;

namespace WPFLocalizeExtension.Engine
{
    public sealed class LocalizeDictionary : INotifyPropertyChanged
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();
        private CultureInfo culture = CultureInfo.CurrentUICulture;

        private LocalizeDictionary()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        /// <summary>The interface language; starts as the thread's UI culture.</summary>
        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (value.Equals(culture))
                {
                    return;
                }
                culture = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Culture"));
                }
            }
        }
    }
}
