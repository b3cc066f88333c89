/*
 * Lets the user edit the saved workflows. The constructor fills an observable list from
 * Preferences.Workflows, stops each workflow and binds the list. The Closed handler writes the
 * list back to the preferences and starts each workflow in it. Selecting a workflow binds the
 * panel, target choices, recipients and actions to it. The click handlers change that selected
 * workflow, then rebind or refresh the lists that show the change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORRIRIA.Controls;
using LORRIRIA.Email;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Workflows.VMs;
using LORRIRIA.Workflows.WorkFlowActions;
using LORRIRIA.Workflows.WorkFlowTargets;
using MTControls;
using VelleNix;

namespace LORRIRIA.Workflows
{
    /// <summary>
    /// Lists, edits and enables the workflows. They stop while the window is open; when it closes
    /// they are saved with the preferences and started again.
    /// </summary>
    public partial class WorkflowsWindow : IconlessWindow
    {
        /// <summary>
        /// Filled once here; the preferences get the list back only in the Closed handler.
        /// </summary>
        private readonly ObservableCollection<WorkFlow> _workflows = new ObservableCollection<WorkFlow>(Preferences.Workflows);
        private readonly ViewService _viewService;
        private readonly WorkFlowActionVM _actionVMs;

        public WorkflowsWindow()
        {
            InitializeComponent();
            _viewService = new ViewService(this);
            foreach (WorkFlow workflow in _workflows)
                workflow.Stop();
            lstWorkflows.ItemsSource = _workflows;
            // Used only for the kinds of action that can be added and for the editor of a selected
            // action.
            _actionVMs = new WorkFlowActionVM(null, _viewService);
            cmbNewAction.ItemsSource = _actionVMs.AvailableActions;
            Closed += (s, e) =>
            {
                // The list is saved before the workflows start, so workflows removed here are
                // neither saved nor started again.
                Preferences.Workflows = _workflows.ToList();
                foreach (WorkFlow workflow in _workflows)
                    workflow.Start();
            };
        }

        private WorkFlow SelectedWorkflow
        {
            get { return lstWorkflows.SelectedItem as WorkFlow; }
        }

        private void AddWorkflow_Click(object sender, RoutedEventArgs e)
        {
            var workflow = new WorkFlow { Name = WorkflowsRes.NewWorkflowName };
            _workflows.Add(workflow);
            // Selecting the new workflow raises SelectionChanged, which binds the panel to it.
            lstWorkflows.SelectedItem = workflow;
        }

        private void RemoveWorkflow_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedWorkflow != null)
                _workflows.Remove(SelectedWorkflow);
        }

        private void lstWorkflows_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            WorkFlow workflow = SelectedWorkflow;
            pnlWorkflow.DataContext = workflow;
            pnlWorkflow.IsEnabled = workflow != null;
            // The choices are set before SelectedItem, because the combo box can only select what
            // its source holds; TargetChoices puts this workflow's own target object among them.
            cmbTarget.ItemsSource = workflow == null ? null : TargetChoices(workflow.Trigger.Target);
            cmbTarget.SelectedItem = workflow?.Trigger.Target;
            lstRecipients.ItemsSource = workflow?.Settings.EmailRecipients;
            lstActions.ItemsSource = workflow?.Actions;
        }

        /// <summary>A target of each kind, the workflow's own in place of a new one of its kind.</summary>
        private static List<WorkFlowTarget> TargetChoices(WorkFlowTarget current)
        {
            // New model-based targets start on the first known model; an empty map makes First
            // throw.
            Device.DeviceModel model = DeviceTypeWorkFlowTarget.Devices.Keys.First();
            var targets = new List<WorkFlowTarget>
            {
                new AllDevicesWorkFlowTarget(), new DeviceTypeWorkFlowTarget(model), new SerialWorkFlowTarget(),
                new DeviceIDWorkFlowTarget(), new DeviceAndSerialWorkFlowTarget(model, string.Empty)
            };
            // Matched by exact type. For example, with a SerialWorkFlowTarget as current, index 2
            // is replaced by that object; with no target, the index is -1 and five new targets are
            // returned.
            int index = targets.FindIndex(t => current != null && t.GetType() == current.GetType());
            if (index >= 0)
                targets[index] = current;
            return targets;
        }

        private void cmbTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var target = cmbTarget.SelectedItem as WorkFlowTarget;
            // The reference check skips the workflow's own target, so filling the choices on
            // selection doesn't set it again, raise its change notice and rebuild its description.
            if (target != null && SelectedWorkflow != null && !ReferenceEquals(target, SelectedWorkflow.Trigger.Target))
                SelectedWorkflow.Trigger.Target = target;
        }

        private void AddRecipients_Click(object sender, RoutedEventArgs e)
        {
            IEnumerable<Contact> recipients = SelectedWorkflow.Settings.EmailRecipients;
            // Contacts already chosen are left out of the dialog, so each contact is added only
            // once.
            var dialog = new ListSelectionDialog(Preferences.Contacts.Except(recipients), Properties.Resources.AddContacts);
            if (_viewService.ShowDialog(dialog) == true)
                SetRecipients(recipients.Concat(dialog.SelectedItems.Cast<Contact>()));
        }

        private void RemoveRecipient_Click(object sender, RoutedEventArgs e)
        {
            var contact = lstRecipients.SelectedItem as Contact;
            if (contact != null)
                SetRecipients(SelectedWorkflow.Settings.EmailRecipients.Where(c => !c.Equals(contact)));
        }

        private void SetRecipients(IEnumerable<Contact> recipients)
        {
            // ToList runs the Concat or Where query over the old list before that list is
            // replaced; the list box is then rebound to the new list.
            SelectedWorkflow.Settings.EmailRecipients = recipients.ToList();
            lstRecipients.ItemsSource = SelectedWorkflow.Settings.EmailRecipients;
        }

        private void AddAction_Click(object sender, RoutedEventArgs e)
        {
            var editor = cmbNewAction.SelectedItem as WorkflowActionPropertiesVM;
            if (editor == null)
                return;
            // A clone is added, so the editor's item stays a template and the same kind of action
            // can be added more than once.
            WorkFlowAction newAction = editor.Item.Clone();
            SelectedWorkflow.Actions.Add(newAction);
            lstActions.Items.Refresh();
            lstActions.SelectedItem = newAction;
        }

        private void RemoveAction_Click(object sender, RoutedEventArgs e)
        {
            var action = lstActions.SelectedItem as WorkFlowAction;
            if (action == null)
                return;
            SelectedWorkflow.Actions.Remove(action);
            lstActions.Items.Refresh();
        }

        private void lstActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var action = lstActions.SelectedItem as WorkFlowAction;
            ccActionEditor.Content = action == null ? null : _actionVMs.GetActionPropertiesVM(action);
        }
    }
}
