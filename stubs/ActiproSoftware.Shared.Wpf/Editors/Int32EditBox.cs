// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.Int32EditBox: a text box that
// edits a nullable int. On Enter or lost focus the text is parsed (current culture), clamped to
// [Minimum, int.MaxValue] and written to Value; Up/Down step Value by one; ValueChanged is raised on
// every change of Value.
using System;
using System.Globalization;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class Int32EditBox : EditBoxBase<int>
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(int), typeof(Int32EditBox), new PropertyMetadata(int.MinValue));

        public event EventHandler ValueChanged;

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private int Clamp(long value)
        {
            return (int)Math.Max(Minimum, Math.Min(int.MaxValue, value));
        }

        protected override string ToText(int value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }

        protected override bool TryParse(string text, out int value)
        {
            long parsed;
            bool ok = long.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out parsed);
            value = Clamp(parsed);
            return ok;
        }

        protected override bool CanStep
        {
            get { return true; }
        }

        protected override int Step(int value, int direction)
        {
            return Clamp((long)value + direction);
        }
    }
}
