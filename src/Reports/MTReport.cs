using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Security;
using VelleNix;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// A report of datasets: its channels over a date range, its cooling flags and time markers,
    /// who made and changed it, and its signature.
    /// </summary>
    [Serializable]
    public abstract class MTReport : ModificationAndNotifyPropertyBase, ISerializable, IDisposable
    {
        /// <summary>The version reports are stored in.</summary>
        private const int CurrentVersion = 9;

        /// <summary>The name of the assembly the graph's texts are looked up in.</summary>
        protected static readonly string GraphAssemblyName = typeof(MTReport).Assembly.GetName().Name;

        protected string _title;
        private string _comment = string.Empty;
        private DataViewChildrenCollection _children;
        private CoolingFlagCollection _coolingFlags;
        private ObservableCollection<TimeMarkerCollection> _timeMarkerCollections;
        private DateTime _createdDate;
        private DateTime _modifiedDate;
        private string _creationUser;
        private string _lastModifiedUser;
        private bool _isLocked;
        private bool _isReadOnly;
        private bool _isSigned;
        private Signature _signedUser;

        protected MTReport()
        {
            Children = new DataViewChildrenCollection();
            CoolingFlags = Preferences.CoolingFlags.DeepCopy();
            TimeMarkerCollections = new ObservableCollection<TimeMarkerCollection>();
            CreatedDate = ModifiedDate = DateTime.Now;
            CreationUser = LastModifiedUser = CurrentUsername;
        }

        #region Serialization

        protected MTReport(SerializationInfo info, StreamingContext context)
        {
            DeserializationVersion = info.GetInt32("Version");
            _title = info.GetString("Title");
            _comment = info.GetString("Comment");
            _createdDate = info.GetDateTime("CreatedDate");
            _modifiedDate = info.GetDateTime("ModifiedDate");
            _creationUser = info.GetString("CreationUser");
            _lastModifiedUser = info.GetString("LastModifiedUser");
            _isReadOnly = info.GetBoolean("IsReadOnly");
            _isLocked = info.GetBoolean("IsLocked");
            _signedUser = (Signature)info.GetValue("Signature", typeof(Signature));
            _isSigned = _signedUser != null;
            Children = (DataViewChildrenCollection)info.GetValue("Children", typeof(DataViewChildrenCollection));
            CoolingFlags = (CoolingFlagCollection)info.GetValue("CoolingFlags", typeof(CoolingFlagCollection));
            TimeMarkerCollections = (ObservableCollection<TimeMarkerCollection>)info.GetValue("TimeMarkerCollections", typeof(ObservableCollection<TimeMarkerCollection>));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Version", CurrentVersion);
            info.AddValue("Title", _title);
            info.AddValue("Comment", _comment);
            info.AddValue("CreatedDate", _createdDate);
            info.AddValue("ModifiedDate", _modifiedDate);
            info.AddValue("CreationUser", _creationUser);
            info.AddValue("LastModifiedUser", _lastModifiedUser);
            info.AddValue("IsReadOnly", _isReadOnly);
            info.AddValue("IsLocked", _isLocked);
            info.AddValue("Signature", _signedUser, typeof(Signature));
            info.AddValue("Children", _children, typeof(DataViewChildrenCollection));
            info.AddValue("CoolingFlags", _coolingFlags, typeof(CoolingFlagCollection));
            info.AddValue("TimeMarkerCollections", _timeMarkerCollections, typeof(ObservableCollection<TimeMarkerCollection>));
        }

        /// <summary>
        /// The restored views are announced once the report is whole, after the derived class's
        /// constructor has run.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_children != null && _children.Count > 0)
                ViewStateAdded(_children.ToList());
            Modified = false;
        }

        #endregion

        #region Properties

        /// <summary>The version the report was stored in; the current one for a new report.</summary>
        public int DeserializationVersion { get; } = CurrentVersion;

        /// <summary>
        /// The title: the user's, or else the report's own.
        /// </summary>
        public string Title
        {
            get { return UseDefaultTitle ? DefaultTitle : _title; }
            set
            {
                if (_title == value)
                    return;
                _title = value;
                OnModified(nameof(Title));
            }
        }

        /// <summary>Whether the report has no title of the user's, and so shows its own.</summary>
        public bool UseDefaultTitle
        {
            get { return string.IsNullOrWhiteSpace(_title); }
        }

        /// <summary>
        /// The title a report has until the user gives it one: its first dataset's logger.
        /// </summary>
        public virtual string DefaultTitle
        {
            get
            {
                Dataset first = Children.Datasets.FirstOrDefault();
                return first == null ? Properties.Resources.NewReport : string.Format(CultureInfo.CurrentCulture, "{0} {1}", first.Device.Name, first.StartTime.ToString(Helpers.GetShortDateFormat(), CultureInfo.CurrentCulture));
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (_comment == value)
                    return;
                _comment = value;
                OnModified(nameof(Comment));
            }
        }

        public virtual ReportType Type
        {
            get { return ReportType.Grid; }
        }

        /// <summary>The report's view.</summary>
        public virtual object Content
        {
            get { return null; }
        }

        protected virtual bool IsInitializing
        {
            get { return false; }
        }

        /// <summary>The report's channels and their date range.</summary>
        public DataViewChildrenCollection Children
        {
            get { return _children; }
            set
            {
                if (_children == value)
                    return;
                bool replacing = _children != null;
                if (_children != null)
                {
                    _children.CollectionChanged -= Children_CollectionChanged;
                    foreach (ViewStateBase view in _children)
                        view.PropertyChanged -= View_PropertyChanged;
                }
                _children = value;
                if (_children != null)
                {
                    _children.CollectionChanged += Children_CollectionChanged;
                    foreach (ViewStateBase view in _children)
                        view.PropertyChanged += View_PropertyChanged;
                    // A report given another report's views shows them, as it shows views added.
                    if (replacing && _children.Count > 0)
                        ViewStateAdded(_children.ToList());
                }
                OnPropertyChanged(nameof(Children));
            }
        }

        public DateTime StartTime
        {
            get { return Children.StartTime; }
        }

        public CoolingFlagCollection CoolingFlags
        {
            get { return _coolingFlags; }
            set
            {
                if (_coolingFlags == value)
                    return;
                _coolingFlags = value;
                RecalculateCoolingFlags(false);
                OnPropertyChanged(nameof(CoolingFlags));
            }
        }

        public ObservableCollection<TimeMarkerCollection> TimeMarkerCollections
        {
            get { return _timeMarkerCollections; }
            set
            {
                if (_timeMarkerCollections == value)
                    return;
                bool replacing = _timeMarkerCollections != null;
                if (_timeMarkerCollections != null)
                {
                    _timeMarkerCollections.CollectionChanged -= TimeMarkerCollections_CollectionChanged;
                    foreach (TimeMarkerCollection collection in _timeMarkerCollections)
                        collection.Markers.CollectionChanged -= Markers_CollectionChanged;
                }
                _timeMarkerCollections = value;
                if (_timeMarkerCollections != null)
                {
                    _timeMarkerCollections.CollectionChanged += TimeMarkerCollections_CollectionChanged;
                    foreach (TimeMarkerCollection collection in _timeMarkerCollections)
                    {
                        collection.Markers.CollectionChanged += Markers_CollectionChanged;
                        // Another report's markers are shown, as markers added are.
                        if (replacing)
                            foreach (TimeMarker marker in collection.Markers)
                                ProcessAddTimeMarker(marker);
                    }
                }
                OnPropertyChanged(nameof(TimeMarkerCollections));
            }
        }

        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; OnPropertyChanged(nameof(CreatedDate)); }
        }

        public DateTime ModifiedDate
        {
            get { return _modifiedDate; }
            set { _modifiedDate = value; OnPropertyChanged(nameof(ModifiedDate)); }
        }

        public string CreationUser
        {
            get { return _creationUser; }
            set { _creationUser = value; OnPropertyChanged(nameof(CreationUser)); }
        }

        public string LastModifiedUser
        {
            get { return _lastModifiedUser; }
            set { _lastModifiedUser = value; OnPropertyChanged(nameof(LastModifiedUser)); }
        }

        /// <summary>Whether the report's content is locked, as a signed report is.</summary>
        public bool IsLocked
        {
            get { return _isLocked; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly == value)
                    return;
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        public bool IsSigned
        {
            get { return _isSigned; }
            protected set { _isSigned = value; OnPropertyChanged(nameof(IsSigned)); }
        }

        /// <summary>The signature the report was signed with.</summary>
        public Signature SignedUser
        {
            get { return _signedUser; }
            protected set { _signedUser = value; OnPropertyChanged(nameof(SignedUser)); }
        }

        public bool IsDisposed { get; private set; }

        /// <summary>Where the report was last saved: the database unless it went to a file.</summary>
        public SaveDestination LastSaveDestination { get; set; }

        private static string CurrentUsername
        {
            get { return Secure.CurrentUser != null ? Secure.CurrentUser.Username : Environment.UserName; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds each enabled channel of the dataset to the report.
        /// </summary>
        public void AddDataset(Dataset dataset)
        {
            for (int channel = 0; channel < dataset.Device.Channels.Count; channel++)
            {
                if (dataset.Device.Channels[channel].Enabled)
                    Children.Add(new DatasetViewState(dataset, channel));
            }
        }

        /// <summary>
        /// Signs the report with the current user's signature, which locks it.
        /// </summary>
        public void Sign(Signature signature)
        {
            SignedUser = signature;
            IsSigned = true;
            LastModifiedUser = signature.UserName;
            ModifiedDate = signature.SignTime;
            Lock();
            Modified = true;
        }

        /// <summary>
        /// Records that the current user changed the report now.
        /// </summary>
        public void UpdateLastUser()
        {
            LastModifiedUser = CurrentUsername;
            ModifiedDate = DateTime.Now;
        }

        /// <summary>
        /// Finds where each temperature channel falls to the cooling flags; with notify, tells the
        /// views' listeners.
        /// </summary>
        public void RecalculateCoolingFlags(bool notify)
        {
            if (_children == null)
                return;
            foreach (DatasetViewState view in _children.OfType<DatasetViewState>())
            {
                view.FindCoolingFlags(_coolingFlags);
                if (notify)
                    OnViewPropertyChanged(view, new PropertyChangedEventArgs(nameof(DatasetViewState.CoolingFlags)));
            }
        }

        protected virtual void Lock()
        {
            _isLocked = true;
            OnPropertyChanged(nameof(IsLocked));
        }

        protected virtual void Unlock()
        {
            _isLocked = false;
            OnPropertyChanged(nameof(IsLocked));
        }

        /// <summary>Called with the views added to the report.</summary>
        protected virtual void ViewStateAdded(IList<ViewStateBase> addedViews)
        {
            RecalculateCoolingFlags(false);
        }

        /// <summary>Called with the views removed from the report.</summary>
        protected virtual void ViewStateRemoved(IList<ViewStateBase> removedViews)
        {
        }

        /// <summary>Called when a property of one of the report's views changes.</summary>
        protected virtual void OnViewPropertyChanged(ViewStateBase view, PropertyChangedEventArgs args)
        {
        }

        protected virtual void ProcessAddTimeMarker(TimeMarker marker)
        {
        }

        protected virtual void ProcessRemoveTimeMarker(TimeMarker marker)
        {
        }

        /// <summary>Shows the report's texts in the current language again.</summary>
        public virtual void RefreshLocalization()
        {
            OnPropertyChanged(nameof(Title));
        }

        public virtual void Dispose()
        {
            Children = null;
            TimeMarkerCollections = null;
            IsDisposed = true;
        }

        private void OnModified(string propertyName)
        {
            Modified = true;
            OnPropertyChanged(propertyName);
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ViewStateBase view in e.OldItems)
                    view.PropertyChanged -= View_PropertyChanged;
                ViewStateRemoved(e.OldItems.Cast<ViewStateBase>().ToList());
            }
            if (e.NewItems != null)
            {
                foreach (ViewStateBase view in e.NewItems)
                    view.PropertyChanged += View_PropertyChanged;
                ViewStateAdded(e.NewItems.Cast<ViewStateBase>().ToList());
            }
            Modified = true;
        }

        private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewStateBase.Unit))
                RecalculateCoolingFlags(false);
            OnViewPropertyChanged((ViewStateBase)sender, e);
        }

        private void TimeMarkerCollections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (TimeMarkerCollection collection in e.OldItems)
                {
                    collection.Markers.CollectionChanged -= Markers_CollectionChanged;
                    foreach (TimeMarker marker in collection.Markers)
                        ProcessRemoveTimeMarker(marker);
                }
            }
            if (e.NewItems != null)
            {
                foreach (TimeMarkerCollection collection in e.NewItems)
                {
                    collection.Markers.CollectionChanged += Markers_CollectionChanged;
                    foreach (TimeMarker marker in collection.Markers)
                        ProcessAddTimeMarker(marker);
                }
            }
            Modified = true;
        }

        private void Markers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (TimeMarker marker in e.OldItems)
                    ProcessRemoveTimeMarker(marker);
            }
            if (e.NewItems != null)
            {
                foreach (TimeMarker marker in e.NewItems)
                    ProcessAddTimeMarker(marker);
            }
            Modified = true;
        }

        #endregion

        #region Time formats

        /// <summary>
        /// The digits of a second that times at the reading rate need, e.g. 1 for 0.5 s, 3 for
        /// 0.125 s and 0 for whole seconds.
        /// </summary>
        public static int GetNumberofSigDigits(double seconds)
        {
            double fraction = Math.Abs(seconds) % 1;
            int digits = 0;
            while (digits < 7 && Math.Abs(Math.Round(fraction, digits) - fraction) > 1e-9)
                digits++;
            return digits;
        }

        /// <summary>
        /// The format of the fraction of a second of times at the reading rate: "F" for each digit
        /// needed, at least one, so whole seconds show no fraction.
        /// </summary>
        public static string GetTimeBaseString(double seconds)
        {
            return new string('F', Math.Max(1, GetNumberofSigDigits(seconds)));
        }

        /// <summary>
        /// The format of times at the fastest of the reading rates: hours, minutes and seconds,
        /// with the fraction of a second that rate needs, e.g. "HH:mm:ss.F" for 0.5 s.
        /// </summary>
        public static string GetTimeBaseString(IEnumerable<double> readingRates)
        {
            double[] rates = readingRates.ToArray();
            int digits = rates.Length == 0 ? 0 : GetNumberofSigDigits(rates.Min());
            return digits == 0 ? "HH:mm:ss" : "HH:mm:ss." + new string('F', digits);
        }

        /// <summary>The time in the format given, with its date in the short date format.</summary>
        public static string GetTimeString(DateTime time, string timeBaseString, IFormatProvider provider)
        {
            return time.ToString(Helpers.GetShortDateFormat() + " " + timeBaseString, provider);
        }

        #endregion
    }
}
