/*
 * Declares small shared types with no logic of their own: a delegate and event arguments for
 * sending a text and status code between forms, an enum of satellite system choices, integer
 * return-code constants, a radio record, and a message style of index, font and color.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;
using PribeTro.Properties;   //Resources.Designer.cs.

namespace PribeTro
{
    /// <summary>
    /// 窗体间“数据传输”的委托
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void FormExchangeDataeventhandler(object sender, FormExchangeDataeventargs e);

    /// <summary>
    /// A message passed between forms: sInfo is its text, iStatus its status (0 success, 1 error).
    /// </summary>
    public class FormExchangeDataeventargs : System.EventArgs
    {
        public string sInfo;
        public int iStatus;

        /// <summary>
        /// Stores both values exactly as given, with no validation, so sInfo may be null.
        /// </summary>
        public FormExchangeDataeventargs(string sInfo, int iStatus)
        {
            this.sInfo = sInfo;
            this.iStatus = iStatus;
        }
    }

    public enum enu_SatelliteSys : uint
    {
        GLONASS = 1u,
        GALILEOWITHOUTALTBOC = 2u,
        GALILEOALTBOC = 3u,
    }

    public struct struRC_Type
    {
        /// <summary>
        /// Success is zero and every other code here lies from 50 to 55, so any nonzero value marks
        /// a failure.
        /// </summary>
        public const int RC_SUCCESS = 0;
        public const int RC_NODATA = 50;
        public const int RC_ERRDATA = 51;
        public const int RC_ACESSPORTFAILED = 52;
        public const int RC_PortInvalidOperation = 53;
        public const int RC_PortIOException = 54;
        public const int RC_PortInitialFailed = 55;
    }

    public struct struRadioInfo
    {
        /// <summary>
        /// All three fields are held as text, not numbers.
        /// </summary>
        public string Number;
        public string Frequency;
        public string BandWidth;
    }

    /// <summary>
    /// 消息类型 
    /// </summary>
    public struct stru_msgInfo
    {
        public int msgIndex;      //消息索引
        public Font msgFont;    //消息字体
        public Color msgColor;  //消息颜色
    }
	
}
