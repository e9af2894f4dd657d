/*
 * Tests for the key upload panel run on a shared rig. Each test writes a key file, puts its path
 * into the panel's field and text box, clicks Upload, then checks the panel's list, the rig's
 * messages or its log. One test expects the file to be stored byte for byte and the later load
 * refused; the other expects an error message and no ULF or LOD in the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PribeTro.Properties;
using Xunit;

namespace PribeTro.Tests
{
    [Collection("Rig")]
    public class UploadKeyTests
    {
        private readonly Rig rig;

        public UploadKeyTests(Rig rig)
        {
            this.rig = rig;
        }

        /// <summary>Shows the panel and picks the file as Browse does (its dialog is modal).</summary>
        private Uploadkey Picked(string path)
        {
            rig.Connected();
            var panel = rig.Show<Uploadkey>("Uploadkey", "buttonKeyUpload_Click");
            rig.Ui(() =>
            {
                Rig.SetField(panel, "strPathName", path);
                Rig.Field<TextBox>(panel, "textBoxFilePath").Text = path;
            });
            return panel;
        }

        [Fact]
        public void KeyFileArrivesInPacketsAndItsLoadIsRefused()
        {
            // Three packets (1800, 1800, 400) of any bytes, with the GNSS serial of an AuthCode file.
            byte[] key = Encoding.ASCII.GetBytes("AuthCode GN987654\r\n").Concat(Enumerable.Range(0, 3981).Select(i => (byte)(i * 7))).ToArray();
            string path = Path.Combine(rig.Dir, "L_123456.key"), stored = Path.Combine(rig.Storage, "4", "L_123456.key");
            File.WriteAllBytes(path, key);
            Uploadkey panel = Picked(path);
            try
            {
                rig.Click(panel, "buttonUpload_Click");
                string refused = "L_123456.key " + Resources.msgUploadFailed + " :" + Resources.msgInvalidlicense;
                // Polls for up to 30000 ms until the refusal line shows in the list.
                Rig.Until(() => rig.Ui(() => Rig.Field<ListBox>(panel, "listBox1").Items.Contains(refused)), 30000, "the refused load");

                // The success line must also be present, so the transfer finished even though the
                // load was refused.
                Assert.Contains("L_123456.key " + Resources.msgUploadSuccess, rig.Ui(() => Rig.Field<ListBox>(panel, "listBox1").Items.Cast<string>().ToList()));
                Assert.Equal(key, File.ReadAllBytes(stored));
                Assert.False(Zalnolix.bCursor);
            }
            finally
            {
                // Runs even when an assert fails, so the stored copy does not remain for later
                // tests.
                File.Delete(stored);
            }
        }

        [Fact]
        public void KeyFileForAnotherSerialSendsNothing()
        {
            string path = Path.Combine(rig.Dir, "L_654321.key");
            File.WriteAllText(path, "Key:ABCD");
            Uploadkey panel = Picked(path);

            // Counts taken before the click let the checks look only at messages and log lines
            // that come after it.
            int from = rig.Messages().Count, seen = rig.LogCount;
            rig.Click(panel, "buttonUpload_Click");
            rig.WaitMessage(Resources.msgKeyFileError, from, 30000);
            Assert.DoesNotContain(rig.Log(seen), l => l.Contains("ULF") || l.Contains("LOD"));
            Assert.False(Zalnolix.bCursor);
        }
    }
}
