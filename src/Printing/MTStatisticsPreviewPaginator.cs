/*
 * Wraps an MTStatisticsPaginator for preview and passes page retrieval, page size and source
 * straight through to it. Only PageCount differs: it reports the source's FirstPageWithStatistics
 * value, so a viewer asks only for page numbers below that value. Setting PageSize writes through
 * to the wrapped paginator.
 */
using System.Windows;
using System.Windows.Documents;

namespace LORRIRIA.Printing
{
    public class MTStatisticsPreviewPaginator : DocumentPaginator
    {
        private MTStatisticsPaginator _paginatorSource;

        public MTStatisticsPreviewPaginator(MTStatisticsPaginator paginator)
        {
            _paginatorSource = paginator;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            return this._paginatorSource.GetPage(pageNumber);
        }

        public override bool IsPageCountValid
        {
            get { return _paginatorSource.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return _paginatorSource.FirstPageWithStatistics; }
        }

        public override Size PageSize
        {
            get { return _paginatorSource.PageSize; }
            set { _paginatorSource.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return _paginatorSource.Source; }
        }
    }
}
