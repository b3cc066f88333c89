// Stand-in for Office's Excel interop assembly (Microsoft.Office.Interop.Excel, not available): the
// interfaces through which a program drives Excel, the host program, by automation, as declarations
// only. Excel itself is started through COM (its class id); these interfaces carry none of the
// interop assembly's COM interface ids, so the Excel object can't be cast to them: the export
// through Excel fails at its start, whether Excel is installed or not.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool Visible { get; set; }
        bool UserControl { get; set; }
        bool DisplayAlerts { get; set; }
        bool Interactive { get; set; }
        bool ScreenUpdating { get; set; }
        Workbooks Workbooks { get; }
        /// <summary>The worksheets of the active workbook.</summary>
        Sheets Worksheets { get; }
        void Quit();
    }

    public interface Workbooks : IEnumerable
    {
        Workbook Add(object template);
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
        Sheets Charts { get; }
        bool Saved { get; set; }
        void SaveAs(object fileName, object fileFormat, object password, object writeResPassword, object readOnlyRecommended, object createBackup,
            XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage, object textVisualLayout, object local);
        void Close(object saveChanges, object fileName, object routeWorkbook);
    }

    public interface Workbook : _Workbook
    {
    }

    /// <summary>A workbook's worksheets or chart sheets; items are reached late-bound.</summary>
    public interface Sheets : IEnumerable
    {
        int Count { get; }
        dynamic this[object index] { get; }
        dynamic Add(object before, object after, object count, object type);
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Columns { get; }
        /// <summary>The parameterised Range property: Range[cell1, cell2].</summary>
        RangeIndexer Range { get; }
        void Move(object before, object after);
        void Activate();
    }

    public interface Worksheet : _Worksheet
    {
        void Delete();
    }

    /// <summary>
    /// Excel's parameterised range properties (Range, Resize, Offset), which C# reaches with
    /// brackets.
    /// </summary>
    public interface RangeIndexer
    {
        /// <summary>
        /// Excel's Range property takes its second cell as an optional argument, so Range["A1"]
        /// alone is allowed there; this indexer requires both arguments.
        /// </summary>
        Range this[object first, object second] { get; }
    }

    public interface Range
    {
        Range this[object row, object column] { get; }
        object Value { get; set; }
        object Value2 { get; set; }
        object HorizontalAlignment { get; set; }
        object NumberFormat { get; set; }
        Font Font { get; }
        Interior Interior { get; }
        Borders Borders { get; }
        Range EntireRow { get; }
        RangeIndexer Resize { get; }
        RangeIndexer Offset { get; }
        object Insert(object shift, object copyOrigin);
        object Merge(object across);
        object AddComment(object text);
        object Select();
        object AutoFit();
    }

    public interface Font
    {
        object Bold { get; set; }
        object Italic { get; set; }
        object Underline { get; set; }
        object Size { get; set; }
    }

    public interface Interior
    {
        object Color { get; set; }
    }

    public interface Borders
    {
        Border this[XlBordersIndex index] { get; }
    }

    public interface Border
    {
        object Weight { get; set; }
        object LineStyle { get; set; }
    }

    public interface Chart
    {
        string Name { get; set; }
        bool HasTitle { get; set; }
        bool HasLegend { get; set; }
        bool HasDataTable { get; set; }
        bool SizeWithWindow { get; set; }
        ChartTitle ChartTitle { get; }
        XlChartType ChartType { get; set; }
        Legend Legend { get; }
        object Axes(object type, XlAxisGroup axisGroup);
        SeriesCollection SeriesCollection(object index);
        void Refresh();
        void Activate();
    }

    public interface ChartTitle
    {
        string Text { get; set; }
        Font Font { get; }
    }

    public interface Legend
    {
        Font Font { get; }
    }

    public interface Axis
    {
        TickLabels TickLabels { get; }
        XlTickLabelPosition TickLabelPosition { get; set; }
        bool HasTitle { get; set; }
        AxisTitle AxisTitle { get; }
    }

    public interface TickLabels
    {
        XlTickLabelOrientation Orientation { get; set; }
        Font Font { get; }
        object NumberFormat { get; set; }
    }

    public interface AxisTitle
    {
        string Caption { get; set; }
        Font Font { get; }
    }

    public interface SeriesCollection
    {
        int Count { get; }
        Series Item(object index);
        Series NewSeries();
    }

    public interface Series
    {
        string Name { get; set; }
        object Values { get; set; }
        object XValues { get; set; }
    }

    public enum XlInsertShiftDirection { xlShiftDown = -4121 }

    public enum XlHAlign { xlHAlignRight = -4152, xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignGeneral = 1 }

    public enum XlWindowView { xlNormalView = 1 }

    public enum XlBordersIndex { xlEdgeBottom = 9 }

    public enum XlBorderWeight { xlMedium = -4138 }

    public enum XlLineStyle { xlContinuous = 1 }

    public enum XlChartType { xlXYScatterLines = 74 }

    public enum XlAxisType { xlCategory = 1, xlValue = 2 }

    public enum XlAxisGroup { xlPrimary = 1 }

    /// <summary>
    /// Declares no member, whereas Excel's enumeration has xlHorizontal, xlVertical, xlUpward,
    /// xlDownward and xlTickLabelOrientationAutomatic. The other enumerations here likewise keep
    /// only some of Excel's members, each with Excel's own value.
    /// </summary>
    public enum XlTickLabelOrientation { }

    public enum XlTickLabelPosition { xlTickLabelPositionLow = -4134 }

    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }
}
