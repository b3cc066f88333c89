using ActiproSoftware.Windows.Controls.Editors;
using VelleNix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace LORRIRIA
{
    /// <summary>
    /// Interaction logic for LCDScreenshotDialog.xaml
    /// </summary>
    public partial class LCDScreenshotDialog : Window
    {
        private Timer timer;
        private VelleNix.Device_2000Series currentDevice;

        /// <summary>
        /// These match the XAML size of the border and image. Restore goes back to them.
        /// </summary>
        private int defaultHeight = 212;
        private int defaultWidth = 404;
        private int refreshTime = 5;
        /// <summary>
        /// The window's size once loaded, with the image at its default size; resizing scales the
        /// image by the window's size against it.
        /// </summary>
        private double loadedHeight;
        private double loadedWidth;
        /// <summary>
        /// Buttons pressed while multi-press is on, sent together by Send.
        /// </summary>
        private readonly List<byte> pendingCommands = new List<byte>();


        public LCDScreenshotDialog(VelleNix.Device device)
        {
            InitializeComponent();

            this.currentDevice = device as VelleNix.Device_2000Series;
            Loaded += (s, e) => { loadedHeight = ActualHeight; loadedWidth = ActualWidth; };
            LoadImage();


        }

        private void capScreen_Click(object sender, RoutedEventArgs e)
        {
            LoadImage();
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetImage(this.imgScreenshot.Source as BitmapSource);
        }
        /// <summary>
        /// When the device returns no image, a message is shown and the previous picture stays.
        /// The timer callback calls this on the window's thread too, through the Dispatcher.
        /// </summary>
        private void LoadImage()
        {
            var bitmap = currentDevice.GetDisplayImage();
            if (bitmap == null)
            {
                MessageBox.Show(LORRIRIA.Properties.Resources.UnableToGenerateDisplay);
                return;
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The bitmap handle is a GDI object of its own, freed once the image is copied.
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    this.imgScreenshot.Source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    NativeMethods.DeleteObject(hBitmap);
                    bitmap.Dispose();
                }
            }));


        }
        private void btnUI_Click(object sender, RoutedEventArgs e)
        {
            // Each button's Tag holds its LCDButton, and its byte value is the command sent. The
            // screen is then reloaded to show the result. With multi-press on, the press waits
            // for Send.
            if (cbEnableMultiPress.IsChecked == true)
            {
                pendingCommands.Add((byte)(LCDButton)((Button)sender).Tag);
                return;
            }
            currentDevice.SendUICommand((byte)(LCDButton)((Button)sender).Tag);
            LoadImage();
        }
        private void cbEnableMultiPress_Click(object sender, RoutedEventArgs e)
        {
            pendingCommands.Clear();
            btnSendMultiCommand.IsEnabled = cbEnableMultiPress.IsChecked == true;
        }

        private void btnSendMultiCommand_Click(object sender, RoutedEventArgs e)
        {
            foreach (byte command in pendingCommands)
                currentDevice.SendUICommand(command);
            pendingCommands.Clear();
            LoadImage();
        }

        private void btn11_Click(object sender, RoutedEventArgs e)
        {

            this.SizeToContent = SizeToContent.WidthAndHeight;
            // Sizes the border and image to the bitmap's own size, in device-independent units.
            this.imgScreenshot.Width = this.border.Width = this.imgScreenshot.Source.Width;
            this.imgScreenshot.Height = this.border.Height = this.imgScreenshot.Source.Height;
        }

        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.imgScreenshot.Width = this.border.Width = this.defaultWidth;
            this.imgScreenshot.Height = this.border.Height = this.defaultHeight;
        }
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            // SizeChanged also fires during the first layout, which must not rescale.
            if (!this.IsLoaded)
                return;


            // The smaller ratio is applied to both sides so the 404:212 shape is kept and the
            // image fits the window. A factor of 1.5 gives 606 x 318.
            var scaleFactor = Math.Min(e.NewSize.Height / this.loadedHeight, e.NewSize.Width / this.loadedWidth);


            this.imgScreenshot.Width = this.border.Width = this.defaultWidth * scaleFactor;
            this.imgScreenshot.Height = this.border.Height = this.defaultHeight * scaleFactor;


        }

        /// <summary>
        /// Auto refresh.  CheckBox checked/unchecked event
        /// </summary>
        private void cbAutoRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbAutoRefresh.IsChecked.Value)
            {
                if (this.timer != null)
                    return;

                this.btnCapture.IsEnabled = false;
                // One-shot timer with the delay in milliseconds, so 5 s becomes 5000. Manual
                // capture is disabled while auto refresh runs.
                this.timer = new Timer(new TimerCallback(this.refreshCallback), null, this.refreshTime * 1000, Timeout.Infinite);
            }
            else
            {
                if (this.timer == null)
                    return;

                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                this.timer.Dispose();
                this.timer = null;
                this.btnCapture.IsEnabled = true;
            }
        }

        /// <summary>
        /// Callback for refresh screenshot auto logic
        /// </summary>
        private void refreshCallback(object state)
        {
            // Re-arms the one-shot timer on every tick and reads refreshTime then, so an edit
            // applies from the next interval. The tick runs on the window's thread, where
            // unchecking auto refresh or closing the window stops the timer, so a tick that comes
            // after that does nothing.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (this.timer == null)
                    return;
                this.timer.Change(this.refreshTime * 1000, Timeout.Infinite);
                this.LoadImage();
            }));
        }

        private void refreshTime_ValueChanged(object sender, EventArgs e)
        {
            // Minimum="1" in the XAML keeps the interval at one second or more.
            this.refreshTime = this.txtRefreshTime.Value.Value;
        }

        /// <summary>
        /// The timer is stopped on close so no refresh callback runs against the closed window.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (this.timer != null)
            {
                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                this.timer.Dispose();
                this.timer = null;
            }
        }
    }
}
