using System.Windows.Controls;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Interaction logic for ValueLinePropertyPanel.xaml
    /// </summary>
    public partial class ValueLinePropertyPanel : UserControl
    {
    }
}
