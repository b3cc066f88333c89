/*
 * Wraps device providers in view models for the preferences UI and, for the MiWi manager, drives a
 * firmware upgrade. The factory picks the view model type from the provider's runtime type, and
 * the MiWi view model adds the address, revision and a firmware command. The upgrade runs as a
 * chain: DoFirmwareUpgrade confirms and picks a file, and FirmwareUpgrade loads and checks the
 * image and quiets the communication layer. Then bkwrk_DoWork sends the image on a progress
 * dialog's worker thread, while b_ProgressChanged turns bootloader progress into percentages. The
 * worker and the progress handler share the currentWorker field, which is set only while a send
 * runs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleNix;
using VelleNix.Communications;
using VelleNix.ModelInformation;
using Microsoft.Win32;
using MTCommon;
using MTControls;
using MTControls.Helpers;
using MTControls.ViewModels;
using LORRIRIA.Controls;
using Properties = LORRIRIA.Properties;
using LORRIRIA.PrivateLabel;
using LORRIRIA.PreferenceUI.UI;
using LORRIRIA.Properties;
using System.IO;

namespace LORRIRIA.PreferenceUI
{
    public partial class DeviceProviderVM : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Backs every pass-through property below; each getter reads the provider again on every
        /// access rather than caching a value.
        /// </summary>
        internal DeviceProviderBase Provider { get; private set; }
        public string HardwareName
        {
            get { return Provider.HardwareName; }
        }
        public string Name
        {
            get { return Provider.Name; }
        }
        public int ConnectedDevices
        {
            get { return Provider.AttachedDevices; }
        }
        public bool Enabled
        {
            get { return Provider.Enabled; }
        }
    }

    public static class DeviceProviderVMFactory
    {
        /// <summary>
        /// Any MiWiManager, subclasses included, gets the firmware-capable view model; every other
        /// provider gets the plain one.
        /// </summary>
        internal static DeviceProviderVM GetVM(DeviceProviderBase provider)
        {
            if (provider is MiWiManager)
                return new MiWiManagerVM(provider as MiWiManager);
            else
                return new DeviceProviderVM(provider);
        }
    }

    /// <summary>
    /// A version of the device provider specific to the MiWi Manager object
    /// </summary>
    public class MiWiManagerVM : DeviceProviderVM
    {

        /// <summary>
        /// Internal version of the device provider
        /// </summary>
        MiWiManager _manager;

        /// <summary>
        /// Set at the start of bkwrk_DoWork and cleared in its finally block, so b_ProgressChanged
        /// reports progress only while a send is running.
        /// </summary>
        private BackgroundWorker currentWorker;

        #region Constructors

        internal MiWiManagerVM(MiWiManager manager)
            : base(manager)
        {
            _manager = manager;
            FirmwareUpdateCommand = new RelayCommand(DoFirmwareUpgrade);
        }

        #endregion

        public string MACAddress
        {
            get { return _manager.MyAddress.ToLongString(); }
        }

        public ICommand FirmwareUpdateCommand { get; private set; }

        public ModelRevision Revision
        {
            get { return _manager.MyRevision; }
        }

        private void DoFirmwareUpgrade(object o)
        {
            // Cancel returns before any file is chosen or the device is touched.
            if (MessageBox.Show(LORRIRIA.Properties.Resources.FirmwareUpgradeMessage,
                                LORRIRIA.Properties.Resources.FirmwareUpgrade,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
            {
                return;
            }

            OpenFileDialog fileFinder = new OpenFileDialog()
            {
                Title = LORRIRIA.Properties.Resources.ChooseAFirmwareUpgradeFile,
                DereferenceLinks = true,
                Filter = LORRIRIA.Properties.Resources.FirmwareFilesFileFilter + "(*.rf)|*.rf"
            };

            // Advanced mode adds a second filter entry for .hex images; without it only .rf files
            // are listed.
            if (Helpers.IsAdvancedModeEnabled)
                fileFinder.Filter += "|" + LORRIRIA.Properties.Resources.HEXFilesFileFilter + "(*.hex)|*.hex";

            if (fileFinder.ShowDialog() == true)
            {
                try
                {
                    // A file name can still be typed past the filter, so a .hex file is refused
                    // here outside advanced mode; the exception lands in the catch below and is
                    // shown like any upgrade failure.
                    if (!Helpers.IsAdvancedModeEnabled &&
                        fileFinder.FileName.EndsWith(".hex", StringComparison.CurrentCultureIgnoreCase))
                    {
                        throw new FileFormatException(Properties.ExceptionsRes.UnsupportedFileFormatHEX);
                    }

                    // Loading or compatibility errors thrown in FirmwareUpgrade also reach this
                    // catch; errors during the send itself are read from the progress dialog's
                    // Error inside FirmwareUpgrade.
                    FirmwareUpgrade(_manager, fileFinder.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(LORRIRIA.Properties.Resources.FirmwareErrorFormat, ex.Message),
                                    LORRIRIA.Properties.Resources.FirmwareUpgradeFailed,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }
            }
        }

        private void FirmwareUpgrade(MiWiManager m, string fileName)
        {
            var stream = m.Stream;
            var bl = new BootloaderRFC1000(stream);
            // The image is loaded and checked against the RFC1000_24 model and the manager's
            // current revision before the manager is disabled or reset.
            bl.LoadHEX(fileName);

            bl.CheckImageCompatibility(VelleNix.Device.DeviceModel.RFC1000_24,
                                       DeviceProtocols.NotDefined,
                                       _manager.MyRevision,
                                       false);

            // Disabling the manager, stopping the COM search and resetting both the module and
            // CommManager quiet the normal communication path before the bootloader uses the
            // stream; StartCOMSearch at the end runs after either result message.
            m.Enabled = false;

            CommManager.StopCOMSearch();
            m.ResetRFC101A();
            CommManager.Reset();

            var pd = new ProgressDialog(LORRIRIA.Properties.Resources.UpdatingFirmwareEllipsis, true);
            // The loader and the stream are passed as a two-element array in the order
            // bkwrk_DoWork unpacks them.
            pd.RunWorkerThreadShowDialog(bkwrk_DoWork, new object[] { bl, stream });

            if (pd.Error == null)
            {
                string thermoMaster = PrivateLabel.PrivateLabel.LabelingInformation.GetInterfaceLabel("ThermoMaster");
                // With a supported model, the success message includes its revision; otherwise a
                // generic success text is shown.
                if (bl.SupportedModel != null)
                {
                    MessageBox.Show(string.Format(LORRIRIA.Properties.Resources.FirmwareUpgradeSuccessDetailFormat,
                                    thermoMaster, bl.SupportedModel.Revision),
                                    LORRIRIA.Properties.Resources.FirmwareUpgradeSuccessTitle,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show(LORRIRIA.Properties.Resources.FirmwareUpgradeSuccess,
                                    LORRIRIA.Properties.Resources.FirmwareUpgradeSuccessTitle,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show(string.Format(LORRIRIA.Properties.Resources.FirmwareErrorFormat, pd.Error.Message),
                                LORRIRIA.Properties.Resources.FirmwareUpgradeFailed,
                                MessageBoxButton.OK,
                                MessageBoxImage.Error);
            }
            CommManager.StartCOMSearch();
        }

        private void bkwrk_DoWork(object sender, DoWorkEventArgs e)
        {
            // Stored so b_ProgressChanged, raised by the bootloader during SendHEX, can reach this
            // worker's ReportProgress.
            currentWorker = sender as BackgroundWorker;
            Bootloader bl = ((object[])(e.Argument))[0] as Bootloader;
            RFC1000Stream stream = ((object[])(e.Argument))[1] as RFC1000Stream;
            try
            {
                bl.ProgressChanged += new Bootloader.BootloaderProgressChangedEventHandler(b_ProgressChanged);
                stream.Open();
                // Normal MiWi sending is blocked and the thread pauses 250 ms before the image is
                // sent; on success the loader becomes the worker's result.
                stream.BlockMiWiSending = true;
                System.Threading.Thread.Sleep(250);
                bl.SendHEX();
                e.Result = bl;
            }
            finally
            {
                // The finally block closes and disposes the stream and detaches the handler
                // whether or not SendHEX throws; removing a newly built delegate works because
                // delegates compare by target and method.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                currentWorker = null;
                bl.ProgressChanged -= new Bootloader.BootloaderProgressChangedEventHandler(b_ProgressChanged);
            }
        }

        private void b_ProgressChanged(int min, int max, int progress)
        {
            BackgroundWorker worker = currentWorker;
            if (worker != null)
            {
                // Percent is progress divided by the span max - min, times 100, then truncated:
                // min 0, max 3, progress 1 gives 33.33, reported as 33.
                double diff = max - min;
                double percent = (progress / diff) * 100;
                worker.ReportProgress((int)percent);
            }
        }
    }
}
