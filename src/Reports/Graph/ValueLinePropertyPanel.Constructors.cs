/*
 * Builds the value line property panel from its markup.
 */
namespace LORRIRIA.Reports.Graph
{
    public partial class ValueLinePropertyPanel
    {
        public ValueLinePropertyPanel()
        {
            InitializeComponent();
        }
    }
}
