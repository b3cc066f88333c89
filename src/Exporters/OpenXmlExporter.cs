/*
 * Writes the exported report into an XLSX package through EPPlus, implementing the DataExporter
 * hooks as operations on four shared fields: the package, the current worksheet, the current cell
 * selection and the current chart sheet. Export and Save each build a fresh package, run
 * ExportInternal and then write the file, so every hook assumes pkg is live. The worksheet hooks
 * set currentWorksheet, and the range and row hooks set currentCells. The styling, merging and
 * populate hooks act on whatever range was selected last. The chart hook reads data already
 * written on the current worksheet, taking series headers from row 7 and values from row 8 down.
 */
using LORRIRIA.Reports.Grid;
using LORRIRIA.Exporters;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing.Chart;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using LORRIRIA.Properties;

namespace LORRIRIA.Exporters
{
    /// <summary>
    /// Provides a utility for exporting readings and channels to Microsoft Excel 2007 (XLSX) files.
    /// </summary>
    public sealed class OpenXmlExporter : DataExporter
    {
        #region Fields
        /// <summary>
        /// Created anew by Export and Save and disposed in their finally blocks; every hook below
        /// reaches the workbook through it, so the hooks need one of those calls to be in progress.
        /// </summary>
        private ExcelPackage pkg;
        /// <summary>
        /// Target of all cell, row, freeze and chart-source hooks; set by SelectWorksheet or, for a
        /// single-sheet workbook, by CreateWorkbook.
        /// </summary>
        private ExcelWorksheet currentWorksheet;
        /// <summary>
        /// Last range chosen by SelectCellRange, SelectRow or ShiftSelection; the merge, style,
        /// format and PopulateSelectedCells hooks act on it.
        /// </summary>
        private ExcelRangeBase currentCells;
        /// <summary>
        /// Chart sheet made by CreateChart and used by the chart-source hook and SelectChart.
        /// </summary>
        private ExcelChartsheet currentChart;
        #endregion Fields

        #region Methods

        public override void Export()
        {
            var tempDir = Path.GetTempPath();
            // The tick count makes each export's temporary file name differ from earlier ones, so
            // a previous export still open in Excel is not written over.
            var fileName = "logmaster-export-" + DateTime.Now.Ticks + ".xlsx";
            var filePath = Path.Combine(tempDir, fileName);

            try
            {
                pkg = new ExcelPackage();

                // ExportInternal fills the package; the save and Process.Start that follow only
                // run if it returns, so the file is fully written before it is opened.
                this.ExportInternal();

                //Write the file
                this.pkg.SaveAs(new FileInfo(filePath));

                //Open the spreadsheet in Microsoft Excel
                Process.Start(filePath);
            }
            finally
            {
                // Disposal runs even when exporting or saving throws; the next call builds a new
                // package, so ranges and sheets taken from this one must not be reused.
                this.pkg.Dispose();
            }
        }

        /// <summary>
        /// Same steps as Export, but writes to the caller's path and opens nothing.
        /// </summary>
        public override void Save(string filePath)
        {
            try
            {
                // Instantiate the Excel package
                // Populate spreadhsheet with data
                this.pkg = new ExcelPackage();

                this.ExportInternal();

                //Write the file
                this.pkg.SaveAs(new FileInfo(filePath));
            }
            finally
            {
                this.pkg.Dispose();
            }
        }
        #endregion

        #region Excel Naming
        /// <summary>
        /// With more than one sheet, nameSelector receives the 1-based sheet number as text and the
        /// sheets are only added, so currentWorksheet stays unset until SelectWorksheet is called.
        /// With a count of one or less, nameSelector receives an empty string and that single sheet
        /// becomes current at once. Example: worksheetCount 3 calls nameSelector with "1", "2" and
        /// "3".
        /// </summary>
        protected override void CreateWorkbook(int worksheetCount, Func<string, string> nameSelector)
        {
            if (worksheetCount > 1)
            {
                string worksheetName = string.Empty;
                for (int i = 1; i <= worksheetCount; i ++)
                {
                    worksheetName = nameSelector(i.ToString());

                    this.pkg.Workbook.Worksheets.Add(worksheetName);
                }
            }
            else
            {
                string name = nameSelector(string.Empty);
                this.currentWorksheet = this.pkg.Workbook.Worksheets.Add(name);
            }
        }

        protected override void SelectWorksheet(int index)
        {
            // The index goes straight to the EPPlus worksheet collection; Select also marks the
            // sheet as selected in the saved workbook.
            this.currentWorksheet = this.pkg.Workbook.Worksheets[index];
            this.currentWorksheet.Select();
        }
        #endregion

        #region Cells
        protected override void PopulateCell(int row, int column, object value)
        {
            this.currentWorksheet.Cells[row, column].Value = value;
        }

        protected override void AnnotateCell(int row, int column, string value)
        {
            // Attaches the text as a cell comment with an empty author.
            this.currentWorksheet.Cells[row, column].AddComment(
                value,
                string.Empty);
        }

        protected override void SelectCellRange(Tuple<int, int> startCell, Tuple<int, int> size)
        {
            // Size is a count of rows and columns, so the inclusive end is start plus size minus
            // one: start (8, 3) with size (10, 2) selects rows 8 to 17 and columns 3 to 4.
            this.currentCells = this.currentWorksheet.Cells[
                startCell.Item1,                       // Start row
                startCell.Item2,                       // Start column
                startCell.Item1 + size.Item1 - 1,      // End row
                startCell.Item2 + size.Item2 - 1];     // End column
        }


        #region Formats
        protected override void InsertRow(int index)
        {
            this.currentWorksheet.InsertRow(index, 1);
        }

        protected override void SelectRow(int rowIndex)
        {
            // Spans column 1 through the used width reported by Dimension, so the sheet must
            // already contain data; columns filled after this call are not covered by the
            // selection.
            this.currentCells = this.currentWorksheet.Cells[rowIndex, 1, rowIndex, this.currentWorksheet.Dimension.Columns];
        }

        protected override void MergeSelectedCells()
        {
            //merge cells
            this.currentCells.Merge = true;
        }

        /// <summary>
        /// Marker rows get left-aligned bold text on a solid light gray fill.
        /// </summary>
        protected override void FormatSelectedCellsAsMarkerRow()
        {
            //align cell left
            currentCells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            //bold
            currentCells.Style.Font.Bold = true;
            //fill in
            Color grayCheckered = Color.FromArgb(204, 204, 204);
            // A background color only shows once a fill pattern is set, so PatternType is assigned
            // before the color.
            currentCells.Style.Fill.PatternType = ExcelFillStyle.Solid;
            currentCells.Style.Fill.BackgroundColor.SetColor(grayCheckered);
        }

        /// <summary>
        /// Row 8 is also where the chart source starts reading values, with row 7 holding series
        /// header text, so the frozen block covers the description and header area.
        /// </summary>
        protected override void FreezeDescriptionRows()
        {
            //this freezes all the rows above row 8 so they will remain in view as you scroll down through the rest of the sheet.
            this.currentWorksheet.View.FreezePanes(8, 1);
        }

        /// <summary>
        /// Each flag is tested on its own and absent ones are switched off, so the call replaces
        /// the whole font style: Bold | Italic gives bold and italic with underline cleared.
        /// </summary>
        protected override void SetFontStyleSelectedCells(FontStyles style)
        {
            this.currentCells.Style.Font.Bold = (style & FontStyles.Bold) == FontStyles.Bold;
            this.currentCells.Style.Font.Italic = (style & FontStyles.Italic) == FontStyles.Italic;
            this.currentCells.Style.Font.UnderLine = (style & FontStyles.Underline) == FontStyles.Underline;
        }

        /// <summary>
        /// numberFormat is an Excel format code applied to every cell in the selection.
        /// </summary>
        protected override void FormatSelectedCells(string numberFormat)
        {
            this.currentCells.Style.Numberformat.Format = numberFormat;
        }

        /// <summary>
        /// Headers are centered above a medium bottom border.
        /// </summary>
        protected override void FormatSelectedCellsAsDataHeaders()
        {
            this.currentCells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            this.currentCells.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
        }

        /// <summary>
        /// Values other than Center, Left and Right fall back to General, Excel's type-dependent
        /// alignment.
        /// </summary>
        protected override void SetHorizontalAlignmentSelectedCells(CellHorizontalAlignment alignment)
        {
            ExcelHorizontalAlignment align;
            switch (alignment)
            {
                case CellHorizontalAlignment.Center:
                    align = ExcelHorizontalAlignment.Center;
                    break;
                case CellHorizontalAlignment.Left:
                    align = ExcelHorizontalAlignment.Left;
                    break;
                case CellHorizontalAlignment.Right:
                    align = ExcelHorizontalAlignment.Right;
                    break;
                default:
                    align = ExcelHorizontalAlignment.General;
                    break;
            }
            this.currentCells.Style.HorizontalAlignment = align;
        }

        protected override void AutofitAllColumns()
        {
            // Only rows 1 to 100 are measured when sizing widths, so longer text further down does
            // not widen a column; the column span comes from the used width.
            this.currentWorksheet.Cells[1, 1, 100, this.currentWorksheet.Dimension.Columns].AutoFitColumns();
        }

        protected override void PopulateSelectedCells(object value)
        {
            this.currentCells.Value = value;
        }

        /// <summary>
        /// Offset moves the selection by whole rows and columns while keeping its size: C8:D17
        /// shifted by (0, 2) becomes E8:F17.
        /// </summary>
        protected override void ShiftSelection(int verticalOffset, int horizontalOffset)
        {
            this.currentCells = this.currentCells.Offset(verticalOffset, horizontalOffset);
        }

        #endregion

        #region Charts
        /// <summary>
        /// The chart gets its own chart sheet of scatter-with-lines type and is moved in front of
        /// the current worksheet, so currentWorksheet must be set first.
        /// </summary>
        protected override void CreateChart(string name)
        {
            this.currentChart = this.pkg.Workbook.Worksheets.AddChart(name, eChartType.XYScatterLines);
            this.pkg.Workbook.Worksheets.MoveBefore(name, this.currentWorksheet.Name);
        }
        
        /// <summary>
        /// Builds one series per channel from fixed worksheet positions rather than from
        /// currentCells. For channel i, Y values come from column predefinedColumns + i + 1 and X
        /// values from column 2, both running from row 8 to the last used row. Example:
        /// predefinedColumns 2 and channelCount 3 use columns 3, 4 and 5. channels holds only
        /// visible children in their order, and channelCount must not exceed how many there are.
        /// </summary>
        protected override void AssignSelectedCellsToStandardChartSource(MTGrid grid, int channelCount, int rowCount, int predefinedColumns)
        {
            // add the chart series using hardcoded range
            var chart = this.currentChart.Chart;

            const string HEADER_NAME_FONT_NAME = "Segoe UI";
            var axisTitleFont = new Font(HEADER_NAME_FONT_NAME, 9f, FontStyle.Bold);
            // The date format from Helpers has one token swapped before it becomes the X-axis
            // number format.
            var dateTimeFormat = Helpers.GetDateTimeFormat().Replace(" : K", " : Z");

            chart.Title.Text = grid.Title;
            // The title font is released by the using block; the axis title font is shared by both
            // axes and is disposed by hand once both titles have read it.
            using (var titleFont = new Font(HEADER_NAME_FONT_NAME, 16f, FontStyle.Bold))
                chart.Title.Font.SetFromFont(titleFont);
            chart.XAxis.Font.Size = 8;
            chart.XAxis.Format = dateTimeFormat;
            chart.XAxis.TickLabelPosition = eTickLabelPosition.Low;
            chart.XAxis.Title.Text = Resources.DateAndTime;
            chart.XAxis.Title.Font.SetFromFont(axisTitleFont);
            chart.XAxis.MajorTickMark = eAxisTickMark.Out;
            chart.XAxis.MinorTickMark = eAxisTickMark.None;
            chart.YAxis.Font.Size = 8;
            chart.YAxis.Title.Text = Resources.Value;
            chart.YAxis.Title.Font.SetFromFont(axisTitleFont);
            axisTitleFont.Dispose();
            chart.YAxis.MajorTickMark = eAxisTickMark.Out;
            chart.YAxis.MinorTickMark = eAxisTickMark.None;

            int col = predefinedColumns;
            var channels = grid.Children.Where(a => a.Visible).ToList();
            for (int i = 0; i < channelCount; i++)
            {
                // col starts at predefinedColumns and is advanced before use, so the first series
                // reads the column just after the predefined ones; each header joins the channel
                // header text and that column's row-7 cell with " - ".
                col++;
                chart
                    .Series.Add(
                        this.currentWorksheet.Cells[8, col, this.currentWorksheet.Dimension.Rows, col],
                        this.currentWorksheet.Cells[8, 2, this.currentWorksheet.Dimension.Rows, 2])
                    .Header = channels[i].ChannelHeaderText + " - " + this.currentWorksheet.Cells[7, col].Value;
            }
            chart.Legend.Font.Size = 9;

            //modify the chart's to format properly
            XmlNode chartSpace = chart.ChartXml.DocumentElement;
            // These are plain text replacements on the serialized chart XML, made after all series
            // exist so their elements are included; assigning InnerXml reparses the text, and a
            // pattern that does not occur leaves the chart unchanged.
            chartSpace.InnerXml = chartSpace.InnerXml.Replace("CIE fixed", "CIE variable");
            // The overlap value changes from 100 to 0 only where that exact element text appears.
            chartSpace.InnerXml = chartSpace.InnerXml.Replace("<c:overlap val=\"100\"/>", "<c:overlap val=\"0\"/>");
        }

        protected override void SelectChart()
        {
            // Needs CreateChart to have run first, since it uses currentChart.
            this.currentChart.Select();
        }
        #endregion
        #endregion
    }
}
