// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.DoubleEditBox: a text box that
// edits a nullable double. The text shows Value formatted with Format; on Enter or lost focus the
// text is parsed (current culture), clamped to [Minimum, Maximum] and written to Value. Up/Down
// step Value by SmallChange.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class DoubleEditBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(DoubleEditBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDisplayPropertyChanged));

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format", typeof(string), typeof(DoubleEditBox), new PropertyMetadata(null, OnDisplayPropertyChanged));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(DoubleEditBox), new PropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(DoubleEditBox), new PropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(
            "SmallChange", typeof(double), typeof(DoubleEditBox), new PropertyMetadata(1.0));

        public static readonly DependencyProperty SpinnerVisibilityProperty = DependencyProperty.Register(
            "SpinnerVisibility", typeof(SpinnerVisibility), typeof(DoubleEditBox), new PropertyMetadata(SpinnerVisibility.Hidden));

        public DoubleEditBox()
        {
            UpdateText();
        }

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double SmallChange
        {
            get { return (double)GetValue(SmallChangeProperty); }
            set { SetValue(SmallChangeProperty, value); }
        }

        public SpinnerVisibility SpinnerVisibility
        {
            get { return (SpinnerVisibility)GetValue(SpinnerVisibilityProperty); }
            set { SetValue(SpinnerVisibilityProperty, value); }
        }

        private static void OnDisplayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleEditBox)d).UpdateText();
        }

        private void UpdateText()
        {
            Text = Value.HasValue ? Value.Value.ToString(Format, CultureInfo.CurrentCulture) : string.Empty;
        }

        private double Clamp(double value)
        {
            return Math.Max(Minimum, Math.Min(Maximum, value));
        }

        /// <summary>Parses the text into Value; empty text gives null, bad text restores the shown value.</summary>
        private void Commit()
        {
            string text = (Text ?? string.Empty).Trim();
            double parsed;
            if (text.Length == 0)
            {
                Value = null;
            }
            else if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out parsed) && !double.IsNaN(parsed))
            {
                Value = Clamp(parsed);
            }
            UpdateText();
        }

        private void Step(double delta)
        {
            Commit();
            Value = Clamp(Value.GetValueOrDefault() + delta);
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
                Step(e.Key == Key.Up ? SmallChange : -SmallChange);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
