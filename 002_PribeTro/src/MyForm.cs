using System;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;

namespace PribeTro
{
    public partial class MyForm : System.Windows.Forms.Form
    {        
        private const int WM_SETCURSOR = 0x0020;
        [DllImport("user32")]
        static extern IntPtr SetCursor(IntPtr hCursor);
        [DllImport("user32")]
        static extern IntPtr LoadCursorFromFile(String lpFileName);
        static IntPtr wait, normal;
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_SETCURSOR:
                    // While the shared busy flag is set, every cursor request over this form gets
                    // the busy cursor; otherwise the arrow. Returning skips base processing so
                    // Windows does not reset the cursor.
                    if (Zalnolix.bCursor)
                    {
                        // The cursor file is loaded by relative path, so it is looked up in the
                        // current working directory, until it has been loaded once.
                        if (wait == IntPtr.Zero) wait = LoadCursorFromFile("busy_m.cur");
                        SetCursor(wait);
                        return;
                    }
                    else
                    {
                        if (normal == IntPtr.Zero) normal = LoadCursorFromFile("arrow_m.cur");
                        SetCursor(normal);
                        return;
                    }
                default:
                    break;
            }             
            base.WndProc(ref m);

        }
        /// <summary>
        /// Base for instrument forms that need the busy cursor handled in WndProc.
        /// </summary>
        public MyForm()
        {
        }
    }

    /// <summary>
    /// Button of the main window's panel.
    /// </summary>
    public class MyButton : System.Windows.Forms.Button
    {
    }
}
