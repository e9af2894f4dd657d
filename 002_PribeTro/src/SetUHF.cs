// PLACEHOLDER until the Radio settings issue.
using System.Windows.Forms;
namespace PribeTro
{
    public class SetUHF : Form { public SetUHF() { Name = "SetUHF"; } }
}
