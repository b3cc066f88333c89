/*
 * Drives an Excel instance through COM automation to build a workbook from the exporter's base
 * workflow, either shown to the user or saved to a file. Export and Save each start the
 * application, run the shared export, and then release every held COM object, with Save also
 * saving and quitting. While the export runs, the base class calls the overrides here, which act
 * on shared "current" state: the active worksheet, a selected cell range and a chart. So a
 * selection call such as SelectCellRange or SelectRow must come before the formatting and
 * populating calls that use currentCells, and CreateChart must come before the chart calls.
 */
namespace LORRIRIA.Exporters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Interop.Excel;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each override maps one abstract step of the base exporter onto Excel object model calls; row
    /// and column indexes are 1-based as in Excel.
    /// </summary>
    public sealed class ExcelExporter : DataExporter
    {
        #region Methods

        #region Properties

        /// <summary>
        /// The running Excel instance; null until CreateApplication and again after DisposeCOM,
        /// which lets a later Export or Save start a new one.
        /// </summary>
        private Application app;
        private Workbook currentWorkbook;
        private _Worksheet currentWorksheet;
        /// <summary>
        /// The range that the formatting, merging, populating and shifting overrides act on,
        /// replaced by each selection call.
        /// </summary>
        private Range currentCells;
        /// <summary>
        /// Set by CreateChart and used by the chart series and SelectChart calls.
        /// </summary>
        private Chart currentChart;

        #endregion

        #region DataExporter implementations

        /// <summary>
        /// The instance stays visible and is not quit, so the finished workbook is left open for
        /// the user. User input and screen redraws are only blocked for the duration of the export.
        /// </summary>
        public override void Export()
        {
            try
            {
                CreateApplication(true);
                ToggleAppInteractive(false);
                ExportInternal();
            }
            finally
            {
                ToggleAppInteractive(true);
                DisposeCOM();
            }
        }

        /// <summary>
        /// The instance is hidden here and is always quit in the finally block, even when the
        /// export or save throws, so no invisible Excel process is left holding the workbook.
        /// </summary>
        public override void Save(string filePath)
        {
            try
            {
                CreateApplication(false);
                ExportInternal();
                SaveWorkbook(filePath);
            }
            finally
            {
                CloseApplication();
                DisposeCOM();
            }
        }

        /// <summary>
        /// Does nothing if no application was created.
        /// </summary>
        protected override void CreateWorkbook(int worksheetCount, Func<string, string> nameSelector)
        {
            if (app == null) { return; }

            #region Create the worksheets

            // Alerts are off so deleting the surplus default sheets raises no confirmation prompt.
            app.DisplayAlerts = false;
            this.currentWorkbook = app.Workbooks.Add(Type.Missing);
            // Trims the new workbook from the end until it has no more sheets than requested;
            // missing sheets are added in the loop below.
            while (this.currentWorkbook.Worksheets.Count > worksheetCount)
            { (this.currentWorkbook.Worksheets[this.currentWorkbook.Worksheets.Count] as Worksheet).Delete(); }

            // Rename the worksheets
            if (worksheetCount > 1)
            {
                #region Multiple worksheets

                // Each sheet is moved after the one handled before it, so sheet i ends up in
                // position i whatever position Worksheets.Add gave it. The name selector receives
                // the 1-based index as text, for example "2".
                _Worksheet prev = null;
                for (int i = 1; i <= worksheetCount; i++)
                {
                    _Worksheet ws = (this.currentWorkbook.Worksheets.Count >= i) ? this.currentWorkbook.Worksheets[i] : this.currentWorkbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    ws.Name = nameSelector.Invoke(i.ToString());
                    if (prev != null) { ws.Move(Type.Missing, prev); }
                    prev = ws;
                }

                #endregion
            }
            else
            {
                (this.currentWorkbook.Worksheets[1] as Worksheet).Name = nameSelector.Invoke(string.Empty);
            }

            // Later calls start on the first sheet.
            this.currentWorksheet = this.currentWorkbook.Worksheets[1];
            app.DisplayAlerts = true;
            app.UserControl = true;

            #endregion
        }

        #region DataExporter REQUIRE overrides

        /// <summary>
        /// The index is 1-based and read from the application's Worksheets, that is, the active
        /// workbook.
        /// </summary>
        protected override void SelectWorksheet(int index)
        {
            this.currentWorksheet = app.Worksheets[index];
            currentWorksheet.Activate();
        }

        protected override void PopulateCell(int row, int column, object value)
        { this.currentWorksheet.Cells[row, column].Value = value; }

        protected override void AnnotateCell(int row, int column, string value)
        { this.currentWorksheet.Cells[row, column].AddComment(value); }

        /// <summary>
        /// Item1 of each tuple is the row and Item2 the column. For example, start (8, 2) and size
        /// (3, 4) select B8:E10.
        /// </summary>
        protected override void SelectCellRange(Tuple<int, int> startCell, Tuple<int, int> size)
        {
            this.currentCells = this.currentWorksheet.Cells[startCell.Item1, startCell.Item2];
            this.currentCells = currentCells.Resize[size.Item1, size.Item2];
        }

        protected override void InsertRow(int index)
        { this.currentWorksheet.Cells[index, 1].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing); }

        /// <summary>
        /// The result goes through dynamic to reach EntireRow, so the whole sheet row becomes the
        /// selection.
        /// </summary>
        protected override void SelectRow(int index)
        { dynamic row = this.currentWorksheet.Cells[index, 1]; this.currentCells = row.EntireRow; }

        protected override void MergeSelectedCells()
        { this.currentCells.Merge(Type.Missing); }

        protected override void FormatSelectedCellsAsMarkerRow()
        {
            //everything left aligned
            this.currentCells.HorizontalAlignment = XlHAlign.xlHAlignLeft;

            //bold font
            this.currentCells.Font.Bold = true;

            // Background color
            Color color = Color.FromArgb(0xcc, 0xcc, 0xcc);
            // Excel takes an OLE color value, so the System.Drawing color is converted first.
            this.currentCells.Interior.Color = System.Drawing.ColorTranslator.ToOle(color);
        }

        protected override void FreezeDescriptionRows()
        {
            // Selecting row 8 and freezing keeps rows 1 to 7 fixed while scrolling. Freeze panes
            // only applies in normal view, so other views are left unfrozen.
            dynamic range = this.currentWorksheet.Range["A8", Type.Missing].EntireRow;
            range.Select();
            if (range.Application.ActiveWindow.View == XlWindowView.xlNormalView)
            { range.Application.ActiveWindow.FreezePanes = true; }
            // After the freeze, the selection goes back to the single cell A8, the first cell
            // under the description rows.
            this.currentWorksheet.Range["A8", Type.Missing].Select();
        }

        /// <summary>
        /// The flags are tested one at a time, so any style not in the value is switched off. For
        /// example, Bold | Italic clears underline.
        /// </summary>
        protected override void SetFontStyleSelectedCells(DataExporter.FontStyles style)
        {
            this.currentCells.Font.Bold = ((style & DataExporter.FontStyles.Bold) == DataExporter.FontStyles.Bold);
            this.currentCells.Font.Italic = ((style & DataExporter.FontStyles.Italic) == DataExporter.FontStyles.Italic);
            this.currentCells.Font.Underline = ((style & DataExporter.FontStyles.Underline) == DataExporter.FontStyles.Underline);
        }

        protected override void FormatSelectedCells(string numberFormat)
        { this.currentCells.NumberFormat = numberFormat; }

        protected override void FormatSelectedCellsAsDataHeaders()
        {
            this.currentCells.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            this.currentCells.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            this.currentCells.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Any value not listed maps to Excel's general alignment.
        /// </summary>
        protected override void SetHorizontalAlignmentSelectedCells(DataExporter.CellHorizontalAlignment alignment)
        {
            XlHAlign align;
            switch (alignment)
            {
                case DataExporter.CellHorizontalAlignment.Center: align = XlHAlign.xlHAlignCenter; break;
                case DataExporter.CellHorizontalAlignment.Left: align = XlHAlign.xlHAlignLeft; break;
                case DataExporter.CellHorizontalAlignment.Right: align = XlHAlign.xlHAlignRight; break;
                default: align = XlHAlign.xlHAlignGeneral; break;
            }

            this.currentCells.HorizontalAlignment = align;
        }

        protected override void AutofitAllColumns()
        { this.currentWorksheet.Columns.AutoFit(); }

        protected override void PopulateSelectedCells(object value)
        { this.currentCells.Value = value; }

        /// <summary>
        /// Moves the selection by rows and columns while keeping its size. For example, B8:E10
        /// shifted by (1, 0) becomes B9:E11.
        /// </summary>
        protected override void ShiftSelection(int verticalOffset, int horizontalOffset)
        { this.currentCells = this.currentCells.Offset[verticalOffset, horizontalOffset]; }

        protected override void CreateChart(string name)
        {
            // The chart sheet is placed before the current worksheet, and the data source is
            // attached later by AssignSelectedCellsToStandardChartSource.
            this.currentChart = this.currentWorkbook.Charts.Add(this.currentWorksheet, Type.Missing, Type.Missing, Type.Missing);
            this.currentChart.Name = name;
            this.currentChart.HasTitle = true;
            this.currentChart.SizeWithWindow = true;
        }

        /// <summary>
        /// Sheet layout this relies on: header cells in row 7, the date/time in column B and data
        /// from row 8 onward, in the same order as the visible grid rows. Marker rows sit between
        /// the data rows and are left out of the plotted ranges. The first channel's values sit in
        /// the column after predefinedColumns, and the visible grid children must number at least
        /// channelCount.
        /// </summary>
        protected override void AssignSelectedCellsToStandardChartSource(Reports.Grid.MTGrid grid, int channelCount, int rowCount, int predefinedColumns)
        {
            #region StandardChartResolver

            currentChart.HasTitle = true;
            currentChart.ChartTitle.Text = grid.Title;
            currentChart.ChartTitle.Font.Size = 16;
            currentChart.HasLegend = true;
            currentChart.HasDataTable = false;
            this.currentWorksheet.Activate();

            //chart type XY Scatter - Scatter with lines to support two value axes
            currentChart.ChartType = XlChartType.xlXYScatterLines;

            // Categories - date/time
            dynamic categoryAxisObj = currentChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            Axis categoryAxis = categoryAxisObj;
            // The tick label orientation takes an angle in degrees, so -45 slants the labels.
            categoryAxis.TickLabels.Orientation = (XlTickLabelOrientation)(-45);
            categoryAxis.TickLabels.Font.Size = 8;
            // Drops the year from a date pattern that contains "M/d/yyyy"; any other pattern
            // passes through unchanged.
            string numberFormat = Helpers.GetDateTimeFormat().Replace("M/d/yyyy", "M/d");

            //does any dataset have a reading rate < 1 second?  If so, add milliseconds to the date/time axis tick labels
            if (grid.Children.Datasets.Any(a => a.Device.ReadingRate.Seconds < 1)) { numberFormat = numberFormat.Replace("ss", "ss.fff"); }
            categoryAxis.TickLabels.NumberFormat = numberFormat;
            categoryAxis.TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionLow;
            categoryAxis.HasTitle = true;
            categoryAxis.AxisTitle.Caption = LORRIRIA.Properties.Resources.DateAndTime;
            categoryAxis.AxisTitle.Font.Size = 9;

            //values
            dynamic valueAxisObj = currentChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            Axis valueAxis = valueAxisObj;
            valueAxis.TickLabels.Font.Size = 8;
            valueAxis.HasTitle = true;
            valueAxis.AxisTitle.Caption = LORRIRIA.Properties.Resources.Value;
            valueAxis.AxisTitle.Font.Size = 9;

            #region Create the series

            #region Combine visible rows into list

            List<LORRIRIA.Reports.Grid.MTGridRow> rows = grid.List.Where(row => row.Visibility == System.Windows.Visibility.Visible).ToList();

            #endregion

            #region Calcualte the start and end set (based on marker rows)

            // The count of marker rows is added to the end row because marker rows take sheet rows
            // between the data rows.
            IEnumerable<LORRIRIA.Reports.Grid.MTGridMarkerRow> markerRows = rows.OfType<LORRIRIA.Reports.Grid.MTGridMarkerRow>();

            // Each data row is 1 cell, building a range
            int endRow = rowCount + 7 + markerRows.Count();

            // Create a list to contain the various ranges
            List<string> ranges = new List<string>();

            // creating ranges of continguous valid data rows to use for plotting
            int chartDataStartRow = 8;

            // The template keeps "{0}" for the column letter while the row is filled in now, so
            // one range list can later be formatted for column B and for each channel column.
            int prevStartRow = chartDataStartRow;
            string cellFormat = "${{0}}${0}";
            string cellRangeSeparator = ":";
            // Gives a single cell when the end row is not after the start row.
            Func<int, int, string> getCellRange = (a, b) =>
            {
                string rangeStart = string.Format(cellFormat, a);

                if (b <= a) { return rangeStart; }

                string rangeEnd = string.Format(cellFormat, b);
                return string.Join(cellRangeSeparator, rangeStart, rangeEnd);
            };

            // A marker row sitting right at the current start, such as the first row or two
            // markers in a row, only moves the start past it. Otherwise the rows before the marker
            // become one range. Example: visible rows data, data, marker, data, data with rowCount
            // 4: the marker is at sheet row 10 and endRow is 12. That yields "${0}$8:${0}$9" and
            // then "${0}$11:${0}$12", which become "$B$8:$B$9,$B$11:$B$12" for the X values.
            foreach (LORRIRIA.Reports.Grid.MTGridMarkerRow markerRow in markerRows)
            {
                int markRow = rows.IndexOf(markerRow) + chartDataStartRow;
                if (markRow == prevStartRow) { prevStartRow = prevStartRow + 1; }
                else
                {
                    ranges.Add(getCellRange(prevStartRow, markRow - 1));
                    prevStartRow = markRow + 1;
                }
            }

            // Adds the tail after the last marker unless a marker took the final row.
            if (prevStartRow <= endRow) { ranges.Add(getCellRange(prevStartRow, endRow)); }

            #endregion

            //combine all the ranges by a common consistent character
            string fmtStringX = string.Join(",", ranges);

            //iterate selected channels and create x,y series.
            string seriesXValues = string.Format(fmtStringX, "B");
            string newSeriesYValues = string.Empty;

            // The offset is 1-based, so with 2 predefined columns the first channel is column 3,
            // which is C.
            int predefinedColumnOffset = predefinedColumns + 1;

            //get a reference to the chart series collection
            SeriesCollection chartSeriesCollection = this.currentChart.SeriesCollection(Type.Missing);

            // Visible children are matched to channel columns by position.
            List<Reports.DSViewStates.ViewStateBase> dsList = grid.Children.Where(a => a.Visible).ToList();

            //clean up from previous creation - Remove all SeriesCollection items before rebuilding
            for (int x = chartSeriesCollection.Count; x >= 1; x--) { dynamic item = chartSeriesCollection.Item(x); item.Delete(); }
            this.currentChart.Refresh();

            // Every series shares the same X ranges from column B, and its Y ranges are the same
            // row ranges in that channel's column.
            for (int i = 0; i < channelCount; i++)
            {
                //create a new series within the chart series collection
                Series series = chartSeriesCollection.NewSeries();

                //range for the series to use for the value axis - convert number to Excel character
                string col = this.GetExcelColumnName(i + predefinedColumnOffset);
                newSeriesYValues = string.Format(fmtStringX, col);

                // The series name joins the channel header with that column's header cell in row
                // 7.
                series.Name = dsList[i].ChannelHeaderText + "-" + this.currentWorksheet.Range[col + "7", Type.Missing].Value2;
                series.Values = this.currentWorksheet.Range[newSeriesYValues, Type.Missing]; //Value Axis
                series.XValues = this.currentWorksheet.Range[seriesXValues, Type.Missing]; //Category Axis
                this.currentChart.Refresh();
            }

            // Set the legend font size
            this.currentChart.Legend.Font.Size = 9;

            #endregion

            #endregion
        }

        protected override void SelectChart()
        { this.currentChart.Activate(); }

        #endregion

        #endregion

        #region COM automation helpers

        /// <summary>
        /// Returns at once if an instance already exists, so repeated calls reuse it. Otherwise it
        /// creates a new COM instance from the class id and closes any workbooks it already has
        /// open, with alerts off so closing asks nothing. Alerts and user control then follow the
        /// visibility.
        /// </summary>
        private void CreateApplication(bool isAppVisible)
        {
            if (this.app != null) { return; }
            this.app = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            this.app.Visible = isAppVisible;
            this.app.UserControl = isAppVisible;
            this.app.DisplayAlerts = false;
            foreach (_Workbook workbook in this.app.Workbooks) { workbook.Close(Type.Missing, Type.Missing, Type.Missing); }
            this.app.DisplayAlerts = isAppVisible;
        }

        private void CloseApplication()
        {
            // Nothing is quit when the instance never started. A hidden instance may hold an
            // unsaved workbook when the export failed, so alerts go off and quitting asks nothing.
            if (this.app == null) { return; }
            this.app.DisplayAlerts = false;
            this.app.Quit();
        }

        /// <summary>
        /// Does nothing without an application. Turning both off blocks user input and redraws
        /// while cells are written, and Export turns them back on in its finally block.
        /// </summary>
        private void ToggleAppInteractive(bool interactive)
        {
            if (this.app != null)
            {
                this.app.Interactive = interactive;
                this.app.ScreenUpdating = interactive;
            }
        }

        /// <summary>
        /// The workbook is marked as saved and then saved as an Open XML workbook under the given
        /// name.
        /// </summary>
        private void SaveWorkbook(string fileName)
        {
            this.currentWorkbook.Saved = true;
            this.currentWorkbook.SaveAs(fileName, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Release all COM objects
        /// </summary>
        private void DisposeCOM()
        {
            // Releases go from the selected range up to the application, and each field is nulled
            // so a later Export or Save creates fresh objects.
            if (this.currentCells != null) { System.Runtime.InteropServices.Marshal.FinalReleaseComObject(this.currentCells); this.currentCells = null; }
            if (this.currentChart != null) { System.Runtime.InteropServices.Marshal.FinalReleaseComObject(this.currentChart); this.currentChart = null; }
            if (this.currentWorksheet != null) { System.Runtime.InteropServices.Marshal.FinalReleaseComObject(this.currentWorksheet); this.currentWorksheet = null; }
            if (this.currentWorkbook != null) { System.Runtime.InteropServices.Marshal.FinalReleaseComObject(this.currentWorkbook); this.currentWorkbook = null; }
            if (this.app != null) { System.Runtime.InteropServices.Marshal.FinalReleaseComObject(this.app); this.app = null; }
        }

        /// <summary>
        /// Converts a 1-based column number to Excel letters in base 26 with no zero digit. For 28,
        /// (27 % 26) = 1 gives "B", then (28 - 1) / 26 = 1 gives "A", so the result is "AB". For 26
        /// the result is "Z", and zero or a negative number gives an empty string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;
            int modulo;

            while (dividend > 0)
            {
                modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        #endregion

        #endregion
    }
}
