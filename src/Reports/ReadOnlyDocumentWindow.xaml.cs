using ActiproSoftware.Windows.Controls.Docking;

namespace LORRIRIA.Reports
{
	/// <summary>
	/// Interaction logic for ReadOnlyDocumentWindow.xaml
	/// </summary>
	public partial class ReadOnlyDocumentWindow : DocumentWindow
	{
		/// <summary>
		/// Only builds the XAML layout; any read-only behaviour comes from the XAML and the hosting
		/// code.
		/// </summary>
		public ReadOnlyDocumentWindow()
		{
			InitializeComponent();
		}
	}
}
