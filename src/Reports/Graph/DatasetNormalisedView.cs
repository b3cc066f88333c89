using System;
using System.Linq;
using LORRIRIA.Reports.DSViewStates;
using MTCommon;
using VelleNix.Units;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// One report view as the graph normalises it: its unit, resolution and range of values, and
    /// the gain and offset of its unit group that map those values onto the plot.
    /// </summary>
    [Serializable]
    public abstract class DatasetNormalisedView : NotifyPropertyChangedBase
    {
        [NonSerialized]
        private GraphDatasetNormaliser.GainOffset _gainOffset;

        protected DatasetNormalisedView(ViewStateBase view)
        {
            View = view;
        }

        /// <summary>The report view plotted.</summary>
        public ViewStateBase View { get; }

        /// <summary>The normaliser reads the unit, resolution and range through this view.</summary>
        public DatasetNormalisedView UnitView
        {
            get { return this; }
        }

        public Unit Unit
        {
            get { return View.Unit; }
        }

        public double Resolution
        {
            get { return View.Resolution; }
        }

        /// <summary>The lowest and highest value in the view's unit; 0 to 0 without values.</summary>
        public Range Range
        {
            get
            {
                var values = View.Values;
                if (values.Count == 0)
                    return new Range(0, 0);
                return new Range(values.Min(v => v.Value), values.Max(v => v.Value));
            }
        }

        /// <summary>The gain and offset of the view's unit group.</summary>
        public GraphDatasetNormaliser.GainOffset GainOffset
        {
            get { return _gainOffset; }
            set { _gainOffset = value; }
        }

        /// <summary>A plotted value back in the view's unit.</summary>
        public double Denormalise(double value)
        {
            return _gainOffset == null ? value : _gainOffset.Denormalise(value);
        }

        /// <summary>A value of the view's unit on the plot's scale.</summary>
        public double Normalise(double value)
        {
            return _gainOffset == null ? value : _gainOffset.Normalise(value);
        }
    }
}
