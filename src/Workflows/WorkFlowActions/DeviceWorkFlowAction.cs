using System;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.UsageStatistics;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// An action done to each device the workflow was triggered for.
    /// </summary>
    [Serializable]
    public abstract class DeviceWorkFlowAction : WorkFlowAction
    {
        protected abstract void Execute(Device d, WorkFlow workflow);

        /// <summary>
        /// Downloads the device and keeps its readings in the database folder at the path (the root
        /// folder when there is none). The database is used on the UI thread, as the windows use it.
        /// </summary>
        protected static VelleNix.Dataset DownloadToDatabase(Device d, string databaseFolder)
        {
            d.WaitUntilNotBusy();
            VelleNix.Dataset dataset = d.Download();
            UITaskFactoryHelper.UIFactory.StartNew(() =>
            {
                MTDB.ImportDataset(dataset, MTDB.GetDatasetFolder(databaseFolder));
                StatisticsManager.UsageStats.AppendDownloadStatistics(dataset);
            }).Wait();
            return dataset;
        }
    }
}
