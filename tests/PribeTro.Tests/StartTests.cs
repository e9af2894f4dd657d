/*
 * Checks program start-up, the About box and the main window's link handling. RegisterDllTests
 * runs RegisterDll.exe under mono as a separate process with its own XDG_DATA_HOME and reads back
 * what the tool writes there, so it does not use the Rig. StartTests and LinkTests share the Rig
 * collection's main window. LinkTests switches the receiver between silent and answer and runs
 * single link-watch ticks, and leaves it answering so that later tests can reconnect.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    public class RegisterDllTests
    {
        /// <summary>
        /// Waits at most 30 seconds; the process is returned even if it is still running, and the
        /// caller reads its output afterwards.
        /// </summary>
        private static Process Run(string dataHome)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Rig.Bin, "RegisterDll.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Rig.Bin,
            };
            // The registry file the tool writes is read back from under this folder.
            start.EnvironmentVariables["XDG_DATA_HOME"] = dataHome;
            Process p = Process.Start(start);
            p.WaitForExit(30000);
            return p;
        }

        [Fact]
        public void RegistersTheConverterSilently()
        {
            string dataHome = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "reg-" + Guid.NewGuid().ToString("N"))).FullName;
            Process p = Run(dataHome);

            // Success prints nothing; the registry line holds the converter's name, a space, and a
            // path that ends with the library's file name.
            Assert.Equal("", p.StandardOutput.ReadToEnd());
            string line = File.ReadAllText(Path.Combine(dataHome, "Mdb2RinexConv", "registry")).Trim();
            Assert.StartsWith("Mdb2RinexConv ", line);
            Assert.EndsWith("libMdb2RinexConv.so", line);
        }

        [Fact]
        public void UnwritableRegistryPrintsRegisterFailed()
        {
            // A file where the data folder should be: the registry cannot be written.
            string dataHome = Path.GetTempFileName();
            Process p = Run(dataHome);

            // Because dataHome is a file, the folder for the registry cannot be created, and the
            // tool prints this line.
            Assert.Equal("Register failed", p.StandardOutput.ReadToEnd().Trim());
        }
    }

    [Collection("Rig")]
    public class StartTests
    {
        private readonly Rig rig;

        public StartTests(Rig rig)
        {
            this.rig = rig;
        }

        [Fact]
        public void MainWindowLoadsPanelsAndReportsTheSavedPort()
        {
            var names = rig.Ui(() => Rig.Field<SplitContainer>(rig.Main, "splitContainer2").Panel1.Controls.Cast<Control>().Select(c => c.Name).ToList());
            // Equal compares the names in order, so the panels must sit in Panel1 in exactly this
            // sequence.
            Assert.Equal(new[] { "Information", "SetUHF", "ImportData", "UpLoadFirmWare", "Uploadkey", "AntennaManage", "RadioFirmware", "NMEASet" }, names);
            Assert.StartsWith(Resources.SoftName, rig.Ui(() => rig.Main.Text));
            // The saved port did not exist when the window started.
            Assert.Equal(Resources.msgPortNotFind, rig.Messages()[0]);
        }

        [Fact]
        public void AboutShowsResourceTextsAndScalesItsLabels()
        {
            // The form is created, shown, resized and closed on the UI thread, which owns every
            // control.
            rig.Ui(() =>
            {
                var about = new About();
                about.Show();
                Label version = Rig.Field<Label>(about, "labelVersionContent");
                Assert.Equal(Resources.labelVersionContent, version.Text);
                Assert.Equal(Resources.labelCopyRightContent, Rig.Field<Label>(about, "labelCopyrightContent").Text);
                Assert.Equal(Resources.FormAboutTitle, about.Text);

                int left = version.Left, top = version.Top;
                // Doubling the form's size should double the label's position; the range allows 2
                // pixels of rounding, e.g. a left of 40 accepts 78 to 82.
                about.Size = new System.Drawing.Size(about.Width * 2, about.Height * 2);
                Assert.InRange(version.Left, left * 2 - 2, left * 2 + 2);
                Assert.InRange(version.Top, top * 2 - 2, top * 2 + 2);
                about.Close();
            });
        }
    }

    [Collection("Rig")]
    public class LinkTests
    {
        private readonly Rig rig;

        public LinkTests(Rig rig)
        {
            this.rig = rig;
        }

        private bool ButtonsEnabled()
        {
            // Both buttons are read together; the link enables and disables them at the same time.
            return rig.Ui(() => Rig.Field<Button>(rig.Main, "button_Information").Enabled && Rig.Field<Button>(rig.Main, "buttonImData").Enabled);
        }

        private bool ConnectEnabled()
        {
            return rig.Ui(() => Rig.Field<ToolStripMenuItem>(rig.Main, "connectToolStripMenuItem").Enabled);
        }

        [Fact]
        public void LinkWatchSeesTheReceiverGoAndComeBack()
        {
            rig.Connected();
            Assert.True(ButtonsEnabled());
            Assert.False(ConnectEnabled());

            int from = rig.Messages().Count;
            // Once the receiver is silent, a single link-watch tick must post the failure message
            // within a second and swap which controls are enabled.
            rig.Receiver("silent");
            rig.Tick();
            Assert.Equal(Resources.ConnectInstrumentFailed, rig.WaitMessage(Resources.ConnectInstrumentFailed, from, 1000));
            Assert.False(ButtonsEnabled());
            Assert.True(ConnectEnabled());

            from = rig.Messages().Count;
            rig.Receiver("answer");
            rig.Tick();
            rig.WaitMessage(Resources.ConnectInstrumentSuccess, from, 1000);
            Assert.True(ButtonsEnabled());
        }

        [Fact]
        public void DisconnectClosesThePort()
        {
            rig.Connected();
            // Disconnecting must enable Connect again and leave the port closed.
            rig.Click(rig.Main, "disconnectToolStripMenuItem_Click");
            Assert.True(ConnectEnabled());
            Assert.False(rig.Ui(() => new InstrumentComm().OpenStatus()));

            // After the disconnect, a link-watch tick must not send anything containing INF; the
            // half-second pause gives such a line time to be logged.
            int seen = rig.LogCount;
            rig.Tick();
            System.Threading.Thread.Sleep(500);
            Assert.DoesNotContain(rig.Log(seen), l => l.Contains("INF"));
        }

        [Fact]
        public void ExitSendsPowerOffThenCloses()
        {
            rig.Connected();
            int closing = 0;
            // Cancelling every FormClosing keeps the shared main window open while counting how
            // often each exit path tries to close it.
            FormClosingEventHandler keepOpen = (s, e) => { closing++; e.Cancel = true; };
            rig.Ui(() => rig.Main.FormClosing += keepOpen);
            try
            {
                foreach (Action exit in new Action[] {
                    () => rig.Click(rig.Main, "exitToolStripMenuItem_Click"),
                    () => rig.Click(rig.Main, "buttonExit_Click"),
                    () => rig.Ui(() => rig.Main.Close()) })
                {
                    // Each exit path must log the power-off line and make exactly one close
                    // attempt; the receiver is set to answer again before each one.
                    rig.Receiver("answer");
                    int seen = rig.LogCount, closed = closing;
                    exit();
                    Rig.Until(() => rig.Log(seen).Any(l => l.Contains("PWR,0,200,0")), 2000, "power off");
                    Assert.Equal(closed + 1, closing);
                }
            }
            finally
            {
                // Removing the handler lets the window close normally at the end of the run.
                rig.Ui(() => rig.Main.FormClosing -= keepOpen);
                rig.Receiver("answer");
            }
        }
    }
}
