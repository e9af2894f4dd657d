// PLACEHOLDER until the Information issue: only the members its callers use.
using System.Windows.Forms;
namespace PribeTro
{
    public class ListViewColor : ListView { public System.Drawing.Color HeadColor { get; set; } }
}
