using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA
{
    /// <summary>
    /// What the user made of one grid column, kept in the preferences: its place, width, sort and
    /// visibility. Columns are known by their header resource.
    /// </summary>
    [Serializable]
    public class ColumnInfo
    {
        private readonly string _header;
        private readonly int _displayIndex;
        private readonly double _width;
        private readonly int _widthUnitType;
        private readonly ListSortDirection? _sortDirection;
        private readonly string _sortMemberPath;
        private readonly bool _isVisible;

        public ColumnInfo(DataGridColumn column)
        {
            _header = DataGridColumnHeaderResource.GetHeaderResource(column);
            _displayIndex = column.DisplayIndex;
            _width = column.Width.Value;
            _widthUnitType = (int)column.Width.UnitType;
            _sortDirection = column.SortDirection;
            _sortMemberPath = column.SortMemberPath;
            _isVisible = column.Visibility == Visibility.Visible;
        }

        public string Header
        {
            get { return _header; }
        }

        /// <summary>
        /// Gives the column the stored place, width, sort and visibility, and adds its sort to the
        /// grid's; a place beyond the grid's <paramref name="columnCount"/> columns is left alone.
        /// </summary>
        public void Apply(DataGridColumn column, int columnCount, SortDescriptionCollection sortDescriptions)
        {
            if (_displayIndex >= 0 && _displayIndex < columnCount)
                column.DisplayIndex = _displayIndex;
            column.Width = new DataGridLength(_width, (DataGridLengthUnitType)_widthUnitType);
            column.Visibility = _isVisible ? Visibility.Visible : Visibility.Collapsed;
            column.SortDirection = _sortDirection;
            if (_sortDirection.HasValue)
                sortDescriptions.Add(new SortDescription(_sortMemberPath, _sortDirection.Value));
        }
    }
}
