/*
 * Keeps one displayed line color and thickness in step with the graph providers whose views are
 * selected, and pushes edits of those two values back to every selected provider. Collection
 * changes add or remove observers on each view's IsSelected and on its provider's LineColor and
 * LineThickness. Any observed change runs UpdateAndNotify, which lets the comparers recompute the
 * shared values. The setters write to the providers with IsUpdating raised, so recalculation is
 * suppressed while they do.
 */
using MTControls.Helpers;
using LORRIRIA;
using LORRIRIA.Files;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace LORRIRIA.Reports.Grid.Models {
    public partial class DataGraphProviderViewModel : MTCommon.NotifyPropertyChangedBase {

        /// <summary>
        /// Report whose Providers list is searched when views are added and filtered by Selected.
        /// </summary>
        private LORRIRIA.Reports.Graph.MTGraph _report { get; set; }
        private ICommand _moarColors { get; set; }
        /// <summary>
        /// Built on first use; the command can run only while at least one provider is selected.
        /// </summary>
        public ICommand MoarColorsCommand {
            get {
                if (_moarColors == null) {
                    _moarColors = new RelayCommand(GetMoarColors, a => Selected.Count() > 0);
                }
                return _moarColors;
            }
        }

        /// <summary>
        /// Opens the picker on the current color over the main window; a confirmed pick goes
        /// through the LineColor setter, so it reaches each selected provider.
        /// </summary>
        private void GetMoarColors(object nullObj) {
            MTControls.ColorPickerDialog dialog = new MTControls.ColorPickerDialog(this.LineColor);
            dialog.Owner = System.Windows.Application.Current.MainWindow;
            if (dialog.ShowDialog() == true) {
                this.LineColor = dialog.SelectedColor;
            }
        }

        /// <summary>
        /// True only while a setter writes to providers; UpdateAndNotify does nothing then.
        /// </summary>
        private bool IsUpdating;
        /// <summary>
        /// Has an entry only for views that had a matching provider in the report when they were
        /// added.
        /// </summary>
        private readonly Dictionary<LORRIRIA.Reports.Graph.DataGraphProvider, PropertyObserver<LORRIRIA.Reports.Graph.DataGraphProvider>> _observer;
        private readonly Dictionary<LORRIRIA.Reports.DSViewStates.ViewStateBase, PropertyObserver<LORRIRIA.Reports.DSViewStates.ViewStateBase>> _viewObserver;
        /// <summary>
        /// Each view gets an IsSelected observer even when the report has no provider for it.
        /// Dictionary.Add requires every view and provider to be a new key. The shared values are
        /// recomputed once, after the whole batch.
        /// </summary>
        private void AddProviders(IEnumerable<LORRIRIA.Reports.DSViewStates.ViewStateBase> children) {
            foreach (var View in children) {
                LORRIRIA.Reports.Graph.DataGraphProvider cachedProvider = _report.Providers.FirstOrDefault(c => c.View == View);
                if (cachedProvider != null) {
                    _observer.Add(cachedProvider, new PropertyObserver<LORRIRIA.Reports.Graph.DataGraphProvider>(cachedProvider)
                        .RegisterHandler(a => a.LineColor, nullObj => UpdateAndNotify())
                        .RegisterHandler(a => a.LineThickness, nullObj => UpdateAndNotify()));
                }
                _viewObserver.Add(View, new PropertyObserver<LORRIRIA.Reports.DSViewStates.ViewStateBase>(View).RegisterHandler(a => a.IsSelected, view => UpdateAndNotify()));
            }
            UpdateAndNotify();
        }
        private void RemoveProviders(IEnumerable<LORRIRIA.Reports.DSViewStates.ViewStateBase> children) {
            foreach (var View in children) {
                // Searches the observed providers rather than the report, so a provider already
                // gone from the report is still unhooked.
                LORRIRIA.Reports.Graph.DataGraphProvider cachedProvider = _observer.Keys.FirstOrDefault(a => a.View == View);
                if (cachedProvider != null) {
                    _observer[cachedProvider].UnregisterHandler(a => a.LineThickness);
                    _observer[cachedProvider].UnregisterHandler(a => a.LineColor);
                    _observer.Remove(cachedProvider);
                }
                _viewObserver[View].UnregisterHandler(a => a.IsSelected);
                _viewObserver.Remove(View);
            }
            UpdateAndNotify();
        }
        /// <summary>
        /// A Replace event carries both lists; new items are hooked before old ones are unhooked.
        /// </summary>
        void _providers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (e.NewItems != null) { AddProviders(e.NewItems.OfType<LORRIRIA.Reports.DSViewStates.ViewStateBase>()); }
            if (e.OldItems != null) { RemoveProviders(e.OldItems.OfType<LORRIRIA.Reports.DSViewStates.ViewStateBase>()); }
        }

        /// <summary>
        /// Re-evaluated on each enumeration, so it follows the current IsSelected flags.
        /// </summary>
        public IEnumerable<LORRIRIA.Reports.Graph.DataGraphProvider> Selected { get { return _report.Providers.Where(a => a.View.IsSelected); } }

        /// <summary>
        /// Values are assigned only when Recalculate returns true. Assigning goes through the
        /// setters, which push the value back to the selected providers.
        /// </summary>
        private void UpdateAndNotify() {
            if (!IsUpdating) {
                // Handle colors
                if (_colorComparer.Recalculate(Selected.Select(a => a.LineColor))) {
                    // With no comparer value, Transparent is shown; the setter treats Transparent
                    // as no color and writes nothing to providers.
                    this.LineColor = _colorComparer.Value ?? Colors.Transparent;
                }
                // Handle Sizes
                if (_doubleComparer.Recalculate(Selected.Select(a => a.LineThickness))) {
                    this.LineThickness = _doubleComparer.Value;
                }
            }
        }

        //New color which is displayed!
        private System.Windows.Media.Color _LineColor;
        public System.Windows.Media.Color LineColor {
            get { return _LineColor; }
            set {
                if (value == _LineColor) { return; }
                _LineColor = value;
                if (LineColor != Colors.Transparent) {
                    // Raised around the loop so that any UpdateAndNotify run by provider change
                    // handlers during it does not recalculate over the value being written.
                    IsUpdating = true;
                    try {
                        foreach (var provider in Selected) {
                            provider.LineColor = value;
                        }
                    }
                    finally {
                        IsUpdating = false;
                    }
                }
                OnPropertyChanged("LineColor");
            }
        }
        //New size which is displayed!
        private double? _LineThickness;
        public double? LineThickness {
            get { return _LineThickness; }
            set {
                if (value == _LineThickness) { return; }
                _LineThickness = value;
                // Null shows that there is no shared thickness and is never written to providers.
                if (LineThickness != null) {
                    IsUpdating = true;
                    try {
                        foreach (var provider in Selected) {
                            provider.LineThickness = value.Value;
                        }
                    }
                    finally {
                        IsUpdating = false;
                    }
                }
                OnPropertyChanged("LineThickness");
            }
        }

        private List<LORRIRIA.Reports.Graph.DataGraphProvider> _cachedProviders { get; set; }
        private LORRIRIA.Helper_Classes.Comparer<Color> _colorComparer { get; set; }
        private LORRIRIA.Helper_Classes.Comparer<double> _doubleComparer { get; set; }
    }
}
