using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Shapes;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using MTCommon;
using System.ComponentModel;
using System.Runtime.Serialization;
using VelleNix.Units;
using MTControls;

namespace LORRIRIA.Reports.Graph
{
	/// <summary>
	/// Represents a horizontal or vertical line on the graph.
	/// This is a Plotter plotter element that will appear as the line on the graph as well as
	/// the label that goes with the line.
	/// The implementing class needs to define the logic on how to position
	/// the line by converting some user-defined scale to a value between 0 and 1, which
	/// will represent the point where the line will be drawn.
	/// This class also implements INotifyPropertyChanged for reporting changes back to the GUI.
	/// </summary>
	public abstract class GraphLine : NotifyPropertyChangedBase, IReportElement<MTGraph>, IComparable<GraphLine>, IComparable, ISerializable
	{
		/// <summary>
		/// Specifies the opacity value of the background color around the text block.
		/// </summary>
		const double LABELBG_OPACITY = 0.85;

		#region Fields
		/// <summary>
		/// Report this line is attached to.
		/// </summary>
		MTGraph _report;

		/// <summary>
		/// Stores the plotter this line belongs to.
		/// </summary>
		Plotter2D _plotter;
		/// <summary>
		/// Represents the line drawn on the graph.
		/// </summary>
		SimpleLine _line;
		/// <summary>
		/// ViewportHostPanel that hosts the line's accompanying label.
		/// </summary>
		ViewportHostPanel _panel;
		/// <summary>
		/// TextBlock that represents the line's label.
		/// </summary>
		TextBlock _labelBlock;

		/// <summary>
		/// Specifies the position of a specific line's label relative to the line
		/// it belongs to.
		/// </summary>
		GraphLineLabelPosition _labelPosition;

		/// <summary>
		/// The display label that will show next to the line.
		/// </summary>
		string _displayLabel = string.Empty;
		/// <summary>
		/// Gets the full label, which identifies the line, associated with this line.
		/// </summary>
		string _fullLabel = string.Empty;

		/// <summary>
		/// A value indicating whether this line is hidden by user.
		/// </summary>
		bool _isUserVisible = true;
		/// <summary>
		/// A value indicating whether the label of this line is hidden by user.
		/// </summary>
		bool _isLabelUserVisible = true;
		/// <summary>
		/// Thickness of the line.
		/// </summary>
		double _thickness = 2D;

		/// <summary>
		/// The color of this line.
		/// </summary>
		SolidColorBrush _lineBrush = Brushes.Black;
		#endregion

		#region Abstract members

		/// <summary>
		/// Gets the orientation of this line on the graph.
		/// </summary>
		protected abstract Orientation Orientation { get; }

		/// <summary>
		/// Gets the name of this line.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Gets the description of this line.
		/// </summary>
		public abstract string Description { get; }

		/// <summary>
		/// Converts the user-defined value of this line to the value where the line is drawn.
		/// </summary>
		/// <returns>Value at which the line is placed on the graph.</returns>
		protected abstract double GetNormalizedValue();

		/// <summary>
		/// Gets the full label, which identifies the line.
		/// </summary>
		/// <returns>Full label of this line.</returns>
		protected abstract string GetFullLabel();

		/// <summary>
		/// Processes the new value of the line after it has been dragged.
		/// </summary>
		/// <param name="value">New value of the line on the graph.</param>
		protected abstract void ProcessLineValue(double value);

		#endregion

		#region Constructors and all properties

		/// <summary>
		/// Initializes a new instance of the GraphLine class.
		/// </summary>
		protected GraphLine()
		{
			// SetDefaults reads the abstract Orientation and virtual CanDrag from the base
			// constructor, so overrides run before the derived constructor body and must not
			// depend on derived fields.
			SetDefaults();
		}

		/// <summary>
		/// Initializes a new instance of the GraphLine class with serializaed data.
		/// </summary>
		/// <param name="info">SerializationInfo that contains all information necessary to instantiate graph line.</param>
		/// <param name="context">StreamingContext that describes the current source or destination for this deserialization.</param>
		protected GraphLine(SerializationInfo info, StreamingContext context)
		{
			// Defaults are built first so the property setters below find the line, label block
			// and panel already in place.
			SetDefaults();

			// Entries are matched by name and unknown names are skipped, so data with missing or
			// extra keys still loads; anything absent keeps its default.
			var iterator = info.GetEnumerator();
			while (iterator.MoveNext())
			{
				var entry = iterator.Current;
				switch (entry.Name)
				{
					case "dl":
						DisplayLabel = info.GetString(entry.Name);
						break;
					// "lp" is only written when the label position is not the default, so its
					// absence means the default position.
					case "lp":
						LabelPosition = (GraphLineLabelPosition)info.GetValue(entry.Name, typeof(GraphLineLabelPosition));
						break;
					case "Thickness":
						Thickness = info.GetDouble(entry.Name);
						break;
					case "IsUserVisible":
						IsUserVisible = info.GetBoolean(entry.Name);
						break;
					// The colour is stored as a packed RGBA integer and rebuilt into a new brush
					// here.
					case "col":
						LineBrush = new SolidColorBrush(ColorHelper.FromRgba32(info.GetInt32(entry.Name)));
						break;
				}
			}
		}

		/// <summary>
		/// Gets the simple line that this class wraps.
		/// </summary>
		protected SimpleLine Line
		{
			get { return _line; }
		}

		/// <summary>
		/// Gets or sets the Plotter2D this line is placed on.
		/// </summary>
		protected Plotter2D Plotter
		{
			get { return _plotter; }
			set
			{
				if (_plotter == value)
					return;

				// Both the line and its label panel are removed and the viewport handlers unhooked
				// before switching, so a line is never left on two plotters or updating from an
				// old one.
				if (_plotter != null)
				{
					_plotter.Children.Remove(_line);
					_plotter.Children.Remove(_panel);

					_plotter.Viewport.PropertyChanged -= Viewport_PropertyChanged;
					_plotter.Viewport.ContentBoundsChanged -= Viewport_SizeChanged;
				}

				_plotter = value;

				if (value != null)
				{
					_plotter.Children.Add(_line);
					_plotter.Children.Add(_panel);

					_plotter.Viewport.PropertyChanged += Viewport_PropertyChanged;
					_plotter.Viewport.ContentBoundsChanged += Viewport_SizeChanged;
					// Placement is recomputed at once because the new plotter's transform may
					// differ from the old one.
					UpdateLinePlacement();
					UpdateLabelPlacement();
				}
			}
		}

		/// <summary>
		/// Gets or sets a display label that will appear on the line when user toggles its 
		/// label.
		/// </summary>
		public string DisplayLabel
		{
			get
			{
				// A blank or whitespace label falls back to the default, which is the line's Name
				// unless overridden.
				if (string.IsNullOrWhiteSpace(_displayLabel))
					return DefaultDisplayLabel;

				return _displayLabel;
			}
			set
			{
				// Comparing the raw field, not the getter, means setting the default text
				// explicitly still stores it.
				if (_displayLabel.Equals(value))
					return;

				_displayLabel = value;
				UpdateLabelText();

				UpdateLabelPlacement();

				OnPropertyChanged("DisplayLabel");
			}
		}

		/// <summary>
		/// Gets the full label, which identifies the line, associated with this line.
		/// </summary>
		public string FullLabel
		{
			get
			{
				// When no full label is produced, the display label is shown instead.
				if (string.IsNullOrWhiteSpace(_fullLabel))
					return DisplayLabel;

				return _fullLabel;
			}
			private set
			{
				if (_fullLabel.Equals(value))
					return;

				_fullLabel = value;

				OnPropertyChanged("FullLabel");
			}
		}

		/// <summary>
		/// Gets a value indicating whether this line can be dragged by mouse or not.
		/// </summary>
		protected virtual bool CanDrag
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the display label that will be shown when the user has not specified anything
		/// as a display label. If user later specifies the display label, then this value will
		/// be replaced.
		/// </summary>
		protected virtual string DefaultDisplayLabel
		{
			get { return this.Name; }
		}

		/// <summary>
		/// Gets or sets the thickness of the line.
		/// </summary>
		public double Thickness
		{
			get { return _thickness; }
			set
			{
				if (_thickness == value)
					return;

				_thickness = value;
				OnPropertyChanged("Thickness");

				// The label sits Thickness away from the line, so a thickness change moves it.
				UpdateLabelPlacement();
			}
		}
		
		/// <summary>
		/// Gets or sets the color of the line.
		/// </summary>
		public SolidColorBrush LineBrush
		{
			get { return GetBrush(); }
			set
			{
				// Only the colour is compared, so assigning a different brush with the same colour
				// is ignored; a null value throws here.
				if (_lineBrush != null && _lineBrush.Color == value.Color)
					return;

				_lineBrush = value;
				OnPropertyChanged("LineBrush");
			}
		}

		/// <summary>
		/// Gets or sets the position of the label of this line.
		/// </summary>
		public GraphLineLabelPosition LabelPosition
		{
			get { return _labelPosition; }
			set
			{
				if (_labelPosition.Equals(value))
					return;

				_labelPosition = value;
				OnPropertyChanged("LabelPosition");
				UpdateLabelPlacement();
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this line is visible on the graph,
		/// controlled by user.
		/// </summary>
		public bool IsUserVisible
		{
			get { return _isUserVisible; }
			set
			{
				if (_isUserVisible == value)
					return;

				_isUserVisible = value;
				OnPropertyChanged("IsUserVisible");

				// IsVisible follows IsUserVisible in this class, so bindings to IsVisible are told
				// to refresh too.
				OnPropertyChanged("IsVisible");
				UpdateLabelPlacement();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the label of this line is shown on the graph,
		/// toggled by user.
		/// </summary>
		public bool IsLabelUserVisible
		{
			get { return _isLabelUserVisible; }
			set
			{
				if (_isLabelUserVisible.Equals(value))
					return;

				_isLabelUserVisible = value;
				OnPropertyChanged("IsLabelUserVisible");
				UpdateLabelText();

				UpdateLabelPlacement();
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this line is visible on the grph or not.
		/// </summary>
		public virtual bool IsVisible
		{
			get { return _isUserVisible; }
		}

		#endregion

		/// <summary>
		/// Gets the color of this line.
		/// </summary>
		/// <returns>SolidColorBrush instance that specifies the color of this line.</returns>
		protected virtual SolidColorBrush GetBrush()
		{
			return _lineBrush;
		}

		/// <summary>
		/// Calls the functionality that will recalculate the placement of the line
		/// based on some user-defined scale.
		/// </summary>
		protected void UpdateLinePlacement()
		{
			_line.Value = GetNormalizedValue();
		}

		/// <summary>
		/// Updates the label's text to whatever depends on the line it is describing.
		/// </summary>
		protected void UpdateLabelText()
		{
			FullLabel = GetFullLabel();
			// The label is hidden when it would be empty or the user switched it off; placement is
			// then skipped because it only runs for a visible label.
			if ((string.IsNullOrWhiteSpace(FullLabel)) || (IsLabelUserVisible == false))
				_labelBlock.Visibility = Visibility.Hidden;
			else
			{
				_labelBlock.Visibility = Visibility.Visible;

				// we need this to properly obtain the actual (rendered) height of the label.
				_labelBlock.UpdateLayout();
			}
		}

		/// <summary>
		/// Updates the placement of the label that belongs to this line
		/// on the graph.
		/// </summary>
		protected void UpdateLabelPlacement()
		{
			// Placement needs an attached report, a plotter and a visible line and label;
			// otherwise the label keeps its last position.
			if (_report != null && Plotter != null && IsVisible && _labelBlock.Visibility == Visibility.Visible)
			{
				// to update the label's width and height properly
				_labelBlock.UpdateLayout();

				var viewport = Plotter.Transform.ViewportRect;

				Point screenPt, newPt;
				// The default label position places the label on the negative side of the line
				// (polarity -1); every other position uses +1.
				int polarity = LabelPosition == default(GraphLineLabelPosition) ? -1 : 1;
				if (Orientation == Orientation.Horizontal)
				{
					// A horizontal line's label is anchored at the left edge of the visible area.
					// With a 60 px wide, 20 px high label and stroke 2, the centre is 30 px right
					// and 10 + 2 = 12 px above or below the line in screen space.
					screenPt = Plotter.Transform.DataToScreen(new Point(viewport.XMin, _line.Value));
					newPt = new Point(screenPt.X + _labelBlock.ActualWidth / 2,
						screenPt.Y + polarity * (_labelBlock.ActualHeight / 2) + polarity * _line.StrokeThickness);
				}
				else
				{
					// A vertical line's label is anchored at the bottom of the visible area;
					// because the block is rotated -90° about its lower-left corner, its height
					// becomes its horizontal extent.
					screenPt = Plotter.Transform.DataToScreen(new Point(_line.Value, viewport.YMin));
					// For BottomRight the rotated label is shifted right by its own height so it
					// clears the line.
					var labelBlockSize = LabelPosition == GraphLineLabelPosition.BottomRight ? _labelBlock.ActualHeight : 0;
					newPt = new Point(screenPt.X + _labelBlock.ActualWidth / 2 + labelBlockSize + polarity * _line.StrokeThickness,
						screenPt.Y - (_labelBlock.ActualHeight / 2));
				}

				// The offset is computed in screen pixels and converted back to data coordinates,
				// because the viewport panel positions children in data space.
				var newDp = Plotter.Transform.ScreenToData(newPt);

				ViewportPanel.SetX(_labelBlock, newDp.X);
				ViewportPanel.SetY(_labelBlock, newDp.Y);
			}
		}

		/// <summary>
		/// Sets the default parameters for the line.
		/// </summary>
		void SetDefaults()
		{
			if (Orientation == Orientation.Horizontal)
				_line = new HorizontalLine();
			else
				_line = new VerticalLine();

			_line.CanDrag = CanDrag;
			_line.SetBinding(SimpleLine.StrokeProperty, new CultureAwareBinding("LineBrush") { Source = this });
			// The line and its label panel both hide through the IsVisible binding, so an override
			// of IsVisible controls both.
			_line.SetBinding(SimpleLine.VisibilityProperty, new CultureAwareBinding("IsVisible") { Source = this, Converter = new BooleanToVisibilityConverter() });
			_line.SetBinding(SimpleLine.StrokeThicknessProperty, new CultureAwareBinding("Thickness") { Source = this });

			_labelBlock = new TextBlock() { Padding = new Thickness(5, 2, 5, 2), FontWeight = FontWeights.DemiBold };
			
			if (Orientation == Orientation.Vertical)
			{
				// Vertical lines carry a rotated label that reads bottom to top.
				_labelBlock.RenderTransform = new RotateTransform(-90);
				_labelBlock.RenderTransformOrigin = new Point(0, 1);
			}
			
			_labelBlock.SetBinding(TextBlock.ForegroundProperty, new CultureAwareBinding("LineBrush") { Source = this });
			_labelBlock.SetBinding(TextBlock.TextProperty, new CultureAwareBinding("FullLabel") { Source = this });
			// The label background uses the line colour at partial opacity while the text uses the
			// full colour.
			_labelBlock.SetBinding(TextBlock.BackgroundProperty, new CultureAwareBinding("LineBrush") { Source = this, Converter = BrushToOpaqueBrushConverter.Instance, ConverterParameter = LABELBG_OPACITY });

			_panel = new ViewportHostPanel();
			_panel.SetBinding(ViewportHostPanel.VisibilityProperty, new CultureAwareBinding("IsVisible") { Source = this, Converter = new BooleanToVisibilityConverter() });
			// The panel is put into batch-add mode before the label is added.
			_panel.BeginBatchAdd();
			_panel.Children.Add(_labelBlock);
		}

		/// <summary>
		/// Called when the value of the line changes while the line is being dragged.
		/// </summary>
		/// <param name="sender">Object whose event is raised.</param>
		/// <param name="e">EventArgs that accompanies this event.</param>
		protected void OnLineValueChanged(object sender, EventArgs e)
		{
			// Only value changes made by dragging are processed; values set in code, including by
			// UpdateLinePlacement, return here.
			if (_line.IsDragging == false)
				return;

			// The handler is detached while the derived class processes the value and the line is
			// repositioned, so the reposition does not re-enter this method.
			DependencyPropertyDescriptor.FromProperty(SimpleLine.ValueProperty, typeof(SimpleLine))
				.RemoveValueChanged(_line, OnLineValueChanged);

			ProcessLineValue(_line.Value);

			UpdateLabelText();
			// The line is snapped back to the value derived from the processed user value.
			UpdateLinePlacement();
			UpdateLabelPlacement();

			DependencyPropertyDescriptor.FromProperty(SimpleLine.ValueProperty, typeof(SimpleLine))
				.AddValueChanged(_line, OnLineValueChanged);
		}

		/// <summary>
		/// Called when the size of the plotter's content bounds changes.
		/// </summary>
		/// <param name="sender">Object whose event is raised.</param>
		/// <param name="e">EventArgs that accompanies this event.</param>
		void Viewport_SizeChanged(object sender, EventArgs e)
		{
			UpdateLabelPlacement();
		}

		/// <summary>
		/// Called when a viewport property has changed.
		/// </summary>
		/// <param name="sender">Object whose event is raised.</param>
		/// <param name="e">ExtendedPropertyChangedEventArgs that contains the event data.</param>
		void Viewport_PropertyChanged(object sender, ExtendedPropertyChangedEventArgs e)
		{
			// Only transform and visible-area changes can move the label.
			if (e.PropertyName.Equals("Transform") ||
				e.PropertyName.Equals("Visible"))
			{
				UpdateLabelPlacement();
			}
		}

		/// <summary>
		/// Refreshes this line on its plotter.
		/// </summary>
		public virtual void Refresh()
		{
			UpdateLabelText();
			UpdateLabelPlacement();
		}

		#region ToString

		/// <summary>
		/// Returns this object as a string.
		/// </summary>
		/// <returns>Name of this line.</returns>
		public override string ToString()
		{
			return Name;
		}
		#endregion


		#region IReportElement<MTGraph> Members

		/// <summary>
		/// Called when this line is attached to the graph.
		/// </summary>
		/// <param name="report">Graph that this object is attached to.</param>
		public void OnReportAttached(MTGraph report)
		{
			_report = report;
			OnPropertyChanged("Report");
			// Setting Plotter adds the line and label to the chart; the z-index then keeps them
			// above items with a lower index.
			Plotter = report.Chart;

			Panel.SetZIndex(_line, 50);
			Panel.SetZIndex(_panel, 50);

			// The value-change handler is attached only while attached to a report and removed
			// again in OnReportDetached.
			DependencyPropertyDescriptor.FromProperty(SimpleLine.ValueProperty, typeof(SimpleLine))
				.AddValueChanged(_line, OnLineValueChanged);

			// Derived setup runs before the label text and positions are computed, so they can use
			// what it prepares.
			ProcessReportAttached();

			UpdateLabelText();
			UpdateLinePlacement();
			UpdateLabelPlacement();

			OnPropertyChanged("IsVisible");
		}

		/// <summary>
		/// Process any other thing desired 
		/// when this line is attached to its graph in OnReportAttached.
		/// </summary>
		protected virtual void ProcessReportAttached()
		{

		}

		/// <summary>
		/// Called when this line is detached from the graph.
		/// </summary>
		/// <param name="report">Graph that this object is attached to.</param>
		public void OnReportDetached(MTGraph report)
		{
			ProcessReportDetached();

			DependencyPropertyDescriptor.FromProperty(SimpleLine.ValueProperty, typeof(SimpleLine))
				.RemoveValueChanged(_line, OnLineValueChanged);

			// Clearing Plotter removes the line and label from the chart and unhooks the viewport
			// handlers.
			Plotter = null;
			_report = null;
		}

		/// <summary>
		/// Process any other thing desired 
		/// when this line is detached from its graph in OnReportDetached.
		/// </summary>
		protected virtual void ProcessReportDetached()
		{

		}


		/// <summary>
		/// Gets the report instance this line object is attached to.
		/// </summary>
		public MTGraph Report
		{
			get { return _report; }
		}
		
		#endregion

		#region ISerializable Members

		/// <summary>
		/// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize
		/// the target object.
		/// </summary>
		/// <param name="info">System.Runtime.Serialization.SerializationInfo to populate with data.</param>
		/// <param name="context">System.Runtime.Serialization.StreamingContext for the serialization.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The raw display label is saved, so an unset label stays unset and keeps following
			// the default on load.
			info.AddValue("dl", _displayLabel);
			if (_labelPosition != 0)
				info.AddValue("lp", _labelPosition);
			info.AddValue("Thickness", _thickness);
			info.AddValue("IsUserVisible", IsUserVisible);
			info.AddValue("col", ColorHelper.ToRgba32(_lineBrush.Color));
		}
		#endregion


		#region IComparable<GraphLine> Members

		/// <summary>
		/// Compares this line with another line, and returns the comparison result.
		/// </summary>
		/// <param name="other">Line to compare this line with.</param>
		/// <returns>Less than 0 if this line is less than other. 
		/// Equal to 0 if this line equals to other.
		/// Greater than 0 if this line is greater than other.</returns>
		public int CompareTo(GraphLine other)
		{
			// A null other sorts after this line.
			if (other == null)
				return -1;

			// Lines are ordered by Name using the current culture's string comparison.
			return this.Name.CompareTo(other.Name);
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Compares this line with another line, and returns the comparison result.
		/// </summary>
		/// <param name="obj">Line to compare this line with.</param>
		/// <returns>Less than 0 if this line is less than other. 
		/// Equal to 0 if this line equals to other.
		/// Greater than 0 if this line is greater than other.</returns>
		public virtual int CompareTo(object obj)
		{
			return CompareTo(obj as GraphLine);
		}

		#endregion
	}

	/// <summary>
	/// Represents data associated with a graph range change.
	/// </summary>
	public class GraphRangeChangedEventArgs : EventArgs
	{
		public GraphRangeChangedEventArgs(Unit unit)
		{
			Unit = unit;
		}

		/// <summary>
		/// The unit associated with this range change.
		/// </summary>
		Unit _unit;
		/// <summary>
		/// Gets the unit associated with this range change.
		/// </summary>
		public Unit Unit
		{
			get { return _unit; }
			private set { _unit = value; }
		}
	}
}
