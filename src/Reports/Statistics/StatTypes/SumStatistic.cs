/*
 * Totals the clipped values for views whose base unit is concentration or none, and returns "--"
 * for any other base or an empty set. Rate units are first converted to their reference quantity
 * unit so the total is an amount, and that unit's label is appended on request.
 */
using VelleNix.Units;
using System;
using System.Linq;
using System.Text;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class SumStatistic : Statistic
    {
        #region Name and Description Resources
        protected override string NameResource
        {
            get
            {
                return "StatTime_Total";
            }
        }

        protected override string DescriptionResource
        {
            get
            {
                return "StatDescr_Total";
            }
        }
        #endregion

        public override object GetResult(ClippedDatasetVM set, bool appendUnit)
        {
            if (set.ViewState.ViewBaseUnit.Base != UnitBase.Concentration && set.ViewState.ViewBaseUnit.Base != UnitBase.None)
                return "--";

            if (set.Values.Count == 0)
                return "--";

            var values = set.Values.Select(a => a.Value);
            Unit quantityUnit;

            if (set.ViewState.Unit is RateUnit)
            {
                quantityUnit = (set.ViewState.Unit as RateUnit).RateReferenceUnit;
                // Each value is converted from the rate unit to its reference unit before summing;
                // the Select only runs when Sum enumerates it.
                values = values.Select(a => set.ViewState.Unit.Convert(a, quantityUnit));
            }
            else
            {
                quantityUnit = set.ViewState.Unit;
            }

            // The total uses plain ToString, not the view's value format.
            var strResult = values.Sum().ToString();
            if (appendUnit)
                strResult += " " + quantityUnit.Label;
            return strResult;
        }
    }
}
