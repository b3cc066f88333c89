// Stand-in for VelleNix.AssemblyReferenceDummy (the VelleNix device SDK, not available): a type
// named to find the SDK's assembly.
namespace VelleNix
{
    public class AssemblyReferenceDummy
    {
    }
}
