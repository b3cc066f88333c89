/*
 * Base for grid rows: holds a row time and a stored visibility and raises a change notification
 * only when a value actually changes. The visible state reported to callers combines the stored
 * value with the overridable CanBeVisible check.
 */
using MTCommon;
using System;
using System.Windows;

namespace LORRIRIA.Reports.Grid
{
    public abstract class MTGridRow : NotifyPropertyChangedBase
    {
        private Visibility visibility;
        private DateTime time;

        public DateTime Time
        {
            get { return time; }
            // Only derived rows can set the time.
            protected set
            {
                if (time == value)
                {
                    return;
                }

                time = value;
                OnPropertyChanged("Time");
            }
        }

        public virtual bool CanBeVisible
        {
            get { return true; }
        }

        public Visibility Visibility
        {
            get
            {
                // For example, a stored Visible with CanBeVisible false reads as Collapsed, and a
                // stored Hidden also reads as Collapsed.
                return visibility == Visibility.Visible && CanBeVisible ? Visibility.Visible : Visibility.Collapsed;
            }
            set
            {
                // The setter compares against the stored field, not the combined getter.
                if (visibility == value)
                {
                    return;
                }

                visibility = value;
                OnPropertyChanged("Visibility");
            }
        }
    }
}
