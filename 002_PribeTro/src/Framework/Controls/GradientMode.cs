using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls
{
    /// <summary>
    /// button, label, combox 的推动方式
    /// </summary>
    public enum GradientMode
    {
        /// <summary>
        /// Color gradiant goes from top to bottom。
        /// </summary>
        Vertical = 0,

        /// <summary>
        /// Color gradient goes from center to top and bottom sides。
        /// </summary>
        VerticalCenter = 1,

        /// <summary>
        /// Color gradient goes from left to right。
        /// </summary>
        Horizontal = 2,

        /// <summary>
        /// Color gradient goes from center to left and right sides。
        /// </summary>
        HorizontalCenter = 3,

        /// <summary>
        /// Color gradient goes diagonally from upper left corner to bottom right corner。
        /// </summary>
        Diagonal = 4,
    }
}
