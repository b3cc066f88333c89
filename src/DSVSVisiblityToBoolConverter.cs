/*
 * Converts a CollectionViewGroup into a three-state value for a check box style binding: false
 * when none of the group's items are visible, true when all are, and null when only some are or
 * when the value is not a group.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LORRIRIA.Database;
using LORRIRIA.Email;
using System.Globalization;

namespace LORRIRIA
{
    sealed class DSVSVisiblityToBoolConverter : IValueConverter
    {
        static readonly DSVSVisiblityToBoolConverter _instance = new DSVSVisiblityToBoolConverter();

        /// <summary>
        /// Gets the instance of this convert.
        /// </summary>
        /// <value>The instance.</value>
        public static DSVSVisiblityToBoolConverter Instance
        {
            get { return _instance; }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Windows.Data.CollectionViewGroup group = value as System.Windows.Data.CollectionViewGroup;
            if (group == null)
                return null;

            int totalCount = group.ItemCount;

            // Counts the items whose Visible flag is set; each item is cast to ViewStateBase, so
            // the group must hold only such items.
            int checkedCount = group.Items.Where(s => (s as LORRIRIA.Reports.DSViewStates.ViewStateBase).Visible).Count();

            // An empty group gives 0 and so false. With 5 items, 2 visible gives null and 5
            // visible gives true.
            if (checkedCount == 0)
                return false;
            else if (checkedCount < totalCount)
                return null;

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way only; any call back throws.
            throw new NotImplementedException();
        }

        #endregion
    }


}
