using LORRIRIA.Reports;
using System.Windows.Controls;

namespace LORRIRIA.Reports.PrintTemplates
{
	/// <summary>
	/// Interaction logic for SignaturePanel.xaml
	/// </summary>
	public partial class SignaturePanel : UserControl
	{
		/// <summary>
		/// Only builds the XAML layout; the panel's state comes from a SignaturePanelVM set as its
		/// data context.
		/// </summary>
		public SignaturePanel()
		{
			this.InitializeComponent();
		}
	}
}
