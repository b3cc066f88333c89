using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using LORRIRIA.Printing;
using LORRIRIA.Security.Audit;

namespace LORRIRIA.Security
{
    /// <summary>
    /// Prints audit trail entries on audit trail pages: the subtitle and the date printed above
    /// the entries, the page number below them.
    /// </summary>
    public class AuditTrailPaginator : GridPaginator<AuditTrailEntry>
    {
        public AuditTrailPaginator(Size pageSize, Thickness padding, AuditTrailPrintSource source)
            : base(null, pageSize, padding, source)
        {
        }

        protected override FrameworkElement CreatePageContent(Grid table, int pageNumber)
        {
            var page = new AuditTrailTemplate();
            page.txtSubtitle.Text = Properties.Resources.AuditTrail;
            page.txtDate.Text = DateTime.Now.ToString("F", CultureInfo.CurrentCulture);
            page.GridPanel.Children.Add(table);
            page.FooterText.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.PageFooterFormat, pageNumber + 1, PageCount);
            return page;
        }
    }
}
