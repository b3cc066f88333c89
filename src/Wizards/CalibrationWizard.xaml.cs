using System;
using System.Windows;
using VelleNix;

namespace LORRIRIA.Wizards
{
    /// <summary>
    /// Calibrates a device's channels: the input page takes each channel's expected and actual
    /// values, and Finish writes the gain and offset they give to the device.
    /// </summary>
    public partial class CalibrationWizard : Window
    {
        private readonly CalWizardInfo _info;

        public CalibrationWizard(Device device)
        {
            InitializeComponent();
            _info = new CalWizardInfo(device);
            wizard.Tag = _info;
            DataContext = _info;
        }

        private void wizard_Finish(object sender, EventArgs e)
        {
            _info.WriteCalibration();
            DialogResult = true;
        }

        private void wizard_Cancel(object sender, EventArgs e)
        {
            DialogResult = false;
        }
    }
}
