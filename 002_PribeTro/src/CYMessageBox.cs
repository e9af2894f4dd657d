// PLACEHOLDER until the Radio settings issue: only the members Zalnolix uses.
using System.Windows.Forms;
namespace PribeTro
{
    public class CYMessageBox : Form
    {
        public static bool bshow;
        public enum CYButtons { OK }
        public enum CYIcon { Information }
        public static void Show(string text, string caption, CYButtons b, CYIcon i, bool x) { }
        public static void CloseForm() { }
    }
}
