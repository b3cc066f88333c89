using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORRIRIA.Reports.Grid;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// The part of a grid that prints on one page: its rows and its columns.
    /// </summary>
    public class GridDataSource<T>
    {
        /// <summary>The height of a row and the width of a column, in device-independent units.</summary>
        internal const double RowHeight = 20, ColumnWidth = 110;

        public GridDataSource()
            : this(new List<T>(), new List<PropertyDescription>())
        {
        }

        public GridDataSource(IList<T> rows, IList<PropertyDescription> columns)
        {
            Rows = rows;
            Columns = columns;
        }

        public IList<T> Rows { get; }

        public IList<PropertyDescription> Columns { get; }

        /// <summary>
        /// The rows as a table of fixed cells under a bold heading row; the cells of the first boldColumns columns
        /// are bold too. A column's converter, else its format, makes a value's text.
        /// </summary>
        public Grid CreateTable(int boldColumns)
        {
            var table = new Grid();
            for (int row = 0; row <= Rows.Count; row++)
                table.RowDefinitions.Add(new RowDefinition { Height = new GridLength(RowHeight) });
            for (int column = 0; column < Columns.Count; column++)
            {
                PropertyDescription property = Columns[column];
                table.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(ColumnWidth) });
                AddCell(table, 0, column, property.Heading, true);
                int row = 1;
                foreach (object value in property.GetValues(Rows.Cast<object>()))
                {
                    object text = property.Converter != null ? property.Converter.Convert(value, typeof(string), property.ConverterParameter, CultureInfo.CurrentCulture)
                        : property.StringFormat != null ? string.Format(CultureInfo.CurrentCulture, property.StringFormat, value) : value;
                    AddCell(table, row++, column, System.Convert.ToString(text, CultureInfo.CurrentCulture), column < boldColumns);
                }
            }
            return table;
        }

        private static void AddCell(Grid table, int row, int column, string text, bool bold)
        {
            var cell = new TextBlock { Text = text, Margin = new Thickness(0, 1, 6, 1), TextTrimming = TextTrimming.CharacterEllipsis, FontWeight = bold ? FontWeights.Bold : FontWeights.Normal };
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            table.Children.Add(cell);
        }
    }
}
