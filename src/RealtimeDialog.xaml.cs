/*
 * A WPF dialog that either sets up a realtime session (reading rate, optional delayed start,
 * optional automatic stop) or, in its other mode, serves only as an alarm rule editor. The rule
 * list is a deep copy of Preferences.AlarmRules. Each committed change writes a fresh deep copy
 * back to preferences and records an audit trail entry. A cancelled rule dialog instead rebuilds
 * the list from preferences. btnStart_Click validates device connections and dates before setting
 * DialogResult, after which the caller reads SelectedInterval, StartDate and EndDate. Several
 * handlers share the job of keeping btnMoveDown enabled only when the selection can still move
 * down.
 */
using ActiproSoftware.Windows.Controls.Editors;
using VelleNix;
using MTCommon;
using MTCommon.Extensions;
using LORRIRIA.Alarming;
using LORRIRIA.Properties;
using LORRIRIA.Security;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace LORRIRIA
{
    /// <summary>
    /// Interaction logic for RealtimeDialog.xaml
    /// </summary>
    public partial class RealtimeDialog : MTControls.IconlessWindow
    {
        #region Public Properties

        /// <summary>
        /// Null while nothing is selected; in start mode the constructor always selects an entry
        /// when the rate list is non-empty.
        /// </summary>
        public VelleNix.Device.ReadingRateInfo SelectedInterval
        {
            get { return (VelleNix.Device.ReadingRateInfo)comboReadingRate.SelectedItem; }
        }

        public DateTime StartDate
        {
            get
            {
                // Seconds are dropped, so an entry of 14:37:52 yields 14:37:00 local time;
                // MinValueUTC stands for "start immediately" or an empty box.
                if (rbStartDelay.IsChecked.Value && dtStartDate.Value.HasValue)
                {
                    var startDate = dtStartDate.Value.Value;
                    return new DateTime(startDate.Year, startDate.Month, startDate.Day, startDate.Hour, startDate.Minute, 0, DateTimeKind.Local);
                }

                return DateTimeExtensions.MinValueUTC;
            }
        }

        public DateTime EndDate
        {
            get
            {
                // Same truncation as StartDate; MinValueUTC here means no automatic stop.
                if (rbStopAuto.IsChecked.Value && dtStopDate.Value.HasValue)
                {
                    var endDate = dtStopDate.Value.Value;
                    return new DateTime(endDate.Year, endDate.Month, endDate.Day, endDate.Hour, endDate.Minute, 0, DateTimeKind.Local);
                }

                return DateTimeExtensions.MinValueUTC;
            }
        }

        #endregion

        /// <summary>
        /// The caller's collection, used for the connection check, for rate limits and by every
        /// AlarmRuleDialog opened here.
        /// </summary>
        private ObservableCollection<VelleNix.Device> currentDevices;
        /// <summary>
        /// Working copy bound to lstRules. Cancel paths replace the whole field, so handlers read
        /// it afresh instead of holding on to an old reference.
        /// </summary>
        private ObservableCollection<AlarmRule> Rules;

        public RealtimeDialog(DialogType type, ObservableCollection<VelleNix.Device> devices)
        {
            InitializeComponent();

            currentDevices = devices;
            lstRules.ItemsSource = Rules = Preferences.AlarmRules.DeepCopy();

            // In start mode the code indexes currentDevices[0], so that mode needs at least one
            // device.
            if (type == DialogType.RealtimeStart)
            {
                Title = Properties.Resources.RealTimeSetup;

                tabParams.Visibility = Visibility.Visible;

                MinWidth = 575;
                btnClose.Visibility = Visibility.Collapsed;

                // The start default of two minutes ahead matches the minimum that
                // dateBox_LostFocus enforces; the stop default is the coming midnight.
                dtStartDate.Value = DateTime.Now.AddMinutes(2);
                dtStopDate.Value = DateTime.Today.AddDays(1);

                var rateInfoList = new List<VelleNix.Device.ReadingRateInfo>();

                // Wireless rates are taken from the first device only.
                if (currentDevices[0].Features.IsWireless)
                    rateInfoList.AddRange(currentDevices[0].SupportedReadingRates);
                else
                {
                    // A candidate number of seconds is kept only if it lies within every device's
                    // MinInterval..MaxInterval. With minimums of 5 and 10 and a maximum of 3600,
                    // the list runs from 10 to 3600.
                    foreach (int i in new int[] { 1, 2, 5, 10, 15, 30, 60, 120, 180, 240, 300, 600, 900, 1800, 3600, 7200, 14400, 21600, 28800, 43200, 86400 })
                        if (!currentDevices.Any(a => i < a.Features.RealTime.MinInterval) && !currentDevices.Any(a => i > a.Features.RealTime.MaxInterval))
                            rateInfoList.Add(new VelleNix.Device.ReadingRateInfo(i));
                }
                comboReadingRate.ItemsSource = rateInfoList;

                // Deferred query, evaluated again for each candidate inside FirstOrDefault.
                var deviceRates = devices.Select(a => a.ReadingRate).Where(a => a != null);

                // Takes the first rate, in list order, that matches any device's current rate;
                // otherwise the first entry is selected.
                var rate = rateInfoList.FirstOrDefault(a => deviceRates.Any(r => r.Seconds == a.Seconds));

                if (rate == null)
                    comboReadingRate.SelectedIndex = 0;
                else
                    comboReadingRate.SelectedItem = rate;
            }
            else
            {
                // Both tab headers and the Start/Cancel buttons are hidden, but the selected tab's
                // content still shows, and btnClose stays visible to dismiss the window.
                tabs.SelectedItem = tabAlarmRules;

                tabParams.Visibility = tabAlarmRules.Visibility = btnStart.Visibility = btnCancel.Visibility = Visibility.Collapsed;

                tabs.BorderBrush = tabs.Background = Brushes.Transparent;
            }

            dtStartDate.Format = dtStopDate.Format = Helpers.GetDateTimeFormat();
        }

        /// <summary>
        /// Enforces a start or stop time at least two minutes ahead: at 10:00 an entry of 10:01, or
        /// a cleared box, becomes 10:02.
        /// </summary>
        private void dateBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var datePicker = sender as DateTimeEditBox;

            if (datePicker == null)
                return;

            if (!datePicker.Value.HasValue || (datePicker.Value.Value - DateTime.Now).TotalMinutes < 2)
                datePicker.Value = DateTime.Now.AddMinutes(2);
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // MiWiDevice instances are not counted as disconnected, whatever their COMConnected
            // state.
            var countDisconnected = currentDevices.Count(a => !(a is VelleNix.MiWiDevice) && !a.COMConnected);
            if (countDisconnected > 0)
            {
                // If every device is disconnected the dialog refuses to start; if only some are,
                // the user may go ahead anyway.
                if (countDisconnected == currentDevices.Count)
                {
                    MessageBox.Show(Properties.Resources.AllDevicesDisconnected, Properties.Resources.DisconnectedDevices);
                    return;
                }
                else if (MessageBox.Show(Properties.Resources.OneOrMoreDevicesDisconnectedStartAnywayConfirm, Properties.Resources.DisconnectedDevices, MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            }

            // The date getters read the controls each time, so every check uses the current
            // entries.
            if (StartDate != DateTimeExtensions.MinValueUTC && StartDate <= DateTime.Now)
            {
                MessageBox.Show(Properties.Resources.StartDateIsTooEarly);
                return;
            }

            if (EndDate != DateTimeExtensions.MinValueUTC && EndDate <= DateTime.Now)
            {
                MessageBox.Show(Properties.Resources.StopDateTooEarly);
                return;
            }

            if (StartDate != DateTimeExtensions.MinValueUTC && EndDate != DateTime.MinValue && EndDate <= StartDate)
            {
                MessageBox.Show(Properties.Resources.StopDateMustBeAfterStartDate);
                return;
            }

            // Setting DialogResult closes the window, which runs OnClosing and persists the rules.
            DialogResult = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Runs on any close, so the rule list is saved whatever button ended the dialog.
            Preferences.AlarmRules = Rules.DeepCopy();
        }

        #region Alarming Event Handlers

        #region  GENERAL


        /// <summary>
        /// The new rule is edited in AlarmRuleDialog and added only on OK. Cancel reloads the list
        /// from preferences, and the earlier selection index is restored afterwards.
        /// </summary>
        private void NewAlarmRule_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = lstRules.SelectedIndex;
            AlarmRule rule = new AlarmRule();
            Window dialog = new AlarmRuleDialog(currentDevices, rule, false) { Owner = this };
            dialog.ShowDialog();
            if (dialog.DialogResult.Value)
            {
                Rules.Add(rule);
                Preferences.AlarmRules = Rules.DeepCopy();

                Secure.WriteToAuditTrail(String.Format(AuditTrailRes.AlarmRuleCreatedFormat, rule.Name));
            }
            else
                lstRules.ItemsSource = Rules = Preferences.AlarmRules.DeepCopy();

            // A second rule gives the list something to move down to.
            if (lstRules.Items.Count > 1)
                btnMoveDown.IsEnabled = true;

            lstRules.Items.Refresh();

            lstRules.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// AlarmRuleDialog edits the rule object in place, so on cancel the list is rebuilt from
        /// preferences to discard any changes the dialog already made.
        /// </summary>
        private void EditAlarmRule_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = lstRules.SelectedIndex;

            if (selectedIndex < 0)
                return;

            AlarmRule rule = Rules[selectedIndex];
            Window dialog = new AlarmRuleDialog(currentDevices, rule, true) { Owner = this };
            dialog.ShowDialog();
            if (dialog.DialogResult.Value)
            {
                Preferences.AlarmRules = Rules.DeepCopy();

                Secure.WriteToAuditTrail(String.Format(AuditTrailRes.AlarmRuleModifiedFormat, rule.Name));
            }
            else
                lstRules.ItemsSource = Rules = Preferences.AlarmRules.DeepCopy();

            lstRules.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Nothing happens without a selection and a Yes answer. The rule's name is still read for
        /// the audit entry after removal.
        /// </summary>
        private void DeleteAlarmRule_Click(object sender, RoutedEventArgs e)
        {
            if (lstRules.SelectedItem == null || MessageBox.Show(AlarmRuleRes.ConfirmDeleteAlarmRule, Properties.Resources.AreYouSure, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;

            AlarmRule rule = lstRules.SelectedItem as AlarmRule;

            Rules.Remove(rule);

            // With fewer than two rules nothing can move down.
            if (Rules.Count < 2)
                btnMoveDown.IsEnabled = false;

            Preferences.AlarmRules = Rules.DeepCopy();

            Extensions.Refresh(lstRules);

            Secure.WriteToAuditTrail(String.Format(AuditTrailRes.AlarmRuleDeletedFormat, rule.Name));
        }

        /// <summary>
        /// The dialog edits a clone, so the original stays untouched if the user cancels.
        /// </summary>
        private void DuplicateAlarmRule_Click(object sender, RoutedEventArgs e)
        {
            AlarmRule clone = lstRules.SelectedItem as AlarmRule;
            if (clone == null)
                return;

            clone = (AlarmRule)clone.Clone();

            Window dialog = new AlarmRuleDialog(currentDevices, clone, false) { Owner = this };
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // Trigger state is reset so the copy starts as if it had never fired.
                clone.HasTriggered = false;
                clone.LastTrigger = DateTimeExtensions.MinValueUTC;
                Rules.Add(clone);
                Preferences.AlarmRules = Rules.DeepCopy();

                lstRules.SelectedItem = clone;

                Secure.WriteToAuditTrail(String.Format(AuditTrailRes.AlarmRuleCreatedFormat, clone.Name));
            }
        }

        private void MoveAlarmRuleUp_Click(object sender, RoutedEventArgs e)
        {
            // After a successful move up, the selection cannot be last, so moving down becomes
            // possible.
            MoveAlarmRule(-1);

            btnMoveDown.IsEnabled = true;
        }

        private void MoveAlarmRuleDown_Click(object sender, RoutedEventArgs e)
        {
            MoveAlarmRule(1);

            // Moving the last-but-one rule down makes it last, which disables the button.
            if (lstRules.SelectedIndex == lstRules.Items.Count - 1)
                btnMoveDown.IsEnabled = false;
        }

        /// <summary>
        /// Shifts the selected rule by modifier positions. With three rules and index 2 selected,
        /// +1 gives newIndex 3, which is past lastIndex 2, so nothing moves.
        /// </summary>
        private void MoveAlarmRule(int modifier)
        {
            if (lstRules.Items.Count <= 1)
                return;

            var oldIndex = lstRules.SelectedIndex;
            var newIndex = oldIndex + modifier;

            var lastIndex = lstRules.Items.Count - 1;

            if (oldIndex < 0 || oldIndex > lastIndex || newIndex < 0 || newIndex > lastIndex)
                return;
            Rules.Move(oldIndex, newIndex);
        }

        private void btnClearAlarmRules_Click(object sender, RoutedEventArgs e)
        {
            // After confirmation the empty list is persisted immediately.
            if (MessageBox.Show(AlarmRuleRes.ConfirmClearAllAlarmRules, Properties.Resources.AreYouSure, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Rules.Clear();

                Preferences.AlarmRules = Rules.DeepCopy();
                Extensions.Refresh(lstRules);
            }
        }

        #endregion

        /// <summary>
        /// Keeps btnMoveDown enabled unless the list has one rule or the last rule is selected; a
        /// cleared selection (index -1) leaves the button as it was.
        /// </summary>
        private void lstRules_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            {
                var selectedIndex = lstRules.SelectedIndex;

                if (selectedIndex < 0)
                    return;

                if (lstRules.Items.Count == 1)
                    btnMoveDown.IsEnabled = false;
                else if (selectedIndex == 0)
                    btnMoveDown.IsEnabled = true;
                else if (selectedIndex == lstRules.Items.Count - 1)
                    btnMoveDown.IsEnabled = false;
                else
                    btnMoveDown.IsEnabled = true;
            }
        }

        private void CheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clicking a rule's check box selects that rule's row, so Edit, Delete and the move
            // buttons act on it.
            lstRules.SelectedItem = (sender as CheckBox).DataContext;
        }

        //Event to write to audit trail when rule is toggled
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Saves the whole current list to preferences, then records the rule's name as
            // enabled.
            AlarmRule rule = (sender as CheckBox).DataContext as AlarmRule;
            Preferences.AlarmRules = Rules.DeepCopy();

            Secure.WriteToAuditTrail(String.Format(AuditTrailRes.AlarmRuleEnabledFormat, rule.Name));
        }

        //Event to write to audit trail when rule is toggled
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirrors CheckBox_Checked, but records the rule as disabled.
            AlarmRule rule = (sender as CheckBox).DataContext as AlarmRule;
            Preferences.AlarmRules = Rules.DeepCopy();

            Secure.WriteToAuditTrail(String.Format(AuditTrailRes.AlarmRuleDisabledFormat, rule.Name));
        }

        #endregion
    }
}
