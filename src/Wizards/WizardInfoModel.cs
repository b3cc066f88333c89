using MTCommon;

namespace LORRIRIA.Wizards
{
    /// <summary>
    /// What a wizard as a whole works on; a wizard hands it to its pages through its Tag.
    /// </summary>
    public abstract class WizardInfoModel : NotifyPropertyChangedBase
    {
    }
}
