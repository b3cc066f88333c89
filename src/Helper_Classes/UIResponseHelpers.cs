using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LORRIRIA.Database;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Questions the program asks the user before it acts.
    /// </summary>
    public static class UIResponseHelpers
    {
        /// <summary>
        /// Deletes the datasets once the user says yes: for good when <paramref name="permanent"/>,
        /// else to the recycle bin.
        /// </summary>
        public static void ConfirmDatasetDelete(IEnumerable<Dataset> sets, bool permanent)
        {
            Dataset[] list = sets.ToArray();
            ConfirmDelete(permanent, () => MTDB.DeleteDatasets(list), () => MTDB.MoveDatasetsToRecycle(list));
        }

        /// <summary>
        /// Deletes the reports once the user says yes, as <see cref="ConfirmDatasetDelete"/> does.
        /// </summary>
        public static void ConfirmReportDelete(IEnumerable<Report> reports, bool permanent)
        {
            Report[] list = reports.ToArray();
            ConfirmDelete(permanent, () => MTDB.DeleteReports(list), () => MTDB.MoveReportsToRecycle(list));
        }

        /// <summary>
        /// Asks for a dataset folder of the database; gives whether one was chosen, and its path.
        /// </summary>
        public static bool PromptDatasetFolder(ViewService service, out string path)
        {
            return PromptFolder(service, MTDB.DatasetRoot, out path);
        }

        /// <summary>
        /// Asks for a report folder of the database; gives whether one was chosen, and its path.
        /// </summary>
        public static bool PromptReportFolder(ViewService service, out string path)
        {
            return PromptFolder(service, MTDB.ReportRoot, out path);
        }

        private static bool PromptFolder(ViewService service, Directory root, out string path)
        {
            var dialog = new Controls.ListSelectionDialog(MTDB.GetFolderPaths(root), Properties.Resources.SelectFolder, true);
            path = service.ShowDialog(dialog) == true ? (string)dialog.SelectedItems.First() : null;
            return path != null;
        }

        private static void ConfirmDelete(bool permanent, Action delete, Action moveToRecycleBin)
        {
            string question = permanent ? Properties.Resources.PermDeleteConfirmation : Properties.Resources.MoveToRecycleBinConfirmation;
            if (MessageBox.Show(question, Properties.Resources.AreYouSure, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;

            if (permanent)
                delete();
            else
                moveToRecycleBin();
        }
    }
}
