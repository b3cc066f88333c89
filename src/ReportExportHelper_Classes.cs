/*
 * Gives the rest of the program one shared store per kind of database-backed object, plus
 * observable lists of open report collections and open file reports. Each store class plugs into
 * the generic DataFetcherStore base by overriding two hooks, one that fetches an item by its long
 * ID and one that writes an item to the database. Both hooks work through MTDB, and the long that
 * MTDB's import returns is handed back as the hook's result.
 */
using LORRIRIA.Printing;
using System.Linq;
using System.Windows;
using LORRIRIA;
using LORRIRIA.Properties;
using LORRIRIA.Helper_Classes;
using VelleNix.Channels;
using LORRIRIA.Database;
using System.Data;
using VelleNix;
using System.Windows.Controls;
using System.Collections.ObjectModel;

/// <summary>
/// Holder for the stores of data fetched from the database.
/// </summary>
internal static class DataStores
{
    /// <summary>
    /// Created once at type initialization and never replaced, so every caller reaches the same
    /// store instance and whatever it holds.
    /// </summary>
    private static readonly DatasetStore datasetStore = new DatasetStore();
    private static readonly DataViewStore dataViewStore = new DataViewStore();
    private static readonly ChildrenCollectionStore childrenCollectionStore = new ChildrenCollectionStore();
    private static readonly ReportStore reportStore = new ReportStore();

    /// <summary>
    /// The collection references never change, so handlers attached to their change events stay
    /// attached.
    /// </summary>
    private static readonly ObservableCollection<LORRIRIA.Reports.MTReportCollection> openCollections = new ObservableCollection<LORRIRIA.Reports.MTReportCollection>();
    private static readonly ObservableCollection<LORRIRIA.Reports.MTReport> openFileReports = new ObservableCollection<LORRIRIA.Reports.MTReport>();

    public static DatasetStore Dataset
    {
        get { return datasetStore; }
    }

    public static DataViewStore DataView
    {
        get { return dataViewStore; }
    }

    public static ChildrenCollectionStore ChildrenCollection
    {
        get { return childrenCollectionStore; }
    }

    public static ReportStore Report
    {
        get { return reportStore; }
    }

    public static ObservableCollection<LORRIRIA.Reports.MTReportCollection> OpenCollections
    {
        get { return openCollections; }
    }

    public static ObservableCollection<LORRIRIA.Reports.MTReport> OpenFileReports
    {
        get { return openFileReports; }
    }
}

/// <summary>
/// Store for Datasets kept in the database.
/// </summary>
internal sealed class DatasetStore : LORRIRIA.Helper_Classes.DataFetcherStore<VelleNix.Dataset>
{
    /// <summary>
    /// Loads one dataset by its ID; this hook and PutItemToDatabase are the only database access
    /// this class adds.
    /// </summary>
    protected override VelleNix.Dataset GetItemFromDatabase(long id)
    {
        return MTDB.GetDatasetByID(id);
    }

    protected override long PutItemToDatabase(VelleNix.Dataset item)
    {
        // The second argument is passed as null; the import's return value becomes the hook's
        // result.
        return MTDB.ImportDataset(item, null);
    }
}

/// <summary>
/// Store for DataView states kept in the database.
/// </summary>
internal sealed class DataViewStore : LORRIRIA.Helper_Classes.DataFetcherStore<LORRIRIA.Reports.DSViewStates.ViewStateBase>
{
    protected override LORRIRIA.Reports.DSViewStates.ViewStateBase GetItemFromDatabase(long id)
    {
        return MTDB.GetDatasetViewState(id);
    }

    protected override long PutItemToDatabase(LORRIRIA.Reports.DSViewStates.ViewStateBase item)
    {
        // Same pattern as DatasetStore, for view states.
        return MTDB.ImportViewState(item);
    }
}

/// <summary>
/// Store for DataViewChildrenCollections kept in the database.
/// </summary>
internal sealed class ChildrenCollectionStore : LORRIRIA.Helper_Classes.DataFetcherStore<LORRIRIA.Reports.DataViewChildrenCollection>
{
    protected override LORRIRIA.Reports.DataViewChildrenCollection GetItemFromDatabase(long id)
    {
        return MTDB.GetDataViewChildrenCollection( id );
    }

    protected override long PutItemToDatabase(LORRIRIA.Reports.DataViewChildrenCollection item)
    {
        return MTDB.ImportDataViewChildrenCollection( item );
    }
}
