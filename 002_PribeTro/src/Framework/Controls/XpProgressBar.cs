// PLACEHOLDER until the Download data issue: only the members the designer and ImportData set.
using System.Windows.Forms;
namespace Framework.Controls
{
    public class XpProgressBar : Control
    {
        public System.Drawing.Color ColorBackGround { get; set; }
        public System.Drawing.Color ColorBarBorder { get; set; }
        public System.Drawing.Color ColorBarCenter { get; set; }
        public System.Drawing.Color ColorText { get; set; }
        public int Position { get; set; }
        public int PositionMin { get; set; }
        public int PositionMax { get; set; }
    }
}
