using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Where a serializer puts the view states an object refers to, so that the object's data
    /// holds only their IDs; handed to the surrogates in the streaming context.
    /// </summary>
    public interface ISerializerDestination
    {
        long StoreObject(ViewStateBase viewState);

        ViewStateBase FetchDSVS(long id);
    }
}
