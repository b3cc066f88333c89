/*
 * Backs the report store with the database. Reads fetch the Report row by id and load it as an
 * MTReport, and writes save the item and return its ReportID as the key.
 */
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;

namespace LORRIRIA.Database
{
    /// <summary>
    /// Store for reports kept in the database.
    /// </summary>
    internal sealed class ReportStore : DataFetcherStore<MTReport>
    {
        protected override MTReport GetItemFromDatabase(long id)
        {
            return MTDB.LoadReport(MTDB.GetReportEntity(id));
        }

        protected override long PutItemToDatabase(MTReport item)
        {
            return MTDB.SaveReport(item, null, null).ReportID;
        }
    }
}
