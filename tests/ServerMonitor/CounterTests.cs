using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using com.torratia.eftp.server;
using com.torratia.eftp.server.controls;
using com.torratia.eftp.server.windows;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using Xunit;

namespace com.torratia.tests.servermonitor
{
    /// <summary>
    /// The Monitor's live counters: its ActionCounter controls fed by the listener's
    /// notifications, and Reset Counters.
    /// </summary>
    public class CounterTests
    {
        private static int Counter(Monitor monitor, ActionValues.ActionListEnum action)
        {
            return MonitorTestHelper.Get<Panel>(monitor, "panelStatus").Controls.OfType<ActionCounter>().Single(c => c.ActionID == action).ActionCounterNumber;
        }

        [Fact]
        public void NotificationsCountPerActionAndResetClearsThem()
        {
            MonitorTestHelper.UseNewDataFolder();
            Monitor monitor = new Monitor();
            try
            {
                MonitorTestHelper.Call(monitor, "LoadCounterControls");
                monitor.WindowFormState = WindowFormStateType.Expanded;
                typeof(Monitor).GetField("ServiceRunStatus", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(monitor, ServiceStatusType.Running);

                // A matched message: its filter, then the two actions the filter ran.
                TorraTiaMailMessage message = new TorraTiaMailMessage("sender@localhost", MonitorTestHelper.MAILBOX + "@localhost", "invoice 42", "body", null);
                EmailHandlingArgs handling = new EmailHandlingArgs(message, null, true);
                MonitorTestHelper.Call(monitor, "processEmail_FilterActionNotification", monitor, new FilterActionNotificationArgs(ActionValues.ActionListEnum.FilterMatch));
                MonitorTestHelper.Call(monitor, "processEmail_FilterActionNotification", monitor, new FilterActionNotificationArgs(ActionValues.ActionListEnum.Save));
                MonitorTestHelper.Call(monitor, "processEmail_FilterActionNotification", monitor, new FilterActionNotificationArgs(ActionValues.ActionListEnum.Delete));
                MonitorTestHelper.Call(monitor, "processEmail_HandlingEmailNotification", monitor, handling);

                Assert.False(handling.Cancel);
                Assert.Equal(1, Counter(monitor, ActionValues.ActionListEnum.FilterMatch));
                Assert.Equal(1, Counter(monitor, ActionValues.ActionListEnum.Save));
                Assert.Equal(1, Counter(monitor, ActionValues.ActionListEnum.Delete));
                Assert.Equal(0, Counter(monitor, ActionValues.ActionListEnum.Print));
                Assert.Equal(2, Counter(monitor, ActionValues.ActionListEnum.ActionTotalCounter));
                Assert.Contains("invoice 42", MonitorTestHelper.Get<RichTextBox>(monitor, "emailLog").Text);
                Assert.Equal("1", MonitorTestHelper.Get<ToolStripStatusLabel>(monitor, "toolStripEmailsReadCounter").Text);

                MonitorTestHelper.Call(monitor, "cmdResetCounters_Click", monitor, EventArgs.Empty);

                Assert.Equal(0, Counter(monitor, ActionValues.ActionListEnum.FilterMatch));
                Assert.Equal(0, Counter(monitor, ActionValues.ActionListEnum.Save));
                Assert.Equal(0, Counter(monitor, ActionValues.ActionListEnum.ActionTotalCounter));
                Assert.Equal("0", MonitorTestHelper.Get<ToolStripStatusLabel>(monitor, "toolStripEmailsReadCounter").Text);

                // Once stopped, a message still being handled is cancelled and not counted as read.
                MonitorTestHelper.Call(monitor, "SetupServiceControlButtons", ServiceCommandType.Stop);
                handling = new EmailHandlingArgs(message, null, false);
                MonitorTestHelper.Call(monitor, "processEmail_HandlingEmailNotification", monitor, handling);
                Assert.True(handling.Cancel);
                Assert.Equal("0", MonitorTestHelper.Get<ToolStripStatusLabel>(monitor, "toolStripEmailsReadCounter").Text);
            }
            finally
            {
                monitor.Dispose();
            }
        }

        [Fact]
        public void CountsGoOnPastAThousandUnderACultureThatGroupsWithDots()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            MonitorTestHelper.UseNewDataFolder();
            Monitor monitor = new Monitor();
            try
            {
                // "1.000" is how 1000 is shown here
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                MonitorTestHelper.Call(monitor, "LoadCounterControls");
                for (int i = 0; i < 1001; i++)
                    MonitorTestHelper.Call(monitor, "processEmail_FilterActionNotification", monitor, new FilterActionNotificationArgs(ActionValues.ActionListEnum.Save));

                Assert.Equal(1001, Counter(monitor, ActionValues.ActionListEnum.Save));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                monitor.Dispose();
            }
        }
    }
}
