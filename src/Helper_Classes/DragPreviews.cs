using System.Windows.Media;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A drop target that says what dropping there does, e.g. "Move to Folder A".
    /// </summary>
    public interface IAcceptDragPreviews
    {
        string PreviewText { get; }
    }

    /// <summary>
    /// A dragged item's picture and name, shown while it is dragged.
    /// </summary>
    public interface IDragPreviewImage
    {
        ImageSource PreviewImage { get; }

        string PreviewName { get; }
    }
}
