using System.Windows.Controls;
using VelleNix.Cloud;
using LORRIRIA.Properties;

namespace LORRIRIA.PreferenceUI
{
    /// <summary>
    /// Interaction logic for MTCloudAccountDetails.xaml
    /// </summary>
    public partial class MTCloudAccountDetails : UserControl
    {
        /// <summary>
        /// Create an instance of the <see cref="MTCloudAccountDetails"/> class.
        /// </summary>
        public MTCloudAccountDetails()
        {
            // The content comes from the XAML only; this code sets no data context.
            InitializeComponent();
        }
    }
}
