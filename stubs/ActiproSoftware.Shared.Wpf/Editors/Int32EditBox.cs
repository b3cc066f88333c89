// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.Int32EditBox: a text box that
// edits a nullable int. On Enter or lost focus the text is parsed (current culture), clamped to
// [Minimum, int.MaxValue] and written to Value; Up/Down step Value by one; ValueChanged is raised on
// every change of Value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class Int32EditBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int?), typeof(Int32EditBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(int), typeof(Int32EditBox), new PropertyMetadata(int.MinValue));

        public event EventHandler ValueChanged;

        public Int32EditBox()
        {
            UpdateText();
        }

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (Int32EditBox)d;
            box.UpdateText();
            EventHandler handler = box.ValueChanged;
            if (handler != null)
            {
                handler(box, EventArgs.Empty);
            }
        }

        private void UpdateText()
        {
            Text = Value.HasValue ? Value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        private int Clamp(long value)
        {
            return (int)Math.Max(Minimum, Math.Min(int.MaxValue, value));
        }

        /// <summary>Parses the text into Value; empty text gives null, bad text restores the shown value.</summary>
        private void Commit()
        {
            string text = (Text ?? string.Empty).Trim();
            long parsed;
            if (text.Length == 0)
            {
                Value = null;
            }
            else if (long.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out parsed))
            {
                Value = Clamp(parsed);
            }
            UpdateText();
        }

        private void Step(int delta)
        {
            Commit();
            Value = Clamp((long)Value.GetValueOrDefault() + delta);
            SelectionStart = Text.Length;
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
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Step(e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
