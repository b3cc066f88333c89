using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MTCommon.Extensions;
using VelleNix;
using VelleNix.Units;

namespace LORRIRIA
{
    /// <summary>
    /// The user's choices for one type of unit: the unit to show it in, the scale of its graph
    /// axis and its line colour.
    /// </summary>
    public class UnitPreference
    {
        public UnitPreference(UnitType unitType)
        {
            UnitType = unitType;
            Name = unitType.GetDescription();
            Subitems = Unit.AllUnits.Where(u => u.Type == unitType).Cast<object>().ToList();
            Max = 100;
            // Lines start in the colour of the type's units.
            Unit first = Subitems.OfType<Unit>().FirstOrDefault();
            System.Drawing.Color color = first == null ? System.Drawing.Color.Black : first.Color;
            Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
        }

        public UnitType UnitType { get; private set; }

        public string Name { get; set; }

        /// <summary>The units of the type to choose from.</summary>
        public List<object> Subitems { get; private set; }

        /// <summary>The place of the chosen unit among the subitems.</summary>
        public int PrefIndex { get; set; }

        /// <summary>Whether a graph scales the type's axis from Min to Max.</summary>
        public bool ApplyScale { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }

        /// <summary>The colour lines of the type are drawn in.</summary>
        public SolidColorBrush Color { get; set; }

        /// <summary>The chosen unit; none when the choice is not a unit.</summary>
        public Unit GetUnit()
        {
            return PrefIndex.IsValidArrayIndex(Subitems.Count) ? Subitems[PrefIndex] as Unit : null;
        }
    }
}
