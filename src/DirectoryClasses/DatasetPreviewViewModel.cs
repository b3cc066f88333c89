/*
 * Wraps a stored dataset record for display and for drag-and-drop previews. It turns the raw
 * fields into display values such as local dates, a reading-rate object and a relative-date
 * bucket. Change notifications from the dataset are raised again under the same property name. A
 * commands view model passed in at construction is carried along for the view. The drag preview
 * image is loaded once and shared by every instance.
 */
using VelleNix;
using MTCommon.Extensions;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// View model that defines the essential properties of a dataset.
    /// </summary>
    public class DatasetPreviewViewModel : MTCommon.NotifyPropertyChangedBase, LORRIRIA.Helper_Classes.IDragPreviewImage
    {
        LORRIRIA.Database.Dataset _dataset;

        public DatasetPreviewViewModel(LORRIRIA.Database.Dataset dataset, Helper_Classes.CommandsViewModel ChildCommands)
        {
            _dataset = dataset;
            _dataset.PropertyChanged += new PropertyChangedEventHandler(_dataset_PropertyChanged);

            CommandsVM = ChildCommands;
        }

        /// <summary>
        /// The name is forwarded unchanged, so only bindings to properties named like the dataset's
        /// own are refreshed by it.
        /// </summary>
        void _dataset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private Helper_Classes.CommandsViewModel _commandVM;
        public Helper_Classes.CommandsViewModel CommandsVM
        {
            get { return _commandVM; }
            private set { _commandVM = value; }
        }
        
        internal LORRIRIA.Database.Dataset Dataset
        {
            get { return this._dataset; }
        }

        #region DB props

        public string Model
        {
            get { return _dataset.DeviceType; }
        }

        public string Device_Name
        {
            get { return _dataset.User_DeviceID; }
        }

        /// <summary>
        /// Returns the device's last calibration time.
        /// </summary>
        public string Last_Calibrated
        {
            get
            {
                // The stored value is a binary date, and one whose kind comes back unspecified is
                // treated as UTC so that ToUniversalTime doesn't shift it by the local offset.
                DateTime date = _dataset.Last_Cal.FromUTCBinary();

                if (date.Kind == DateTimeKind.Unspecified)
                    date = DateTime.SpecifyKind(date, DateTimeKind.Utc);

                // Any date at or before the library epoch counts as never calibrated, so an epoch
                // or earlier default shows the never text.
                if (date.ToUniversalTime() <= VelleNix.Extensions.MTEPOCH)
                    return Properties.Resources.Never;

                return date.ToLocalTime().ToString(Helpers.GetShortDateFormat());
            }
        }

        public Device.ReadingRateInfo ReadingRate
        {
            get { return new Device.ReadingRateInfo(_dataset.ReadingRate); }
        }

        public long Readings
        {
            get { return _dataset.Readings; }
        }

        public string Device_Serial
        {
            get { return _dataset.Serial; }
        }

        public DateTime Start_Time
        {
            get { return _dataset.StartTime.FromUTCBinary(); }
        }

        public DateTime DownloadTime
        {
            get
            {
                // A dataset with no download time reports the minimum UTC value instead of null.
                if (!_dataset.DownloadTime.HasValue)
                    return DateTimeExtensions.MinValueUTC;
                else
                    return DateTime.FromBinary(_dataset.DownloadTime.Value).ToLocalTime();
            }
        }

        public long Triggers
        {
            get { return _dataset.Triggers; }
        }

        public DatasetRelativeDate RelativeDate
        {
            get
            {
                // The checks run in order: today, then yesterday, then a day of this week, then
                // last week. A start time of yesterday that falls in the current week is therefore
                // reported as Yesterday, not as its weekday.
                DateTime now = DateTime.Now;

                // Yesterday is the day before today's date, so on 1 January it is 31 December.
                if (now.Year == Start_Time.Year && now.DayOfYear == Start_Time.DayOfYear)
                {
                    return DatasetRelativeDate.Today;
                }
                else if (now.Date.AddDays(-1) == Start_Time.Date)
                {
                    return DatasetRelativeDate.Yesterday;
                }
                else if (Start_Time.IsDuringThisWeek())
                {
                    // The cast maps the DayOfWeek number straight onto DatasetRelativeDate.
                    return (DatasetRelativeDate)Start_Time.DayOfWeek;
                }
                else if (Start_Time.IsDuringLastWeek())
                {
                    return DatasetRelativeDate.LastWeek;
                }
                else
                {
                    return DatasetRelativeDate.Older;
                }
            }
        }

        public bool IsRealTime
        {
            get { return _dataset.IsRealtime; }
        }
        #endregion

        private static ImageSource _previewImage;

        #region IDragPreviewImage Members

        public ImageSource PreviewImage
        {
            get
            {
                // The image is loaded from the assembly's resources on first request and then
                // reused by all instances, because the field is static.
                if (_previewImage == null)
                {
                    _previewImage = new BitmapImage(new Uri(@"/LORRIRIA;component/Resources/file_24x24.png", UriKind.Relative));
                }

                return _previewImage;
            }
        }

        public string PreviewName
        {
            get { return Device_Name; }
        }

        #endregion
    }
}
