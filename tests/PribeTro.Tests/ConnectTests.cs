using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    [Collection("Rig")]
    public class ConnectTests
    {
        private readonly Rig rig;

        public ConnectTests(Rig rig)
        {
            this.rig = rig;
        }

        [Fact]
        public void ConnectOpensTheTypedPortSavesItAndRestartsPolling()
        {
            rig.Connected();
            // These are kept to show that a failed connect saves neither the port nor the baud.
            string savedPort = rig.Parameter("SerialCom"), savedBaud = rig.Parameter("SerialBaud");
            Connect dialog = rig.Ui(() => { var d = new Connect(); d.Show(); return d; });
            ComboBox port = rig.Ui(() => Rig.Field<ComboBox>(dialog, "comboBoxPort"));
            Assert.Equal(savedPort, rig.Ui(() => port.Text));

            // A port that does not exist: its message, the dialog stays, nothing saved.
            int from = rig.Messages().Count;
            // A path under the rig's folder that does not exist is used as the name of a port that
            // is not there.
            rig.Ui(() => port.Text = Path.Combine(rig.Dir, "nothere"));
            rig.Click(dialog, "buttonConnect_Click");
            // Exactly one new message must appear, and it must be the port-not-found text.
            Assert.Equal(Resources.msgPortNotFind, rig.Messages().Skip(from).Single());
            Assert.True(rig.Ui(() => dialog.Visible));
            Assert.Equal(savedPort, rig.Parameter("SerialCom"));
            Assert.Equal(savedBaud, rig.Parameter("SerialBaud"));
            // A poll of the main window's timer right after the failed attempt reports no
            // connection.
            rig.Call(rig.Main, "t_loop_Tick", null, EventArgs.Empty);
            Assert.False(Zalnolix.bConnectStatus);

            // The receiver's port, typed: the link comes back on the next poll of the timer.
            from = rig.Messages().Count;
            rig.Ui(() =>
            {
                port.Text = rig.Port;
                Rig.Field<ComboBox>(dialog, "comboBoxBaud").SelectedItem = "57600";
            });
            // A good port closes and disposes the dialog and saves both port and baud before the
            // link is confirmed.
            rig.Click(dialog, "buttonConnect_Click");
            Assert.True(rig.Ui(() => dialog.IsDisposed));
            Assert.Equal(rig.Port, rig.Parameter("SerialCom"));
            Assert.Equal("57600", rig.Parameter("SerialBaud"));
            // The link comes back on a later poll of the main timer, so this waits up to 15000 ms
            // for the success message.
            rig.WaitMessage(Resources.ConnectInstrumentSuccess, from, 15000);
            Assert.True(Zalnolix.bConnectStatus);
        }
    }

    [Collection("Rig")]
    public class NmeaDirTreeTests
    {
        private readonly Rig rig;

        public NmeaDirTreeTests(Rig rig)
        {
            this.rig = rig;
        }

        [Fact]
        public void ApplySetsEachSentencesPortInTheReceiver()
        {
            rig.Connected();
            NMEASet panel = rig.Show<NMEASet>("NMEASet", "buttonNMEA_Click");
            string[] sentences = { "GGA", "GSV", "GSA", "GLL", "GNS", "RMC", "VTG", "ZDA" };
            rig.Ui(() =>
            {
                // With i % 4 the indexes cycle 0, 1, 2, 3, so GNS gets 0 after GLL's 3 and each
                // index is used twice.
                for (int i = 0; i < sentences.Length; i++)
                    ((ComboBox)panel.Controls["comboBox" + sentences[i]]).SelectedIndex = i % 4;
            });
            int from = rig.Messages().Count;
            rig.Click(panel, "buttonApply_Click");
            rig.WaitMessage(Resources.msgSetNMEASuccess, from, 1000);

            string nmea = rig.State("OK nmea");
            Assert.Equal("OK nmea " + string.Join(" ", sentences.Select((s, i) => s + "=" + i % 4).OrderBy(s => s, StringComparer.Ordinal)), nmea);
            rig.Ui(() => panel.Visible = false);
        }

        [Fact]
        public void EachDriveButtonShowsThatDrivesFolderTree()
        {
            rig.Connected();
            DirTree tree = rig.Ui(() => { var t = new DirTree(); t.Show(); return t; });
            try
            {
                foreach (var drive in new[] { Tuple.Create("radioButtonSensorInternal", "0"), Tuple.Create("radioButtonMemory", "2"), Tuple.Create("radioButtonmicroSDCard", "4") })
                {
                    // Checking one button raises the handler of the one it unchecks as well.
                    rig.Ui(() => Rig.Field<RadioButton>(tree, drive.Item1).Checked = true);
                    var nodes = rig.Ui(() => Nodes(Rig.Field<TreeView>(tree, "treeViewDir").Nodes).ToList());
                    string root = Path.Combine(rig.Storage, drive.Item2);
                    // Cutting root.Length + 1 characters drops the drive folder and its separator,
                    // and '/' becomes '\' to match TreeNode.FullPath's default separator.
                    var entries = Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories)
                        .Select(p => p.Substring(root.Length + 1).Replace('/', '\\')).OrderBy(p => p, StringComparer.Ordinal);
                    Assert.NotEmpty(nodes);
                    // Both sides are sorted ordinally, so only the set of paths is compared and
                    // not the tree's order.
                    Assert.Equal(entries, nodes.OrderBy(p => p, StringComparer.Ordinal));
                }
            }
            finally
            {
                rig.Ui(() => tree.Close());
            }
        }

        /// <summary>
        /// Yields each node's full path before the paths of its children, depth first.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n.FullPath;
                foreach (string c in Nodes(n.Nodes))
                    yield return c;
            }
        }
    }
}
