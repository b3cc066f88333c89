using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Where a report is stored while it is saved or loaded: parts that refer to a view store it
    /// there once and keep its number.
    /// </summary>
    public interface ISerializerDestination
    {
        /// <summary>Stores the view, once, and gives its number.</summary>
        long StoreObject(ViewStateBase view);

        /// <summary>The view stored under the number.</summary>
        ViewStateBase FetchDSVS(long number);
    }
}
