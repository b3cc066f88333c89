namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// A tree node that stands for a report collection file.
    /// </summary>
    public interface ICollectionViewModel
    {
    }
}
