/*
 * Keeps a list of engineering unit models for a wizard step through a plain get/set method pair.
 */
using System.Collections.Generic;
using LORRIRIA.Wizards;

/// <summary>
/// Wizard model holding the engineering units.
/// </summary>
internal sealed class WizardEngineeringUnitsModel : WizardInfoModel
{
    /// <summary>
    /// Null until SetEngineeringUnits runs. The list is stored and returned by reference, so
    /// callers share it.
    /// </summary>
    private List<EngineeringUnitModel> _engineeringUnits;

    internal List<EngineeringUnitModel> GetEngineeringUnits()
    {
        return _engineeringUnits;
    }

    internal void SetEngineeringUnits(List<EngineeringUnitModel> engineeringUnits)
    {
        _engineeringUnits = engineeringUnits;
    }
}
