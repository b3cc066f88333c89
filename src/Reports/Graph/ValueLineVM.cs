using System.Collections.Generic;
using MTControls.ViewModels;
using LORRIRIA.Properties;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Handles the management of a value line.
    /// </summary>
    public abstract class ValueLineVM : ViewModelBase<ValueLine>
    {
        /// <summary>
        /// Only top and bottom positions are offered, keyed to TopLeft and BottomRight.
        /// </summary>
        private readonly Dictionary<GraphLineLabelPosition, string> _positionDisplayOptions = new Dictionary<GraphLineLabelPosition, string>()
        {
            { GraphLineLabelPosition.TopLeft, Resources.Top},
            { GraphLineLabelPosition.BottomRight, Resources.Bottom}
        };
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueLineVM" /> class.
        /// </summary>
        /// <param name="item"></param>
        public ValueLineVM(ValueLine item) : base (item)
        {
        }

        public Dictionary<GraphLineLabelPosition, string> PositionDisplayOptions
        {
            get { return _positionDisplayOptions; }
        }

        /// <summary>
        /// Returns the full label of the value line.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The view model is shown by the line's full label, that is, the value with its unit.
            return base.Item.FullLabel;
        }
    }
}
