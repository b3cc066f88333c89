/*
 * Code-behind for a user control used as a print template; its constructor only loads the layout
 * defined in its XAML.
 */
using ActiproSoftware.Windows.Controls.DataGrid;
using System.Windows.Controls;
using LORRIRIA.Helper_Classes;


namespace LORRIRIA.Reports.PrintTemplates
{
	/// <summary>
	/// Interaction logic for ReportPropertiesPrintTemplate.xaml
	/// </summary>
	public partial class ReportPropertiesPrintTemplate : UserControl
	{
        public ReportPropertiesPrintTemplate()
		{
			this.InitializeComponent();
        }
       
	}
}
