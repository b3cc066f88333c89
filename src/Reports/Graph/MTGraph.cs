/*
 * Builds and configures a graph report on a ChartPlotter, with one constructor for each way a
 * graph can be created: empty, from a dataset, from another report, from a dataset plus stored
 * per-channel display settings, and from serialized data. Every path goes through SetDefaults,
 * which creates the collections, wires their change handlers, builds the chart and binds the View
 * property two-way to the chart's visible viewport. The deserializing constructor does not rebuild
 * providers, axes or value lines; it parks them in the _temp fields and tempPlaces. The other
 * constructors call FinalizeInit once providers exist and clear _isInitializing as their last
 * step.
 */
using System;
using LORRIRIA.Reports.DSViewStates;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using VelleNix;
using VelleNix.Units;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using Microsoft.Research.DynamicDataDisplay.Navigation;
using Microsoft.Research.DynamicDataDisplay.ViewportConstraints;
using MTControls;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.Grid.Models;
using LORRIRIA.Security;
using Color = System.Windows.Media.Color;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    ///     Implements the Data Graph MTReport.
    ///     The Data Graph report stores a default graph if no dataset is provided,
    ///     otherwise it defaults to the dataset's graph.
    /// </summary>
    [Serializable]
    public partial class MTGraph : MTReport
    {
        #region Fields/Properties

        /// <summary>
        /// Builds an empty graph with only the defaults. _isInitializing is cleared last, so
        /// IsInitializing reports true for the whole setup sequence.
        /// </summary>
        internal MTGraph()
        {
            InitializeDefaultGraph();
            FinalizeInit();
            _isInitializing = false;
        }

        #region Serialization

        /// <summary>
        ///     Deserialize Initialization.
        /// </summary>
        protected MTGraph(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            // The lock state is kept in _tempWasLocked before unlocking. The View setter ignores
            // changes while the report is locked and not read-only, so unlocking first lets
            // SetDefaults push the chart's viewport into View.
            _tempWasLocked = IsLocked;
            if (_tempWasLocked)
            {
                Unlock();
            }

            // Must run before the entry loop. Entry "1" assigns BackgroundBrush, whose setter
            // writes to the chart's grid, and annotations are added to the Annotations collection,
            // and both the chart and that collection are created here.
            SetDefaults();

            // The streaming state separates save/clone from loading off disk, but only the debug
            // message depends on it.
            if (ctxt.State == StreamingContextStates.Persistence)
            {
                DebugOut.WriteLine(DebugLevel.Debug, "Doing save/clone");
            }
            else
            {
                DebugOut.WriteLine(DebugLevel.Debug, "Loading from disk");
            }

            GraphAnnotation[] annos = null;

            // Walking the entries, rather than calling GetValue for each expected name, means a
            // missing name is skipped instead of throwing, and unknown names are ignored.
            foreach (SerializationEntry entry in info)
            {
                Color color;
                switch (entry.Name)
                {
                    case "1":
                        // The background colour is stored as a packed 32-bit RGBA integer and
                        // unpacked back into a solid brush.
                        color = ColorHelper.FromRgba32(info.GetInt32("1"));
                        BackgroundBrush = new SolidColorBrush(color);
                        break;
                    case "2":
                        // Providers go into a holding list rather than into Providers, which
                        // SetDefaults has just created empty.
                        _tempDeserializationProviders =
                            (IList<DataGraphProvider>)
                                info.GetValue("2", typeof (IList<DataGraphProvider>));
                        break;
                    case "View":
                        // The saved viewport rectangle is held here and not applied to View inside
                        // this constructor.
                        _tempViewportWindow = (Rect) info.GetValue("View", typeof (Rect));
                        break;
                    case "PlotterViews":
                        _tempPlotterViews =
                            (IEnumerable<Rect>) info.GetValue("PlotterViews", typeof (IEnumerable<Rect>));
                        break;
                    case "Places":
                        // Each tuple pairs an axis placement with an integer, kept so axes and
                        // graph mappings can be re-created.
                        tempPlaces =
                            (List<Tuple<AxisPlacement, int>>)
                                info.GetValue("Places", typeof (List<Tuple<AxisPlacement, int>>));
                        break;
                    case "Annotations":
                        // Annotations are only collected here and added after the loop, so
                        // Annotations_CollectionChanged fires once per annotation.
                        annos = (GraphAnnotation[]) info.GetValue("Annotations", typeof (GraphAnnotation[]));
                        break;
                    case "Lines":
                        _tempLines = (ValueLine[]) info.GetValue("Lines", typeof (ValueLine[]));
                        break;
                    case "GraphTimeZoneOffset":
                        // Written straight into the nullable field, which stays null when the
                        // entry is absent.
                        _graphTimeZoneOffset = (TimeSpan) info.GetValue(entry.Name, typeof (TimeSpan));
                        break;
                }
            }

            // annos is still null when the stream had no "Annotations" entry, and then nothing is
            // added.
            if (annos != null)
            {
                foreach (GraphAnnotation ga in annos)
                {
                    Annotations.Add(ga);
                }
            }

            annos = null;
        }

        #endregion

        /// <summary>
        /// Adds the dataset before FinalizeInit, so the unit view handler is attached once the
        /// dataset's providers are in place.
        /// </summary>
        internal MTGraph(Dataset dataset)
        {
            InitializeDefaultGraph();
            AddDataset(dataset);

            // doZoom is raised only when the graph ends up with at least one child view. A null
            // Children skips the check.
            if (Children != null)
            {
                if (Children.Count > 0)
                {
                    doZoom = true;
                }
            }

            FinalizeInit();

            _isInitializing = false;
        }

        /// <summary>
        /// Shares the source report's children, cooling flags, time markers and read-only state
        /// with this graph. A null baseReport leaves an empty default graph.
        /// </summary>
        public MTGraph(MTReport baseReport)
        {
            InitializeDefaultGraph();

            if (baseReport != null)
            {
                Children = baseReport.Children;
                CoolingFlags = baseReport.CoolingFlags;
                TimeMarkerCollections = baseReport.TimeMarkerCollections;
                IsReadOnly = baseReport.IsReadOnly;
            }

            if (Children != null && Children.Count > 0)
            {
                doZoom = true;
            }

            FinalizeInit();

            // A read-only copy starts unmodified, clearing any modification the setup steps may
            // have flagged.
            if (IsReadOnly)
            {
                Modified = false;
            }

            _isInitializing = false;
        }

        /// <summary>
        /// Chains to the dataset constructor so Providers is filled before the per-channel lists
        /// are applied. Each channel list is read by provider index and must hold at least
        /// Providers.Count entries, or indexing throws. coolingFlags must not be null, because its
        /// Flags are read.
        /// </summary>
        internal MTGraph(Dataset dataset, string title, Color? chartColor, DateTime? chartStartTime,
            DateTime? chartEndTime, List<bool> channelVisibilities, List<double> channelMinScaleValues,
            List<double> channelMaxScaleValues, List<Color> channelColors, List<int> channelLineThicknesses,
            List<Unit> channelUnits, CoolingFlagCollection coolingFlags, string createdByUsername, string ownerUsername
            , DateTime creationDate, 
            Signature signature)
            : this(dataset)
        {
            #region Load Graph Properties

            // A null, empty or whitespace title keeps the default title.
            if (!String.IsNullOrWhiteSpace(title))
            {
                Title = title;
            }

            if (chartColor != null)
            {
                BackgroundBrush = new SolidColorBrush(chartColor.Value);
            }

            // The horizontal scale changes only when both the start and the end time are given.
            if (chartStartTime != null && chartEndTime != null)
            {
                ChangeHorizontalScale(chartStartTime.Value, chartEndTime.Value);
            }

            CreatedDate = creationDate;
            CreationUser = createdByUsername;
            LastModifiedUser = ownerUsername;

            // Settings are matched by position. For example, provider 0 takes
            // channelVisibilities[0], channelColors[0], channelMinScaleValues[0] and
            // channelMaxScaleValues[0].
            for (int i = 0; i < Providers.Count; ++i)
            {
                DataGraphProvider provider = Providers[i];
                provider.Visible = channelVisibilities[i];
                provider.LineColor = channelColors[i];
                provider.LineThickness = channelLineThicknesses[i];
                provider.View.Unit = channelUnits[i];
                // Gain and offset are refreshed after the unit is assigned and before the vertical
                // scale is set in that unit.
                provider.UpdateGainOffset();
                // The view is flagged selected only while ChangeVerticalScale runs and is cleared
                // right after, so this loop leaves no provider selected.
                provider.View.IsSelected = true;
                ChangeVerticalScale(provider.View.ViewBaseUnit.Type, provider.View.Unit, channelMinScaleValues[i],
                    channelMaxScaleValues[i]);
                provider.View.IsSelected = false;

            }

            // Selects the first provider, or null when the dataset produced none.
            SelectedGraph = Providers.FirstOrDefault();

            // Flags are replaced and recalculated only when the passed collection has at least one
            // flag. Otherwise the flags from the dataset constructor stay.
            if (coolingFlags.Flags.Count > 0)
            {
                CoolingFlags = coolingFlags;
                RecalculateCoolingFlags(true);
            }

            // For a signed report, the signature supplies the signing user, the last modifying
            // user and the modified date.
            if (signature != null)
            {
                SignedUser = signature;
                IsSigned = true;
                LastModifiedUser = signature.UserName;
                ModifiedDate = signature.SignTime;

            }

            else
            {
                // For an unsigned report, the modified date is the later of the creation date and
                // the dataset end, compared in ticks and marked Local. For example, creation at
                // 10:00 and a dataset ending at 12:30 give 12:30.
                ModifiedDate = new DateTime(Math.Max(creationDate.Ticks, dataset.EndTime.Ticks), DateTimeKind.Local);
            }

            #endregion

            // Finishes as a read-only, unmodified report. doZoom is forced off even if the dataset
            // constructor set it.
            IsReadOnly = true;
            Modified = false;
            doZoom = false; // keep times as they are in the database
        }

        /// <summary>
        /// Created lazily on the first DGVAggregator read, then reused for the life of the graph.
        /// </summary>
        private LORRIRIA.Reports.Grid.Models.DataGraphProviderViewModel _aggregator;

        public LORRIRIA.Reports.Grid.Models.DataGraphProviderViewModel DGVAggregator
        {
            get
            {
                if (_aggregator == null) _aggregator = new LORRIRIA.Reports.Grid.Models.DataGraphProviderViewModel(this);
                return _aggregator;
            }
        }

        /// <summary>
        /// The report's displayable content is the chart control itself.
        /// </summary>
        public override Object Content
        {
            get { return _chart; }
        }

        private Brush _BackgroundBrush;

        /// <summary>
        /// Reassigning the same brush reference does nothing. Any other value is pushed to the
        /// chart's central grid, so _chart must exist before this setter runs.
        /// </summary>
        public Brush BackgroundBrush
        {
            get { return _BackgroundBrush; }
            set
            {
                if (value == _BackgroundBrush)
                {
                    return;
                }
                _BackgroundBrush = value;
                _chart.CentralGrid.Background = _BackgroundBrush;
                OnPropertyChanged("BackgroundBrush");
                UpdateLastUser();
            }
        }

        private ObservableCollection<DataGraphProvider> providerList;

        public ObservableCollection<DataGraphProvider> Providers
        {
            get { return providerList; }
            set { providerList = value; }
        }

        private ObservableCollection<GraphAnnotation> annotationList;

        public ObservableCollection<GraphAnnotation> Annotations
        {
            get { return annotationList; }
            set { annotationList = value; }
        }

        private int selectedIndexValue;

        public int SelectedIndex
        {
            get { return selectedIndexValue; }
            private set { selectedIndexValue = value; }
        }

        private DataGraphProvider _cursorGraph;

        /// <summary>
        /// Assigning the current value does nothing. Assigning null deselects the cursor and every
        /// child view, then falls back to the first visible provider, so the getter can return a
        /// provider right after null was set, or null if none is visible. A non-null value has its
        /// view marked selected, but the previous selection's view is not cleared here.
        /// </summary>
        public DataGraphProvider SelectedGraph
        {
            get { return _cursorGraph; }
            set
            {
                if (_cursorGraph != value)
                {
                    if (value == null)
                    {
                        _cursorGraph = null;
                        _cursor.DeSelect();

                        foreach (ViewStateBase child in Children)
                        {
                            child.IsSelected = false;
                        }

                        _cursorGraph = Providers.FirstOrDefault(a => a.Visible);

                        UpdateSelectedGraph();
                        OnPropertyChanged("SelectedGraph");
                        return;
                    }

                    _cursorGraph = value;
                    _cursorGraph.View.IsSelected = true;
                    UpdateSelectedGraph();
                    OnPropertyChanged("SelectedGraph");
                }
            }
        }

        private ObjectCollection _GraphCommands = new ObjectCollection();

        public ObjectCollection GraphCommands
        {
            get { return _GraphCommands; }
            set
            {
                if (value == _GraphCommands)
                {
                    return;
                }
                _GraphCommands = value;
                OnPropertyChanged("GraphCommands");
            }
        }

        private ObjectCollection _HorizontalAxisCommands = new ObjectCollection();

        public ObjectCollection HorizontalAxisCommands
        {
            get { return _HorizontalAxisCommands; }
            set
            {
                if (value == _HorizontalAxisCommands)
                {
                    return;
                }
                _HorizontalAxisCommands = value;
                OnPropertyChanged("HorizontalAxisCommands");
            }
        }

        // Keyboard/mouse mode currently in use.
        private eMouseFunction _mouseFunction;

        /// <summary>
        /// The new mode is forwarded to the chart's mouse navigation, so the chart must already
        /// exist.
        /// </summary>
        public eMouseFunction MouseFunction
        {
            get { return _mouseFunction; }
            set
            {
                if (value != _mouseFunction)
                {
                    _mouseFunction = value;

                    _chart.MouseNavigation.MouseFunction = _mouseFunction;

                    OnPropertyChanged("MouseFunction");
                }
            }
        }

        private DataRect _View;

        /// <summary>
        /// Bound two-way to the chart viewport, so panning and zooming arrive through this setter.
        /// Changes are refused when equal or when the report is locked and editable. A read-only
        /// graph still accepts view changes but does not record a last user.
        /// </summary>
        public DataRect View
        {
            get { return _View; }
            set
            {
                if (value == _View || (IsLocked && !IsReadOnly))
                {
                    return;
                }

                _View = value;

                OnPropertyChanged("View");

                if (!IsReadOnly)
                {
                    UpdateLastUser();
                }
            }
        }

        private readonly MTNumericTicksProvider _ticksProvider = new MTNumericTicksProvider();

        /// <summary>
        ///     Type of this report.
        /// </summary>
        public override ReportType Type
        {
            get { return ReportType.Graph; }
        }

        #region Scaling Properties

        /// <summary>
        ///     Determines if vertical mode for zooming has been locked.
        /// </summary>
        private bool isVerticalLocked;

        /// <summary>
        ///     the lock for vertical scaling
        /// </summary>
        public bool IsVerticalLocked
        {
            get { return isVerticalLocked; }
            private set
            {
                if (isVerticalLocked == value)
                {
                    return;
                }

                isVerticalLocked = value;
                OnPropertyChanged("IsVerticalLocked");
            }
        }

        /// <summary>
        ///     Determines if the time is currently scrolling and updating and not locked in place.
        /// </summary>
        private bool isHorizontalAutoscrolling;

        /// <summary>
        ///     Gets whether the time is currently scrolling and updating and not locked in place.
        /// </summary>
        public bool IsHorizontalAutoscrolling
        {
            get { return isHorizontalAutoscrolling; }
            private set
            {
                if (isHorizontalAutoscrolling == value)
                {
                    return;
                }

                isHorizontalAutoscrolling = value;
                OnPropertyChanged("IsHorizontalAutoscrolling");
            }
        }

        #endregion

        #region Axes Properties

        /// <summary>
        ///     A reference to the last axis placement that was added
        /// </summary>
        private AxisPlacement lastPlacement = AxisPlacement.Right;

        /// <summary>
        ///     The axes for this graph.
        /// </summary>
        private List<AxisInfo> axes = new List<AxisInfo>();

        public IEnumerable<AxisInfo> Axes
        {
            get { return axes; }
        }

        // Keep counts of the number of providers on each side.
        private List<int> leftNums = new List<int>();
        private List<int> rightNums = new List<int>();

        #endregion

        #region Value Line Properties

        // Temporary deserialization objects
        private ValueLine[] _tempLines = new ValueLine[0];

        /// <summary>
        ///     The value lines held by this graph
        /// </summary>
        private readonly ObservableCollection<ValueLine> _valueLines = new ObservableCollection<ValueLine>();

        #endregion

        public ObservableCollection<ValueLine> ValueLines
        {
            get { return _valueLines; }
        }

        #region Horizontal Axis Names/Editing

        /// <summary>
        ///     This boolean is used to flag if the entire graph has finished initializing.
        /// </summary>
        private bool _isInitializing = true;

        /// <summary>
        /// Exposes _isInitializing, which stays true until a constructor clears it.
        /// </summary>
        protected override bool IsInitializing
        {
            get { return _isInitializing; }
        }

        #endregion

        #region Time Properties

        /// <summary>
        ///     Normalises min and max values over all time marked graphs
        /// </summary>
        private GraphDatasetNormaliser _normaliser;

        internal GraphDatasetNormaliser Normaliser
        {
            get { return _normaliser; }
        }

        /// <summary>
        ///     Any time markers
        /// </summary>
        private readonly List<TimeMarkerLine> _timeLines = new List<TimeMarkerLine>();

        #endregion

        #region Dynamic Chart Properties

        private ChartPlotter _chart;

        /// <summary>
        ///     Chart component, drawing origin.
        /// </summary>
        public ChartPlotter Chart
        {
            get { return _chart; }
        }

        /// <summary>
        ///     Chart system has finished loading.
        /// </summary>
        private bool _chartLoaded;

        private CursorCoordinateGraph _cursor;

        #endregion

        #region Providers

        /// <summary>
        ///     Providers that have been read off of the Deserialization.
        /// </summary>
        private IList<DataGraphProvider> _tempDeserializationProviders =
            new ObservableCollection<DataGraphProvider>();

        /// <summary>
        ///     Placements for the graphs so that we can re-create axes and graph mappings when opened.
        /// </summary>
        private List<Tuple<AxisPlacement, int>> tempPlaces;

        /// <summary>
        ///     Viewport properties so that we can retain the properties on the yaxis mapped to our viewport.
        /// </summary>
        private Rect _tempViewportWindow;

        /// <summary>
        ///     Whether the scale was locked or not.
        /// </summary>
        private bool _tempWasLocked;

        /// <summary>
        ///     The time offset for the graph.
        /// </summary>
        private TimeSpan? _graphTimeZoneOffset;

        private IEnumerable<Rect> _tempPlotterViews;

        #endregion

        #region Miscellaneous Properties

        private List<GraphAnnotationViewModel> annotationVMs;

        /// <summary>
        /// Set when a graph starts with child views. The stored-settings constructor resets it to
        /// false so the saved times are kept.
        /// </summary>
        private bool doZoom;

        #endregion

        #region TimeMarker Collections Commands

        /// <summary>
        ///     Gets the command view models for the current valueline's commands
        /// </summary>
        private ObservableCollection<CommandViewModel> _valueLineCommands;

        /// <summary>
        ///     The time marker collections context menu items list.
        /// </summary>
        private ObservableCollection<CommandViewModel> _timeMarkerCollectionCommands;

        private double _hysteresisHeight;

        private bool _smallHeight;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        ///     Initializes a new graph to defaults.
        /// </summary>
        private void InitializeDefaultGraph()
        {
            // The default title is written to the backing field directly rather than through
            // Title.
            SetDefaults();

            if (UseDefaultTitle)
            {
                _title = Properties.Resources.UntitledGraph;
            }
        }

        /// <summary>
        /// Assumes Children is non-null. Each call adds another handler, and each constructor that
        /// calls this does so once.
        /// </summary>
        private void FinalizeInit()
        {
            Children.UnitView.PropertyChanged += UnitView_PropertyChanged;
        }

        /// <summary>
        ///     Sets fields to their defaults.
        /// </summary>
        private void SetDefaults()
        {
            // New collections get fresh handlers. Replacing Providers or Annotations later through
            // their setters would not re-attach these handlers.
            Providers = new ObservableCollection<DataGraphProvider>();
            Annotations = new ObservableCollection<GraphAnnotation>();
            Annotations.CollectionChanged += Annotations_CollectionChanged;

            annotationVMs = new List<GraphAnnotationViewModel>();

            // _valueLines is readonly and created once per instance. Every constructor runs
            // SetDefaults exactly once, so this handler is attached once.
            _valueLines.CollectionChanged += ValueLines_CollectionChanged;

            TimeMarkerCollections.CollectionChanged += TimeMarkerCollections_CollectionChanged;

            _normaliser = new GraphDatasetNormaliser(this);

            _normaliser.Changed += _normaliser_Changed;

            // The chart is created here, and every later step in this method depends on it. Its
            // DataContext is set before Loaded is hooked.
            _chart = new ChartPlotter();
            // The autoscroll restriction finds the graph through the chart's data context.
            _chart.DataContext = this;
            _chart.Loaded += _chart_Loaded;

            _cursor = _chart.MouseCursor;

            _cursor.Foreground = Brushes.Black;

            var horizontalAxis = (HorizontalAxis) _chart.MainHorizontalAxis;

            horizontalAxis.Foreground = Brushes.Black;

            // Centres each horizontal tick label. Labels are cast to TextBlock, so any other label
            // type would give a null reference.
            horizontalAxis.LabelProvider.CustomView = (tick, label) =>
            {
                (label as System.Windows.Controls.TextBlock).TextAlignment = TextAlignment.Center;
            };


            UpdateTimeBase();

            // The axis background is fixed, while the grid background comes from user settings.
            // Only R, G and B are copied, so the resulting brush is opaque.
            SetAxisBackground(Color.FromRgb(208, 217, 231));

            System.Drawing.Color grid = Properties.Settings.Default.GridBG;
            BackgroundBrush = new SolidColorBrush(Color.FromRgb(grid.R, grid.G, grid.B));
            Chart.MouseNavigation.PropertyChanged += MouseNavigation_PropertyChanged;

            // Zoom is the starting mouse mode, and the setter forwards it to the chart navigation
            // created above.
            MouseFunction = eMouseFunction.Zoom;

            _chart.SizeChanged += chart_SizeChanged;
            // Adds the viewport size restrictions before any visible rectangle is assigned below.
            _chart.Viewport.Constraints.Add(new MaxSizeRestrictionMT());
            _chart.Viewport.Constraints.Add(new MinimalSizeXRestriction());
            // The date range overlay is placed at z-index 60 so it stacks relative to the other
            // chart children.
            var dateRange = new VerticalRange(Children.DateRangeVM);
            Panel.SetZIndex(dateRange, 60);
            _chart.Children.Add(dateRange);

            _chart.Children.Add(new AxisCursorGraph {ShowHorizontalLine = true, ShowVerticalLine = true});

            // With no children, the view starts at the current time and spans one hour
            // (36,000,000,000 ticks) on x, and 0 to 1 on y. The cursor is deselected because there
            // is nothing to track.
            if (Children == null || Children.Count == 0)
            {
                _chart.Viewport.Visible = new Rect(DateTime.Now.Ticks,
                    0,
                    new TimeSpan(1, 0, 0).Ticks
                    ,
                    1);

                Chart.MouseCursor.DeSelect();
            }

            // View is copied from the viewport before binding, so both sides start out equal when
            // the two-way binding attaches.
            View = _chart.Viewport.Visible;
            var viewBinding = new CultureAwareBinding("View") {Source = this, Mode = BindingMode.TwoWay};
            _chart.Viewport.SetBinding(Viewport2D.VisibleProperty, viewBinding);

            // Commands are built before the context menu binding to GraphCommands is set up.
            InitializeCommands();

            _chart.MouseNavigation.SetBinding(DefaultContextMenu.PlotterContextMenuProperty,
                new CultureAwareBinding("GraphCommands")
                {
                    Source = this
                });
        }
        #endregion
    }
}
