/*
 * A DataGrid text column that carries two extra plain values, an integer Index and an arbitrary
 * Tag object, with no behaviour attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports.Grid
{
    public class TaggableDataGridTextColumn : DataGridTextColumn
    {
        int _index;
        object _tag;

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

    }
}
