/*
 * Drives one wizard page that steps through every calibration entry in the wizard's CalWizardInfo,
 * reusing the same controls for each entry. Arriving on the page, and each step inside it, loads
 * the entry at CurrentIndex into the controls and binds it as DataContext. Leaving forward copies
 * the chosen unit and ambient temperature to matching entries. For thermocouple temperatures it
 * also rejects scale values outside the channel's range. Next and Back are cancelled and turned
 * into index moves, so the wizard leaves the page only past the first or last entry, and
 * validation events keep both buttons disabled while a scale input has an error.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ActiproSoftware.Windows.Controls.Wizard;
using VelleNix;
using LORRIRIA.Properties;
using Unit = VelleNix.Units.Unit;
using Temperature = VelleNix.Units.Temperature;
using MTCommon.Extensions;
namespace LORRIRIA.Wizards
{
    /// <summary>
    /// Interaction logic for CalibrationInputPage.xaml
    /// </summary>
    public partial class CalibrationInputPage : WizardPage
    {
        #region Initialization

        public CalibrationInputPage()
        {
            InitializeComponent();
        }

        private void InitializePage()
        {
            // The wizard's Tag must hold a CalWizardInfo; otherwise wizard is null and the next
            // line throws.
            var wizard = Wizard.Tag as CalWizardInfo;
            CalibrationModel calibrationModel = wizard.CalibrationSettings[wizard.CurrentIndex];
            // Clearing DataContext detaches the previous entry while the combo boxes are refilled,
            // so comboUnit_SelectionChanged returns early instead of converting that entry's
            // scales.
            DataContext = null;

            // With Helpers.IsNetworkInternal the unit choices come from the reference channel's
            // sensor unit, otherwise from the setting's current unit.
            comboUnit.ItemsSource = Helpers.IsNetworkInternal ? calibrationModel.ReferenceChannel.SensorUnit.AllConversions : calibrationModel.Setting.Unit.AllConversions;
            // A single choice hides the list; Hidden still reserves its layout space.
            comboUnit.Visibility = comboUnit.Items.Count > 1 ? Visibility.Visible : Visibility.Hidden;
            comboTempUnits.ItemsSource = Unit.GetUnitsByType(VelleNix.Units.UnitType.Temperature);
            comboTempUnits.SelectedItem = calibrationModel.Setting.AmbientTemperatureUnit;
            txtAmbient.Value = calibrationModel.Setting.AmbientTemperature;
            // The caption names the channel by its Name, falling back to Description when the name
            // is blank.
            Caption = string.Format(WizardRes.DefineCalibrationForChannelFormat, calibrationModel.ChannelNumber, string.IsNullOrWhiteSpace(calibrationModel.ReferenceChannel.Name) ? calibrationModel.ReferenceChannel.Description : calibrationModel.ReferenceChannel.Name);
            DataContext = calibrationModel;
        }

        #endregion

        #region Wizard Events

        protected override void OnSelecting(WizardSelectedPageChangeEventArgs e)
        {
            base.OnSelecting(e);

            InitializePage();
        }

        protected override void OnUnselecting(WizardSelectedPageChangeEventArgs e)
        {
            base.OnUnselecting(e);

            // Another handler already dealt with this change, so the page adds nothing.
            if (e.Handled)
            {
                return;
            }

            bool goingForward = (e.SelectionFlags & WizardPageSelectionFlags.Forward) == WizardPageSelectionFlags.Forward;
            bool goingBackward = (e.SelectionFlags & WizardPageSelectionFlags.Back) == WizardPageSelectionFlags.Back;

            var wizard = (CalWizardInfo)Wizard.Tag;

            if (goingForward)
            {
                bool hasTC = false;
                Unit unit = null;
                var ambient = 0.0d;
                Temperature tempUnit = null;

                hasTC = wizard.CalibrationSettings[wizard.CurrentIndex].ReferenceChannel.HasThermocouple;
                // Only the first entry of a unit type offers the shared choices: the picked unit,
                // ambient value and temperature unit go to every entry whose unit has the same
                // type and the same thermocouple presence, the current entry included.
                if (wizard.CalibrationSettings[wizard.CurrentIndex].IsFirstOfUnitType)
                {
                    unit = comboUnit.SelectedItem as Unit;
                    tempUnit = comboTempUnits.SelectedItem as Temperature;
                    // An empty ambient box counts as 0.
                    ambient = txtAmbient.Value.GetValueOrDefault();
                    foreach (var item in wizard.CalibrationSettings.Where(a => a.Setting.Unit.Type == unit.Type && a.ReferenceChannel.HasThermocouple == hasTC))
                    {
                        item.Setting.Unit = unit;
                        item.Setting.AmbientTemperature = ambient;
                        item.Setting.AmbientTemperatureUnit = tempUnit;
                    }
                }

                // The range check applies only to thermocouple channels of entries not marked
                // IsGainOffset, and only when the device's thermocouple type is a temperature.
                if (hasTC && !wizard.CalibrationSettings[wizard.CurrentIndex].IsGainOffset && wizard.Device.ThermocoupleType.IsTemperature())
                {

                    var channel = wizard.CalibrationSettings[wizard.CurrentIndex].ReferenceChannel as VelleNix.Channels.ThermocoupleChannel;
                    var calibrationSetting = wizard.CalibrationSettings[wizard.CurrentIndex].Setting;
                    // All four scale ends, actual and expected, high and low, must lie in the
                    // channel's range; the first failure cancels the move, shows an error and
                    // keeps the current entry.
                    if (!IsInRange(channel, calibrationSetting.ActualScale.High, calibrationSetting.Unit, calibrationSetting.AmbientTemperature, calibrationSetting.AmbientTemperatureUnit) ||
                        !IsInRange(channel, calibrationSetting.ActualScale.Low, calibrationSetting.Unit, calibrationSetting.AmbientTemperature, calibrationSetting.AmbientTemperatureUnit) ||
                        !IsInRange(channel, calibrationSetting.ExpectedScale.High, calibrationSetting.Unit, calibrationSetting.AmbientTemperature, calibrationSetting.AmbientTemperatureUnit) ||
                        !IsInRange(channel, calibrationSetting.ExpectedScale.Low, calibrationSetting.Unit, calibrationSetting.AmbientTemperature, calibrationSetting.AmbientTemperatureUnit))
                    {

                        e.Handled = true;
                        e.Cancel = true;
                        MessageBox.Show(WizardRes.ValuesOutOfRangeLongDesc, LORRIRIA.Properties.Resources.ValuesOutOfRange, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }

            // Inside the list, Next and Back are cancelled and only move CurrentIndex: with three
            // entries, Next at index 0 or 1 steps to 1 or 2, and only Next at index 2 or Back at
            // index 0 lets the wizard change pages.
            if ((goingForward && wizard.CurrentIndex < wizard.CalibrationSettings.Count - 1) || (goingBackward && wizard.CurrentIndex > 0))
            {
                e.Handled = true;
                e.Cancel = true;

                wizard.CurrentIndex += goingForward ? 1 : -1;
                // The page change was cancelled, so the page reloads itself for the new entry.
                InitializePage();
            }
        }
        #endregion

        /// <summary>
        /// Converts the value from its unit into the channel's display unit, using thermocouple
        /// conversion at the given ambient temperature, then checks it against the channel's
        /// temperature range with both bounds included.
        /// </summary>
        private bool IsInRange(VelleNix.Channels.ThermocoupleChannel channel, double value, Unit valUnit, double ambient, Unit ambientUnit)
        {
            var val = valUnit.Convert(value, channel.DisplayUnit, VelleNix.Units.TemperatureConversionMethod.Thermocouple, channel.ThermocoupleType, ambient, ambientUnit);
            if (val >= channel.TemperatureRange.Minimum && val <= channel.TemperatureRange.Maximum)
            {
                return true;
            }
            return false;
        }

        private void Input_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            // Revalidates the expected inputs' binding groups without pushing values, then enables
            // Next and Back only if none of the four inputs has an error.
            txtExpectedLow.BindingGroup.ValidateWithoutUpdate();
            txtExpectedHigh.BindingGroup.ValidateWithoutUpdate();
            NextButtonEnabled = BackButtonEnabled = !Validation.GetHasError(txtExpectedLow) && !Validation.GetHasError(txtExpectedHigh) && !Validation.GetHasError(txtActualLow) && !Validation.GetHasError(txtActualHigh);
        }

        /// <summary>
        /// Any added error disables both buttons.
        /// </summary>
        private void Input_Error(object sender, ValidationErrorEventArgs e)
        {
            // A removed error re-enables Next and Back once none of the four inputs has one left.
            NextButtonEnabled = BackButtonEnabled = e.Action == ValidationErrorEventAction.Removed && !Validation.GetHasError(txtExpectedLow) && !Validation.GetHasError(txtExpectedHigh) && !Validation.GetHasError(txtActualLow) && !Validation.GetHasError(txtActualHigh);
        }

        /// <summary>
        /// A unit picked in the list converts the channel's values into it, at the ambient
        /// temperature entered.
        /// </summary>
        private void comboUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var calibrationModel = DataContext as CalibrationModel;
            var unit = comboUnit.SelectedItem as Unit;
            if (calibrationModel == null || unit == null || unit == calibrationModel.Setting.Unit)
                return;
            // The ambient values are stored first because ConvertScaleUnit reads them from the
            // setting.
            calibrationModel.Setting.AmbientTemperature = txtAmbient.Value.GetValueOrDefault();
            calibrationModel.Setting.AmbientTemperatureUnit = comboTempUnits.SelectedItem as Temperature;
            calibrationModel.Setting.ConvertScaleUnit(unit);
        }
    }
}
