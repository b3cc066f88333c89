using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using LORRIRIA.Reports.DSViewStates;
using MTControls.ViewModels;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// The properties of a value line worked out from series: the graph's series it can use, to
    /// pick from.
    /// </summary>
    public abstract class ChannelSelectValueLineVM : ValueLineVM
    {
        protected ChannelSelectValueLineVM(ValueLine item, ObservableCollection<DataGraphProvider> channels)
            : base(item)
        {
            ChannelsVM = new SelectedItemCollectionVM2<DataGraphProvider>(channels.Select(c => (SelectedItemVM2<DataGraphProvider>)new DGPSelectEnableItemVM(c)));
            ChannelsView = new CollectionViewSource { Source = ChannelsVM.Items }.View;
            ChannelsView.Filter = o => FilterItem(((SelectedItemVM2<DataGraphProvider>)o).Item.View);
        }

        /// <summary>The graph's series, each to select.</summary>
        public SelectedItemCollectionVM2<DataGraphProvider> ChannelsVM { get; private set; }

        /// <summary>The series the line can use.</summary>
        public ICollectionView ChannelsView { get; private set; }

        /// <summary>Whether the line can use the series.</summary>
        protected virtual bool FilterItem(ViewStateBase channel)
        {
            return true;
        }
    }

    /// <summary>A series to select that can be turned off.</summary>
    public class DGPSelectEnableItemVM : SelectedItemVM2<DataGraphProvider>
    {
        private bool _isEnabled = true;

        public DGPSelectEnableItemVM(DataGraphProvider item)
            : base(item)
        {
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                    return;
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
    }
}
