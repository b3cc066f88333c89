/*
 * Builds the alarm template's visual tree from its XAML when constructed.
 */
namespace LORRIRIA.Realtime
{
    public partial class AlarmTriggeredTemplate
    {
        public AlarmTriggeredTemplate()
        {
            InitializeComponent();
        }
    }
}
