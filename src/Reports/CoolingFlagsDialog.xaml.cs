/*
 * Code-behind for the dialog that edits a CoolingFlagsViewModel. OK sets DialogResult to true only
 * when the view model's validation passes; otherwise the dialog stays open after the validation
 * message. Set Default asks for confirmation and then stores a deep copy of the edited collection
 * in Preferences. Text boxes select all their text when they gain focus without the left mouse
 * button pressed.
 */
using MTControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Interaction logic for CoolingFlagsDialog.xaml
    /// </summary>
    public partial class CoolingFlagsDialog
    {
        public static readonly DependencyProperty FlagsVMProperty = DependencyProperty.Register("FlagsVM", typeof(CoolingFlagsViewModel), typeof(IconlessWindow), new UIPropertyMetadata(null));
        
        public CoolingFlagsViewModel FlagsVM
        {
            get
            {
                // btnOK_Click and btnSetDefault_Click read this without a null check, so it must
                // be set before the user can click them.
                return (CoolingFlagsViewModel)GetValue(FlagsVMProperty);
            }
            set
            {
                SetValue(FlagsVMProperty, value);
            }
        }

        private bool _editingDefault;

        public CoolingFlagsDialog()
        {
            InitializeComponent();
        }

        public bool EditingDefault
        {
            get
            {
            	return this._editingDefault;
            }
            set
            {
            	this._editingDefault = value;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // On failure ValidateFlags has already shown its message, and the dialog stays open
            // for correction.
            if (this.FlagsVM.ValidateFlags())
            {
                this.DialogResult = true;
            }
        }

        private void btnSetDefault_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(Properties.CoolingFlagsRes.ConfirmChangeDefaultCoolingFlags, Properties.CoolingFlagsRes.ChangeDefaultCoolingFlagsTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The copy keeps the stored default from sharing CoolingFlag objects with the
                // collection still being edited.
                Preferences.CoolingFlags = this.FlagsVM.FlagCollection.DeepCopy();
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // If mouse is not the cause, select all text in the field
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                // do nothing
            }
            else if (sender is TextBox)
            {
                (sender as TextBox).SelectAll();
            }
        }
    }
}
