/*
 * Two serialization surrogates for DataViewChildrenCollection. The full surrogate stores each
 * child view state through the ISerializerDestination carried in StreamingContext.Context and
 * keeps only the returned long ids. It also writes the collection's date range as a serialized
 * one-item list. Reading fetches the children back by id and reapplies the date range. The
 * time-only surrogate writes and reads just the date range. If the context holds no
 * ISerializerDestination, the cast gives null and the full surrogate throws as soon as a child is
 * stored or fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VelleNix.Units;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.Alarms;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;

#region Class DataViewChildrenSurrogate

internal sealed class DataViewChildrenSurrogate : ISerializationSurrogate
{
    #region Methods (2) 

    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
        LORRIRIA.Reports.DataViewChildrenCollection myView = obj as LORRIRIA.Reports.DataViewChildrenCollection;

        // Each child becomes a long id from the destination; only these ids, not the objects, go
        // into the SerializationInfo.
        long[] mySVSValues = myView.Select(s => (context.Context as ISerializerDestination).StoreObject(s)).ToArray();
        var myDateRanges = new List<DateRangeViewModel>() 
        { 
            myView.DateRangeVM 
        };
        info.AddValue("staticViewStates", mySVSValues);
        info.AddValue("dateranges", LORRIRIA.Helper_Classes.SerializerHelper.SerializeToDB(myDateRanges));
    }

    /// <summary>
    /// obj is ignored: a new collection is built and returned, and that return value becomes the
    /// deserialized object.
    /// </summary>
    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        LORRIRIA.Reports.DataViewChildrenCollection myView = new LORRIRIA.Reports.DataViewChildrenCollection();
        var myDateRanges = new List<DateRangeViewModel>();

        var mySaveInfo = info.GetEnumerator();

        // Entries are matched by name, so their order does not matter. Unknown names are skipped,
        // and a missing entry leaves the empty defaults.
        while (mySaveInfo.MoveNext())
        {
            var myEntry = mySaveInfo.Current;
            switch (myEntry.Name)
            {
                case "staticViewStates":
                    long[] myValues = (long[])info.GetValue("staticViewStates", typeof(long[]));
                    myView.AddMany(myValues.Select(s => (context.Context as ISerializerDestination).FetchDSVS(s)));
                    break;
                case "dateranges":
                    myDateRanges = (List<DateRangeViewModel>)LORRIRIA.Helper_Classes.SerializerHelper.DeserializeFromDB((byte[])info.GetValue("dateranges", typeof(byte[])));
                    break;
            }
        }

        // A null result from DeserializeFromDB skips this block. With several ranges each
        // overwrites the one before, so the last wins, though GetObjectData writes exactly one.
        if (myDateRanges != null)
        {
            foreach (DateRangeViewModel drvm in myDateRanges)
            {
                myView.StartTime = drvm.StartDate;
                myView.EndTime = drvm.EndDate;
                myView.TimeVisibility = drvm.Visible;
            }
        }

        return myView;
    }

    #endregion Methods
}

#endregion Class DataViewChildrenSurrogate

#region Class DataViewChildrenTimeSurrogate

internal sealed class DataViewChildrenTimeSurrogate : ISerializationSurrogate
{
    #region Methods (2) 

    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
        LORRIRIA.Reports.DataViewChildrenCollection myView = obj as LORRIRIA.Reports.DataViewChildrenCollection;

        // Only the date range is written; child view states are not stored.
        var myDateRanges = new List<DateRangeViewModel>() 
        { 
            myView.DateRangeVM 
        };
        info.AddValue("dateranges", LORRIRIA.Helper_Classes.SerializerHelper.SerializeToDB(myDateRanges));
    }

    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        LORRIRIA.Reports.DataViewChildrenCollection myView = new LORRIRIA.Reports.DataViewChildrenCollection();
        var myDateRanges = new List<DateRangeViewModel>();

        var mySaveInfo = info.GetEnumerator();

        while (mySaveInfo.MoveNext())
        {
            // Any staticViewStates entry is ignored here, so a collection saved by the full
            // surrogate comes back without children when read with this one.
            if (mySaveInfo.Current.Name == "dateranges")
            {
                myDateRanges = (List<DateRangeViewModel>)LORRIRIA.Helper_Classes.SerializerHelper.DeserializeFromDB((byte[])info.GetValue("dateranges", typeof(byte[])));
            }
        }

        if (myDateRanges != null)
        {
            foreach (DateRangeViewModel drvm in myDateRanges)
            {
                myView.StartTime = drvm.StartDate;
                myView.EndTime = drvm.EndDate;
                myView.TimeVisibility = drvm.Visible;
            }
        }

        return myView;
    }

    #endregion Methods
}

#endregion Class DataViewChildrenTimeSurrogate
