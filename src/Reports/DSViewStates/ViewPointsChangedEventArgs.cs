/*
 * Carries the points of a view-points change and a flag saying whether they were added; both are
 * set once in the constructor and read-only afterwards.
 */
using System;
using System.Collections.Generic;

namespace LORRIRIA.Reports.DSViewStates
{
    public class ViewPointsChangedEventArgs : EventArgs
    {
        private IList<DBox> _AddedPoints;
        private bool _PointsAdded;

        public ViewPointsChangedEventArgs(IList<DBox> addedPoints, bool pointsAdded)
        {
            AddedPoints = addedPoints;
            PointsAdded = pointsAdded;
        }

        public IList<DBox> AddedPoints
        {
            get { return _AddedPoints; }
            private set { _AddedPoints = value; }
        }

        public bool PointsAdded
        {
            get { return _PointsAdded; }
            private set { _PointsAdded = value; }
        }
    }
}
