namespace LORRIRIA.Reports
{
    /// <summary>
    /// A text made of a format and the value it is filled with, kept as a window resource.
    /// </summary>
    public class StringFormatProxy
    {
        public string Format { get; set; } = "{0}";

        public object Value { get; set; }

        public override string ToString()
        {
            return string.Format(Format, Value);
        }
    }
}
