using System.Windows.Controls;
using System.Windows;

namespace LORRIRIA.Realtime
{
    public partial class AlarmTriggeredTemplate : UserControl
    {
    }
}
