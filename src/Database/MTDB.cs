// Contract of LORRIRIA.Database.MTDB (src/Database/MTDB.cs), written by the lead in /work/main.
// Helpers: copy this file to src/Database/MTDB.cs in your worktree as a placeholder so that your
// code compiles; the lead's real file replaces it at merge (keep the signatures exactly).
using System.Collections.Generic;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Database
{
    /// <summary>The program's database: folders, recycle bins, datasets, view states and reports.</summary>
    public static class MTDB
    {
        // The special folders, made on first use (each tree: hidden root > root, recycle bin, search folder).
        public static DSHiddenRoot DatasetHiddenRoot => throw null;
        public static DSRootDirectory DatasetRoot => throw null;
        public static DSRecycleDirectory DatasetRecycleBin => throw null;
        public static DSSearchDirectory DatasetSearchFolder => throw null;
        public static RPTHiddenRoot ReportHiddenRoot => throw null;
        public static RPTRootDirectory ReportRoot => throw null;
        public static RPTRecycleDirectory ReportRecycleBin => throw null;
        public static RPTSearchDirectory ReportSearchFolder => throw null;

        // Folders
        public static void CreateFolder(Directory parent, string name) => throw null;     // child of parent's kind (DS/RPT); raises parent.Children.AssociationChanged
        public static void RenameFolder(Directory dir, string name) => throw null;
        public static void MoveFolder(Directory dir, Directory newParent) => throw null;
        public static void RefreshDir(Directory dir) => throw null;                        // loads Children, and Datasets or Reports

        // Recycle bins
        public static void MoveDSFolderToRecycle(DSDirectory dir) => throw null;
        public static void MoveReportFolderToRecycleBin(RPTDirectory dir) => throw null;
        public static void MoveDatasetsToRecycle(IEnumerable<Dataset> sets) => throw null; // remembers each one's folder
        public static void MoveReportsToRecycle(IEnumerable<Report> reports) => throw null;
        public static void DeleteDatasets(IEnumerable<Dataset> sets) => throw null;        // permanent
        public static void DeleteReports(IEnumerable<Report> reports) => throw null;       // permanent
        public static void EmptyDeletedDatasets() => throw null;
        public static void RestoreDeletedDatasets(params Dataset[] sets) => throw null;     // no argument: all
        public static void EmptyDeletedReports() => throw null;
        public static void RestoreDeletedReports(params Report[] reports) => throw null;    // no argument: all

        // Datasets, moves and search
        public static long ImportDataset(VelleNix.Dataset dataset, Directory folder) => throw null; // null folder: the dataset root
        public static VelleNix.Dataset GetDatasetByID(long id) => throw null;
        public static Dataset GetDatasetEntity(long id) => throw null;
        public static void MoveDatasets(IEnumerable<Dataset> sets, DSDirectory folder) => throw null;
        public static void MoveReports(IEnumerable<Report> reports, RPTDirectory folder) => throw null;
        public static Dataset[] SearchDatasets(string text) => throw null;   // serial, device type or user device ID containing text
        public static Report[] SearchReports(string text) => throw null;     // title or comment containing text

        // View states, children collections, reports
        public static long ImportViewState(ViewStateBase viewState) => throw null;
        public static ViewStateBase GetDatasetViewState(long id) => throw null;
        public static long ImportDataViewChildrenCollection(DataViewChildrenCollection children) => throw null;
        public static DataViewChildrenCollection GetDataViewChildrenCollection(long id) => throw null;
        public static Report SaveReport(MTReport report, RPTDirectory folder, Report row) => throw null;  // row null: a new Report row in folder (null folder: the report root); else updates that row
        public static MTReport LoadReport(Report report) => throw null;
    }
}
