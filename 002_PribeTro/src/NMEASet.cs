// PLACEHOLDER until the NMEA settings issue.
using System.Windows.Forms;
namespace PribeTro
{
    public class NMEASet : Form { public NMEASet() { Name = "NMEASet"; } }
}
