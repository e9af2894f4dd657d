using System.Linq;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    /// <summary>
    /// Tests in the "Rig" collection share one Rig fixture, which xUnit passes to the constructor,
    /// and do not run in parallel with each other.
    /// </summary>
    [Collection("Rig")]
    public class AntennaTests
    {
        private readonly Rig rig;

        public AntennaTests(Rig rig)
        {
            this.rig = rig;
        }

        /// <summary>The receiver's antenna line of its state: mode, antenna in use and the list.</summary>
        private string ReceiverAntennas()
        {
            return rig.State("OK antennas");
        }

        [Fact]
        public void ListsAddsAppliesAndDeletesAntennas()
        {
            rig.Connected();
            // Only log lines written from here on are searched at the end for a "(Remote)" name
            // sent to the receiver.
            int seen = rig.LogCount;
            var ant = rig.Show<AntennaManage>("AntennaManage", "buttonAntenna_Click");
            ComboBox names = rig.Ui(() => Rig.Field<ComboBox>(ant, "comboBoxAntName"));
            CheckBox auto = rig.Ui(() => Rig.Field<CheckBox>(ant, "checkBoxAuto"));
            System.Func<string[]> items = () => rig.Ui(() => names.Items.Cast<object>().Select(o => o.ToString()).ToArray());
            System.Func<string> offsets = () => rig.Ui(() => Rig.Field<TextBox>(ant, "textBoxOffsetPhaseVL1").Text + " " + Rig.Field<TextBox>(ant, "textBoxOffsetPhaseVL2").Text);
            // The list fills once the receiver answers; this waits up to 20000 ms for it.
            Rig.Until(() => items().Length > 0, 20000, "the antenna list");
            Assert.Equal(new[] { "LEIAX1202GG(Remote)", "TRM55971.00" }, items());
            Assert.Equal("0.0642 0.0614", offsets());

            // Automatic detection locks the controls; unchecking it sets manual mode with the first antenna.
            rig.Ui(() => auto.Checked = true);
            Assert.False(rig.Ui(() => names.Enabled));
            Assert.Contains("(automatic,", ReceiverAntennas());
            rig.Ui(() => auto.Checked = false);
            Assert.Contains("(manual, in use LEIAX1202GG)", ReceiverAntennas());

            rig.Click(ant, "buttonNew_Click");
            var add = rig.Ui(() => Application.OpenForms.OfType<AddAntenna>().Single());
            rig.Ui(() =>
            {
                Rig.Field<TextBox>(add, "textboxAntName").Text = "TEST1";
                Rig.Field<TextBox>(add, "textboxL1VerticalCenter").Text = "0.1234";
                Rig.Field<TextBox>(add, "textboxL2VerticalCenter").Text = "0.0567";
            });
            rig.Click(add, "buttonAdd_Click");
            Assert.Equal(Resources.msgAddAntSuccess, rig.Messages().Last());
            // The new antenna comes last, at index 2, after the two the receiver already had.
            Assert.Equal("TEST1", items()[2]);

            // Choosing one shows its offsets; the one in use stays until Apply.
            rig.Ui(() => names.SelectedIndex = 2);
            Assert.Equal("0.1234 0.0567", offsets());
            Assert.Contains("in use LEIAX1202GG)", ReceiverAntennas());
            // A port saved by File > Connect after this page loaded stays saved.
            string port = rig.Parameter("SerialCom");
            // The saved port is read before and put back after, so the changed value does not
            // carry into other tests.
            rig.SetParameter("SerialCom", "/dev/ttyUSB9");
            // Apply must not write back the port value the page loaded earlier, which the next
            // line checks.
            rig.Click(ant, "buttonApply_Click");
            Assert.Equal("/dev/ttyUSB9", rig.Parameter("SerialCom"));
            rig.SetParameter("SerialCom", port);
            // After Apply the "(Remote)" mark moves to TEST1, and both the BaseAntenna parameter
            // and the receiver name it.
            Assert.Equal(new[] { "LEIAX1202GG", "TRM55971.00", "TEST1(Remote)" }, items());
            Assert.Equal("TEST1", rig.Parameter("BaseAntenna"));
            Assert.Contains("in use TEST1)", ReceiverAntennas());

            rig.Ui(() => names.SelectedIndex = 2);
            // This deletes TEST1, which at this point is also the antenna in use.
            rig.Click(ant, "buttonDelete_Click_1");
            Assert.Equal(Resources.msgDeleteSuccess, rig.Messages().Last());
            Assert.Equal(new[] { "LEIAX1202GG", "TRM55971.00" }, items());
            Assert.DoesNotContain("TEST1", ReceiverAntennas());
            // Names go to the receiver without the "(Remote)" shown beside the one in use.
            Assert.DoesNotContain(rig.Log(seen), l => l.Contains("(Remote)"));
        }

        [Fact]
        public void SilentReceiverLeavesTheListEmpty()
        {
            rig.Connected();
            var ant = rig.Show<AntennaManage>("AntennaManage", "buttonAntenna_Click");
            ComboBox names = rig.Ui(() => Rig.Field<ComboBox>(ant, "comboBoxAntName"));
            int errors = rig.Errors.Count;
            try
            {
                rig.Receiver("silent", "OK silent");
                rig.Ui(() =>
                {
                    // The page lists again on a fresh connection, and the receiver does not answer.
                    Rig.SetField(ant, "bResponseConnect", false);
                    // One tick of the page's timer with the flag cleared makes it ask for the
                    // list; with no answer the combo box must stay empty.
                    rig.Call(ant, "t_loop_Tick", null, System.EventArgs.Empty);
                });
                Assert.Empty(rig.Ui(() => names.Items.Cast<object>().ToArray()));
                // A missing answer must not be recorded as an error, so the error list keeps the
                // same length.
                Assert.Equal(errors, rig.Errors.Count);
            }
            finally
            {
                // Answering is restored and the page hidden even when an assertion above failed.
                rig.Receiver("answer");
                rig.Ui(() =>
                {
                    Rig.SetField(ant, "bResponseConnect", false);
                    ant.Visible = false;
                });
            }
        }

        [Fact]
        public void AddRefusesAnEmptyName()
        {
            rig.Connected();
            AddAntenna add = rig.Ui(() => new AddAntenna());
            rig.Ui(() =>
            {
                add.Show();
                Rig.Field<TextBox>(add, "textboxAntName").Text = "  ";
            });
            // Counting starts just before the click, so only log lines that the click causes are
            // searched.
            int seen = rig.LogCount;
            rig.Click(add, "buttonAdd_Click");
            // A name of only spaces gets the empty-name message, the dialog stays open and no
            // "ANT,1" line reaches the log.
            Assert.Equal(Resources.msgAntNameNull, rig.Messages().Last());
            Assert.True(rig.Ui(() => add.Visible));
            Assert.DoesNotContain(rig.Log(seen), l => l.Contains("ANT,1"));
            rig.Ui(() => add.Close());
        }
    }
}
