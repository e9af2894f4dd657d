// PLACEHOLDER until the Radio firmware issue.
using System.Windows.Forms;
namespace PribeTro
{
    public class RadioFirmware : Form { public RadioFirmware() { Name = "RadioFirmware"; } }
}
