/*
 * Pairs a label with a numeric editor and exposes only Label and Value; Value is a nullable double
 * that defaults to null and binds two-way by default. As in LabeledDoubleEditBox, the editor's
 * right padding follows the label's width, set on load and on every later label resize.
 */
using ActiproSoftware.Windows.Controls.Editors;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA
{

    public partial class LabeledInt32EditBox : UserControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(StringLookup.A(1974715560), typeof(string), typeof(LabeledInt32EditBox), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(StringLookup.A(1974720265), typeof(double?), typeof(LabeledInt32EditBox), new FrameworkPropertyMetadata(null)
        {
			BindsTwoWayByDefault = true
		});

        public LabeledInt32EditBox()
        {
            InitializeComponent();
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        private void UpdateInputSize()
        {
            Thickness editBoxPadding = txtEditBox.Padding;

            // Unlike LabeledDoubleEditBox, the label's own padding is never changed here; a label
            // 60 wide with right padding 0 gives the editor a right padding of 65.
            txtEditBox.Padding = new Thickness(editBoxPadding.Left, editBoxPadding.Top, txtLabel.ActualWidth - txtLabel.Padding.Right + 5, txtEditBox.Padding.Bottom);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateInputSize();
        }


        private void txtLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (IsLoaded)
            {
                    UpdateInputSize();
            }
        }
    }
}
