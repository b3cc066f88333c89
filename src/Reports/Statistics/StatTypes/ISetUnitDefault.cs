using VelleNix.Units;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// A statistic that takes the unit of the report's channels when it is added.
    /// </summary>
    public interface ISetUnitDefault
    {
        void SetUnitDefault(Unit toSet);
    }
}
