/*
 * Drives the firmware upload panel of the shared main window through its listing, upgrade and
 * error paths. Listed connects, shows the panel through the main window's button, and polls the
 * panel's listBoxMsg until SENSOR_2.FW appears; Choose and the upgrade click rely on that list
 * being filled. Messages are checked only from a count taken just before each action, because the
 * main window's list keeps every earlier test's lines. Tests that change the receiver's storage
 * folders put them back in finally, since every test in the Rig collection shares one storage
 * tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    [Collection("Rig")]
    public class FirmwareTests
    {
        private readonly Rig rig;

        public FirmwareTests(Rig rig)
        {
            this.rig = rig;
        }

        private List<string> Items(UpLoadFirmWare panel)
        {
            // Reads the list box on the UI thread and copies its items as strings, so the test
            // thread can poll the result without touching the control.
            return rig.Ui(() => Rig.Field<ListBox>(panel, "listBoxMsg").Items.Cast<object>().Select(o => o.ToString()).ToList());
        }

        /// <summary>Shows the panel and waits for its t_loop to list the System folder.</summary>
        private UpLoadFirmWare Listed()
        {
            rig.Connected();
            var panel = rig.Show<UpLoadFirmWare>("UpLoadFirmWare", "buttonUpdateFirmware_Click");
            Rig.Until(() => Items(panel).Contains("SENSOR_2.FW"), 10000, "the firmware list");
            return panel;
        }

        private void Choose(UpLoadFirmWare panel, string item)
        {
            // IndexOf gives -1 for a name that is not listed, which clears the selection; the
            // second test uses NONE to reach the no-choice message this way.
            rig.Ui(() => { var list = Rig.Field<ListBox>(panel, "listBoxMsg"); list.SelectedIndex = list.Items.IndexOf(item); });
        }

        private static void CopyFolder(string from, string to)
        {
            // Creates every subfolder first so each File.Copy below has a folder to write into; a
            // target path keeps the part after from, e.g. from/0/System/A.FW becomes
            // to/0/System/A.FW.
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(to + dir.Substring(from.Length));
            // Existing files are overwritten, so copying back in finally restores changed or
            // emptied files; files added in the meantime stay where they are.
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, to + file.Substring(from.Length), true);
        }

        [Fact]
        public void UpgradeThenSetsInternalAndSystemMemoryOnTheNextTwoReconnects()
        {
            UpLoadFirmWare panel = Listed();
            Assert.Contains("SENSOR_1.FW", Items(panel));
            Assert.DoesNotContain("README.TXT", Items(panel));

            // The two memory steps empty drives 0 and 2; other tests want them back.
            string keep = Path.Combine(rig.Dir, "drives-" + Guid.NewGuid().ToString("N"));
            CopyFolder(rig.Storage, keep);
            try
            {
                // Counting first makes WaitMessage look only at messages that appear after the
                // click.
                int from = rig.Messages().Count;
                Choose(panel, "SENSOR_1.FW");
                rig.Click(panel, "buttonUpGrade_Click");
                rig.WaitMessage("SENSOR_1.FW " + Resources.msgUpGradeSuccess, from, 30000);

                // The memory steps come on later reconnects, so each is awaited with a long
                // timeout instead of being checked right after the upgrade message.
                Rig.Until(() => Items(panel).Contains(Resources.msgSetInterMemSuc), 90000, "internal memory set");
                Assert.Contains(Resources.msgRebootTwice, Items(panel));
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(rig.Storage, "0")));
                Rig.Until(() => Items(panel).Contains(Resources.msgSetSysMemSuc), 90000, "system memory set");
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(rig.Storage, "2")));
                // The main window saw the receiver go and come back after each restart.
                Assert.Equal(2, rig.Messages().Skip(from).Count(m => m == Resources.ConnectInstrumentFailed));
                Assert.Equal(2, rig.Messages().Skip(from).Count(m => m == Resources.ConnectInstrumentSuccess));
            }
            finally
            {
                CopyFolder(keep, rig.Storage);
            }
        }

        [Fact]
        public void UpgradeNeedsAChoiceAndReportsAFileTheReceiverLacks()
        {
            UpLoadFirmWare panel = Listed();

            int from = rig.Messages().Count;
            Choose(panel, "NONE");
            rig.Click(panel, "buttonUpGrade_Click");
            Assert.Equal(Resources.msgSelectAnItem, rig.WaitMessage(Resources.msgSelectAnItem, from, 1000));

            string fw = Path.Combine(rig.Storage, "4", "System", "SENSOR_2.FW");
            // With the file moved aside the receiver lacks it while the panel still lists it, so
            // the upgrade reaches the file access error; finally moves it back.
            File.Move(fw, fw + ".away");
            try
            {
                Choose(panel, "SENSOR_2.FW");
                rig.Click(panel, "buttonUpGrade_Click");
                rig.WaitMessage("SENSOR_2.FW " + Resources.msgUpGradeFailed + " : " + Resources.msgFileAccessError, from, 20000);
                // The failed upgrade must leave the busy-cursor flag cleared.
                Assert.False(Zalnolix.bCursor);
            }
            finally
            {
                File.Move(fw + ".away", fw);
            }
        }
    }
}
