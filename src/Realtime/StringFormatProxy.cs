namespace LORRIRIA.Realtime
{
    /// <summary>
    /// The report's StringFormatProxy under the name the alarm templates' XAML gives it.
    /// </summary>
    public class StringFormatProxy : Reports.StringFormatProxy
    {
    }
}
