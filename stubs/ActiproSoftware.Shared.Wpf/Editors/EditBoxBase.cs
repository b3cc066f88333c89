// The part the stand-ins of Actipro's edit boxes (DoubleEditBox, Int32EditBox, DateTimeEditBox)
// share: a text box that edits a nullable value. The text shows Value; on Enter or lost focus the
// text is parsed (current culture) and written to Value: empty text gives null, bad text restores
// the shown value. Up/Down step Value where the box can step.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public abstract class EditBoxBase<T> : TextBox where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(T?), typeof(EditBoxBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>The text shown for a value.</summary>
        protected abstract string ToText(T value);

        /// <summary>Parses text (not empty) into a value; false for bad text.</summary>
        protected abstract bool TryParse(string text, out T value);

        /// <summary>Whether Up/Down step Value.</summary>
        protected virtual bool CanStep
        {
            get { return false; }
        }

        /// <summary>The value one step up (direction 1) or down (-1) from value.</summary>
        protected virtual T Step(T value, int direction)
        {
            return value;
        }

        protected virtual void OnValueChanged()
        {
            UpdateText();
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditBoxBase<T>)d).OnValueChanged();
        }

        protected void UpdateText()
        {
            Text = Value.HasValue ? ToText(Value.Value) : string.Empty;
        }

        private void Commit()
        {
            string text = (Text ?? string.Empty).Trim();
            T parsed;
            if (text.Length == 0)
            {
                Value = null;
            }
            else if (TryParse(text, out parsed))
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
            else if (CanStep && (e.Key == Key.Up || e.Key == Key.Down))
            {
                Commit();
                Value = Step(Value.GetValueOrDefault(), e.Key == Key.Up ? 1 : -1);
                SelectionStart = Text.Length;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
