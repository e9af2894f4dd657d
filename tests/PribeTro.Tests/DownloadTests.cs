using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework.Controls;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    [Collection("Rig")]
    public class DownloadTests
    {
        private readonly Rig rig;
        private readonly ImportData panel;

        public DownloadTests(Rig rig)
        {
            this.rig = rig;
            rig.Connected();
            panel = rig.Show<ImportData>("ImportData", "buttonImData_Click");
        }

        private string TempDir()
        {
            // The folder name carries eight hex digits of a new GUID, so each call gets a fresh
            // folder.
            return Directory.CreateDirectory(Path.Combine(rig.Dir, "down-" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        }

        /// <summary>Chooses a folder of the combo box and lists it as the panel's timer does.</summary>
        private void List(int index)
        {
            rig.Ui(() => Rig.Field<ComboBox>(panel, "comboBoxFilePath").SelectedIndex = index);
            // The change handler is also called directly, so the listing follows even when the
            // index already had this value and no change event fires.
            rig.Call(panel, "comboBoxFilePath_SelectedIndexChanged", null, EventArgs.Empty);
            rig.Call(panel, "t_loop_Tick", null, EventArgs.Empty);
        }

        /// <summary>Opens the local tree down to dir and picks it, as expanding and clicking its nodes does.</summary>
        private void Pick(string dir)
        {
            TreeNode node = rig.Ui(() => Rig.Field<TreeView>(panel, "treeViewDir").Nodes.Cast<TreeNode>().First(n => n.Text == "/"));
            foreach (string part in dir.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each step is expanded first so that the node's children exist and can be found
                // by name.
                rig.Call(panel, "treeViewDir_AfterExpand", null, new TreeViewEventArgs(node));
                node = rig.Ui(() => node.Nodes.Cast<TreeNode>().First(n => n.Text == part));
            }
            rig.Call(panel, "treeViewDir_AfterSelect", null, new TreeViewEventArgs(node));
        }

        private List<string[]> Rows()
        {
            // Each row becomes the texts of its subitems, for example the name and then the size.
            return rig.Ui(() => Rig.Field<ListView>(panel, "listView1").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList());
        }

        /// <summary>Selects the named files (none: keeps the selection), right-clicks the list and picks a menu item.</summary>
        private void Menu(string handler, params string[] names)
        {
            // With no names the current selection is kept, which is how a delete can follow select
            // all.
            if (names.Length > 0) rig.Ui(() =>
            {
                ListView list = Rig.Field<ListView>(panel, "listView1");
                foreach (ListViewItem item in list.Items)
                    item.Selected = names.Contains(item.Text);
            });
            // A right click at (5,5) opens the context menu; it is closed at once and the item's
            // handler is called directly.
            rig.Call(panel, "listView1_MouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            rig.Ui(() => Rig.Field<ContextMenuStrip>(panel, "contextMenuStrip1").Close());
            rig.Click(panel, handler);
        }

        /// <summary>Waits for the overwrite question, lets the main window's timer tick under it, then answers.</summary>
        private void Answer(string button)
        {
            Form question = null;
            // This waits up to 10000 ms for any modal form to open.
            Rig.Until(() => (question = rig.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal))) != null, 10000, "the overwrite question");
            // One tick of the main timer runs while the question is still open, before it is
            // answered.
            rig.Tick();
            rig.Ui(() => question.Controls.OfType<Button>().First(b => b.Text == button).PerformClick());
        }

        [Fact]
        public void SavesSelectedFilesByteForByteAndAsRinex()
        {
            string folder = Path.Combine(rig.Storage, "4", "DBX", "_Owi_LogSession");
            List(0);
            // Clicking column 1 sorts by size, ascending: 1000, 3600, then 4000 bytes.
            rig.Call(panel, "listView1_ColumnClick", null, new ColumnClickEventArgs(1));
            var rows = Rows().Where(r => r[0].StartsWith("2024")).ToList();
            Assert.Equal(new[] { "20240517_1200.mdb 1000", "20240518_0930.mdb 3600", "20240517_0800.mdb 4000" }, rows.Select(r => string.Join(" ", r)));

            string save = TempDir();
            var texts = new List<string>();
            rig.Ui(() =>
            {
                var bar = Rig.Field<XpProgressBar>(panel, "DownprogressBar");
                // Every text the progress bar shows is recorded, in order, for the percentage
                // check.
                bar.TextChanged += (s, e) => texts.Add(bar.Text);
                Rig.Field<TextBox>(panel, "textBoxSavePath").Text = save;
            });
            int from = rig.Messages().Count;
            string[] names = { "20240517_0800.mdb", "20240517_1200.mdb" }; // 3 packets (1800, 1800, 400), 1 packet
            Menu("saveAsMDBToolStripMenuItem_Click", names);
            foreach (string name in names)
                rig.WaitMessage(name + " " + Resources.msgDownSuccess, from);
            foreach (string name in names)
                Assert.Equal(File.ReadAllBytes(Path.Combine(folder, name)), File.ReadAllBytes(Path.Combine(save, name)));
            // Listed by size, the one-packet file comes first.
            Assert.Equal(new[] { "100%", "33%", "66%", "100%" }, rig.Ui(() => texts.Take(4).ToArray()));
            // Percentages count packets, not bytes: the 1000-byte file is one packet (100%), and
            // the 4000-byte file's packets of 1800, 1800 and 400 give 1/3, 2/3 and 3/3 (33%, 66%,
            // 100%); after that the bar must return to 0% within 3000 ms.
            Rig.Until(() => rig.Ui(() => texts.LastOrDefault()) == "0%", 3000, "the bar back at 0%");

            // Saved again with the wait box going (as after Radio settings): Yes overwrites the first
            // file, No keeps the second; the box goes once the download ends.
            Rig.SetField(rig.Main, "bWaitMsg", true);
            foreach (string name in names)
                File.WriteAllText(Path.Combine(save, name), "old");
            from = rig.Messages().Count;
            Menu("saveAsMDBToolStripMenuItem_Click", names);
            // Yes answers for the one-packet file, which then downloads; No answers for the other
            // file.
            Answer("Yes");
            rig.WaitMessage("20240517_1200.mdb " + Resources.msgDownSuccess, from);
            Answer("No");
            // bCursor stays set while the download runs.
            Rig.Until(() => !Zalnolix.bCursor, 5000, "the download to end");
            rig.Tick();
            // With the download over, one more tick must have removed the wait box.
            Assert.False(rig.Ui(() => Application.OpenForms.OfType<CYMessageBox>().Any(f => f.Visible)));
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "20240517_1200.mdb")), File.ReadAllBytes(Path.Combine(save, "20240517_1200.mdb")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(save, "20240517_0800.mdb")));

            string rinex = TempDir();
            // The RINEX save writes into the folder picked in the local tree.
            Pick(rinex);
            from = rig.Messages().Count;
            Menu("saveAsRinexToolStripMenuItem_Click", "20240517_1200.mdb");
            rig.WaitMessage(Resources.msgConvertToRinexSuccess, from);
            // Saving as RINEX also puts a byte-for-byte copy of the MDB file beside the converted
            // file.
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "20240517_1200.mdb")), File.ReadAllBytes(Path.Combine(rinex, "20240517_1200.mdb")));
            // Exactly one converted file whose name ends in "o" is expected, holding the source
            // file's name and the header end.
            string header = File.ReadAllText(Directory.GetFiles(rinex, "20240517_1200.*o").Single());
            Assert.Contains("20240517_1200.mdb", header);
            Assert.Contains("END OF HEADER", header);
            Assert.False(Zalnolix.bCursor);
        }

        [Fact]
        public void SelectAllAndDeleteRemoveFromReceiverAndListThenEmptyFolderSaysNoFiles()
        {
            string folder = Path.Combine(rig.Storage, "4", "data", "gps", "rinex");
            string aside = Path.Combine(rig.Dir, "rinex-aside");
            // The sample folder is moved aside and restored in finally, so the test can work on
            // two small files of its own.
            Directory.Move(folder, aside);
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(Path.Combine(folder, "DEL10010.24O"), new byte[10]);
                File.WriteAllBytes(Path.Combine(folder, "DEL10020.24O"), new byte[20]);
                List(1);
                Assert.Equal(new[] { "DEL10010.24O 10", "DEL10020.24O 20" }, Rows().Select(r => string.Join(" ", r)));
                // A silent receiver deletes nothing, and the rows stay.
                rig.Receiver("silent", "OK silent");
                Menu("deleteToolStripMenuItem_Click", "DEL10010.24O");
                // The silent receiver deleted nothing; answering is switched back and the link
                // reconnected before going on.
                rig.Receiver("answer", "OK answer");
                Assert.Equal(2, Rows().Count);
                rig.Connected();

                Menu("selectAllToolStripMenuItem_Click", "DEL10010.24O");
                // No names are given, so the selection made by select all is kept.
                Menu("deleteToolStripMenuItem_Click");
                Assert.Empty(Directory.GetFiles(folder));
                Assert.Empty(Rows());
                // Sorting rebuilds the rows from the listing, which no longer holds the deleted files.
                rig.Call(panel, "listView1_ColumnClick", null, new ColumnClickEventArgs(0));
                Assert.Empty(Rows());

                int from = rig.Messages().Count;
                List(1);
                // Listing the now empty folder gives the no-files message within 1000 ms.
                rig.WaitMessage(Resources.msgNoFiles, from, 1000);
            }
            finally
            {
                Directory.Delete(folder, true);
                Directory.Move(aside, folder);
                // Listing index 0 again puts the panel back on the log session folder.
                List(0);
            }
        }

        [Fact]
        public void SavePathProblemsAreToldAndLeaveTheButtonsUsable()
        {
            List(0);
            string save = TempDir();
            // A folder with the file's name makes saving that file fail inside the save folder.
            Directory.CreateDirectory(Path.Combine(save, "20240517_1200.mdb"));
            // A missing folder, and a folder in the place of the file.
            foreach (string path in new[] { Path.Combine(save, "missing"), save })
            {
                rig.Ui(() => Rig.Field<TextBox>(panel, "textBoxSavePath").Text = path);
                Menu("saveAsMDBToolStripMenuItem_Click", "20240517_1200.mdb");
                // Each problem shows a modal message, which is answered with OK.
                Answer("OK");
                // bCursor clearing within 2000 ms shows that the panel left its busy state, so its
                // buttons can be used again.
                Rig.Until(() => !Zalnolix.bCursor, 2000, "the buttons for " + path);
            }
        }
    }
}
