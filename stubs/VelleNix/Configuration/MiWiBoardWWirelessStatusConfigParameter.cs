// Stand-in for VelleNix.Configuration.MiWiBoardWWirelessStatusConfigParameter (the VelleNix device
// SDK, not available): the wireless status setting of a MiWi board.
namespace VelleNix.Configuration
{
    public class MiWiBoardWWirelessStatusConfigParameter
    {
    }
}
