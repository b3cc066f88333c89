/*
 * Tracks a graph report's channels: the constructor subscribes to the report's channel collection
 * and registers the channels already in it, and Dispose undoes this. Dispose unsubscribes from the
 * collection and, on every stored observer, unregisters the line thickness and line colour
 * handlers of providers and the selection handler of views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Graph;

namespace LORRIRIA.Reports.Grid.Models
{
    public partial class DataGraphProviderViewModel : IDisposable
    {
        public DataGraphProviderViewModel(MTGraph report)
        {
            _report = report;
            _observer = new Dictionary<DataGraphProvider, PropertyObserver<DataGraphProvider>>();
            _viewObserver = new Dictionary<ViewStateBase, PropertyObserver<ViewStateBase>>();
            _colorComparer = new LORRIRIA.Helper_Classes.Comparer<Color>();
            _doubleComparer = new LORRIRIA.Helper_Classes.Comparer<double>();
            _report.Children.CollectionChanged += _providers_CollectionChanged;
            AddProviders(_report.Children.ToList());
        }

        public void Dispose()
        {
            // The report's channel collection may already be null by the time this runs; the guard
            // then skips unsubscribing.
            if (_report.Children != null)
                _report.Children.CollectionChanged -= _providers_CollectionChanged;
            foreach (PropertyObserver<DataGraphProvider> observer in _observer.Values)
            {
                observer.UnregisterHandler(a => a.LineThickness);
                observer.UnregisterHandler(a => a.LineColor);
            }
            foreach (PropertyObserver<ViewStateBase> observer in _viewObserver.Values)
                observer.UnregisterHandler(a => a.IsSelected);
        }
    }
}
