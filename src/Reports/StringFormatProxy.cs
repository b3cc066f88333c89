namespace LORRIRIA.Reports
{
    /// <summary>
    /// A text made of the value it is given, kept as a window resource.
    /// </summary>
    public class StringFormatProxy
    {
        public object Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0}", Value);
        }
    }
}
