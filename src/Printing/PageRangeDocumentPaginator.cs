/*
 * Exposes a contiguous slice of another paginator as its own zero-based pages, built from a
 * one-based PageRange.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace LORRIRIA.Printing
{
    public class PageRangeDocumentPaginator : DocumentPaginator
    {
        private int _startIndex;
        private int _endIndex;
        private DocumentPaginator _paginator;
        /// <summary>
        /// Converts the one-based range to zero-based indices and clamps the end to the source's
        /// last page as counted at construction. For example, range 3–10 over 5 pages gives start 2
        /// and end 4.
        /// </summary>
        public PageRangeDocumentPaginator(DocumentPaginator paginator, PageRange pageRange)
        {
            _startIndex = pageRange.PageFrom - 1;
            _endIndex = pageRange.PageTo -1;
            _paginator = paginator;
            _endIndex = Math.Min(_endIndex, _paginator.PageCount - 1);
        }
        
        /// <summary>
        /// Shifts by the start index, so in that example page 0 here is source page 2.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            return _paginator.GetPage(pageNumber + _startIndex);
        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get
            {
                // Returns zero when the start lies past the source's last page or after the
                // clamped end. Otherwise it returns 4 - 2 + 1 = 3 in the example.
                if (_startIndex > _paginator.PageCount - 1)
                    return 0;

                if (_startIndex > _endIndex)
                    return 0;

                return _endIndex - _startIndex + 1;
            }
        }

        public override Size PageSize
        {
            get { return _paginator.PageSize; }

            set { _paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return _paginator.Source; }
        }
    }
}
