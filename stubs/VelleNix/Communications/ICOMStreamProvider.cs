// Stand-in for VelleNix.Communications.ICOMStreamProvider (the VelleNix device SDK, not
// available): a source of connections to loggers.
namespace VelleNix.Communications
{
    public interface ICOMStreamProvider
    {
    }
}
