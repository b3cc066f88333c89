using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using LORRIRIA.Printing;
using LORRIRIA.Properties;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;

namespace LORRIRIA.Exporters
{
    /// <summary>
    /// The sheet layout of an exported grid report, which each exporter fills in its own kind of
    /// workbook: the title in row 1 and the report's information in rows 2 to 5, the channels'
    /// headers in row 6 and the column captions in row 7, then from row 8 a row for each visible
    /// row of the grid: its number in column A, its time in column B and a column for each
    /// visible channel. Marker rows are merged and shaded, annotations become cell comments, the
    /// rows above the data stay in view, and a scatter chart of the channels gets its own sheet
    /// before the data.
    /// </summary>
    public abstract class DataExporter
    {
        [Flags]
        public enum FontStyles
        {
            None = 0,
            Bold = 1,
            Italic = 2,
            Underline = 4
        }

        public enum CellHorizontalAlignment
        {
            General,
            Left,
            Center,
            Right
        }

        private const int HeaderRow = 6, CaptionRow = 7, FirstDataRow = 8, PredefinedColumns = 2;

        /// <summary>The report exported.</summary>
        public MTGrid Grid { get; set; }

        /// <summary>Exports the report to a new workbook and shows it.</summary>
        public abstract void Export();

        /// <summary>Exports the report to a workbook saved at the path.</summary>
        public abstract void Save(string filePath);

        /// <summary>
        /// Fills the workbook: the device information sheet, the data sheet, then the chart sheet
        /// before the data.
        /// </summary>
        protected void ExportInternal()
        {
            List<ViewStateBase> channels = Grid.Children.Where(a => a.Visible).ToList();
            List<MTGridRow> rows = Grid.List.Where(r => r.Visibility == Visibility.Visible).ToList();
            int columnCount = PredefinedColumns + channels.Count;
            // A cell's number format writes the time of day's designator as AM/PM.
            string dateTimeFormat = Helpers.GetDateTimeFormat().Replace("tt", "AM/PM");

            CreateWorkbook(2, index => index == "1" ? Resources.DataSheetName : Resources.DeviceInformation);
            SelectWorksheet(2);
            WriteDeviceInformation();
            SelectWorksheet(1);
            WriteDescription(channels, columnCount, dateTimeFormat);

            var rowOfTime = new Dictionary<DateTime, int>();
            int row = FirstDataRow, readingCount = 0;
            foreach (MTGridRow gridRow in rows)
            {
                var readingRow = gridRow as MTGridReadingRow;
                if (readingRow == null)
                {
                    WriteMarkerRow(gridRow, row, columnCount);
                }
                else
                {
                    readingCount++;
                    rowOfTime[readingRow.Time] = row;
                    PopulateCell(row, 1, readingCount);
                    PopulateCell(row, 2, readingRow.Time);
                    for (int i = 0; i < channels.Count; i++)
                    {
                        double value;
                        if (double.TryParse(readingRow.Values[Grid.Children.IndexOf(channels[i])], NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                            PopulateCell(row, PredefinedColumns + 1 + i, value);
                    }
                }
                row++;
            }

            if (rows.Count > 0)
            {
                SelectCellRange(Tuple.Create(FirstDataRow, 2), Tuple.Create(rows.Count, 1));
                FormatSelectedCells(dateTimeFormat);
            }

            for (int i = 0; i < channels.Count; i++)
            {
                foreach (KeyValuePair<int, DGPAnnotation> annotation in channels[i].Annotations)
                {
                    int annotatedRow;
                    if (annotation.Key < channels[i].Time.Count && rowOfTime.TryGetValue(channels[i].Time[annotation.Key], out annotatedRow))
                        AnnotateCell(annotatedRow, PredefinedColumns + 1 + i, annotation.Value.VSAnnotation.AnnotationText);
                }
            }

            FreezeDescriptionRows();
            AutofitAllColumns();

            CreateChart(Resources.ChartSheetName);
            AssignSelectedCellsToStandardChartSource(Grid, channels.Count, readingCount, PredefinedColumns);
            SelectChart();
        }

        /// <summary>
        /// The title, the report's information, the channels' headers and the column captions.
        /// </summary>
        private void WriteDescription(List<ViewStateBase> channels, int columnCount, string dateTimeFormat)
        {
            PopulateCell(1, 1, Grid.Title);
            SelectRow(1);
            SetFontStyleSelectedCells(FontStyles.Bold);

            PopulateCell(2, 1, Resources.CommentColon);
            PopulateCell(2, 2, Grid.Comment);
            PopulateCell(3, 1, Resources.CreatedColon);
            PopulateCell(3, 2, Grid.CreatedDate);
            PopulateCell(4, 1, Resources.StartColon);
            PopulateCell(4, 2, Grid.Children.StartTime);
            PopulateCell(5, 1, Resources.EndColon);
            PopulateCell(5, 2, Grid.Children.EndTime);
            SelectCellRange(Tuple.Create(3, 2), Tuple.Create(3, 1));
            FormatSelectedCells(dateTimeFormat);
            SetHorizontalAlignmentSelectedCells(CellHorizontalAlignment.Left);

            PopulateCell(CaptionRow, 1, Resources.ReadingNumber);
            PopulateCell(CaptionRow, 2, Resources.DateAndTime);
            for (int i = 0; i < channels.Count; i++)
            {
                PopulateCell(HeaderRow, PredefinedColumns + 1 + i, channels[i].ChannelHeaderText);
                PopulateCell(CaptionRow, PredefinedColumns + 1 + i, channels[i].Unit.Label);
            }
            SelectCellRange(Tuple.Create(HeaderRow, 1), Tuple.Create(2, columnCount));
            SetFontStyleSelectedCells(FontStyles.Bold);
            SelectCellRange(Tuple.Create(CaptionRow, 1), Tuple.Create(1, columnCount));
            FormatSelectedCellsAsDataHeaders();
        }

        /// <summary>
        /// The device information sheet: for each logger of the report, its name and serial
        /// number, then a line of each of its settings and a heading of each of its channels.
        /// </summary>
        private void WriteDeviceInformation()
        {
            PopulateCell(1, 1, Resources.DeviceInformation);
            SelectRow(1);
            SetFontStyleSelectedCells(FontStyles.Bold);

            int row = 3;
            foreach (VelleNix.Device device in Grid.Children.Datasets.Select(d => d.Device))
            {
                PopulateCell(row, 1, device.ToString());
                SelectCellRange(Tuple.Create(row, 1), Tuple.Create(1, 1));
                SetFontStyleSelectedCells(FontStyles.Bold);
                var lines = new List<GridListEntry>
                {
                    new PasswordGridEntry().GenerateEntry(device),
                    new WraparoundGridEntry().GenerateEntry(device),
                    new TriggerGridEntry().GenerateEntry(device),
                    new LastCalibrationGridEntry().GenerateEntry(device),
                    new NextCalibrationDueGridEntry().GenerateEntry(device)
                };
                lines.AddRange(device.Channels.Select((c, i) => new GridListEntry(c.ToHeadingFormat(i + 1), string.Empty)));
                foreach (GridListEntry line in lines)
                {
                    row++;
                    PopulateCell(row, 1, line.Name);
                    PopulateCell(row, 2, line.Value);
                }
                row += 2;
            }
            AutofitAllColumns();
        }

        /// <summary>
        /// A time marker's row: its label across the row, merged and shaded. (Kept apart, as the
        /// marker row's colour is a WPF type.)
        /// </summary>
        private void WriteMarkerRow(MTGridRow markerRow, int row, int columnCount)
        {
            PopulateCell(row, 1, ((MTGridMarkerRow)markerRow).FullLabel);
            SelectCellRange(Tuple.Create(row, 1), Tuple.Create(1, columnCount));
            MergeSelectedCells();
            FormatSelectedCellsAsMarkerRow();
        }

        protected abstract void CreateWorkbook(int worksheetCount, Func<string, string> nameSelector);

        protected abstract void SelectWorksheet(int index);

        protected abstract void PopulateCell(int row, int column, object value);

        protected abstract void AnnotateCell(int row, int column, string value);

        /// <summary>Selects the cells from the start cell (row, column) of the size (rows, columns).</summary>
        protected abstract void SelectCellRange(Tuple<int, int> startCell, Tuple<int, int> size);

        protected abstract void InsertRow(int index);

        protected abstract void SelectRow(int index);

        protected abstract void MergeSelectedCells();

        protected abstract void FormatSelectedCellsAsMarkerRow();

        /// <summary>Keeps the rows above the data in view while the data scrolls.</summary>
        protected abstract void FreezeDescriptionRows();

        protected abstract void SetFontStyleSelectedCells(FontStyles style);

        protected abstract void FormatSelectedCells(string numberFormat);

        protected abstract void FormatSelectedCellsAsDataHeaders();

        protected abstract void SetHorizontalAlignmentSelectedCells(CellHorizontalAlignment alignment);

        protected abstract void AutofitAllColumns();

        protected abstract void PopulateSelectedCells(object value);

        /// <summary>Moves the selection by the rows and columns, keeping its size.</summary>
        protected abstract void ShiftSelection(int verticalOffset, int horizontalOffset);

        /// <summary>Creates the chart sheet, before the current worksheet.</summary>
        protected abstract void CreateChart(string name);

        /// <summary>
        /// Plots each of the first channelCount visible channels against the time, from the data
        /// rows: rowCount reading rows after the predefined columns.
        /// </summary>
        protected abstract void AssignSelectedCellsToStandardChartSource(MTGrid grid, int channelCount, int rowCount, int predefinedColumns);

        protected abstract void SelectChart();
    }
}
