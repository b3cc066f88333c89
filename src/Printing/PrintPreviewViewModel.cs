/*
 * Shows a report laid out as printed pages and lets the user change its orientation, page size,
 * margins and graph legend. The constructor copies the saved options for the report's type into
 * _options, builds the choice lists, selects the entries that match the copy and lays the report
 * out once. Each Selected setter writes into _options and calls UpdateDocument, which swaps the
 * in-memory XPS package for a new one. The saved options change only when Save runs, and Dispose
 * closes the last package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using MTCommon;
using MTControls.Helpers;
using LORRIRIA.Properties;
using LORRIRIA.Reports;
using LORRIRIA.Reports.PrintTemplates;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// The print options of a report's type, with the report laid out by them: orientation, page
    /// size, margins and, for a graph, its legend. Each change lays the report out again; saving
    /// keeps them for every report of the type.
    /// </summary>
    public class PrintPreviewViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Counts layouts across every preview in the process, so each package gets a pack URI that
        /// no earlier one used.
        /// </summary>
        private static int _previews;
        private readonly MTReport _report;
        private readonly PrintOptions _options;
        private readonly ThicknessITHolder _customMargin;
        private OrientationITHolder _orientation;
        private PageSizeITHolder _pageSize;
        private ThicknessITHolder _margin;
        private bool _showLegend;
        private FixedDocumentSequence _document;
        private Package _package;
        private Uri _packageUri;

        public PrintPreviewViewModel(MTReport report)
        {
            _report = report;
            PrintOptions saved = Preferences.ReportPrintOptions.GetSettings(report.Type);
            // The ticket is cloned so that preview edits leave the saved ticket untouched until
            // Save. Thickness is a struct, so assigning it copies it.
            _options = new PrintOptions { PrintTicket = saved.PrintTicket.Clone(), Margin = saved.Margin };
            _showLegend = Preferences.ReportPrintOptions.ShowLegend;
            Orientations = new List<OrientationITHolder>
            {
                new OrientationITHolder { Orientation = PageOrientation.Portrait, Text = Resources.Portrait },
                new OrientationITHolder { Orientation = PageOrientation.Landscape, Text = Resources.Landscape }
            };
            PageSizes = new List<PageSizeITHolder>
            {
                CreatePageSize(PageMediaSizeName.NorthAmericaLetter, 816, 1056, Resources.PaperLetter),
                CreatePageSize(PageMediaSizeName.NorthAmericaLegal, 816, 1344, Resources.PaperLegal),
                CreatePageSize(PageMediaSizeName.ISOA4, 793.7, 1122.5, Resources.PaperA4),
                CreatePageSize(PageMediaSizeName.ISOA3, 1122.5, 1587.4, Resources.PaperA3)
            };
            _customMargin = new ThicknessITHolder { Thickness = _options.Margin, Text = Resources.MarginsCustom };
            Margins = new List<ThicknessITHolder>
            {
                new ThicknessITHolder { Thickness = new Thickness(96), Text = Resources.MarginsNormal },
                new ThicknessITHolder { Thickness = new Thickness(48), Text = Resources.MarginsNarrow },
                _customMargin
            };
            // These fields are set directly rather than through the setters, so a fallback changes
            // only what the list shows. A ticket with an unset or unlisted orientation shows
            // Portrait but keeps its own value until the user picks one.
            _orientation = Orientations.FirstOrDefault(o => o.Orientation == _options.PrintTicket.PageOrientation) ?? Orientations[0];
            // Sizes are matched by media name only, so an unlisted size shows as Letter while the
            // ticket keeps its own size.
            _pageSize = PageSizes.FirstOrDefault(s => s.Size.PageMediaSizeName == _options.PrintTicket.PageMediaSize.PageMediaSizeName) ?? PageSizes[0];
            // First always finds an entry, because Custom starts as the saved margin. It takes the
            // earliest entry whose four sides are all equal, so a saved Thickness(48) selects
            // Narrow rather than Custom.
            _margin = Margins.First(m => m.Thickness == _options.Margin);
            CustomMarginCommand = new RelayCommand(EditCustomMargin);
            SaveCommand = new RelayCommand(Save);
            UpdateDocument();
        }

        public IList<OrientationITHolder> Orientations { get; }

        public IList<PageSizeITHolder> PageSizes { get; }

        public IList<ThicknessITHolder> Margins { get; }

        /// <summary>Asks for the margins (its parameter is the owner window).</summary>
        public ICommand CustomMarginCommand { get; }

        /// <summary>Keeps the options for the report's type and closes the window it is given.</summary>
        public ICommand SaveCommand { get; }

        /// <summary>Whether the report is a graph, which alone has a legend.</summary>
        public bool IsGraph
        {
            get { return _report is Reports.Graph.MTGraph; }
        }

        public OrientationITHolder SelectedOrientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                _options.PrintTicket.PageOrientation = value.Orientation;
                UpdateDocument();
            }
        }

        public PageSizeITHolder SelectedPageSize
        {
            get { return _pageSize; }
            set
            {
                _pageSize = value;
                _options.PrintTicket.PageMediaSize = value.Size;
                UpdateDocument();
            }
        }

        public ThicknessITHolder SelectedMargin
        {
            get { return _margin; }
            set
            {
                _margin = value;
                _options.Margin = value.Thickness;
                UpdateDocument();
            }
        }

        public bool ShowLegend
        {
            get { return _showLegend; }
            set
            {
                // The legend flag is not part of _options; it goes to the paginator separately,
                // and Save stores it once for all report types.
                _showLegend = value;
                UpdateDocument();
            }
        }

        /// <summary>The report's pages as they print.</summary>
        public FixedDocumentSequence Document
        {
            get { return _document; }
            private set
            {
                _document = value;
                OnPropertyChanged("Document");
            }
        }

        /// <summary>
        /// Sizes are in WPF units of 1/96 inch. Letter is 8.5 × 96 = 816 by 11 × 96 = 1056, and
        /// A4's width is 210 / 25.4 × 96 ≈ 793.7.
        /// </summary>
        private static PageSizeITHolder CreatePageSize(PageMediaSizeName name, double width, double height, string text)
        {
            return new PageSizeITHolder { Size = new PageMediaSize(name, width, height), Width = width, Height = height, Text = text };
        }

        private void EditCustomMargin(object owner)
        {
            // The dialog opens with the current margin. A parameter that is not a Window leaves it
            // without an owner, and any result but true changes nothing.
            var dialog = new PrintMarginInputDialog(_options.Margin) { Owner = owner as Window };
            if (dialog.ShowDialog() != true)
                return;
            _customMargin.Thickness = dialog.MarginResult;
            SelectedMargin = _customMargin;
            // Custom's Thickness is updated in place before it is selected, so the setter copies
            // the new value into _options. The setter raises no notice of its own, so this call
            // tells a bound list the selection changed.
            OnPropertyChanged("SelectedMargin");
        }

        private void Save(object window)
        {
            ReportPrintOptions options = Preferences.ReportPrintOptions;
            options.UpdateSettings(_report.Type, _options);
            options.ShowLegend = ShowLegend;
            // Assigning the object back passes the change through the Preferences setter; the
            // in-place updates above go through no setter.
            Preferences.ReportPrintOptions = options;
            (window as Window)?.Close();
        }

        /// <summary>
        /// Writes the report's pages to an XPS package in memory, registered while the document
        /// shows it.
        /// </summary>
        private void UpdateDocument()
        {
            ClosePackage();
            _packageUri = new Uri("pack://printpreview" + ++_previews + ".xps");
            _package = Package.Open(new MemoryStream(), FileMode.Create, FileAccess.ReadWrite);
            // Registering the package in PackageStore lets the XpsDocument and its document
            // sequence resolve their parts through the pack URI.
            PackageStore.AddPackage(_packageUri, _package);
            var xps = new XpsDocument(_package, CompressionOption.Maximum, _packageUri.AbsoluteUri);
            using (ReportPaginator paginator = ReportPaginator.Create(_report, _options, ShowLegend))
                XpsDocument.CreateXpsDocumentWriter(xps).Write(paginator);
            // The sequence is taken before the XpsDocument closes. _package stays open and
            // registered until ClosePackage runs on the next layout or on Dispose.
            Document = xps.GetFixedDocumentSequence();
            xps.Close();
        }

        private void ClosePackage()
        {
            // Before the first layout there is no package to close.
            if (_package == null)
                return;
            PackageStore.RemovePackage(_packageUri);
            _package.Close();
        }

        public void Dispose()
        {
            // Closes the last layout's package, which nothing else releases.
            ClosePackage();
        }
    }
}
