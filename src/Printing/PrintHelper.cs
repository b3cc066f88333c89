using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using LORRIRIA.Reports.Grid;

namespace LORRIRIA.Printing
{
    public static class PrintHelper
    {
        /// <summary>
        /// Get size of page in units of 1/96". This method takes
        /// the orientation of the page in account
        /// </summary>
        /// <param name="printTicket">
        /// PrintTicket of a printer.
        /// </param>
        /// <returns>
        /// Vector with width and height of the printing region.
        /// </returns>
        public static Size GetPrintSize(PrintTicket printTicket)
        {
            // Any orientation other than Portrait or ReversePortrait, including an unset one, swaps
            // width and height; missing media dimensions become 0.
            if (printTicket.PageOrientation == System.Printing.PageOrientation.Portrait
                || printTicket.PageOrientation == System.Printing.PageOrientation.ReversePortrait)
                return new Size(printTicket.PageMediaSize.Width.GetValueOrDefault(),
                            printTicket.PageMediaSize.Height.GetValueOrDefault());
            
            return new Size(printTicket.PageMediaSize.Height.GetValueOrDefault(),
                        printTicket.PageMediaSize.Width.GetValueOrDefault());
        }

        public static void PrintPreview(Window owner, DocumentPaginator data)
        {
            // The in-memory XPS package lives only within these using blocks, so the preview
            // dialog must be shown and closed before they end.
            using (MemoryStream mem = new MemoryStream())
            using (Package package = System.IO.Packaging.Package.Open(mem,
                                                FileMode.Create,
                                                FileAccess.ReadWrite))
            {
                string mangledUri = "pack://mtreport.xps";

                Uri packageUri = new Uri(mangledUri);
                // Registering the package under this pack URI lets the XPS document and viewer
                // resolve its parts; it is removed again once the dialog closes or the writing
                // fails.
                PackageStore.AddPackage(packageUri, package);
                try
                {
                    XpsDocument doc = new XpsDocument(package,
                                                      CompressionOption.Maximum,
                                                      mangledUri);
                
                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);
                
                    PrintTicket ticket = new PrintTicket();
                    // Ticket media size is taken from the paginator's page size so the written pages
                    // keep its dimensions.
                    ticket.PageMediaSize = new PageMediaSize(data.PageSize.Width, data.PageSize.Height);
                    // Grid paginators for MTDataGridRow are written through a wrapper; every other
                    // paginator is written as it is.
                    if (data is GridPaginator<MTDataGridRow>)
                        writer.Write(new GridPaginatorWrapper<MTDataGridRow>(data as GridPaginator<MTDataGridRow>), ticket);
                    else
                        writer.Write(data, ticket);

                    // The sequence is read before Close and stays usable from the still-registered
                    // package while the viewer shows it.
                    FixedDocumentSequence fds = doc.GetFixedDocumentSequence();

                    doc.Close();

                    Window window = new Window();
                    window.Content = new DocumentViewer { Document = fds };
                    window.Owner = owner;
                    // Modal, so the package is kept open and registered until the user closes the
                    // preview.
                    window.ShowDialog();
                }
                finally
                {
                    PackageStore.RemovePackage(packageUri);
                }

            }
        }
    }
}
