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
        /// else to the recycle bin. Returns whether they were deleted.
        /// </summary>
        public static bool ConfirmDatasetDelete(IEnumerable<Dataset> sets, bool permanent)
        {
            Dataset[] list = sets.ToArray();
            return ConfirmDelete(permanent, () => MTDB.DeleteDatasets(list), () => MTDB.MoveDatasetsToRecycle(list));
        }

        /// <summary>
        /// Deletes the reports once the user says yes, as <see cref="ConfirmDatasetDelete"/> does.
        /// </summary>
        public static bool ConfirmReportDelete(IEnumerable<Report> reports, bool permanent)
        {
            Report[] list = reports.ToArray();
            return ConfirmDelete(permanent, () => MTDB.DeleteReports(list), () => MTDB.MoveReportsToRecycle(list));
        }

        private static bool ConfirmDelete(bool permanent, Action delete, Action moveToRecycleBin)
        {
            string question = permanent ? Properties.Resources.PermDeleteConfirmation : Properties.Resources.MoveToRecycleBinConfirmation;
            if (MessageBox.Show(question, Properties.Resources.AreYouSure, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return false;

            if (permanent)
                delete();
            else
                moveToRecycleBin();
            return true;
        }
    }
}
