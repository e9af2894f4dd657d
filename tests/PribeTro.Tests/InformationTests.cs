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
                rig.Click(rig.Main, "button_Information_Click");
                rig.WaitMessage(Resources.msgGetAllInfo, from, 60000);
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
                int from = rig.Messages().Count, seen = rig.LogCount;
                rig.Receiver("silent");
                rig.Click(rig.Main, "button_Information_Click");
                rig.WaitMessage(Resources.msgGetDeviceSerialNoFailed, from, 30000);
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
    }
}
