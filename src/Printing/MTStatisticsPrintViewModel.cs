/*
 * Holds the bindable state for printing an MTStatisticsView report. That state covers which
 * sections are shown (summary, dataset header and grid, statistics header and grid, secure
 * signature and reason), the grid data, the footer and signature text, and the page position. Each
 * bindable setter ignores a value equal to the current one. Otherwise it stores the value and
 * raises a change notification under the property's own name, so bindings refresh only on real
 * changes. IsMultipleHorizontal is the exception and raises no notification.
 */
using System;
using System.Windows;
using MTCommon;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Statistics;

namespace LORRIRIA.Printing
{
    public class MTStatisticsPrintViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Section visibilities; the constructor sets each of these to Collapsed.
        /// </summary>
        private Visibility _summaryVisibility;
        private Visibility _datasetsHeaderVisibility;
        private Visibility _datasetsGridVisibility;
        private Visibility _statisticsHeaderVisibility;
        private Visibility _statisticsVisibility;
        private Visibility _secureSignatureVisibility;

        private GridDataSource<DatasetSummaryVM> _datasetGridSources;
        private GridDataSource<StatisticsGridRow> _statisticsGridSources;

        private MTStatisticsView _report;

        /// <summary>
        /// Page position counters; both start at zero and change only through their setters.
        /// </summary>
        private int _verticalPageNum;
        private int _horizontalPageNum;
        private string _pageFooter;
        private string _secureSignature;
        private string _secureReason;
        /// <summary>
        /// The constructor does not set this field, so it starts at the enum default,
        /// Visibility.Visible, unlike the visibility fields above.
        /// </summary>
        private Visibility _secureReasonVisibility;

        /// <summary>
        /// Stores the report without a null check and hides the sections. It also creates empty
        /// grid sources, so bindings find non-null collections before any data is assigned.
        /// </summary>
        public MTStatisticsPrintViewModel(MTStatisticsView report)
        {
            _report = report;

            _summaryVisibility = Visibility.Collapsed;
            _datasetsHeaderVisibility = Visibility.Collapsed;
            _datasetsGridVisibility = Visibility.Collapsed;
            _statisticsHeaderVisibility = Visibility.Collapsed;
            _statisticsVisibility = Visibility.Collapsed;
            _secureSignatureVisibility = Visibility.Collapsed;

            _datasetGridSources = new GridDataSource<DatasetSummaryVM>();
            _statisticsGridSources = new GridDataSource<StatisticsGridRow>();
        }

        /// <summary>
        /// Plain flag with no change notification, so a binding that reads it does not update when
        /// it is set later.
        /// </summary>
        private bool _multipleHorizontal;

        public bool IsMultipleHorizontal
        {
            get { return _multipleHorizontal; }
            set { _multipleHorizontal = value; }
        }

        #region BoundingProperties

        public Visibility SummaryVisibility
        {
            get { return _summaryVisibility; }
            set
            {
                // Static Equals compares the boxed enum values, so assigning the current value
                // again returns before notifying.
                if (Equals(_summaryVisibility, value)) return;
                _summaryVisibility = value;
                OnPropertyChanged("SummaryVisibility");
            }
        }

        public Visibility DatasetsHeaderVisibility
        {
            get { return _datasetsHeaderVisibility; }
            set
            {
                // Calls the instance Equals instead of the static form used by the other setters,
                // which gives the same result for an enum value.
                if (_datasetsHeaderVisibility.Equals(value)) return;
                _datasetsHeaderVisibility = value;
                OnPropertyChanged("DatasetsHeaderVisibility");
            }
        }

        /// <summary>
        /// Backed by _datasetsGridVisibility, but it notifies under the name DatasetsVisibility,
        /// which is the name bindings must target.
        /// </summary>
        public Visibility DatasetsVisibility
        {
            get { return _datasetsGridVisibility; }
            set
            {
                if (Equals(_datasetsGridVisibility, value)) return;
                _datasetsGridVisibility = value;
                OnPropertyChanged("DatasetsVisibility");
            }
        }

        public Visibility StatisticsHeaderVisibility
        {
            get { return _statisticsHeaderVisibility; }
            set
            {
                if (Equals(_statisticsHeaderVisibility, value)) return;
                _statisticsHeaderVisibility = value;
                OnPropertyChanged("StatisticsHeaderVisibility");
            }
        }

        public Visibility StatisticsVisibility
        {
            get { return _statisticsVisibility; }
            set
            {
                if (Equals(_statisticsVisibility, value)) return;
                _statisticsVisibility = value;
                OnPropertyChanged("StatisticsVisibility");
            }
        }

        public Visibility SecureSignatureVisibility
        {
            get { return _secureSignatureVisibility; }
            set
            {
                if (Equals(_secureSignatureVisibility, value)) return;
                _secureSignatureVisibility = value;
                OnPropertyChanged("SecureSignatureVisibility");
            }
        }

        public Visibility SecureReasonVisibility
        {
            get { return _secureReasonVisibility; }
            set
            {
                if (Equals(_secureReasonVisibility, value)) return;
                _secureReasonVisibility = value;
                OnPropertyChanged("SecureReasonVisibility");
            }
        }

        public MTStatisticsView Report
        {
            get { return _report; }
            set
            {
                // Replacing the report raises only Report; visibilities and grid sources are not
                // reset here.
                if (Equals(_report, value)) return;
                _report = value;
                OnPropertyChanged("Report");
            }
        }

        public string PageFooter
        {
            get { return _pageFooter; }
            set
            {
                // Strings compare by value and static Equals handles null, so setting the same
                // text or null twice raises nothing.
                if (Equals(_pageFooter, value)) return;
                _pageFooter = value;
                OnPropertyChanged("PageFooter");
            }
        }

        public string SecureSignature
        {
            get { return _secureSignature; }
            set
            {
                if (Equals(_secureSignature, value)) return;
                _secureSignature = value;
                OnPropertyChanged("SecureSignature");
            }
        }

        public string SecureReason
        {
            get { return _secureReason; }
            set
            {
                if (Equals(_secureReason, value)) return;
                _secureReason = value;
                OnPropertyChanged("SecureReason");
            }
        }

        /// <summary>
        /// Replacing the whole source raises DatasetGridSources; changes made inside the existing
        /// source are not reported by this setter.
        /// </summary>
        public GridDataSource<DatasetSummaryVM> DatasetGridSources
        {
            get { return _datasetGridSources; }
            set
            {
                if (Equals(_datasetGridSources, value)) return;
                _datasetGridSources = value;
                OnPropertyChanged("DatasetGridSources");
            }
        }

        /// <summary>
        /// Notifies only when the whole source is replaced, the same as DatasetGridSources.
        /// </summary>
        public GridDataSource<StatisticsGridRow> StatisticsGridSources
        {
            get { return _statisticsGridSources; }
            set
            {
                if (Equals(_statisticsGridSources, value)) return;
                _statisticsGridSources = value;
                OnPropertyChanged("StatisticsGridSources");
            }
        }

        /// <summary>
        /// Integer equality check; only a different page number reaches OnPropertyChanged.
        /// </summary>
        public int VerticalPageNum
        {
            get { return _verticalPageNum; }
            set
            {
                if (_verticalPageNum.Equals(value)) return;
                _verticalPageNum = value;
                OnPropertyChanged("VerticalPageNum");
            }
        }

        /// <summary>
        /// Set independently of VerticalPageNum; nothing here ties the two counters to each other
        /// or to IsMultipleHorizontal.
        /// </summary>
        public int HorizontalPageNum
        {
            get { return _horizontalPageNum; }
            set
            {
                if (_horizontalPageNum.Equals(value)) return;
                _horizontalPageNum = value;
                OnPropertyChanged("HorizontalPageNum");
            }
        }
        #endregion BoundingProperties


    }
}
