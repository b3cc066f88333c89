// Stand-in for VelleNix.IHaveDatabaseKey (the VelleNix device SDK, not available): something
// stored in a database under a key.
namespace VelleNix
{
    public interface IHaveDatabaseKey
    {
        long DatabaseKey { get; set; }
    }
}
