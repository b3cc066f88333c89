// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.DateTimeEditBox: a text box that
// edits a nullable DateTime. The text shows Value formatted with Format (a .NET date/time format
// string, general format when null); on Enter or lost focus the text is parsed with Format, then
// leniently, in the current culture, and written to Value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class DateTimeEditBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(DateTimeEditBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDisplayPropertyChanged));

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format", typeof(string), typeof(DateTimeEditBox), new PropertyMetadata(null, OnDisplayPropertyChanged));

        public DateTimeEditBox()
        {
            UpdateText();
        }

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        private static void OnDisplayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeEditBox)d).UpdateText();
        }

        private void UpdateText()
        {
            Text = Value.HasValue ? Value.Value.ToString(Format, CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>Parses the text into Value; empty text gives null, bad text restores the shown value.</summary>
        private void Commit()
        {
            string text = (Text ?? string.Empty).Trim();
            DateTime parsed;
            if (text.Length == 0)
            {
                Value = null;
            }
            else if ((!string.IsNullOrEmpty(Format) && DateTime.TryParseExact(text, Format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                Value = parsed;
            }
            UpdateText();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            Commit();
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Not marked handled, so a default button still sees the key.
                Commit();
            }
            base.OnKeyDown(e);
        }
    }
}
