using System.Windows.Controls;

namespace LORRIRIA.PreferenceUI.UI
{
    /// <summary>
    /// Interaction logic for MiWiManagerUC.xaml
    /// </summary>
    public partial class MiWIManagerUC : UserControl
    {
        /// <summary>
        /// The view for MiWiManagerVM; its content comes from the XAML.
        /// </summary>
        public MiWIManagerUC()
        {
            InitializeComponent();
        }
    }
}
