/*
 * Holds the value, brush and thickness of a marker line. A setter raises a property-change
 * notification only when it actually changes its field.
 */
using System;
using System.Windows.Media;

/// <summary>
/// Describes a marker line with its value, brush and thickness.
/// </summary>
internal sealed class SelectionMarker : MTCommon.NotifyPropertyChangedBase
{
    #region Fields (3) 

    private double _value;
    private Brush _brush;
    private double _thickness;

    #endregion Fields 

    #region Properties (3) 

    public double Value
    {
        get { return _value; }
        set
        {
            // Equal values return early without notifying. Since NaN never equals itself,
            // assigning NaN notifies every time.
            if (value == _value)
                return;
            _value = value;
            // Each change of Value is also written to the console before the notification.
            Console.WriteLine(StringLookup.A(1974610510) + Value.ToString());
            base.OnPropertyChanged(StringLookup.A(1974720265));
        }
    }

    public Brush Brush
    {
        get { return _brush; }
        set
        {
            if (value == _brush)
                return;
            _brush = value;
            base.OnPropertyChanged(StringLookup.A(1974610513));
        }
    }

    public double Thickness
    {
        get { return _thickness; }
        set
        {
            if (value == _thickness)
                return;
            _thickness = value;
            base.OnPropertyChanged(StringLookup.A(1974688743));
        }
    }

    #endregion Properties 
}
