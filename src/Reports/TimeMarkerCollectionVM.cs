/*
 * View model for editing a report's collection of time markers. Its add and remove commands change
 * Item.Markers, track the selected marker and write an audit-trail entry for each change. A new
 * view model on an empty collection adds one marker at once. Removal is blocked when one marker is
 * left, so through these commands the collection keeps at least one marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MTControls.Helpers;
using MTControls.ViewModels;
using LORRIRIA.Properties;
using LORRIRIA.Reports.Graph;
using LORRIRIA.Security;

namespace LORRIRIA.Reports
{
    public class TimeMarkerCollectionVM : ViewModelBase<TimeMarkerCollection>
    {
        private readonly RelayCommand _addLineCommand;
        private readonly RelayCommand _removeLineCommand;
        private TimeMarker _selectedItem;
        private readonly MTReport _report;
        /// <summary>
        /// Maps the two label positions offered here to their localized Left and Right texts.
        /// </summary>
        private readonly Dictionary<GraphLineLabelPosition, string> _positionDisplayOptions = new Dictionary<GraphLineLabelPosition, string>
                                                                                              {
                                                                                                  { GraphLineLabelPosition.TopLeft, Properties.Resources.Left },
                                                                                                  { GraphLineLabelPosition.BottomRight, Properties.Resources.Right },
                                                                                              };

        public TimeMarkerCollectionVM(TimeMarkerCollection item, MTReport report) : base(item)
        {
            _report = report;

            _addLineCommand = new RelayCommand(DoAdd);
            _removeLineCommand = new RelayCommand(DoRemove, CanRemove);

            // Gives an empty collection one marker at the report start time, and that marker also
            // becomes the selection.
            if (item.Markers.Count == 0)
            {
                DoAdd(null);
            }
        }

        #region Properties

        public Dictionary<GraphLineLabelPosition, string> PositionDisplayOptions
        {
            get { return _positionDisplayOptions; }
        }

        #region Commands

        public RelayCommand AddLineCommand
        {
            get { return _addLineCommand; }
        }

        public RelayCommand RemoveLineCommand
        {
            get { return _removeLineCommand; }
        }

        #endregion

        public TimeMarker SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public MTReport Report
        {
            get { return _report; }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// The first marker starts at the report's StartTime. Each later one goes one minute after
        /// the latest existing marker, compared in UTC and stored as local time, so a latest marker
        /// at 10:05 gives 10:06. The collection's display flags are copied onto the new marker.
        /// </summary>
        private void DoAdd(object obj)
        {
            TimeMarker marker = new TimeMarker();
            if (Item.Markers.Count == 0)
            {
                marker.Time = _report.StartTime;
            }
            else
            {
                marker.Time = Item.Markers.OrderBy(a => a.Time.ToUniversalTime()).LastOrDefault().Time.ToUniversalTime().AddMinutes(1).ToLocalTime();
            }
            marker.DisplayLabel = Item.DisplayLabel;
            marker.DisplayTime = Item.DisplayTime;
            Item.Markers.Add(marker);

            Secure.WriteToAuditTrail(string.Format(AuditTrailRes.AddedTimeMarkerToCollectionFormat, Item.Name, Report.Title));

            SelectedItem = marker;
        }

        /// <summary>
        /// Removal is allowed only when a marker is selected and more than one remains, so the last
        /// marker cannot be removed.
        /// </summary>
        private bool CanRemove(object obj)
        {
            if (SelectedItem != null)
            {
                return Item.Markers.Count > 1;
            }
            return false;
        }

        private void DoRemove(object obj)
        {
            if (SelectedItem != null)
            {
                var marker = SelectedItem;
                var index = Item.Markers.IndexOf(marker);
                Item.Markers.Remove(marker);

                Secure.WriteToAuditTrail(string.Format(AuditTrailRes.RemovedTimeMarkerFromCollectionFormat, marker.Label, Item.Name, Report.Title));

                // After removal, the marker that moved into the freed index is selected; if the
                // removed marker was last, the new last one is selected. With A, B, C, removing C
                // selects B, and removing A also selects B.
                if (index > Item.Markers.Count - 1 || index < 0 || Item.Markers.Count == 0)
                {
                    SelectedItem = Item.Markers.LastOrDefault();
                }
                else
                {
                    SelectedItem = Item.Markers[index];
                }
            }
        }

        #endregion
    }
}
