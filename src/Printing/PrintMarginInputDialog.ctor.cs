using System.Windows;

namespace LORRIRIA.Printing
{
    public partial class PrintMarginInputDialog : Window
    {
        /// <summary>
        /// The dialog with the boxes showing the margin in the unit shown, each labelled with it.
        /// </summary>
        public PrintMarginInputDialog(Thickness margin)
        {
            InitializeComponent();
            UnitText = DisplayUnitConverter.UnitText;
            TopBox.Label = LeftBox.Label = BottomBox.Label = RightBox.Label = UnitText;
            TopBox.Value = DisplayUnitConverter.Convert(margin.Top);
            LeftBox.Value = DisplayUnitConverter.Convert(margin.Left);
            BottomBox.Value = DisplayUnitConverter.Convert(margin.Bottom);
            RightBox.Value = DisplayUnitConverter.Convert(margin.Right);
        }
    }
}
