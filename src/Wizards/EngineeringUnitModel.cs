namespace LORRIRIA.Wizards
{
    /// <summary>
    /// An engineering unit as the engineering units wizard defines it.
    /// </summary>
    public class EngineeringUnitModel
    {
    }
}
