/*
 * Builds and runs the main window. It keeps one stack of embedded feature forms in the left panel,
 * a column of shortcut buttons on the right, and a colored message log below. At load it reads the
 * saved serial port and baud rate from Parameters.xml and opens the instrument link. A repeating
 * timer then polls the link and switches the whole UI between connected and disconnected states,
 * each transition firing only once. Device-change window messages re-open the saved port when it
 * reappears, or force the disconnected state when it vanishes. Every shortcut button shows exactly
 * one embedded form, chosen by its Name, and hides the rest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using System.IO.Ports;

namespace PribeTro
{
    public partial class Zalnolix : Form
    {
        /// <summary>
        /// Message types of AddListbox; Error shows the message red.
        /// </summary>
        public enum emMSGType { Error = 1 }

        /// <summary>
        /// Link object used for init, polling, closing and power-off; the constructor subscribes to
        /// InstrumentComm's static events, not to this instance.
        /// </summary>
        InstrumentComm InstruComm = new InstrumentComm();
        public static bool bReboot = true;   //记录GPS是否正常启动
        public static bool bComma = false; //true:小数点表示法为","; false:小数点表示法为“.”  默认为false
        public static bool bSerialValid = false; //添加串口是否正常，true为正常
        //选顶子窗体中需要与主窗体交换的初始化
        private string strPortSaved = "";
        /// <summary>
        /// Read from Parameters.xml in Zalnolix_Load; WndProc reuses this and strPortSaved to
        /// re-init the link when a device is plugged in.
        /// </summary>
        private int iBaudrate = 0;

        private Font font_msg;   //消息框中打印的消息字体
        private Color TextColor = new Color();  //消息框打印消息的颜色
        public static bool bConnectStatus = false;   //与仪器的实际连接状态，默认复位后的状态
        /// <summary>
        /// Style entries kept parallel to listBox_Msg.Items: AddListbox appends one entry for each
        /// item it adds, and listBox_Msg_DrawItem looks up the entry with the same index.
        /// </summary>
        public List<stru_msgInfo> lmsgInfo = new List<stru_msgInfo>();
        public static bool bConnectChanged = false;  //显示仪器连接的状态是否发生变化

        stru_msgInfo objmsgInfo = new stru_msgInfo();
        xmlFunction xmlFun = new xmlFunction();

        /// <summary>
        /// These two counters make t_loop_Tick edge-triggered. Connect sets iFailedNum to 0 and
        /// increments iSuccessNum; Disconnect does the reverse. Each handler runs only while its
        /// own counter is 0.
        /// </summary>
        private int iSuccessNum = 0;   //连接成功次数
        private int iFailedNum = 0;    //连接失败次数

        /// <summary>
        /// The UI culture is set before InitializeComponent so that the designer's resources load
        /// for that culture.
        /// </summary>
        public Zalnolix()
        {
            System.Globalization.CultureInfo ci = new
            System.Globalization.CultureInfo("");
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            InitializeComponent();

            // Both events are static on InstrumentComm, so messages and port-open notices from any
            // instance reach this form.
            InstrumentComm.FormExchangeData += new FormExchangeDataeventhandler(FormUpdate);
            InstrumentComm.OpenPortNotify += new FormExchangeDataeventhandler(OpenPortNotify);
        }

        /// <summary>
        /// Swaps the separator to match bComma, then parses in the current culture. For example,
        /// with bComma false, "3,5" becomes "3.5" and yields 3.5; with bComma true, "3.5" becomes
        /// "3,5". double.Parse throws on text that is not a number.
        /// </summary>
        public static double StrToDouble(string strText)  //字符转双精度
        {
            double db = 0;
            string strReplace;

            if (bComma)
            {
                strReplace = strText.Replace(".", ",");
                db = double.Parse(strReplace);
            }
            else
            {
                strReplace = strText.Replace(",", ".");
                db = double.Parse(strReplace);
            }

            return db;
        }

        static public event FormExchangeDataeventhandler NotifyInformation;

        public delegate void MyInvoke(string str1, string str2);

        /// <summary>
        /// Relays status text raised through InstrumentComm into the log. e.iStatus selects the
        /// color, as described on AddListbox.
        /// </summary>
        private void FormUpdate(object sender, FormExchangeDataeventargs e)
        {
            //把子窗体的提示信息添加到listbox

            AddListbox(e.sInfo, e.iStatus);
        }

        /// <summary>
        /// Restarts polling once a port is opened, with a 5-second period instead of the 4 seconds
        /// set at load.
        /// </summary>
        private void OpenPortNotify(object sender, FormExchangeDataeventargs e)
        {
            t_loop.Enabled = true;
            t_loop.Interval = 5000;

            iFailedNum = 0;  //防止打开串口后，连接串口失败，使程序立刻断开。  第一次连接成功后把连接状态复位为0，
                            //防止打开串口后再次拔掉串口连接线后数据不连接数据
        }

        /// <summary>
        /// Appends one log line and records its style. Index 0 is green regular, 1 is red bold, 2
        /// is yellow bold. Any other value reuses the color and font of the previous message. The
        /// new line is selected so the list scrolls to it.
        /// </summary>
        private void AddListbox(string str, int index)
        {
            switch (index)
            {
                case 0:
                    TextColor = Color.Green;
                    font_msg = new Font("宋体", 10, FontStyle.Regular);
                    break;
                case 1:
                    TextColor = Color.Red;
                    font_msg = new Font("Arial", 10, FontStyle.Bold);
                    bCursor = false;  //按钮恢复可用
                    break;
                case 2:
                    TextColor = Color.Yellow;
                    font_msg = new Font("Arial", 10, FontStyle.Bold);
                    bCursor = false;   //按钮恢复可用
                    break;
                    
            }
            // The style entry is added before the item, so when the list raises DrawItem for the
            // new row its entry already exists.
            objmsgInfo.msgIndex = listBox_Msg.Items.Count;
            objmsgInfo.msgColor = TextColor;
            objmsgInfo.msgFont = font_msg;
            

            lmsgInfo.Add(objmsgInfo);

            listBox_Msg.Items.Add(str);
            listBox_Msg.SelectedIndex = listBox_Msg.Items.Count - 1;

            // Every message clears bCursor, whatever its index. This lets the buttons and t_loop
            // polling work again after a busy operation reports back.
            bCursor = false;  //用于给出消息提示后按钮恢复可用
        }

        //快捷按钮
 
        private void button_Information_Click(object sender, EventArgs e)
        {
            int iVisible = 10;

            if (!bCursor)
            {
                // Walks all embedded forms: the one named Information is shown, and every other
                // one is hidden.
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "Information")
                    {
                        if (splitContainer2.Panel1.Controls[i].Visible)
                        {
                            iVisible = 0;
                        }
                        else
                        {
                            iVisible = 1;
                            splitContainer2.Panel1.Controls[i].Visible = true;
                        }

                        FormExchangeDataeventargs fed = new FormExchangeDataeventargs("", iVisible);
                        // NotifyInformation is invoked without a null check, so a panel must have
                        // subscribed to it before this button is pressed. iVisible is 0 if
                        // Information was already shown, and 1 if this click showed it.
                        NotifyInformation.Invoke(this, fed);//通知listbox COM2 complete
                    }
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }

        }

        /// <summary>
        /// Shows the SetUHF form. It also sets bWaitMsg, so t_loop_Tick shows the wait message box
        /// while bCursor is set.
        /// </summary>
        private void button_Settings_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "SetUHF")
                    {
                        splitContainer2.Panel1.Controls[i].Visible = true;

                        bWaitMsg = true;//按下按钮才开始判断
                    }
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Keeps every embedded form inset 10 pixels from each panel edge. For example, a panel 657
        /// pixels wide gives forms 637 pixels wide.
        /// </summary>
        private void splitContainer2_Panel1_Resize(object sender, EventArgs e)
        {
            foreach (Control cont in splitContainer2.Panel1.Controls)
            {
                cont.Width = splitContainer2.Panel1.Width - 20;
                cont.Height = splitContainer2.Panel1.Height - 20;
                cont.Top = 10;
                cont.Left = 10;
            }
        }


        /// <summary>
        /// Modal. This handler does not itself change the menu states or the timer.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Connect ConnectForm = new Connect();

            ConnectForm.ShowDialog();
        }

        /// <summary>
        /// Flips the menu states at once and closes the link. The UI buttons only change when
        /// t_loop_Tick detects the lost connection.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disconnectToolStripMenuItem.Enabled = false;
            connectToolStripMenuItem.Enabled = true;

            InstruComm.Close();
        }

        /// <summary>
        /// Same show-one-hide-others switch, selecting the form named ImportData.
        /// </summary>
        private void buttonImData_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "ImportData")
                        splitContainer2.Panel1.Controls[i].Visible = true;
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }

        private void dirTreeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form DTF = new DirTree();
            DTF.Show();
        }

        private void buttonUpdateFirmware_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "UpLoadFirmWare")
                        splitContainer2.Panel1.Controls[i].Visible = true;
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// One-shot: the timer turns itself off on its first tick.
        /// </summary>
        private void t_delay_Tick(object sender, EventArgs e)
        {
            t_delay.Enabled = false;
        }

        
        //判断串口是否存在
        private bool ComExisted()
        {
             string[] list;
            
            list=SerialPort.GetPortNames();  //stric[]类型保存得到的结果

            // Exact, case-sensitive match against the saved port name, unlike the case-insensitive
            // checks in WndProc.
            for (int i = 0; i < list.Length; i++)
            {
                
                if (list[i] == strPortSaved)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts with every shortcut except Exit disabled, and both connect menu items disabled.
        /// Connect() or the init-failure branch later re-enables them.
        /// </summary>
        private void Zalnolix_Load(object sender, EventArgs e)
        {
            int i = 0;
           
            // Matches on Text "Exit" from the designer. This works only because the loop runs
            // before buttonExit.Text is replaced with the resource string below.
            for (; i < splitContainer2.Panel2.Controls.Count; i++)
            {
                if (splitContainer2.Panel2.Controls[i].Text != "Exit")
                    splitContainer2.Panel2.Controls[i].Enabled = false;
            }

            toolsToolStripMenuItem.Visible = false;
     

            connectToolStripMenuItem.Enabled = false;
            disconnectToolStripMenuItem.Enabled = false;

            //汉化

            this.Text = Properties.Resources.SoftName + "  " + Properties.Resources.labelVersionContent;
            fileToolStripMenuItem.Text = Properties.Resources.menuFile;
            connectToolStripMenuItem.Text = Properties.Resources.menuConnect;
            disconnectToolStripMenuItem.Text = Properties.Resources.menuDisConnect;
            toolsToolStripMenuItem.Text = Properties.Resources.menuTools;
            helpToolStripMenuItem.Text = Properties.Resources.menuHelp;
            aboutAssistantToolStripMenuItem.Text = Properties.Resources.menuAbout;
            exitToolStripMenuItem.Text = Properties.Resources.btnQuit;

            /*快捷按钮*/
            button_Information.Text = Properties.Resources.btnInformation;
            button_Settings.Text = Properties.Resources.btnRadioSetting;
            buttonAntenna.Text = Properties.Resources.btnAntennaManage;
            buttonImData.Text = Properties.Resources.btnDownloadData;
            buttonKeyUpload.Text = Properties.Resources.btnUploadKey;
            buttonUpdateFirmware.Text = Properties.Resources.btnUpgradeFirmware;
            buttonExit.Text = Properties.Resources.btnQuit;

            button_RadioFirmware.Text = Properties.Resources.btnRadioFirmware;

            // Eight forms become child controls of Panel1, hidden and inset by 10 pixels. The
            // button handlers later find them by Name, and Connect/Disconnect enable or disable
            // the visible one.
            Form[] Forms1 = new Form[8];
            Forms1[0] = new Information();
            Forms1[1] = new SetUHF();
            Forms1[2] = new ImportData();
            Forms1[3] = new UpLoadFirmWare();
            Forms1[4] = new Uploadkey();
            Forms1[5] = new AntennaManage();
            Forms1[6] = new RadioFirmware();
            Forms1[7] = new NMEASet();

            i = 0;
            for (; i < 8; i++)
            {
                Forms1[i].TopLevel = false;
                Forms1[i].Visible = false;
                splitContainer2.Panel1.Controls.Add(Forms1[i]);
                Forms1[i].Width = splitContainer2.Panel1.Width - 20;
                Forms1[i].Height = splitContainer2.Panel1.Height - 20;
                Forms1[i].Top = 10;
                Forms1[i].Left = 10;
            }

            // Must run before the two GetValue calls. int.Parse throws if SerialBaud is not an
            // integer.
            xmlFun.LoadFile("Parameters.xml");  //加载xml文件

            strPortSaved = xmlFun.GetValue(0, "SerialCom");  //xml文件中保存的串口
            iBaudrate = int.Parse(xmlFun.GetValue(0, "SerialBaud"));  //xml文件中保存的波特率

            // On success polling starts every 4 seconds. Otherwise the error is reported and only
            // the Connect menu item is enabled so the user can choose a port.
            int iRC = InstruComm.Init(strPortSaved, iBaudrate); // 初始化接口并读取内存中的参数
            if (iRC == struRC_Type.RC_SUCCESS)
            {

                t_loop.Enabled = true;
                t_loop.Interval = 4000;
            }
            else
            {
                InstruComm.ErrNotify(iRC);
                connectToolStripMenuItem.Enabled = true;
            }

            //默认小数点表示法为"."，若发生变动，则设置为"."
            bComma = CommaDecimal();
        }

        /// <summary>
        /// Formats 1.2 in the current culture; a culture that writes "1,2" makes this true. bComma
        /// is set only at the end of Zalnolix_Load, so StrToDouble calls before then treat "." as
        /// the separator.
        /// </summary>
        private bool CommaDecimal()
        {
            double db = 1.2;
            string str = db.ToString();

            if (str.Contains(","))
                return true;
            else
                return false;

        }

        private void buttonAntenna_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "AntennaManage")
                        splitContainer2.Panel1.Controls[i].Visible = true;
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Owner-draws each row with the color and font stored for it in lmsgInfo.
        /// </summary>
        private void listBox_Msg_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Rows without a style entry are skipped, and so are the -1 index values the list
            // passes when it is empty.
            if (e.Index < 0 || e.Index >= lmsgInfo.Count)
                return;

            string msg = ((ListBox)sender).Items[e.Index].ToString();
            
            // A new brush is made per row and disposed right after drawing.
            Brush message = new SolidBrush(lmsgInfo[e.Index].msgColor);

            e.Graphics.DrawString(msg, lmsgInfo[e.Index].msgFont, message, e.Bounds);
            message.Dispose();
        }

        /// <summary>
        /// Same switch, selecting the form named Uploadkey.
        /// </summary>
        private void buttonKeyUpload_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "Uploadkey")
                        splitContainer2.Panel1.Controls[i].Visible = true;
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }

        //与仪器连接失败后，软件处理
        private void Disconnect()
        {
            {
                // Only the visible embedded form is disabled. Hidden forms keep their Enabled
                // state, and Connect() re-enables whichever one is visible then.
                int iCount = splitContainer2.Panel1.Controls.Count;

                int i = 0;
                for (; i < iCount; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Visible)
                        splitContainer2.Panel1.Controls[i].Enabled = false;
                }

                i = 0;
                for (; i < splitContainer2.Panel2.Controls.Count; i++)
                {
                    // Here buttonExit is matched by Name, because its Text was replaced from
                    // resources at load.
                    if (splitContainer2.Panel2.Controls[i].Name != "buttonExit")
                        splitContainer2.Panel2.Controls[i].Enabled = false;
                }

                iSuccessNum = 0;
            }

            connectToolStripMenuItem.Enabled = true;
            disconnectToolStripMenuItem.Enabled = false;

            // The failure message is suppressed while bReboot is true, which is its default.
            if (!bReboot)
                InstruComm.CustomErrNotify(Properties.Resources.ConnectInstrumentFailed, 1);

            // A non-zero iFailedNum stops t_loop_Tick from calling Disconnect again until Connect
            // or OpenPortNotify resets it.
            iFailedNum++;   // 连接失败次数增加
            bConnectStatus = false;  //连接状态为失败
        }

        /// <summary>
        /// Enters the connected state: it stops any stream, enables the visible embedded form and
        /// every shortcut button, swaps the connect/disconnect menu states and logs success.
        /// </summary>
        private void Connect()
        {
            InstruComm.STP_StopStream();
            //与仪器保持连接，并且连接成功， 授权正常，激活按钮中的其它按钮
            {
                int iCount = splitContainer2.Panel1.Controls.Count;

                int i = 0;
                for (; i < iCount; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Visible)
                    {
                        splitContainer2.Panel1.Controls[i].Enabled = true;
                    }
                }

                // Unlike Disconnect, this loop includes the Exit button, which is harmless because
                // Exit is never disabled.
                i = 0;
                for (; i < splitContainer2.Panel2.Controls.Count; i++)
                    splitContainer2.Panel2.Controls[i].Enabled = true;
            }

            iFailedNum = 0;    // 失败次数复位
            iSuccessNum++;

            bConnectStatus = true;  //连接状态为成功
            connectToolStripMenuItem.Enabled = false;
            disconnectToolStripMenuItem.Enabled = true;

            InstruComm.CustomErrNotify(Properties.Resources.ConnectInstrumentSuccess, 0);
        }

        /// <summary>
        /// While bCursor is clear, it closes any open wait box and polls the link. If the link is
        /// down and iFailedNum is 0, it runs Disconnect once. If the link is up and iSuccessNum is
        /// 0, it runs Connect once. For example: up gives Connect (1 success, 0 failed); up again
        /// does nothing; down gives Disconnect (0 success, 1 failed); down again does nothing.
        /// </summary>
        private void t_loop_Tick(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                if (CYMessageBox.bshow)
                    CYMessageBox.CloseForm();

                if (InstruComm.INF_ConnectOrNot() == false)     // 与仪器失去连接
                {
                    if (iFailedNum == 0)
                    {
                        Disconnect();
                    }

                }
                else	// 向仪器申请数据成功
                {
                    if (iSuccessNum == 0)
                    {
                        this.Connect();

                    }
                }
            }
            else
            {
                // While busy, it shows a single wait box, and only after Radio Settings has set
                // bWaitMsg.
                if (!CYMessageBox.bshow && bWaitMsg)
                    CYMessageBox.Show(Properties.Resources.msgWait, "Message", CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information, false);
            }
        }

        //退出///////////////////////////////////////////////////////////////////////////////////////////////

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //添加仪器关电函数
            InstruComm.PWR_TurnoffDevice();
            // Close raises FormClosing, whose handler also calls PWR_TurnoffDevice.
            Close();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            InstruComm.PWR_TurnoffDevice();
            Close();
        }

        private void aboutAssistantToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form About = new About();
            About.Show();
        }

        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }
        private bool bWaitMsg = false;

        private void btnRadioFirmware_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "RadioFirmware")
                        splitContainer2.Panel1.Controls[i].Visible = true;
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }
        /// <summary>
        /// Covers every way of closing the window, including the title-bar close button.
        /// </summary>
        private void Zalnolix_FormClosing(object sender, FormClosingEventArgs e)
        {
            InstruComm.PWR_TurnoffDevice();
        }

        /* 与USB Hub 连接后断开的变化        */
        public static bool bCursor = false;       //客户需要此功能防止鼠标操作，以免造成操作故障

        /// <summary>
        /// A removal notice forces the disconnected state only if the saved port is no longer
        /// listed. An arrival notice re-inits the link only if the saved port is listed again.
        /// Polling then finds the restored link and calls Connect.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            string[] comlist;
            bool bRemoved;
            int i;

            if (m.Msg == 537)//检测到USB设备发生了变化
            {
                if (m.WParam.ToInt32() == 32772)//检测到一设备被拔掉
                {
                    // Cleared if the saved port is still listed. Names are compared
                    // case-insensitively.
                    bRemoved = true;

                    comlist = SerialPort.GetPortNames();    //获取系统当前存在的串口名
                    for (i = 0; i < comlist.Length; i++)
                    {
                        // Comparison ignores case. The loop keeps scanning after a match, but that
                        // does not change the result.
                        if (comlist[i].ToUpper() == strPortSaved.ToUpper())
                        {
                            bRemoved = false;
                        }
                    }

                    if (bRemoved)   //串口被删除
                    {
                        bSerialValid = false;

                        Disconnect();
                    }
                }
                else if (m.WParam.ToInt32() == 32768)//检测到一设备被插上
                {
                    bool bExist = false;
                    comlist = SerialPort.GetPortNames();    //获取系统当前存在的串口名
                    for (i = 0; i < comlist.Length; i++)
                    {
                        if (comlist[i].ToUpper() == strPortSaved.ToUpper())
                        {
                            bExist = true;
                        }
                    }

                    if (bExist)
                    {
                        // The return code is not checked here; only Zalnolix_Load reports Init
                        // errors.
                        InstruComm.Init(strPortSaved, iBaudrate);     //连接接口
                    }
                }
            }

            // Called for every message, including the device-change ones handled above, so default
            // window processing still takes place.
            base.WndProc(ref m);

        }

        /// <summary>
        /// Same switch, selecting the form named NMEASet. Its button is hidden by the designer, so
        /// this only runs if other code makes buttonNMEA visible.
        /// </summary>
        private void buttonNMEA_Click(object sender, EventArgs e)
        {
            if (!bCursor)
            {
                for (int i = 0; i < splitContainer2.Panel1.Controls.Count; i++)
                {
                    if (splitContainer2.Panel1.Controls[i].Name == "NMEASet")
                        splitContainer2.Panel1.Controls[i].Visible = true;
                    else
                        splitContainer2.Panel1.Controls[i].Visible = false;
                }
            }
        }
    }
}
