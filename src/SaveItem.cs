/*
 * Pairs a report with the user's save choice and raises property change notifications for both.
 * The choice starts from where the report was last saved.
 */
using MTCommon;
using LORRIRIA.Properties;
using LORRIRIA.Reports;
using LORRIRIA.Security;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA
{
    public class SaveItem : NotifyPropertyChangedBase
    {
        private MTReport report;
        private SaveDecision decision = SaveDecision.SaveToDB;

        public SaveItem(MTReport reportItem)
        {
            this.Report = reportItem;

            // Only a last destination of File preselects saving to file; every other value,
            // including ones not listed here, preselects the database.
            switch (reportItem.LastSaveDestination)
            {
                default:
                    this.Decision = SaveDecision.SaveToDB;
                    break;
                case SaveDestination.File:
                    this.Decision = SaveDecision.SaveToFile;
                    break;
            }
        }

        public MTReport Report
        {
            get { return this.report; }
            // Set only from the constructor, so the report is not replaced afterwards.
            private set
            {
                this.report = value;
                this.OnPropertyChanged("Report");
            }
        }

        public SaveDecision Decision
        {
            get { return this.decision; }
            set
            {
                this.decision = value;
                this.OnPropertyChanged("Decision");
            }
        }
    }
}
