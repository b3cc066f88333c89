/*
 * Gives five partial view-model classes their constructors, each passing its Directory and parent
 * DirectoryViewModel unchanged to its base class and adding nothing else.
 */
using LORRIRIA.Database;

namespace LORRIRIA.DirectoryClasses
{
    public partial class DSHiddenRootDirectoryViewModel
    {
        /// <summary>
        /// All setup happens in the base constructor, and this class keeps no state of its own
        /// here, so the same holds for the four constructors below.
        /// </summary>
        public DSHiddenRootDirectoryViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
        }
    }

    public partial class DSRecycleDirectoryViewModel
    {
        public DSRecycleDirectoryViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
        }
    }

    public partial class DSSearchResultsViewModel
    {
        public DSSearchResultsViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
        }
    }

    public partial class RPTRecycleDirectoryViewModel
    {
        public RPTRecycleDirectoryViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
        }
    }

    public partial class RPTSearchResultsViewModel
    {
        public RPTSearchResultsViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
        }
    }
}
