using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using MTCommon.Extensions;

namespace LORRIRIA.Database
{
    /// <summary>
    /// The program's database: the folders of datasets and of reports with their recycle bins,
    /// the datasets, the view states of their channels and the reports.
    /// </summary>
    public static class MTDB
    {
        private static MTDBEntities entities;

        private static MTDBEntities Entities
        {
            get
            {
                if (entities == null)
                {
                    entities = new MTDBEntities();
                    entities.ContextOptions.LazyLoadingEnabled = true;
                }
                return entities;
            }
        }

        private static void Save()
        {
            Entities.SaveChanges();
        }

        #region Usage statistics

        private const string UsageStatisticsProperty = "UsageStatistics";

        /// <summary>
        /// The usage statistics kept in the database's properties, or null when none are kept.
        /// </summary>
        public static string LoadUsageStatistics()
        {
            Property property = Entities.Properties.FirstOrDefault(p => p.PropertyName == UsageStatisticsProperty);
            return property == null ? null : property.PropertyValue;
        }

        public static void SaveUsageStatistics(string xml)
        {
            Property property = Entities.Properties.FirstOrDefault(p => p.PropertyName == UsageStatisticsProperty);
            if (property == null)
                Entities.Properties.AddObject(property = new Property { PropertyName = UsageStatisticsProperty });
            property.PropertyValue = xml;
            Save();
        }

        #endregion

        #region Special folders

        // Each tree has a hidden root that holds its root folder, its recycle bin and its search
        // folder; they are made the first time the tree is asked for.

        public static DSHiddenRoot DatasetHiddenRoot
        {
            get { return GetHiddenRoot(() => new DSHiddenRoot(), () => new DSRootDirectory(), () => new DSRecycleDirectory(), () => new DSSearchDirectory(), Resources.DatasetsFolderName); }
        }

        public static DSRootDirectory DatasetRoot
        {
            get { return DatasetHiddenRoot.Children.OfType<DSRootDirectory>().First(); }
        }

        public static DSRecycleDirectory DatasetRecycleBin
        {
            get { return DatasetHiddenRoot.Children.OfType<DSRecycleDirectory>().First(); }
        }

        public static RPTHiddenRoot ReportHiddenRoot
        {
            get { return GetHiddenRoot(() => new RPTHiddenRoot(), () => new RPTRootDirectory(), () => new RPTRecycleDirectory(), () => new RPTSearchDirectory(), Resources.ReportsFolderName); }
        }

        public static RPTRootDirectory ReportRoot
        {
            get { return ReportHiddenRoot.Children.OfType<RPTRootDirectory>().First(); }
        }

        public static RPTRecycleDirectory ReportRecycleBin
        {
            get { return ReportHiddenRoot.Children.OfType<RPTRecycleDirectory>().First(); }
        }

        private static T GetHiddenRoot<T>(Func<T> hiddenRoot, Func<Directory> root, Func<Directory> recycleBin, Func<Directory> search, string rootName) where T : Directory
        {
            T hidden = Entities.Directories.OfType<T>().FirstOrDefault();
            if (hidden == null)
            {
                hidden = hiddenRoot();
                hidden.Name = string.Empty;
                hidden.IsReadOnly = true;
                Entities.AddToDirectories(hidden);
                AddSpecialFolder(hidden, root(), rootName, 1);
                AddSpecialFolder(hidden, recycleBin(), Resources.RecycleBinFolderName, 2);
                AddSpecialFolder(hidden, search(), Resources.SearchFolderName, 3);
                Save();
            }
            else if (hidden.CanLoadChildren())
            {
                hidden.Children.Load();
            }
            return hidden;
        }

        private static void AddSpecialFolder(Directory hiddenRoot, Directory folder, string name, long specialFolder)
        {
            folder.Name = name;
            folder.SpecialFolder = specialFolder;
            folder.IsReadOnly = true;
            folder.Parent = hiddenRoot;
        }

        #endregion

        #region Folders

        /// <summary>
        /// A new folder in the parent, of the parent's kind.
        /// </summary>
        public static void CreateFolder(Directory parent, string name)
        {
            NewFolder(parent, name);
            Save();
        }

        private static Directory NewFolder(Directory parent, string name)
        {
            var folder = (Directory)Activator.CreateInstance(parent.GetBaseType());
            folder.Name = name;
            folder.Parent = parent;
            return folder;
        }

        public static void RenameFolder(Directory dir, string name)
        {
            dir.Name = name;
            Save();
        }

        public static void MoveFolder(Directory dir, Directory newParent)
        {
            dir.Parent = newParent;
            Save();
        }

        /// <summary>
        /// Loads the folder's subfolders, and its datasets or reports.
        /// </summary>
        public static void RefreshDir(Directory dir)
        {
            dir.Children.Load();
            var datasetFolder = dir as DSDirectory;
            if (datasetFolder != null)
                datasetFolder.Datasets.Load();
            var reportFolder = dir as RPTDirectory;
            if (reportFolder != null)
                reportFolder.Reports.Load();
        }

        #endregion

        #region Recycle bins

        /// <summary>
        /// A recycle bin holds no folders: the datasets of the folder and of its subfolders go to
        /// the bin, each remembering the path of its folder, and the folders are deleted.
        /// </summary>
        public static void MoveDSFolderToRecycle(DSDirectory dir)
        {
            MoveDatasetsToRecycle(FolderTree(dir).OfType<DSDirectory>().SelectMany(f => f.Datasets));
            DeleteFolder(dir);
            Save();
        }

        public static void MoveReportFolderToRecycleBin(RPTDirectory dir)
        {
            MoveReportsToRecycle(FolderTree(dir).OfType<RPTDirectory>().SelectMany(f => f.Reports));
            DeleteFolder(dir);
            Save();
        }

        /// <summary>
        /// Moves the datasets to the recycle bin, each remembering the path of its folder.
        /// </summary>
        public static void MoveDatasetsToRecycle(IEnumerable<Dataset> sets)
        {
            DSRecycleDirectory bin = DatasetRecycleBin;
            foreach (Dataset set in sets.ToList())
            {
                set.OldDirectory = set.Directory.GetFullDirectoryPath();
                set.Directory = bin;
            }
            Save();
        }

        public static void MoveReportsToRecycle(IEnumerable<Report> reports)
        {
            RPTRecycleDirectory bin = ReportRecycleBin;
            foreach (Report report in reports.ToList())
            {
                report.OldDirectory = report.Directory.GetFullDirectoryPath();
                report.Directory = bin;
            }
            Save();
        }

        /// <summary>
        /// Deletes the datasets for good, with their data, channels and real-time points.
        /// </summary>
        public static void DeleteDatasets(IEnumerable<Dataset> sets)
        {
            foreach (Dataset set in sets.ToList())
                DeleteDataset(set);
            Save();
        }

        public static void DeleteReports(IEnumerable<Report> reports)
        {
            foreach (Report report in reports.ToList())
                DeleteReport(report);
            Save();
        }

        /// <summary>
        /// Deletes for good all the recycle bin holds.
        /// </summary>
        public static void EmptyDeletedDatasets()
        {
            DeleteContents(DatasetRecycleBin);
            Save();
        }

        /// <summary>
        /// Puts the datasets back in the folders they were deleted from, making again the folders
        /// that are gone; with no datasets given, all the recycle bin holds.
        /// </summary>
        public static void RestoreDeletedDatasets(params Dataset[] sets)
        {
            DSRecycleDirectory bin = DatasetRecycleBin;
            RefreshDir(bin);
            foreach (Dataset set in Restorable(bin.Datasets, sets))
            {
                set.Directory = (DSDirectory)FindOrMakeFolder(DatasetHiddenRoot, set.OldDirectory, DatasetRoot);
                set.OldDirectory = null;
            }
            Save();
        }

        public static void EmptyDeletedReports()
        {
            DeleteContents(ReportRecycleBin);
            Save();
        }

        public static void RestoreDeletedReports(params Report[] reports)
        {
            RPTRecycleDirectory bin = ReportRecycleBin;
            RefreshDir(bin);
            foreach (Report report in Restorable(bin.Reports, reports))
            {
                report.Directory = (RPTDirectory)FindOrMakeFolder(ReportHiddenRoot, report.OldDirectory, ReportRoot);
                report.OldDirectory = null;
            }
            Save();
        }

        /// <summary>
        /// The items chosen; with none chosen, all the bin holds.
        /// </summary>
        private static List<T> Restorable<T>(IEnumerable<T> held, T[] chosen)
        {
            return (chosen != null && chosen.Length > 0 ? chosen : held).ToList();
        }

        /// <summary>The report folder at the path, made when gone; the root folder when there is no path.</summary>
        public static RPTDirectory GetReportFolder(string path)
        {
            return (RPTDirectory)FindOrMakeFolder(ReportHiddenRoot, path, ReportRoot);
        }

        /// <summary>The paths of the folder and of all the folders below it.</summary>
        public static IEnumerable<string> GetFolderPaths(Directory folder)
        {
            return FolderTree(folder).Select(f => f.GetFullDirectoryPath());
        }

        /// <summary>The folder and all the folders below it.</summary>
        private static IEnumerable<Directory> FolderTree(Directory folder)
        {
            if (folder.CanLoadChildren())
                folder.Children.Load();
            return new[] { folder }.Concat(folder.Children.ToList().SelectMany(FolderTree));
        }

        /// <summary>
        /// The folder at the path below the hidden root (as GetFullDirectoryPath writes it),
        /// making the folders on the way that are gone; the root folder when there is no path.
        /// </summary>
        private static Directory FindOrMakeFolder(Directory hiddenRoot, string path, Directory root)
        {
            if (string.IsNullOrEmpty(path))
                return root;

            Directory folder = hiddenRoot;
            foreach (string name in path.Split('\\'))
            {
                if (folder.CanLoadChildren())
                    folder.Children.Load();
                folder = folder.Children.FirstOrDefault(c => c.Name == name && !(c is DSRecycleDirectory || c is RPTRecycleDirectory)) ?? NewFolder(folder, name);
            }
            return folder;
        }

        private static void DeleteFolder(Directory folder)
        {
            DeleteContents(folder);
            Entities.DeleteObject(folder);
        }

        private static void DeleteContents(Directory folder)
        {
            RefreshDir(folder);
            foreach (Directory child in folder.Children.ToList())
                DeleteFolder(child);
            var datasetFolder = folder as DSDirectory;
            if (datasetFolder != null)
                foreach (Dataset set in datasetFolder.Datasets.ToList())
                    DeleteDataset(set);
            var reportFolder = folder as RPTDirectory;
            if (reportFolder != null)
                foreach (Report report in reportFolder.Reports.ToList())
                    DeleteReport(report);
        }

        private static void DeleteDataset(Dataset set)
        {
            set.Channels.Load();
            set.RealTimePoints.Load();
            set.DataReference.Load();
            foreach (Channel channel in set.Channels.ToList())
                Entities.DeleteObject(channel);
            foreach (RealTimePoint point in set.RealTimePoints.ToList())
                Entities.DeleteObject(point);
            if (set.Data != null)
                Entities.DeleteObject(set.Data);
            Entities.DeleteObject(set);
        }

        private static void DeleteReport(Report report)
        {
            Entities.DeleteObject(GetReportData(report));
            Entities.DeleteObject(report);
        }

        #endregion

        #region Datasets

        /// <summary>
        /// Stores a downloaded dataset in the folder, the root folder when none is given, and
        /// gives its ID.
        /// </summary>
        public static long ImportDataset(VelleNix.Dataset dataset, Directory folder)
        {
            Dataset set = dataset.ToDatasetEntity();
            set.Directory = folder as DSDirectory ?? DatasetRoot;
            Save();
            return set.DatasetID;
        }

        /// <summary>
        /// The dataset folder at the path (as GetFullDirectoryPath writes it), made if it is gone.
        /// </summary>
        public static DSDirectory GetDatasetFolder(string path)
        {
            return (DSDirectory)FindOrMakeFolder(DatasetHiddenRoot, path, DatasetRoot);
        }

        /// <summary>
        /// Keeps the readings a real-time dataset has taken since it was stored.
        /// </summary>
        public static void UpdateDatasetReadings(long id, VelleNix.Dataset dataset)
        {
            Dataset set = GetDatasetEntity(id);
            set.DataReference.Load();
            set.UpdateReadings(dataset);
            Save();
        }

        public static Dataset GetDatasetEntity(long id)
        {
            return Entities.Datasets.First(d => d.DatasetID == id);
        }

        /// <summary>
        /// The readings of the stored dataset.
        /// </summary>
        public static VelleNix.Dataset GetDatasetByID(long id)
        {
            Dataset set = GetDatasetEntity(id);
            set.DataReference.Load();
            return (VelleNix.Dataset)SerializerHelper.DeserializeFromDB(set.Data.Data);
        }

        public static void MoveDatasets(IEnumerable<Dataset> sets, DSDirectory folder)
        {
            foreach (Dataset set in sets.ToList())
                set.Directory = folder;
            Save();
        }

        public static void MoveReports(IEnumerable<Report> reports, RPTDirectory folder)
        {
            foreach (Report report in reports.ToList())
                report.Directory = folder;
            Save();
        }

        /// <summary>
        /// The datasets, outside the recycle bin, whose serial number, device type or device ID
        /// holds the text.
        /// </summary>
        public static Dataset[] SearchDatasets(string text)
        {
            long bin = DatasetRecycleBin.DirectoryID;
            return Entities.Datasets.Where(d => d.DirectoryID != bin && (d.Serial.Contains(text) || d.DeviceType.Contains(text) || d.User_DeviceID.Contains(text))).ToArray();
        }

        /// <summary>
        /// The reports, outside the recycle bin, whose title or comment holds the text.
        /// </summary>
        public static Report[] SearchReports(string text)
        {
            long bin = ReportRecycleBin.DirectoryID;
            return Entities.Reports.Where(r => r.DirectoryID != bin && (r.Title.Contains(text) || r.Comment.Contains(text))).ToArray();
        }

        #endregion

        #region View states, children collections and reports

        public static long ImportViewState(ViewStateBase viewState)
        {
            DatasetViewState row = DatasetViewState.CreateDatasetViewState(0, viewState.Title ?? string.Empty, SerializerHelper.SerializeToDB(viewState));
            Entities.DatasetViewStates.AddObject(row);
            Save();
            return row.DatasetViewID;
        }

        public static ViewStateBase GetDatasetViewState(long id)
        {
            DatasetViewState row = Entities.DatasetViewStates.First(v => v.DatasetViewID == id);
            return (ViewStateBase)SerializerHelper.DeserializeFromDB(row.Data);
        }

        /// <summary>
        /// Stores the collection: its time range, and its view states, each stored once.
        /// </summary>
        public static long ImportDataViewChildrenCollection(DataViewChildrenCollection children)
        {
            Collection row = Collection.CreateCollection(0);
            row.Data = SerializerHelper.SerializeTimeRangeToDB(children);
            foreach (ViewStateBase viewState in children)
            {
                long id = DataStores.DataView.Store(viewState);
                row.DatasetViewStates.Add(Entities.DatasetViewStates.First(v => v.DatasetViewID == id));
            }
            Entities.Collections.AddObject(row);
            Save();
            return row.CollectionID;
        }

        public static DataViewChildrenCollection GetDataViewChildrenCollection(long id)
        {
            Collection row = Entities.Collections.First(c => c.CollectionID == id);
            DataViewChildrenCollection children = SerializerHelper.DeserializeTimeRangeFromDB(row.Data);
            row.DatasetViewStates.Load();
            children.AddMany(row.DatasetViewStates.Select(v => DataStores.DataView.Fetch(v.DatasetViewID)).ToList());
            return children;
        }

        public static Report GetReportEntity(long id)
        {
            return Entities.Reports.First(r => r.ReportID == id);
        }

        /// <summary>
        /// Stores the report: in a new row in the folder (the root folder when none is given), or
        /// in the row given. A new row is tied to its data, collection and folder by their IDs.
        /// </summary>
        public static Report SaveReport(MTReport report, RPTDirectory folder, Report row)
        {
            byte[] data = SerializerHelper.SerializeToDB(report);
            long collection = ImportDataViewChildrenCollection(report.Children);
            if (row == null)
            {
                Report_Data reportData = Report_Data.CreateReport_Data(0, data);
                Entities.Report_Data.AddObject(reportData);
                Save();
                row = Report.CreateReport(0, collection, report.Comment ?? string.Empty, report.CreatedDate.ToUTCBinary(), report.ModifiedDate.ToUTCBinary(),
                    report.CreationUser ?? string.Empty, report.LastModifiedUser ?? string.Empty, report.Title ?? string.Empty, (folder ?? ReportRoot).DirectoryID, (long)report.Type, reportData.Index);
            }
            else
            {
                row.Title = report.Title ?? string.Empty;
                row.Comment = report.Comment ?? string.Empty;
                row.Modified = report.ModifiedDate.ToUTCBinary();
                row.ModifiedUser = report.LastModifiedUser ?? string.Empty;
                row.Type = (long)report.Type;
                row.CollectionID = collection;
                GetReportData(row).Data = data;
            }
            row.Signatures = report.SignedUser == null ? null : report.SignedUser.Serialize();
            // A new row is added once it is filled in: until then no change of it is tracked.
            if (row.EntityState == System.Data.EntityState.Detached)
                Entities.Reports.AddObject(row);
            Save();
            return row;
        }

        public static MTReport LoadReport(Report report)
        {
            return (MTReport)SerializerHelper.DeserializeFromDB(GetReportData(report).Data);
        }

        private static Report_Data GetReportData(Report report)
        {
            return Entities.Report_Data.First(d => d.Index == report.DataID);
        }

        #endregion
    }
}
