/*
 * Lets the user pick several channels for a multi-channel calculated line and keeps the line's
 * channel list in step with those picks. The constructor pre-selects the line's saved channels and
 * only then subscribes to selection changes. Each later change is copied into the line's Channels
 * and triggers a pass over every item's IsEnabled flag, so that only channels sharing the first
 * selected channel's base unit type stay enabled. Dispose removes the subscription.
 */
using VelleNix.Units;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MTControls.Helpers;
using MTControls.ViewModels;

namespace LORRIRIA.Reports.Graph
{
    public class MultiChannelSelectValueLineVM : ChannelSelectValueLineVM, IDisposable
    {
        private readonly RelayCommand _selectSimilarCommand;
        private readonly RelayCommand _deselectAllCommand;

        public MultiChannelSelectValueLineVM(MultiChannelCalculatedValueLine item,
            ObservableCollection<DataGraphProvider> channels)
            : base(item, channels)
        {
            // Both commands can run only while at least one channel is selected.
            _selectSimilarCommand = new RelayCommand(DoSelectSimilar, v => ChannelsVM.SelectedItems.Count() > 0);
            _deselectAllCommand = new RelayCommand(DoDeselectAll, v => ChannelsVM.SelectedItems.Count() > 0);

            // This runs before the handler is attached, so marking saved channels as selected does
            // not add them to item.Channels a second time.
            foreach (var channel in item.Channels)
            {
                var c = ChannelsVM.Items.FirstOrDefault(a => a.Item == channel);
                if (c != null)
                    c.IsSelected = true;
            }
            ChannelsVM.SelectedItemChanged += ChannelsVM_SelectedItemChanged;
            UpdateEnabled();
        }

        public RelayCommand SelectSimilarCommand
        {
            get { return _selectSimilarCommand; }
        }
        public RelayCommand DeselectAllCommand
        {
            get { return _deselectAllCommand; }
        }

        /// <summary>
        /// Adds or removes the toggled provider in the line's Channels, then re-applies the
        /// unit-type restriction to reflect the new selection.
        /// </summary>
        void ChannelsVM_SelectedItemChanged(object sender, SelectedItemChangedEventArgs<SelectedItemVM2<DataGraphProvider>> e)
        {
            var item = (Item as MultiChannelCalculatedValueLine);
            if (e.Item.IsSelected)
                item.Channels.Add(e.Item.Item);
            else
                item.Channels.Remove(e.Item.Item);
            UpdateEnabled();
        }

        /// <summary>
        /// The first selected item in Items order sets the reference unit type. For example, if it
        /// has base unit type A, channels of type A stay enabled and every other type is disabled
        /// until the selection is cleared.
        /// </summary>
        private void UpdateEnabled()
        {
            var selectedChannel = ChannelsVM.Items.FirstOrDefault(a => a.IsSelected);
            if (selectedChannel == null) // Enable everything
            {
                foreach (var channel in ChannelsVM.Items)
                {
                    (channel as DGPSelectEnableItemVM).IsEnabled = true;
                }
                return;
            }

            var selectedView = selectedChannel.Item.View;

            foreach (var channel in ChannelsVM.Items)
            {
                var view = channel.Item.View;
                (channel as DGPSelectEnableItemVM).IsEnabled = view.ViewBaseUnit.Type == selectedView.ViewBaseUnit.Type;
            }
        }

        /// <summary>
        /// Selects every entry in ChannelsView whose base unit type equals that of the first
        /// selected item, leaving existing selections untouched.
        /// </summary>
        protected void DoSelectSimilar(object obj)
        {
            var firstSelected = ChannelsVM.SelectedItemVMs.FirstOrDefault(a => a.IsSelected);
            if (firstSelected != null)
            {
                UnitType sensorUnitType = firstSelected.Item.View.ViewBaseUnit.Type;
                foreach (DGPSelectEnableItemVM channel in ChannelsView.Cast<DGPSelectEnableItemVM>().Where(a => a.Item.View.ViewBaseUnit.Type == sensorUnitType))
                {
                    channel.IsSelected = true;
                }
            }
        }

        protected void DoDeselectAll(object obj)
        {
            ChannelsVM.DeselectAll();
        }

        /// <summary>
        /// Detaches the handler that writes into the line's Channels, so selection changes stop
        /// reaching the model.
        /// </summary>
        public void Dispose()
        {
            this.ChannelsVM.SelectedItemChanged -= this.ChannelsVM_SelectedItemChanged;
        }
    }
}
