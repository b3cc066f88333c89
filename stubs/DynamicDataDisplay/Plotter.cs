// Stand-in for DynamicDataDisplay's plotters: a plain chart laid out with WPF panels. The central
// grid holds the plotted elements; the left, right and bottom panels hold the axes.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>An element that lives in a plotter.</summary>
    public interface IPlotterElement
    {
        void OnPlotterAttached(Plotter plotter);
        void OnPlotterDetaching(Plotter plotter);
        Plotter Plotter { get; }
    }

    /// <summary>A plotter's elements: each is told when it is added or taken away.</summary>
    public class PlotterChildrenCollection : ObservableCollection<IPlotterElement>
    {
        private readonly Plotter _owner;

        internal PlotterChildrenCollection(Plotter owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, IPlotterElement item)
        {
            base.InsertItem(index, item);
            item.OnPlotterAttached(_owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].OnPlotterDetaching(_owner);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (IPlotterElement item in this.ToArray())
                item.OnPlotterDetaching(_owner);
            base.ClearItems();
        }
    }

    /// <summary>
    /// Unlike DynamicDataDisplay's plotter, which takes its layout from a control template that
    /// also has top, header and footer panels, this stub builds a fixed grid in code with only
    /// left, right and bottom panels around the central grid.
    /// </summary>
    public class Plotter : ContentControl
    {
        private readonly StackPanel _leftPanel = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly StackPanel _rightPanel = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly StackPanel _bottomPanel = new StackPanel();
        private readonly Grid _centralGrid = new Grid { ClipToBounds = true };

        public Plotter()
        {
            Children = new PlotterChildrenCollection(this);
            var root = new Grid();
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Place(root, _leftPanel, 0, 0);
            Place(root, _centralGrid, 1, 0);
            Place(root, _rightPanel, 2, 0);
            Place(root, _bottomPanel, 1, 1);
            Content = root;
        }

        private static void Place(Grid root, UIElement element, int column, int row)
        {
            Grid.SetColumn(element, column);
            Grid.SetRow(element, row);
            root.Children.Add(element);
        }

        public PlotterChildrenCollection Children { get; private set; }

        public virtual Panel LeftPanel { get { return _leftPanel; } }
        public virtual Panel RightPanel { get { return _rightPanel; } }
        public virtual Panel BottomPanel { get { return _bottomPanel; } }
        public virtual Grid CentralGrid { get { return _centralGrid; } }
    }
}
