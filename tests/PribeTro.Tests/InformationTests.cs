/*
 * Tests the Information panel's read of the receiver's details, which runs as a chain of steps on
 * the panel's t_delay timer and is started again by its t_loop link watch. Reading counts the
 * panel as busy until its loop has seen the link and while t_delay runs, so the tests wait for it
 * to turn false before starting a read of their own. Each test changes the shared receiver's
 * behaviour through rig.Receiver and sets it back to answer before hiding the panel, so that later
 * tests in the collection find a linked receiver.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    [Collection("Rig")]
    public class InformationTests
    {
        private readonly Rig rig;

        public InformationTests(Rig rig)
        {
            this.rig = rig;
        }

        private bool Reading(Information info)
        {
            // A false bResponseConnect means the panel's loop has not yet run its read for this
            // connect; either case counts as still reading.
            return rig.Ui(() => !Rig.Field<bool>(info, "bResponseConnect") || Rig.Field<Timer>(info, "t_delay").Enabled);
        }

        [Fact]
        public void ReadsTheRowsGreenAndAbsentOnesRedNo()
        {
            rig.Connected();
            int from = rig.Messages().Count;
            var info = rig.Show<Information>("Information", "button_Information_Click");
            try
            {
                // The panel's loop reads once per connect; after that, pressing again reads afresh
                // (the button does nothing while a read keeps the busy cursor).
                Rig.Until(() => rig.Ui(() => Rig.Field<bool>(info, "bResponseConnect")), 2000, "the panel's loop");
                // The button's read is the one checked; messages before from, including any from
                // the loop's first read, are skipped.
                rig.Click(rig.Main, "button_Information_Click");
                rig.WaitMessage(Resources.msgGetAllInfo, from, 60000);
                // Each row becomes name=value colour, e.g. the GNSS serial row becomes its label
                // followed by =GN987654 Green, so one array comparison checks text and colour
                // together.
                var rows = rig.Ui(() => Rig.Field<ListView>(info, "listView1").Items.Cast<ListViewItem>()
                    .Select(i => i.Text + "=" + i.SubItems[1].Text + " " + i.SubItems[1].ForeColor.Name).ToArray());
                Assert.Equal(new[] {
                    Resources.DeviceSN + "=123456 Green", Resources.SysFirmware + "=3.12 Green", Resources.GNSSSN + "=GN987654 Green",
                    Resources.GNSSFirmware + "=5.20 Green", Resources.OWI_Lisence + "=No Red", Resources.GlonassOption + "=No Red",
                    Resources.BeiDou + "=No Red", Resources.Galileo + "=No Red", Resources.Option20Hz + "=1Hz Green",
                    Resources.GSMType + "=Cinterion BGS2 Green", Resources.GSMFirmware + "=02.000 Green",
                    Resources.IMEINumber + "=356938035643809 Green", Resources.RadioType + "=Microhard nL400 Green",
                    Resources.BatteryStatus + "=80% Green" }, rows);
                Assert.False(Zalnolix.bCursor);
            }
            finally
            {
                rig.Ui(() => info.Visible = false);
            }
        }

        [Fact]
        public void SilentReceiverStopsTheStepsAtTheSerialNumber()
        {
            rig.Connected();
            var info = rig.Show<Information>("Information", "button_Information_Click");
            try
            {
                Rig.Until(() => !Reading(info), 60000, "the panel's own read");
                // seen marks the receiver log so that only lines logged after the silence are
                // checked.
                int from = rig.Messages().Count, seen = rig.LogCount;
                rig.Receiver("silent");
                rig.Click(rig.Main, "button_Information_Click");
                rig.WaitMessage(Resources.msgGetDeviceSerialNoFailed, from, 30000);
                // The failed serial number step must leave t_delay stopped, and the receiver must
                // not have logged the command line checked below.
                Assert.False(rig.Ui(() => Rig.Field<Timer>(info, "t_delay").Enabled));
                Assert.DoesNotContain(rig.Log(seen), l => l.Contains("INF,0,200,2,5"));
            }
            finally
            {
                // Answer first: hiding waits for a link poll that may have caught the silence, so
                // the next rig.Connected() sees its outcome.
                rig.Receiver("answer");
                rig.Ui(() => info.Visible = false);
            }
        }

        [Fact]
        public void ReadRestartedByTheLinkStartsCleanReportsShortValuesAndStopsWhenTheLinkGoes()
        {
            rig.Connected();
            var info = rig.Show<Information>("Information", "button_Information_Click");
            ListView list = rig.Ui(() => Rig.Field<ListView>(info, "listView1"));
            // Errors holds exceptions thrown in UI-thread ticks; the count is compared at the end
            // to show that the abandoned read threw nothing.
            int errors = rig.Errors.Count;
            try
            {
                Rig.Until(() => !Reading(info), 60000, "the panel's own read");
                // The link goes and comes back while the panel is hidden.
                rig.Ui(() => info.Visible = false);
                // Going silent, then one tick of the main window and one of the panel's loop while
                // hidden, lets both watches see the link drop before Connected restores it.
                rig.Receiver("silent", "OK silent");
                rig.Tick();
                rig.Call(info, "t_loop_Tick", null, EventArgs.Empty);
                rig.Connected();
                // The receiver now reports a one-character GNSS serial, F, to check how a short
                // value is shown.
                rig.Receiver("set gnssserial F", "OK set");
                int from = rig.Messages().Count;
                // The four steps run inside one UI-thread call, so no real timer tick can run
                // between them and change their order.
                rig.Ui(() =>
                {
                    // Shown and pressed before the panel's loop has seen the link: the loop starts the
                    // read afresh after the button's read has taken its first step.
                    info.Visible = true;
                    rig.Click(rig.Main, "button_Information_Click");
                    rig.Call(info, "t_delay_Tick", null, EventArgs.Empty);
                    rig.Call(info, "t_loop_Tick", null, EventArgs.Empty);
                });
                rig.WaitMessage(Resources.msgSomeInformationFailed, from, 60000);
                var rows = rig.Ui(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Count + " " + i.SubItems[1].Text).ToArray());
                // Every one of the 14 rows must still have exactly two cells after the restart.
                Assert.Equal(14, rows.Length);
                Assert.All(rows, r => Assert.StartsWith("2 ", r));
                // Row 2 is the GNSS serial row in the order checked by the first test; the short
                // value F shows there as No.
                Assert.Equal("2 No", rows[2]);

                // Restores the serial the first test expects.
                rig.Receiver("set gnssserial GN987654", "OK set");
                rig.Ui(() =>
                {
                    rig.Click(rig.Main, "button_Information_Click");
                    rig.Call(info, "t_delay_Tick", null, EventArgs.Empty);
                    // A message clears the busy cursor (as any message does), so the link watch
                    // runs during the read and finds the receiver gone.
                    Zalnolix.bCursor = false;
                    rig.Receiver("silent", "OK silent");
                    rig.Tick();
                    rig.Call(info, "t_loop_Tick", null, EventArgs.Empty);
                });
                // After the link goes in the middle of a read, t_delay must be stopped and the
                // list emptied.
                Assert.False(rig.Ui(() => Rig.Field<Timer>(info, "t_delay").Enabled));
                Assert.Empty(rig.Ui(() => list.Items.Cast<ListViewItem>().ToArray()));
                // The pause gives any leftover timer tick time to run, so an unchanged error count
                // shows that the stopped read did not fail later.
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(errors, rig.Errors.Count);
            }
            finally
            {
                rig.Receiver("answer");
                rig.Ui(() => info.Visible = false);
            }
        }
    }
}
