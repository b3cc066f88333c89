using System.Windows;
using System.Windows.Controls;
using LORRIRIA.Security;
using LORRIRIA.Properties;

namespace LORRIRIA.Security.Legacy
{
	/// <summary>
	/// Represents a user control containining a grid of audit trail entries.
	/// </summary>
	public partial class AuditTrailGrid : UserControl
	{
        /// <summary>
        /// The XAML defines no content, so this control renders as an empty area.
        /// </summary>
        public AuditTrailGrid()
		{
            InitializeComponent();
		} // end constructor
	} // end Grid class
} // end namespace
