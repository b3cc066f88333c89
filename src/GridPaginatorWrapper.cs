/*
 * Adapts a GridPaginator to WPF's DocumentPaginator so it can be used where a standard paginator
 * is needed. Every member forwards to the wrapped instance.
 */
using System.Windows;
using System.Windows.Documents;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Annotations.Storage;
using LORRIRIA.Printing;

/// <summary>
/// Exposes a GridPaginator as a DocumentPaginator.
/// </summary>
internal sealed class GridPaginatorWrapper<T> : DocumentPaginator
{
    private readonly GridPaginator<T> _paginator;
    public GridPaginatorWrapper(GridPaginator<T> paginator)
    {
        _paginator = paginator;
    }

    #region DocumentPaginator implementation
    
    public override DocumentPage GetPage(int index)
    {
        return _paginator.GetPage(index);
    }

    public override bool IsPageCountValid
    {
        get { return _paginator.IsPageCountValid; }
    }

    /// <summary>
    /// The page count given to printing code is the wrapped paginator's PageCountHorizontal.
    /// </summary>
    public override int PageCount
    {
        get { return _paginator.PageCountHorizontal; }
    }

    public override Size PageSize
    {
        get { return _paginator.PageSize; }
        // Setting the size writes through to the wrapped paginator instead of keeping a separate
        // copy.
        set { _paginator.PageSize = value; }
    }

    public override IDocumentPaginatorSource Source
    {
        get { return _paginator.Source; }
    }
    #endregion
}
