using System.Windows;
using System.Windows.Data;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Reads a binding path of an object the way a binding does.
    /// </summary>
    public sealed class BindingEvaluator : DependencyObject
    {
        private static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(BindingEvaluator));

        public object GetValue(object source, string path)
        {
            BindingOperations.SetBinding(this, ValueProperty, new Binding(path) { Source = source });
            object value = GetValue(ValueProperty);
            BindingOperations.ClearBinding(this, ValueProperty);
            return value;
        }
    }
}
