/*
 * Code-behind for a user control whose only work is loading its XAML-defined content when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Grid;

namespace LORRIRIA.Security
{
    /// <summary>
    /// Interaction logic for AuditTrailTemplate.xaml
    /// </summary>
    public partial class AuditTrailTemplate : UserControl
    {
        public AuditTrailTemplate()
        {
            this.InitializeComponent();
        }
    }
}
