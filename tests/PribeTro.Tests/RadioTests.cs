/*
 * Covers the radio settings panel and the radio firmware panel. Each test connects, shows its
 * panel through the main window's button, waits for the panel's read to post msgGetAllInfo, then
 * checks the controls and drives Apply or Upgrade by calling their handlers. What reached the
 * receiver is read back from its log: RadioState sends state and returns the radio line, and
 * Log(seen) holds the lines logged since a mark. Panels are hidden in finally so that the next
 * test starts from the main window alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    [Collection("Rig")]
    public class RadioTests
    {
        private readonly Rig rig;

        public RadioTests(Rig rig)
        {
            this.rig = rig;
        }

        /// <summary>The receiver stand-in's radio registers, from its "state" output.</summary>
        private string RadioState()
        {
            // Rig.State returns the first line logged after the state command that starts with the
            // prefix, so the result still begins with OK radio.
            return rig.State("OK radio ");
        }

        [Fact]
        public void SetUHFShowsTheRadioAndApplyChangesIt()
        {
            rig.Connected();
            int from = rig.Messages().Count;
            SetUHF uhf = rig.Show<SetUHF>("SetUHF", "button_Settings_Click");
            try
            {
                // While the panel reads, the main window's timer shows the wait box; then closes it.
                Rig.Until(() => Zalnolix.bCursor, 5000, "the read to start");
                // Tick runs one link-watch tick of the main window by hand: the wait box should be
                // shown while bCursor is set and closed on the first tick after the read ends.
                rig.Tick();
                Assert.True(CYMessageBox.bshow);
                rig.WaitMessage(Resources.msgGetAllInfo, from, 30000);
                rig.Tick();
                Assert.False(CYMessageBox.bshow);

                rig.Ui(() =>
                {
                    var channels = Rig.Field<ComboBox>(uhf, "comboBoxChannel");
                    Assert.Equal(16, channels.Items.Count);
                    // The channel text puts the channel number, frequency and bandwidth in one
                    // entry, separated by four spaces.
                    Assert.Equal("1    450.125000 MHz    12.5 KHz", channels.Text);
                    Assert.Equal(1, (int)Rig.Field<NumericUpDown>(uhf, "numericProtocol").Value);
                    Assert.Equal("1234", Rig.Field<TextBox>(uhf, "textBoxID").Text);
                    Assert.Equal("1.0", Rig.Field<ComboBox>(uhf, "comboBoxPower").Text);
                });

                // An ID that is not a number sends nothing.
                int seen = rig.LogCount;
                from = rig.Messages().Count;
                rig.Ui(() => Rig.Field<TextBox>(uhf, "textBoxID").Text = "12a");
                rig.Click(uhf, "buttonApply_Click");
                // Single requires exactly one new message, and that message must be the illegal
                // value error.
                Assert.Equal(Resources.msgIllegalValue, rig.Messages().Skip(from).Single());
                // The pause gives any radio command time to be logged; a line beginning RX AT or
                // RX +++ would mean the panel sent something.
                System.Threading.Thread.Sleep(1000);
                Assert.DoesNotContain(rig.Log(seen), l => l.StartsWith("RX AT") || l.StartsWith("RX +++"));

                rig.Ui(() =>
                {
                    // Changes every control so that Apply has new values to send.
                    Rig.Field<ComboBox>(uhf, "comboBoxChannel").SelectedIndex = 9;
                    Rig.Field<NumericUpDown>(uhf, "numericProtocol").Value = 2;
                    Rig.Field<TextBox>(uhf, "textBoxID").Text = "4321";
                    Rig.Field<ComboBox>(uhf, "comboBoxPower").SelectedIndex = 0;
                });
                from = rig.Messages().Count;
                rig.Click(uhf, "buttonApply_Click");
                rig.WaitMessage(Resources.msgSetRadioSuccess, from, 30000);
                string state = RadioState();
                // Each register is matched with a space on both sides, so S105=4321 cannot match a
                // longer value such as S105=43210.
                foreach (string reg in new[] { "S105=4321", "S108=27", "S131=10", "S132=10", "S186=2" })
                    Assert.Contains(" " + reg + " ", state);
            }
            finally
            {
                rig.Ui(() => uhf.Visible = false);
            }
        }

        [Fact]
        public void RadioFirmwareSendsTheImageAndShowsItsVersion()
        {
            rig.Connected();
            int from = rig.Messages().Count;
            RadioFirmware panel = rig.Show<RadioFirmware>("RadioFirmware", "btnRadioFirmware_Click");
            try
            {
                rig.WaitMessage(Resources.msgGetAllInfo, from, 30000);
                ListView list = rig.Ui(() => Rig.Field<ListView>(panel, "listView1"));
                Assert.Equal("nL400", rig.Ui(() => list.Items[0].SubItems[1].Text));

                from = rig.Messages().Count;
                rig.Click(panel, "buttonUpgrade_Click");
                // With no image path set, the click must post exactly one new message, file not
                // found.
                Assert.Equal(Resources.msgFileNotFound, rig.Messages().Skip(from).Single());

                string image = Path.Combine(rig.Dir, "radio.bin");
                // The image is an ASCII version line followed by 3000 generated bytes; the success
                // message and the list are expected to show that first line without its line
                // break.
                byte[] data = System.Text.Encoding.ASCII.GetBytes("v2.1.0 build 2001\r\n").Concat(Enumerable.Range(0, 3000).Select(i => (byte)(i * 7))).ToArray();
                File.WriteAllBytes(image, data);
                rig.Ui(() => Rig.Field<TextBox>(panel, "textBoxFilePath").Text = image);
                int seen = rig.LogCount;
                from = rig.Messages().Count;
                rig.Click(panel, "buttonUpgrade_Click");
                string msg = rig.WaitMessage(Resources.msgUpGradeSuccess, from, 120000);
                Assert.EndsWith(": v2.1.0 build 2001", msg);
                // The receiver logs the image as one entry carrying its length, 19 + 3000 = 3019
                // bytes, with AT&U2 directly after it on the same line.
                Assert.Contains("RX <radio image, " + data.Length + " bytes>AT&U2", rig.Log(seen));
                Assert.Equal("v2.1.0 build 2001", rig.Ui(() => list.Items[1].SubItems[1].Text));
            }
            finally
            {
                rig.Ui(() => panel.Visible = false);
            }
        }
    }
}
