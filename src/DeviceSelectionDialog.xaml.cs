/*
 * Lets the user pick a supported device model and, optionally, enter a serial and an ID. The
 * dialog closes with a true result only after a model is selected and any serial in use passes the
 * format check. Callers read Model, UseSerial, Serial, UseID and ID once it has closed.
 */
using VelleNix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace LORRIRIA
{
    /// <summary>
    /// Interaction logic for DeviceSelectionDialog.xaml
    /// </summary>
    public partial class DeviceSelectionDialog : Window
    {
        Dictionary<Device.DeviceModel, string> modelDict;
        
        public DeviceSelectionDialog()
        {
            InitializeComponent();

            //get dictionary of supported device models
            modelDict = PrivateLabel.PrivateLabel.LabelingInformation.GetSupportedDevicesList();

            elModels.ItemsSource = modelDict;
            // Preselects the first supported model, so the supported-device list must hold at
            // least one entry or First throws.
            Model = modelDict.First().Key;
        }

        internal Device.DeviceModel Model
        {
            get { return (Device.DeviceModel)elModels.SelectedValue; }
            set { elModels.SelectedValue = value; }
        }

        internal bool UseSerial { get { return cbUseSerial.IsChecked.GetValueOrDefault(); } }
        internal string Serial { get { return txtSerial.Text; } }

        internal bool UseID { get { return cbUseID.IsChecked.GetValueOrDefault(); } }
        internal string ID { get { return txtID.Text; } }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (elModels.SelectedValue == null)
            {
                MessageBox.Show(Properties.Resources.DeviceModelMustBeSelected, Properties.Resources.SelectModel);
                return;
            }

            // The serial must be exactly 7 uppercase letters or digits for models whose numeric
            // value is below 256, and 8 otherwise. For example, model value 300 builds
            // ^[0-9A-Z]{8}$, which rejects a lowercase or 7-character serial.
            Regex serialPattern = new Regex(String.Format(@"^[0-9A-Z]{{{0}}}$", ((int)Model < 256 ? 7 : 8)));
            if (UseSerial && !serialPattern.IsMatch(Serial))
            {
                MessageBox.Show(Properties.Resources.SerialIncorrectFormat, Properties.Resources.InvalidSerialNumber);
                return;
            }

            DialogResult = true;
        }
    }
}
