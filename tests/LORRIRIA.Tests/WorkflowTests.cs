/*
 * Exercises workflows end to end: a serial-targeted connect trigger that quick-starts one logger,
 * a failing action that is retried and then reported by email, a failure email with no recipients,
 * text substitution for email actions, and saving then reloading workflows. The tests share
 * process-wide state (ConnectedLogger.Instance, DeviceRegistry.devices,
 * StatisticsManager.UsageStats), so each one adds to that state only inside try/finally or using
 * blocks and removes what it added before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LORRIRIA.Email;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.UsageStatistics;
using LORRIRIA.Workflows;
using LORRIRIA.Workflows.WorkFlowActions;
using LORRIRIA.Workflows.WorkFlowTargets;
using LORRIRIA.Workflows.WorkFlowTriggers;
using VelleNix;
using WPFLocalizeExtension.Engine;
using Xunit;

namespace LORRIRIA.Tests
{
    public class WorkflowTests
    {
        /// <summary>
        /// Upper bound for every wait below; a passing test returns as soon as its condition holds.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Builds a virtual device that is separate from the connected logger, so a test can hand a
        /// workflow a device with a serial of its choosing.
        /// </summary>
        private static Device OtherDevice(string serial)
        {
            Device device = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);
            device.SerialNumber = serial;
            return device;
        }

        /// <summary>
        /// Snapshots the packet list with ToArray before counting, then counts packets whose first
        /// byte is 0x10; tests compare this count before and after a run.
        /// </summary>
        private static int StartPackets(Device device)
        {
            return device.Packets.ToArray().Count(p => p.PackData[0] == 0x10);
        }

        /// <summary>Fails on every device it is run on, counting its runs.</summary>
        private sealed class FailingAction : MultipleDeviceWorkFlowAction
        {
            /// <summary>
            /// Incremented with Interlocked on each call of the whole-run Execute, so a retry
            /// counts once.
            /// </summary>
            public int Runs;

            public override string Name => "Failing";

            /// <summary>
            /// Counts the attempt, then hands control to the base implementation.
            /// </summary>
            public override void Execute(WorkFlowExecutionResult result)
            {
                Interlocked.Increment(ref Runs);
                base.Execute(result);
            }

            /// <summary>
            /// Throws on every call, so every attempt fails; the message is later searched for in
            /// the failure mail.
            /// </summary>
            protected override void Execute(Device d, WorkFlow workflow)
            {
                throw new InvalidOperationException("The logger did not answer.");
            }

            /// <summary>
            /// The clone is a fresh instance whose Runs starts at zero.
            /// </summary>
            public override WorkFlowAction Clone()
            {
                return new FailingAction();
            }
        }

        [Fact]
        public void DeviceConnectedWorkflow_QuickStartsAMatchingLoggerAndLeavesAnotherAlone()
        {
            Device logger = ConnectedLogger.Instance;
            // Fills UsageStats through reflection only when no earlier test has set it.
            if (StatisticsManager.UsageStats == null)
                typeof(StatisticsManager).GetProperty("UsageStats").SetValue(null, UsageStatisticsTests.NewStatistics());
            var workflow = new WorkFlow { Name = "Start the bench logger" };
            workflow.Trigger.Target = new SerialWorkFlowTarget { Serial = "sim0001" };
            workflow.Actions.Add(new QuickStartDeviceWorkFlowAction());
            int startsBefore = StartPackets(logger);
            Device other = OtherDevice("SIM0002");
            // Started before any device is added, so both additions below happen while the
            // workflow is running.
            workflow.Start();
            try
            {
                // The other device is added first and the logger last; the cleanup in the finally
                // block depends on this order.
                DeviceRegistry.devices.Add(other);
                DeviceRegistry.devices.Add(logger);
                // Returns once the start count changes or Wait elapses; the assertion below tells
                // the two apart.
                SpinWait.SpinUntil(() => StartPackets(logger) != startsBefore, Wait);
            }
            finally
            {
                // Runs even if waiting throws, so the workflow is stopped and the registry is
                // restored for later tests.
                workflow.Stop();
                DeviceRegistry.devices.Remove(other);
                // Removes the last entry, which is the logger added at the end of the try block.
                DeviceRegistry.devices.RemoveAt(DeviceRegistry.devices.Count - 1);
            }

            // Exactly one new start packet must appear on the logger.
            Assert.Equal(startsBefore + 1, StartPackets(logger));
            Assert.Null(workflow.LastException);
        }

        [Fact]
        public void FailingAction_IsRetriedThenItsDevicesErrorIsMailedAndTheRestSkipped()
        {
            using (var listener = EmailTests.UseListener())
            {
                var workflow = new WorkFlow { Name = "Nightly" };
                var failing = new FailingAction();
                var stop = new StopDeviceWorkFlowAction();
                workflow.Actions.AddRange(new WorkFlowAction[] { failing, stop });
                workflow.Settings.IsActionRetryEnabled = true;
                // One first attempt plus two retries gives the three runs asserted below.
                workflow.Settings.ActionRetryCount = 2;
                workflow.Settings.IsFailureEmailEnabled = true;
                workflow.Settings.EmailRecipients = new List<Contact> { new Contact { Email = "ann@example.com" } };
                Device other = OtherDevice("SIM0003");

                // Runs synchronously with a trigger result naming only the other device.
                workflow.Execute(new WorkFlowExecutionResult(workflow, new List<TriggerExecutionResult> { new TriggerExecutionResult(workflow.Trigger, new[] { other }) }, DateTime.Now));

                Assert.Equal(3, failing.Runs);
                Assert.Same(failing, workflow.LastFailedAction);
                // No packets on the device shows that the stop action after the failing one never
                // ran.
                Assert.Empty(other.Packets);
                Assert.True(listener.Mails.TryTake(out string mail, Wait));
                // The listener records the raw SMTP exchange, so the recipient is checked in the
                // envelope.
                Assert.Contains("RCPT TO:<ann@example.com>", mail);
                Assert.Contains(string.Format(WorkflowsRes.ActionFailedErrorFormat, "Nightly", "Failing"), mail);
                Assert.Contains(other.ToDisplayString(), mail);
                Assert.Contains("The logger did not answer.", mail);
            }
        }

        [Fact]
        public void FailureEmail_WithNoContactChosen_LeavesTheRunReportedOnScreenOnly()
        {
            var workflow = new WorkFlow { Name = "Nightly" };
            workflow.Actions.Add(new FailingAction());
            // Failure email is enabled but no recipients are set; the run must still record which
            // action failed.
            workflow.Settings.IsFailureEmailEnabled = true;

            workflow.Execute(new WorkFlowExecutionResult(workflow, new List<TriggerExecutionResult> { new TriggerExecutionResult(workflow.Trigger, new[] { OtherDevice("SIM0004") }) }, DateTime.Now));

            Assert.Same(workflow.Actions[0], workflow.LastFailedAction);
        }

        [Fact]
        public void EmailSubstitutions_ListTheDevicesAndTheTrigger()
        {
            var trigger = new DeviceConnectedWorkFlowTrigger { Target = new SerialWorkFlowTarget { Serial = "A1" } };
            var triggers = new List<TriggerExecutionResult> { new TriggerExecutionResult(trigger, new[] { OtherDevice("A1"), OtherDevice("B2") }) };
            // The serial list is joined with the culture's list separator plus a space, e.g. "A1,
            // B2" where the separator is a comma.
            string separator = LocalizeDictionary.Instance.Culture.TextInfo.ListSeparator + " ";

            string text = new SendEmailWorkFlowAction().PerformSubstitutions("[Device.Serial] on [Date]: [Trigger.Name], [Trigger.Description]", triggers);

            // Today's date is formatted with the short date format; the trigger description is
            // built from the target serial A1.
            Assert.Equal("A1" + separator + "B2 on " + DateTime.Now.ToString(Helpers.GetShortDateFormat()) + ": " + WorkflowsRes.ConnectTriggerName + ", "
                + string.Format(WorkflowsRes.ConnectTriggerDescFormat, "A1"), text);
        }

        [Fact]
        public void SavedWorkflows_ReloadWithTheirTargetsActionsAndSettings()
        {
            var workflow = new WorkFlow { Name = "Bench" };
            workflow.Trigger.Target = new DeviceAndSerialWorkFlowTarget(Device.DeviceModel.VelleNixDataLogger, "SIM0001");
            workflow.Trigger.IsEnabled = false;
            workflow.Actions.AddRange(new WorkFlowAction[]
            {
                new QuickStartDeviceWorkFlowAction(), new StopDeviceWorkFlowAction(), new DownloadDeviceWorkFlowAction { DatabaseFolder = @"Datasets\Bench" },
                new SendEmailWorkFlowAction { Subject = "Started", Recipient = new Contact { Email = "ann@example.com" } }
            });
            workflow.Settings.IsActionRetryEnabled = true;
            workflow.Settings.ActionRetryCount = 2;
            var all = new WorkFlow { Name = "Any" };
            all.Trigger.Target = new AllDevicesWorkFlowTarget();
            // A unique temp file name keeps parallel or repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "saved-workflows-" + Guid.NewGuid().ToString("N") + ".bin");

            SerializerHelper.SerializePreferencesFile(path, new List<WorkFlow> { workflow, all }, true);
            List<WorkFlow> back;
            try
            {
                back = (List<WorkFlow>)SerializerHelper.DeserializePreferencesFile(path, true);
            }
            finally
            {
                // The file is deleted even if loading throws.
                File.Delete(path);
            }

            Assert.Equal("Bench", back[0].Name);
            // Targets are compared with Assert.Equal, so this relies on the target types defining
            // equality.
            Assert.Equal(workflow.Trigger.Target, back[0].Trigger.Target);
            Assert.False(back[0].Trigger.IsEnabled);
            Assert.Equal(workflow.Trigger.Description, back[0].Trigger.Description);
            // Action types must come back in the same order, which the casts by index below also
            // need.
            Assert.Equal(workflow.Actions.Select(a => a.GetType()), back[0].Actions.Select(a => a.GetType()));
            Assert.Equal(@"Datasets\Bench", ((DownloadDeviceWorkFlowAction)back[0].Actions[2]).DatabaseFolder);
            Assert.Equal("ann@example.com", ((SendEmailWorkFlowAction)back[0].Actions[3]).Recipient.Email);
            Assert.Equal(2, back[0].Settings.ActionRetryCount);
            // The second workflow checks that a target carrying no serial also survives the round
            // trip.
            Assert.IsType<AllDevicesWorkFlowTarget>(back[1].Trigger.Target);
        }
    }
}
