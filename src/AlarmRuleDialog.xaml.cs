/*
 * Edits an alarm rule in place. The dialog's binding context is the rule itself, and the add and
 * remove handlers change the rule's own condition and action lists, so OK only has to set the
 * result. The constructor builds the device choices that conditions pick from: each given device,
 * then one entry per device model. It also gives any condition without a device the first choice.
 * A converter turns a chosen device into its channel names plus a no-readings entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using LORRIRIA.Alarming;
using LORRIRIA.Email;
using LORRIRIA.Properties;
using VelleNix;

namespace LORRIRIA
{
    /// <summary>
    /// Edits an alarm rule in place: its name, its conditions on the devices' channels, its
    /// actions and how often they repeat.
    /// </summary>
    public partial class AlarmRuleDialog : MTControls.IconlessWindow
    {
        private readonly AlarmRule _rule;

        public AlarmRuleDialog(ObservableCollection<Device> devices, AlarmRule rule, bool isEdit)
        {
            // Kept so the add and remove handlers work on the rule's own collections.
            _rule = rule;
            // Each device, then any device of each model; devices the rule already names stay
            // choosable.
            DeviceChoices = devices.Select(d => new ConditionDevice(d))
                .Concat(Enum.GetValues(typeof(Device.DeviceModel)).Cast<Device.DeviceModel>().Select(m => new ConditionDevice(m))).ToList();
            // For example, two devices and three models give five choices, and a condition naming
            // a device outside them makes a sixth, so the bound list can still show it.
            foreach (AlarmCondition condition in rule.AlarmConditions)
            {
                // The first choice is the first device, or the first model's entry when no devices
                // are given.
                if (condition.ConditionDevice == null)
                    condition.ConditionDevice = DeviceChoices[0];
                else if (!DeviceChoices.Contains(condition.ConditionDevice))
                    DeviceChoices.Add(condition.ConditionDevice);
            }

            InitializeComponent();
            Title = isEdit ? AlarmRuleRes.EditAlarmRule : AlarmRuleRes.NewAlarmRule;
            // The radio button stands for "any", so its checked state is the inverse of
            // AllConditions.
            rbAnyCondition.IsChecked = !rule.AllConditions;
            DataContext = rule;
        }

        public List<ConditionDevice> DeviceChoices { get; }

        /// <summary>
        /// Every value of each enum, for the dialog's choice lists.
        /// </summary>
        public Array Thresholds { get; } = Enum.GetValues(typeof(AlarmRuleThreshold));

        public Array Intervals { get; } = Enum.GetValues(typeof(AlarmRuleThresholdInterval));

        public Array ActionChoices { get; } = Enum.GetValues(typeof(AlarmRuleAction));

        public Array Frequencies { get; } = Enum.GetValues(typeof(AlarmActionFrequency));

        /// <summary>
        /// Read from the preferences on each get, not kept by the dialog.
        /// </summary>
        public List<Contact> Contacts { get { return Preferences.Contacts; } }

        private void AddCondition_Click(object sender, RoutedEventArgs e)
        {
            // New conditions start on the first device choice, as conditions loaded without one
            // do.
            _rule.AlarmConditions.Add(new AlarmCondition { ConditionDevice = DeviceChoices[0] });
        }

        private void RemoveCondition_Click(object sender, RoutedEventArgs e)
        {
            // Relies on the button's data context being its row's condition; any other data
            // context makes the cast throw.
            _rule.AlarmConditions.Remove((AlarmCondition)((FrameworkElement)sender).DataContext);
        }

        private void AddAction_Click(object sender, RoutedEventArgs e)
        {
            _rule.Actions.Add(new AlarmAction());
        }

        private void RemoveAction_Click(object sender, RoutedEventArgs e)
        {
            _rule.Actions.Remove((AlarmAction)((FrameworkElement)sender).DataContext);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The rule's lists were already changed by the handlers, so OK only closes the dialog
            // with a true result.
            DialogResult = true;
        }
    }

    /// <summary>
    /// A condition device's channels by name, then the no-readings choice after the last.
    /// </summary>
    public class ConditionChannelsConverter : IValueConverter
    {
        /// <summary>
        /// Returns null for anything but a ConditionDevice; otherwise a new list, e.g. channels T1
        /// and RH give T1, RH, then the no-readings text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var device = value as ConditionDevice;
            return device == null ? null : device.Device.Channels.Select(c => c.Name).Concat(new[] { AlarmRuleRes.NoReadings }).ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
