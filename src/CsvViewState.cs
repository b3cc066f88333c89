/*
 * Builds a view state from a comma-separated file that the user picks in the constructor. Each
 * line gives one reading value and its timestamp, and they are kept in parallel lists, so entry i
 * of Time belongs to value i. Status, alarms and annotations hold no data of their own, and the
 * unit and preparation hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using VelleNix;
using VelleNix.Units;
using Microsoft.Win32;
using LORRIRIA;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.Alarms;
using LORRIRIA.Reports.DSViewStates;

/// <summary>
/// View state whose readings are loaded from a CSV file chosen by the user.
/// </summary>
internal sealed class CsvViewState : ViewStateBase
{
    #region Fields (4) 

    private IteratorHelper<ReadingStatus> _status;
    private List<DateTime> _time = new List<DateTime>();
    private Dictionary<int, ReadingStatus> _statusValues = new Dictionary<int, ReadingStatus>();
    private IList<AlarmTypes> _alarms = new List<AlarmTypes>();

    #endregion Fields 

    #region Constructors (1) 

    public CsvViewState()
    {
        var dialog = new OpenFileDialog();
        // If the dialog is cancelled, nothing is read: Time stays empty and _values keeps whatever
        // the base class holds.
        if (dialog.ShowDialog().GetValueOrDefault())
        {
            string[] lines = File.ReadAllLines(dialog.FileName);
            var times = new List<DateTime>();
            var values = new List<DBox>();
            foreach (string line in lines)
            {
                // Field 0 is the value and field 1 the timestamp, both parsed with the current
                // culture. A line with no comma, including a blank line, throws
                // IndexOutOfRangeException, and text that cannot be parsed throws FormatException.
                string[] fields = line.Split(new char[] { ',' });
                times.Add(DateTime.Parse(fields[1]));
                values.Add(new DBox(double.Parse(fields[0])));
            }
            _values = new ObservableCollection<DBox>(values);
            _time = times;
        }
        // The format is set whether or not a file was loaded.
        ValueStringFormat = StringLookup.A(1974603837);
    }

    #endregion Constructors 

    #region Properties (4) 

    public override IList<DateTime> Time
    {
        get { return _time; }
    }

    public override IList<ReadingStatus> Status
    {
        get
        {
            if (_status == null)
            {
                // Created once, on first use. It gets the status dictionary, which nothing here
                // fills, and GetSetLength as a delegate rather than a fixed count.
                _status = new IteratorHelper<ReadingStatus>(_statusValues, GetSetLength);
            }
            return _status;
        }
    }

    public override IList<AlarmTypes> Alarms
    {
        get { return _alarms; }
    }

    public override string ChannelHeaderText
    {
        get { return LORRIRIA.Properties.Resources.ChannelHeaderCSV; }
    }

    #endregion Properties 

    #region Methods (5) 

    private int GetSetLength()
    {
        return _values.Count;
    }

    protected override void PrepareValues()
    {
    }

    protected override void OnUnitChanged()
    {
    }

    protected override void GetAnnotations()
    {
    }

    /// <summary>
    /// Any unit is accepted.
    /// </summary>
    protected override bool ValidateUnit(Unit unit)
    {
        return true;
    }

    #endregion Methods 
}
