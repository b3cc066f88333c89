// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.DoubleEditBox: a text box that
// edits a nullable double. The text shows Value formatted with Format; on Enter or lost focus the
// text is parsed (current culture), clamped to [Minimum, Maximum] and written to Value. Up/Down
// step Value by SmallChange.
using System;
using System.Globalization;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class DoubleEditBox : EditBoxBase<double>
    {
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format", typeof(string), typeof(DoubleEditBox), new PropertyMetadata(null, OnFormatChanged));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(DoubleEditBox), new PropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(DoubleEditBox), new PropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(
            "SmallChange", typeof(double), typeof(DoubleEditBox), new PropertyMetadata(1.0));

        /// <summary>
        /// SpinnerVisibility is stored, but nothing in this stub reads it, so no spinner buttons
        /// are drawn, unlike Actipro's box, which shows spinners as this property says.
        /// </summary>
        public static readonly DependencyProperty SpinnerVisibilityProperty = DependencyProperty.Register(
            "SpinnerVisibility", typeof(SpinnerVisibility), typeof(DoubleEditBox), new PropertyMetadata(SpinnerVisibility.Hidden));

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

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleEditBox)d).UpdateText();
        }

        private double Clamp(double value)
        {
            return Math.Max(Minimum, Math.Min(Maximum, value));
        }

        protected override string ToText(double value)
        {
            return value.ToString(Format, CultureInfo.CurrentCulture);
        }

        protected override bool TryParse(string text, out double value)
        {
            bool ok = double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value) && !double.IsNaN(value);
            value = Clamp(value);
            return ok;
        }

        protected override bool CanStep
        {
            get { return true; }
        }

        protected override double Step(double value, int direction)
        {
            return Clamp(value + direction * SmallChange);
        }
    }
}
