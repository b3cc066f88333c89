/*
 * Base for a calculated line whose value comes from several channel providers, such as an
 * aggregate over them. Handlers on the Channels collection are attached when a report attaches and
 * removed when it detaches; each change rewires per-channel subscriptions, recomputes precision
 * and visibility, and takes unit, plotter and brush from the first visible channel before asking
 * for recalculation. Subclasses supply only the calculation over visible channels that hold data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using VelleNix.Units;
using VelleNix;
using LORRIRIA.Reports.DSViewStates;
using System.Windows;
using LORRIRIA.Helper_Classes;

namespace LORRIRIA.Reports.Graph
{
	public abstract partial class MultiChannelCalculatedValueLine : CalculatedValueLine
	{
		readonly ObservableCollection<DataGraphProvider> _channels = new ObservableCollection<DataGraphProvider>();
		/// <summary>
		/// When set, holds views that are matched against the report's providers once a report
		/// attaches, then cleared.
		/// </summary>
		IEnumerable<ViewStateBase> _tempChannels = null;

		#region Constructor
		protected MultiChannelCalculatedValueLine()
		{
		}
		#endregion

		public ObservableCollection<DataGraphProvider> Channels
		{
			get
			{
				return _channels;
			}
		}

		/// <summary>
		/// Lazy filter, re-evaluated on each enumeration, so it reflects current Visible flags.
		/// </summary>
		protected IEnumerable<DataGraphProvider> VisibleChannels
		{
			get
			{
				return Channels.Where( a => a.Visible );
			}
		}

		#region Event Handlers

		/// <summary>
		/// Subscribes to new channels and their views and unsubscribes from removed ones, so
		/// providers no longer listed don't keep triggering recalculation.
		/// </summary>
		void Channels_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			if( e.NewItems != null )
			{
				foreach( DataGraphProvider channel in e.NewItems )
				{
					channel.PropertyChanged += provider_PropertyChanged;

					channel.View.ViewPointsChanged += channel_ViewPointsChanged;
					channel.View.PropertyChanged += channel_PropertyChanged;
				}
			}
			if( e.OldItems != null )
			{
				foreach( DataGraphProvider channel in e.OldItems )
				{
					channel.PropertyChanged -= provider_PropertyChanged;

					channel.View.ViewPointsChanged -= channel_ViewPointsChanged;
					channel.View.PropertyChanged -= channel_PropertyChanged;
				}
			}

			UpdatePrecisionResolution();

			UpdateCanBeVisible();
			if( CanBeVisible )
			{
				// CanBeVisible guarantees a visible channel here, so First can't throw.
				DataGraphProvider chan = _channels.First( a => a.Visible );
				Unit = chan.View.Unit;
				Plotter = Report.GetPlotterFromBaseUnit( chan.View.ViewBaseUnit, chan.View.Unit );
				DefaultBrush = chan.LineBrush;

				OnCalculationChanged();
			}
		}
		#endregion

		/// <summary>
		/// Two digits when nothing is visible, otherwise the finest precision among visible
		/// channels.
		/// </summary>
		protected override int GetPrecision()
		{
			var visible = VisibleChannels;
			if( visible.Count() == 0 )
				return 2;

			return visible.Max( a => a.View.Precision );
		}

		/// <summary>
		/// NaN signals that no visible channel has values, and subclasses are called only with a
		/// non-empty set.
		/// </summary>
		protected override double GetCalculatedValue()
		{
			var visible = VisibleChannels.Where( a => a.View.Values.Any() );
			if( visible.Count() == 0 )
				return double.NaN;
			else
				return GetCalculatedValueInternal( visible );
		}

		protected override void UpdateCanBeVisible()
		{
			var provider = Channels.FirstOrDefault( a => a.Visible );
			CanBeVisible = provider != null;
			if( CanBeVisible )
				DefaultBrush = provider.LineBrush;
		}

		protected abstract double GetCalculatedValueInternal( IEnumerable<DataGraphProvider> visibleChannelsWithData );

		protected override void ProcessReportAttached()
		{
			base.ProcessReportAttached();
			// The handler is attached before the pending views are added, so each added channel is
			// subscribed and applied.
			Channels.CollectionChanged += Channels_CollectionChanged;

			if( _tempChannels != null )
			{
				foreach( var view in _tempChannels )
				{
					// Views with no matching provider in the report are dropped.
					var channel = Report.Providers.FirstOrDefault( a => a.View == view );
					if( channel != null )
						Channels.Add( channel );
				}
				_tempChannels = null;
			}
		}

		protected override void ProcessReportDetached()
		{
			base.ProcessReportDetached();
			// Each channel is removed on its own while the handler is still attached, so it
			// unsubscribes from each, and visibility and precision are recomputed with no channels.
			while( Channels.Count > 0 )
				Channels.RemoveAt( Channels.Count - 1 );
			Channels.CollectionChanged -= Channels_CollectionChanged;
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			var serializer = context.Context as ISerializerDestination;
			// Each channel is saved through the destination serializer as the id returned for its
			// view, not the provider itself.
			var channelIds = Channels.Select( a => serializer.StoreObject( a.View ) );
			info.AddValue( s_serialiser_strings.AggregateChannels, channelIds.ToArray() );
		}
	}
}
