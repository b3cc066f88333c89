/*
 * Collects four page margins entered in display units. After the dialog closes, it returns them
 * through MarginResult, converted back by DisplayUnitConverter.
 */
using System.Windows;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// Interaction logic for PrintMarginInputDialog.xaml
    /// </summary>
    public partial class PrintMarginInputDialog
    {
        private string _unitText;
        private Thickness _margin;

        public string UnitText
        {
            get { return _unitText; }
            private set { _unitText = value; }
        }

        public Thickness MarginResult
        {
            get { return _margin; }
            private set { _margin = value; }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty box yields 0 before conversion. Thickness takes left, top, right, bottom,
            // so the values are passed in a different order from how they are read.
            double topMargin = DisplayUnitConverter.ConvertBack(TopBox.Value.GetValueOrDefault());
            double bottomMargin = DisplayUnitConverter.ConvertBack(BottomBox.Value.GetValueOrDefault());
            double leftMargin = DisplayUnitConverter.ConvertBack(LeftBox.Value.GetValueOrDefault());
            double rightMargin = DisplayUnitConverter.ConvertBack(RightBox.Value.GetValueOrDefault());
            MarginResult = new Thickness(leftMargin, topMargin,
                                         rightMargin, bottomMargin);
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult does not end the method, so MarginResult is still reset. A
            // caller that reads it after cancel gets zero margins.
            DialogResult = false;
            MarginResult = new Thickness(0);
        }
    }
}
