// PLACEHOLDER until the Connect dialog issue.
using System.Windows.Forms;
namespace PribeTro
{
    public class Connect : Form { }
}
