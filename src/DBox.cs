namespace LORRIRIA
{
    /// <summary>
    /// A value in a box, so that lists can share it and see it change.
    /// </summary>
    public class DBox
    {
        public DBox(double value)
        {
            Value = value;
        }

        public double Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
