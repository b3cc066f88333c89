/*
 * Three WPF adorners. ControlAdorner shows one hosted control in the adorner layer, 20 units below
 * the adorned element's top. KeyedControlAdorner adds a stored key to that. CornerMarkerAdorner
 * paints a red 5×5 square in each corner. The Child setter of ControlAdorner manages the control's
 * membership in the visual tree, and layout reaches the control only through the overrides.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

#region Class ControlAdorner

/// <summary>
/// Adorner that hosts a single control below the top edge of the adorned element.
/// </summary>
internal class ControlAdorner : Adorner
{
    private Control _child;

    public ControlAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }

    /// <summary>
    /// Always reports one child, so Child must be set before the layout system lists or measures
    /// it.
    /// </summary>
    protected override int VisualChildrenCount
    {
        get { return 1; }
    }

    protected override Visual GetVisualChild(int index)
    {
        if (index != 0)
            throw new ArgumentOutOfRangeException();
        return _child;
    }

    public Control Child
    {
        get { return _child; }
        set
        {
            // The old control is detached first because a visual can have only one visual parent.
            if (_child != null)
            {
                RemoveVisualChild(_child);
            }
            _child = value;
            if (_child != null)
            {
                AddVisualChild(_child);
            }
        }
    }

    protected override Size MeasureOverride(Size constraint)
    {
        _child.Measure(constraint);
        return _child.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // The child gets the full final size but is moved 20 units down, so it is drawn below the
        // adorned element's top edge.
        _child.Arrange(new Rect(new Point(0d, 20d), finalSize));
        return new Size(_child.ActualWidth, _child.ActualHeight);
    }
}

#endregion Class ControlAdorner

#region Class CornerMarkerAdorner

/// <summary>
/// Draws a small red square in each corner of the adorned element.
/// </summary>
internal sealed class CornerMarkerAdorner : Adorner
{
    public CornerMarkerAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        // Squares are placed using the adorner's own ActualWidth and ActualHeight. For 100×40,
        // their top-left corners are (0,0), (0,35), (95,0) and (95,35).
        drawingContext.DrawRectangle(Brushes.Red, null, new Rect(0d, 0d, 5d, 5d));
        drawingContext.DrawRectangle(Brushes.Red, null, new Rect(0d, ActualHeight - 5d, 5d, 5d));
        drawingContext.DrawRectangle(Brushes.Red, null, new Rect(ActualWidth - 5d, 0d, 5d, 5d));
        drawingContext.DrawRectangle(Brushes.Red, null, new Rect(ActualWidth - 5d, ActualHeight - 5d, 5d, 5d));
    }
}

#endregion Class CornerMarkerAdorner

#region Class KeyedControlAdorner

/// <summary>
/// Control adorner tagged with a key value.
/// </summary>
internal sealed class KeyedControlAdorner : ControlAdorner
{
    private LORRIRIA.DBox _key;

    public KeyedControlAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }

    /// <summary>
    /// Only a stored value; setting it has no effect on layout or rendering.
    /// </summary>
    public LORRIRIA.DBox Key
    {
        get { return _key; }
        set { _key = value; }
    }
}

#endregion Class KeyedControlAdorner
