/*
 * Downloads each device into the dataset folder named by DatabaseFolder, through the shared
 * DownloadToDatabase helper. The folder is the action's only saved setting: GetObjectData writes
 * it under one key, the private serialization constructor reads it back by that key, and Clone
 * copies it.
 */
using System;
using System.Runtime.Serialization;
using LORRIRIA.Properties;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Downloads devices into a database folder.
    /// </summary>
    [Serializable]
    public class DownloadDeviceWorkFlowAction : SingleDeviceWorkFlowAction
    {
        /// <summary>
        /// Serves as both the serialization key and the change-notice name, so renaming it would
        /// stop actions saved earlier from getting their folder back.
        /// </summary>
        private const string DatabaseFolderPropertyString = "DatabaseFolder";

        private string _databaseFolder;

        public DownloadDeviceWorkFlowAction()
        {
        }

        /// <summary>
        /// Entries with other names are skipped, so a missing entry leaves the folder null.
        /// </summary>
        private DownloadDeviceWorkFlowAction(SerializationInfo info, StreamingContext context) : this()
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == DatabaseFolderPropertyString)
                    DatabaseFolder = info.GetString(entry.Name);
            }
        }

        public override string Name => WorkflowsRes.DownloadActionName;

        /// <summary>The path of the dataset folder the readings go to; the root folder when empty.</summary>
        public string DatabaseFolder
        {
            get { return _databaseFolder; }
            set
            {
                _databaseFolder = value;
                OnPropertyChanged(DatabaseFolderPropertyString);
            }
        }

        protected override void Execute(Device d, WorkFlow workflow)
        {
            DownloadToDatabase(d, DatabaseFolder);
        }

        public override WorkFlowAction Clone()
        {
            return new DownloadDeviceWorkFlowAction { DatabaseFolder = DatabaseFolder };
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(DatabaseFolderPropertyString, DatabaseFolder);
        }
    }
}
