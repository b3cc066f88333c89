/*
 * Holds the viewport constraints the time-series graph uses to clamp pan and zoom, each mapping a
 * proposed data rectangle (X in time ticks or axis units, Y in normalised values) to the one
 * actually shown. Each constraint works alone on the old and new rectangles, except that the
 * horizontal scroll constraint also reads the plotter's graph children to find where the data
 * ends.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.ViewportConstraints;
using Microsoft.Research.DynamicDataDisplay.Navigation;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using VelleNix;
using VelleNix.Units;
using System.Windows.Ink;
using VelleNix.Properties;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Graph
{ 	
	public partial class MTGraph : MTReport
	{
		#region More Public Classes
		/// <summary>
		/// Stops panning left of LeftBound and keeps the vertical window overlapping the band from
		/// -0.5 to 1.5.
		/// </summary>
		public class MaxSizeRestrictionMT : ViewportConstraint
		{
			private long LeftBound;
			private long minWidthTicks = TimeSpan.FromDays(365).Ticks;
			public override DataRect Apply( DataRect oldDataRect, DataRect newDataRect, Viewport2D viewport )
			{
				if( newDataRect.XMin < LeftBound )
				{
					// Past the left bound the rectangle is rebuilt at LeftBound with a fixed
					// one-year width, dropping the requested width.
					newDataRect = new Rect( LeftBound, newDataRect.YMin, minWidthTicks, newDataRect.Height );
				}

				if( newDataRect.YMin > 1.5 )
					newDataRect.YMin = 1.5;

				// With the top below -0.5, moving YMin to -0.5 minus the height puts YMax at
				// exactly -0.5 and keeps the height.
				if( newDataRect.YMax < -0.5 )
					newDataRect.YMin = -0.5 - newDataRect.Height;

				return newDataRect;
			}
		}

		/// <summary>
		/// Limits vertical zoom-in to 50 steps of the normaliser's minimum resolution; with a
		/// resolution of 0.01 the height never drops under 0.5.
		/// </summary>
		public class MinimalSizeRestrictionMT : ViewportConstraint
		{
			GraphDatasetNormaliser _normaliser;
			internal MinimalSizeRestrictionMT( GraphDatasetNormaliser normaliser )
			{
				_normaliser = normaliser;
			}
			public override DataRect Apply( DataRect oldDataRect, DataRect newDataRect, Viewport2D viewport )
			{
				if( newDataRect.Height < _normaliser.GetMinResolution() * 50 )
				{
					newDataRect.Height = _normaliser.GetMinResolution() * 50;
				}

				return newDataRect;
			}
		}

		/// <summary>
		/// Copies the old vertical extent back, so only horizontal pan and zoom take effect.
		/// </summary>
		public class LockVerticalRestriction : ViewportConstraint
		{
			public override DataRect Apply( DataRect oldDataRect, DataRect newDataRect, Viewport2D viewport )
			{
				newDataRect.YMin = oldDataRect.YMin;
				newDataRect.Height = oldDataRect.Height;
				return newDataRect;
			}
		}

		/// <summary>
		/// Keeps at least 25 seconds visible; a 10-second request starting at T becomes 25 seconds
		/// starting at T minus 12.5 seconds.
		/// </summary>
		public class MinimalSizeXRestriction : ViewportConstraint
		{
			private long MinTicks = TimeSpan.FromSeconds( 5 ).Ticks;
			public override DataRect Apply( DataRect oldDataRect, DataRect newDataRect, Viewport2D viewport )
			{
				if( newDataRect.Width < MinTicks * 5 )
				{
					newDataRect.Location = new Point( newDataRect.XMin - MinTicks * 2.5, newDataRect.YMin );
					newDataRect.Width = MinTicks * 5;
				}
				return newDataRect;
			}
		}

		/// <summary>
		/// Pins the right edge one second past the latest sample of all children, so the window
		/// follows incoming data.
		/// </summary>
		public class ScrollHorizontalRestriction : ViewportConstraint
		{
			private double width = 0;

			public override DataRect Apply( DataRect oldDataRect, DataRect newDataRect, Viewport2D viewport )
			{
				ChartPlotter plotter = null;
				// On a dependent plotter the chart plotter is its parent, whose DataContext and
				// axis are used.
				if( viewport?.Plotter is DependentPlotter )
				{
					plotter = ( ( viewport.Plotter as DependentPlotter ).Plotter as ChartPlotter );
				}
				else
				{
					plotter = viewport?.Plotter as ChartPlotter;
				}
				if( plotter == null || ( plotter.DataContext as MTGraph )?.Children?.Any() != true || plotter.MainHorizontalAxis == null )
					return newDataRect;

				DateTime max = ( plotter.DataContext as MTGraph ).Children.Max( a => a.Time.LastOrDefault() );
				max = max.ToUniversalTime();
				var graphEnd = max.AddSeconds( 1 );
				var end = ( plotter.MainHorizontalAxis as HorizontalAxis ).ConvertToDouble( graphEnd.Ticks );

				// The width of the first call is captured and reused, so later zooms can't change
				// the width.
				if( width == 0 )
					width = oldDataRect.Width;

				newDataRect.XMin = end - width;
				newDataRect.Width = width;

				return newDataRect;
			}
		}
		#endregion
	}
}
