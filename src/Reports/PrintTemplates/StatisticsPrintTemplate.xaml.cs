/*
 * Code-behind for a user control used as a statistics print template; the constructor only loads
 * its XAML layout.
 */
using ActiproSoftware.Windows.Controls.DataGrid;
using LORRIRIA.Reports;
using System.Windows.Controls;
using LORRIRIA.Properties;

namespace LORRIRIA.Reports.PrintTemplates
{
	/// <summary>
	/// Interaction logic for StatisticsPrintTemplate.xaml
	/// </summary>
	public partial class StatisticsPrintTemplate : UserControl
	{
        public StatisticsPrintTemplate()
		{
			this.InitializeComponent();
		}

       
	}
}
