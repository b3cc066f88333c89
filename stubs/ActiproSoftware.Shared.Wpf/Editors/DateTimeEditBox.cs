// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.DateTimeEditBox: a text box that
// edits a nullable DateTime. The text shows Value formatted with Format (a .NET date/time format
// string, general format when null); on Enter or lost focus the text is parsed with Format, then
// leniently, in the current culture, and written to Value.
using System;
using System.Globalization;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class DateTimeEditBox : EditBoxBase<DateTime>
    {
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format", typeof(string), typeof(DateTimeEditBox), new PropertyMetadata(null, OnFormatChanged));

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeEditBox)d).UpdateText();
        }

        protected override string ToText(DateTime value)
        {
            return value.ToString(Format, CultureInfo.CurrentCulture);
        }

        protected override bool TryParse(string text, out DateTime value)
        {
            return (!string.IsNullOrEmpty(Format) && DateTime.TryParseExact(text, Format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value))
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value);
        }
    }
}
