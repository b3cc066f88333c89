/*
 * Shows a window listing the device's packets and keeps the newest one in view. The list binds
 * directly to the device's packet collection. Whenever that collection reports a change, the list
 * scrolls to its last item.
 */
using VelleNix;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA
{
    /// <summary>
    /// Interaction logic for DirectCommunicationDialog.xaml
    /// </summary>
    public partial class DirectCommunicationDialog : Window
    {   
        /// <summary>
        /// Shows the packets sent to the device.
        /// </summary>
        public DirectCommunicationDialog(Device device)
        {
            InitializeComponent();
            lstPackets.ItemsSource = device.Packets;
        }

        protected override void OnContentRendered(EventArgs e)
        {
 	        base.OnContentRendered(e);

            // The handler is attached only after the content has rendered, and only when the
            // source raises change notifications; a plain collection gets no auto-scroll.
            INotifyCollectionChanged notify = lstPackets.ItemsSource as INotifyCollectionChanged;
            if (notify != null)
            {
                notify.CollectionChanged += new NotifyCollectionChangedEventHandler(notify_CollectionChanged);
            }
        }

        void notify_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (lstPackets.Items.Count > 0)
            {
                lstPackets.ScrollIntoView(lstPackets.Items[lstPackets.Items.Count - 1]);
            }
        }
    }
}
