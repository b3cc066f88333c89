namespace LORRIRIA.Reports
{
    /// <summary>
    /// A text kept as a window resource.
    /// </summary>
    public class StringFormatProxy
    {
    }
}
