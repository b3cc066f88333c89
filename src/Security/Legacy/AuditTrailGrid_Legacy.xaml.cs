using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LORRIRIA.Printing;
using LORRIRIA.Security;
using LORRIRIA.Security.Audit;
using LORRIRIA.Properties;
using MTCommon.Extensions;

namespace LORRIRIA.Security.Legacy
{
	/// <summary>
	/// Represents a user control containining a grid of audit trail entries.
	/// </summary>
	public partial class AuditTrailGrid : UserControl
	{
        /// <summary>
        /// Lists the audit trail's entries, newest first.
        /// </summary>
        public AuditTrailGrid()
		{
            InitializeComponent();
            using (var audit = new AuditTrailEntities())
                grid.ItemsSource = audit.AuditTrailEntries.OrderByDescending(entry => entry.Timestamp).ToList();
		} // end constructor

        /// <summary>Prints the entries in the grid's order on the paper chosen in the print dialog.</summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            var options = new PrintOptions();
            var dialog = new PrintDialog { PrintTicket = options.PrintTicket };
            if (dialog.ShowDialog() != true)
                return;
            using (var paginator = new AuditTrailPaginator(PrintHelper.GetPrintSize(dialog.PrintTicket), options.Margin, new AuditTrailPrintSource(grid)))
                dialog.PrintDocument(paginator, Properties.Resources.AuditTrail);
        }
	} // end Grid class

    /// <summary>An audit trail entry's stored time (UTC, as binary) as its local date and time.</summary>
    public sealed class AuditTrailTimeConverter : IValueConverter
    {
        public static AuditTrailTimeConverter Instance { get; } = new AuditTrailTimeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return LongDateConverter.Instance.Convert(((long)value).FromUTCBinary(), targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
} // end namespace
