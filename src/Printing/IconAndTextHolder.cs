using MTCommon;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// A choice of a print option as it is listed: its text, e.g. "Landscape".
    /// </summary>
    public abstract class IconAndTextHolder : NotifyPropertyChangedBase
    {
        public string Text { get; set; }
    }
}
