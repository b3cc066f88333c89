/*
 * Builds the alarm acknowledgement window's controls from its markup.
 */
namespace LORRIRIA
{
    public partial class AlarmAcknowledgementWindow
    {
        public AlarmAcknowledgementWindow()
        {
            InitializeComponent();
        }
    }
}
