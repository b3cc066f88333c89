using System;
using System.Collections.Generic;
using System.Linq;
using MTCommon;
using VelleNix.Units;
using VelleNix;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Normalisation class. Each instance of this class is for a different grouping of unit.
    /// These groups are based hierarchy of units and if you can convert between units.
    /// So if you have volatge and current and power, the voltage and current will be a group and 
    /// power will be a seperate group. This class will store a gain and offset that these units should take on. eg normalised_value = (original_value +offset) * gain
    /// It also will listen for when a graphprovider has been changed and will keep itself up to date
    /// </summary>
    public partial class GraphDatasetNormaliser
    {
        public event EventHandler<GraphRangeChangedEventArgs> Changed;

        //Cache the unit that is assigned to a graph provider. Doesnt neccessarily have to be the parent unit of the unit class. But must be in a parent/child association
        private Dictionary<DatasetNormalisedView, Unit> _cachedUnits = new Dictionary<DatasetNormalisedView, Unit>();
        //The parent graph of this normaliser
        private MTGraph _parent;
        /// <summary>
        /// Constructor, set up the parent graph instance
        /// </summary>
        /// <param name="parent"></param>
        public GraphDatasetNormaliser(MTGraph parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Dictionary that stores our gain and offset. Key is a baseunit of a group. ie a dictionary of all the baseunit(but not all the units) used in this plot
        /// </summary>
        private Dictionary<UnitBase, GainOffset> gainOffsetDict = new Dictionary<UnitBase, GainOffset>();

        /// <summary>
        /// An indexer of the gainoffset dictionary
        /// </summary>
        /// <param name="unitKey"></param>
        /// <returns></returns>
        public GainOffset this[UnitBase unitKey]
        {
            get
            {
                // Throws if no series of this unit group is registered. Use TryGetUnit when that
                // can happen.
                return gainOffsetDict[unitKey];
            }
        }

        /// <summary>
        /// Helper function to check to see if the dictionary contains a key for the unit (and its baseunit)
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsUnit(Unit key)
        {
            // Looks up by the unit's base, so any unit convertible within a group finds the same
            // gain and offset.
            return gainOffsetDict.ContainsKey(key.Base);
        }

        /// <summary>
        /// Attemps to get the gain offset from the dictionary of unit group
        /// </summary>
        /// <param name="key"></param>
        /// <param name="gainOffset"></param>
        /// <returns></returns>
        public bool TryGetUnit(Unit key, out GainOffset gainOffset)
        {
            return gainOffsetDict.TryGetValue(key.Base, out gainOffset);
        }


        /// <summary>
        /// Main function - if some class need a gainoffset, it will request it here, as well as register the dataset provider to the normaliser
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public void GetGainOffset(DatasetNormalisedView provider)
        {
            //If the unit group has not yet been added to the dictionary, add it and create a new gainoffset for this unit group, which is initially a 1:1
            //This acts as a sort of register
            if (!gainOffsetDict.ContainsKey(provider.UnitView.Unit.Base))
                gainOffsetDict.Add(provider.UnitView.Unit.Base, new GainOffset(1, 0));
                

            // If the cached units has not that dataset provider registered, then add the dataset provider and its unit 
            if (!_cachedUnits.ContainsKey(provider))
                _cachedUnits.Add(provider, provider.UnitView.Unit);


            //calculate the gainoffset and update the gainoffset classes with the new resolution and range
            UpdateGainOffset(provider.UnitView.Unit, provider);

            //If the cached units dictionary contains that provider, replace the cached unit with the provider's current unit
            if (_cachedUnits.ContainsKey(provider))
            {
                // The cached unit is the one from the previous call. Comparing it with the current
                // unit detects a provider that has moved to another group.
                Unit oldUnit = _cachedUnits[provider];
                _cachedUnits[provider] = provider.UnitView.Unit;

                //If all the providers have now changed to the new unit group, then remove the old unit group from the gainoffset dict
                if (!_cachedUnits.Any(a => a.Value.Base == oldUnit.Base))
                        gainOffsetDict.Remove(oldUnit.Base);
                
                //Else update the old unit group with the new one
                else
                    UpdateGainOffset(oldUnit, null);
            }
        }

        /// <summary>
        /// Internal function for the dataset normaliser, used internally anyway to let providers and the underlying graph know something has changed
        /// </summary>
        /// <param name="unit"></param>
        private void OnChanged(Unit unit)
        {
            if (Changed != null)
                Changed(this, new GraphRangeChangedEventArgs(unit));
        }

        /// <summary>
        /// De registers a dataset provider
        /// </summary>
        /// <param name="provider"></param>
        public void DeRegisterDataGraph(DatasetNormalisedView provider)
        {
            // Stays null when the provider was never registered. Nothing is changed then.
            Unit unit;
            //If the provider was in the cached unit, set this unit, and remove the cached unit
            if (_cachedUnits.TryGetValue(provider, out unit))
                _cachedUnits.Remove(provider);

            if (unit == null)
                return;
            
            //If no other provider contains that unit, remove it from the unit group and gainoffset dict
            if (!_cachedUnits.Any(kvp => kvp.Value.Base == unit.Base))
            {
                // This was the last provider of its group, so the group's gain and offset are
                // removed.
                gainOffsetDict.Remove(unit.Base);
                return;
            }
            
            //Else update the unit in gainoffset dict with the new range derived from the ramining providers
            if (unit != null)
                UpdateGainOffset(unit, null);
        }
        /// <summary>
        /// Updates the gainoffset of the provider
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="provider"></param>
        private void UpdateGainOffset(Unit unit, DatasetNormalisedView provider)
        {
            Console.WriteLine("unit: " + unit?.ToString());
            GainOffset gainOffset;
            //Try and get a entry in the unit group dict
            gainOffsetDict.TryGetValue(unit.Base, out gainOffset);
            
               
            //only if we have a paring unit (gain offset was found) and there is items in the cached units
            if (gainOffset != null && _cachedUnits.Keys.Any(a => a.UnitView.Unit.Base == unit.Base))
            {
                //Ok so this is the function. All dataset providers like logfile graph or report represenation etc reprents a graph_line
                //So they are all updated when the graph is updated - so what you see on screen actually follows what this returns
                //Below we use the dataset providers to recalculate a normalisation factor (gain, offset) based upon the span of each of the graphs (the range)
                //This will then be used to normalise the graph lines to be plotted and fit to screen.
                //But we are also given the MINIMUM RESOLUTION - this varies between files, dependant on the channel
                //So for example. if two files of different resolutions were fit to the same axis
                // FYI - logfile graph line is the actual raw data, representation is the statistically manipulated data - and is ALWAYS above resolution of logfile
                //if you got a logfile graph line with high resolution. it can take on the value 0.0000001 for example
                //if you show another logfile with a less resolution, then the high resolution on the same axis cannot take on a more lower resolution
                //data of 0.000001 for example
                //Therefore - we must see if we have the value of units that is in the unit group with the smallest resolution (least resolving power)
                //we then take this resolution, and set all the dataset providers (each graph line) resolution to that of the minimum resolution
                //Therefore this will then attain a similar range (you see the normalisation is taking place on the start - after the start after a couple baseground offsets
                //it no longer does because theyre the same as each other now). So what is important is the span of the data (range) as well as 
                //the resolution. Normalisation is primarily important for example volts and amps use different units but we wish them to be overlayed each other
                //Therefore thier range and resolution is important - to be recalculated and a new gain,offset calculated based upon the difference between this file 
                //and the other plotted file. This is what is happening.
                gainOffsetDict[unit.Base].CalculateNormalisationCoeffs(GetChildRanges(unit), GetChildMinResolution(unit));
                
                //Set the provider's gainoffset to this new value
                if (provider != null)
                    provider.GainOffset = gainOffsetDict[unit.Base];
                //Call this graphs changed function to be set for the rest of the graph lines through the normaliser
                OnChanged(unit);
            }
        }

        /// <summary>
        /// Function to update the gain offset if the graph range is changed
        /// </summary>
        /// <param name="sender"></param>
        public void GraphRangeChanged(DatasetNormalisedView sender)
        {
            DebugOut.WriteLine("", "Graph range changed: " + sender.UnitView.Unit);
            // No provider is passed, because the provider already holds the shared group instance
            // that is recalculated in place.
            UpdateGainOffset(sender.UnitView.Unit, null);
        }

        /// <summary>
        /// Get the smallest resolution from the group of unit eg if we have m,mm,km only want the smallest of these. 
        /// We check to see this by comparing the base unit - each units have a base unit
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private double GetChildMinResolution(Unit unit)
        {
            //Get the dataset provider that has the matching base unit of the unit passed in
            var units = from a in _cachedUnits.Keys
                        where a.UnitView.Unit.Base == unit.Base
                        select a;

            //Get the resolution and return - this can be the smallest resolution
            return units.Min(a => a.UnitView.Resolution);
        }

        /// <summary>
        /// Returns the smallest gain-scaled resolution of the registered providers
        /// </summary>
        /// <returns></returns>
        public double GetMinResolution()
        {
            if (_cachedUnits.Keys.Count > 0)
                return _cachedUnits.Keys.Min(GetMin);

            return 0;
        }

        private double GetMin(DatasetNormalisedView view)
        {
            if (view.GainOffset != null)
                return view.GainOffset.Gain * view.GainOffset.Resolution;
            else
                return 0;
        }

        /// <summary>
        /// Get the overall ranges of all the dataset providers of the same unit group. So extracting the minimum of these and the maximum of these.
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private Range GetChildRanges(Unit unit)
        {
            var childUnits = from a in _cachedUnits.Keys
                             where a.UnitView.Unit.Base == unit.Base
                             select a;

            var minRange = childUnits.Min(a => a.UnitView.Range.Minimum);
            var maxRange = childUnits.Max(a => a.UnitView.Range.Maximum);

            return new Range(minRange, maxRange);
        }

        /// <summary>
        /// This class calculates the normalised gain and offset based upon the range of data and the resolution. If used then it will be normalised so that two
        /// different sets of data will be overlaid and normalised for our reporting software eg V & A 
        /// </summary>
        public partial class GainOffset
        {
            private const double GAINMAX = 1;
            private double _Offset;
            private double _Gain;
            private double _Resolution;


            /// <summary>
            /// The offset of the datapoint, calculated based upon the range
            /// </summary>
            public double Offset
            {
                get { return _Offset; }
                private set { _Offset = value; }
            }

            //The gain, calculated based upon the range
            public double Gain
            {
                get { return _Gain; }
                private set { _Gain = value; }
            }

            /// <summary>
            /// The resolving resolution of the grouping
            /// </summary>
            public double Resolution
            {
                get { return _Resolution; }
                private set { _Resolution = value; }
            }

            /// <summary>
            /// A function to calculate the gain and offset based on a data range (min/max) and a minimum resolution (the smallest of the resolutions), when comparing.
            /// Imagine graph line 1 has a resolution of 1uV we plotted it. And graph 2 has a resolution of 0.1uV. To compare and overlay the two, the resolutions of both data sets must be the same
            /// Therefore the gain and offset should be calculated based on the *NEW* resolution aswell, so that the gain will be scaled according to the range of the graph.
            /// So in this case, the resuluttion between the graph lines will be different after normalising the data, to the new resolution (gainoffset)
            /// </summary>
            /// <param name="range"></param>
            /// <param name="minResolution"></param>
            public void CalculateNormalisationCoeffs(MTCommon.Range range, double minResolution)
            {
                // The resolution is only stored here. It does not affect the gain or offset.
                Resolution = minResolution;

                // A flat range would divide by zero. Instead the gain stays 1 and the constant
                // value is shifted to 0.
                if (range.ValRange == 0)
                {
                    Gain = 1;
                    Offset = -range.Minimum;
                }
                else
                {
                    Gain = (1 / range.ValRange) * GAINMAX;
                    Offset = (-range.Minimum * GAINMAX);
                }
            }

            /// <summary>
            /// Used to scale the datapoint prior to correct display to user
            /// </summary>
            /// <param name="inVal"></param>
            /// <returns></returns>
            public double Denormalise(double inVal)
            {
                // Inverse of Normalise. For example, with Gain 1/15 and Offset 3, an input of 1
                // gives 15 - 3 = 12.
                return (inVal / Gain) - Offset;
            }

            /// <summary>
            /// Used to normalise the data to be able to overlay -3 and 12, else it is a straight line
            /// </summary>
            /// <param name="inVal"></param>
            /// <returns></returns>
            public double Normalise(double inVal)
            {
                return (inVal + this._Offset) * this._Gain;
            }
        }
    }
}
