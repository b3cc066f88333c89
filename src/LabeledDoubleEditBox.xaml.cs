/*
 * A user control that pairs a label with a DoubleEditBox and exposes the editor's value, format,
 * limits, step and spinner visibility as dependency properties. Format, limits and step take their
 * defaults from DoubleEditBox's own metadata, so leaving one unset behaves like the bare editor.
 * UpdateInputSize sets the editor's right padding from the label's measured width. It runs once on
 * load and again whenever the label resizes after that.
 */
using ActiproSoftware.Windows.Controls.Editors;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA
{
    public partial class LabeledDoubleEditBox : UserControl
    {
        /// <summary>
        /// The spinner is hidden unless set; only the Visible case changes the label's padding in
        /// UpdateInputSize.
        /// </summary>
        public static readonly DependencyProperty SpinnerVisibilityProperty = DependencyProperty.Register(StringLookup.A(1974706227), typeof(SpinnerVisibility), typeof(LabeledDoubleEditBox), new PropertyMetadata(SpinnerVisibility.Hidden));
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(StringLookup.A(1974715560), typeof(string), typeof(LabeledDoubleEditBox), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Binds two-way by default, so an edit reaches a bound source without the binding naming a
        /// mode; the default value also comes from DoubleEditBox.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(StringLookup.A(1974720265), typeof(double?), typeof(LabeledDoubleEditBox), new FrameworkPropertyMetadata(DoubleEditBox.ValueProperty.DefaultMetadata.DefaultValue) { BindsTwoWayByDefault = true });
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(StringLookup.A(1974706187), typeof(string), typeof(LabeledDoubleEditBox), new PropertyMetadata(DoubleEditBox.FormatProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(StringLookup.A(1974726394), typeof(double), typeof(LabeledDoubleEditBox), new PropertyMetadata(DoubleEditBox.MinimumProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(StringLookup.A(1974726376), typeof(double), typeof(LabeledDoubleEditBox), new PropertyMetadata(DoubleEditBox.MaximumProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(StringLookup.A(1974706206), typeof(double), typeof(LabeledDoubleEditBox), new PropertyMetadata(DoubleEditBox.SmallChangeProperty.DefaultMetadata.DefaultValue));

        public LabeledDoubleEditBox()
        {
            InitializeComponent();
        }

        public SpinnerVisibility SpinnerVisibility
        {
            get { return (SpinnerVisibility)GetValue(SpinnerVisibilityProperty); }
            set { SetValue(SpinnerVisibilityProperty, value); }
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
        /// <summary>
        /// Thickness is a struct, so each padding is read into a copy, changed and assigned back;
        /// changing the copy alone would have no effect.
        /// </summary>
        private void UpdateInputSize()
        {
            if (SpinnerVisibility == SpinnerVisibility.Visible)
            {
                Thickness labelPadding = txtLabel.Padding;
                // With the spinner shown, the label's right padding becomes the width of a named
                // part of the editor's template, which can only be found and measured once the
                // template is applied.
                labelPadding.Right = ((FrameworkElement)txtEditBox.Template.FindName(StringLookup.A(1974706412), txtEditBox)).ActualWidth;
                txtLabel.Padding = labelPadding;
            }

            Thickness editBoxPadding = txtEditBox.Padding;
            // The editor's right padding is the label's width less the label's right padding, plus
            // 5; for example, a label 80 wide with right padding 20 gives 65.
            txtEditBox.Padding = new Thickness(editBoxPadding.Left, editBoxPadding.Top, txtLabel.ActualWidth - txtLabel.Padding.Right + 5, txtEditBox.Padding.Bottom);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateInputSize();
        }

        private void txtLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Before load, sizes and the template part are not ready, so OnLoaded does the first
            // pass.
            if (IsLoaded)
            {
                UpdateInputSize();
            }
        }
    }
}
