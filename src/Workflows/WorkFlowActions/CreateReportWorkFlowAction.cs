using System;
using System.IO;
using System.Runtime.Serialization;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Reports.Grid;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Downloads devices and makes a report of each download, saved in a report folder of the
    /// database and as a file in a folder on disk, where these are set.
    /// </summary>
    [Serializable]
    public class CreateReportWorkFlowAction : SingleDeviceWorkFlowAction
    {
        private const string DatabaseFolderPropertyString = "DatabaseFolder";
        private const string FilePathPropertyString = "FilePath";

        private string _databaseFolder;
        private string _filePath;

        public CreateReportWorkFlowAction()
        {
        }

        private CreateReportWorkFlowAction(SerializationInfo info, StreamingContext context) : this()
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == DatabaseFolderPropertyString)
                    DatabaseFolder = info.GetString(entry.Name);
                else if (entry.Name == FilePathPropertyString)
                    FilePath = info.GetString(entry.Name);
            }
        }

        public override string Name => WorkflowsRes.CreateReportActionName;

        /// <summary>The path of the report folder the report is saved in; none when empty.</summary>
        public string DatabaseFolder
        {
            get { return _databaseFolder; }
            set
            {
                _databaseFolder = value;
                OnPropertyChanged(DatabaseFolderPropertyString);
            }
        }

        /// <summary>The folder on disk the report file is written to; none when empty.</summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                OnPropertyChanged(FilePathPropertyString);
            }
        }

        protected override void Execute(Device d, WorkFlow workflow)
        {
            VelleNix.Dataset dataset = DownloadToDatabase(d, null);
            string title = string.Format("{0} {1:yyyy-MM-dd HH-mm-ss}", d, DateTime.Now);
            UITaskFactoryHelper.UIFactory.StartNew(() =>
            {
                var report = new MTGrid { Title = title };
                report.AddDataset(dataset);
                if (!string.IsNullOrEmpty(DatabaseFolder))
                    MTDB.SaveReport(report, MTDB.GetReportFolder(DatabaseFolder), null);
                if (!string.IsNullOrEmpty(FilePath))
                    File.WriteAllBytes(Path.Combine(FilePath, title + ".rpt"), SerializerHelper.SerializeToFile(report));
            }).Wait();
        }

        public override WorkFlowAction Clone()
        {
            return new CreateReportWorkFlowAction { DatabaseFolder = DatabaseFolder, FilePath = FilePath };
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(DatabaseFolderPropertyString, DatabaseFolder);
            info.AddValue(FilePathPropertyString, FilePath);
        }
    }
}
