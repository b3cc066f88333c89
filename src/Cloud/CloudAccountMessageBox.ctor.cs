/*
 * Builds the cloud account message box's controls from its markup.
 */
namespace LORRIRIA.Cloud
{
    public partial class CloudAccountMessageBox
    {
        public CloudAccountMessageBox()
        {
            InitializeComponent();
        }
    }
}
