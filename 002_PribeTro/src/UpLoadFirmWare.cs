/*
 * Lets the user pick a firmware file from the instrument's SD card, load it, and then run
 * follow-up memory setup as the link comes back. A one-second timer watches
 * Zalnolix.bConnectStatus and acts once each time the link goes from down to up. Before any
 * successful load it rebuilds the file list; after one, it advances the iReboot counter. The
 * Upgrade button stores the selected name and runs LOD_LoadFile on a worker thread, which hands
 * its result back to the UI thread through BeginInvoke. Zalnolix.bCursor stays true from the click
 * until that result is shown, so further clicks are ignored in between.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PribeTro.Properties;
using System.Drawing;
using System.Threading;

namespace PribeTro
{
    //固件升级交互界面
    public partial class UpLoadFirmWare : System.Windows.Forms.Form
    {
        Thread thread;
        Font font_msg;
        private MyButton buttonUpGrade;//开始升级
        private System.Windows.Forms.Timer t_loop;//定时检测通信状态
        private System.Windows.Forms.ListBox listBoxMsg;//显示升级包，可以选择
        private System.Windows.Forms.Label labelDir;//list中显示的相对路径
        private System.Windows.Forms.GroupBox groupBoxUpgradeFile;//升级文件分组框

        private System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();//打开文件
        
        private string strFileName = "";//选中的升级文件名
        InstrumentComm InstruComm = new InstrumentComm();
        private byte[] byData = new byte[1800];
        /// <summary>
        /// Edge flags: with bResponseDisConnect, each connect or disconnect is handled on one tick
        /// only, not on every tick while the state lasts.
        /// </summary>
        private bool bResponseConnect = false;//响应连接
        private bool bResponseDisConnect = false;//响应断开
        /// <summary>
        /// Starts nonzero, so the timer lists files on connect until a load returns 0.
        /// </summary>
        private int iLodres = 100;
        private string strFirmwarePath = @"System\";//系统文件夹
        Color TextColor;
        /// <summary>
        /// Parallel to listBoxMsg.Items: entry i holds the colour and font for item i, so every add
        /// or clear must touch both.
        /// </summary>
        public List<stru_msgInfo> lmsgInfo = new List<stru_msgInfo>();//list的内容等信息
        stru_msgInfo objmsgInfo = new stru_msgInfo();
        /// <summary>
        /// Starts at 2 so neither memory step runs before a successful load. UpdateForm sets it to
        /// 0, so the next connect makes it 1 and the one after makes it 2. Later connects push it
        /// to 3 or more, where nothing runs.
        /// </summary>
        int iReboot = 2;
        private delegate void ThreadWork();
        private ToolTip ttp = new ToolTip();

        public UpLoadFirmWare()
        {
            InitializeComponent();
        }

        //开始升级，开启线程
        private void buttonUpGrade_Click(object sender, EventArgs e)
        {
            if (!Zalnolix.bCursor)
            {
                if (listBoxMsg.SelectedIndex >= 0)
                {
                    // Copied into a field before the thread starts, because the worker reads
                    // strFileName rather than the control.
                    strFileName = listBoxMsg.SelectedItems[0].ToString();
                    thread = new Thread(new ThreadStart(CrossThreadFlush));
                    thread.Start();
                    Zalnolix.bCursor = true;
                    Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
                }
                else
                {
                    InstruComm.CustomErrNotify(Resources.msgSelectAnItem, 1);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It only stores the result and queues UpdateForm, because the
        /// controls may be used only from the UI thread.
        /// </summary>
        private void CrossThreadFlush()
        {
            iLodres = InstruComm.LOD_LoadFile(strFileName, 1);
            ThreadWork ts = new ThreadWork(UpdateForm);
            BeginInvoke(ts);
        }

        private void UpdateForm()
        {
            // A result of 0 means the load succeeded; any other code is turned into text by
            // GetReturnMsg.
            if (iLodres == 0)
            {
                InstruComm.CustomErrNotify(strFileName + " " + Resources.msgUpGradeSuccess,0);
                iReboot = 0;
            }
            else
            {
                InstruComm.CustomErrNotify(strFileName + " " + Resources.msgUpGradeFailed + " : " + InstruComm.GetReturnMsg(iLodres), 1);
            }
            // Releases the guard set in buttonUpGrade_Click, so another upgrade can be started.
            Zalnolix.bCursor = false;
            Information.SetCursorPos(Cursor.Position.X, Cursor.Position.Y);
        }

        //在listbox中添加信息
        private void AddListbox(string str, int index)
        {
            // 0 gives green regular, 1 gives red bold and 2 gives yellow bold. Any other value
            // leaves the colour and font from the previous call.
            switch (index)
            {
                case 0:
                    TextColor = Color.Green;
                    font_msg = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
                    break;
                case 1:
                    TextColor = Color.Red;
                    font_msg = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
                    break;
                case 2:
                    TextColor = Color.Yellow;
                    font_msg = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
                    break;
            }

            // The index of the slot the string is about to take; with 3 items already shown it is
            // 3.
            objmsgInfo.msgIndex = listBoxMsg.Items.Count;
            objmsgInfo.msgColor = TextColor;
            objmsgInfo.msgFont = font_msg;

            this.lmsgInfo.Add(objmsgInfo);

            listBoxMsg.Items.Add(str);
            // Selecting the newest item keeps it highlighted, and the Upgrade button then uses it
            // by default.
            listBoxMsg.SelectedIndex = listBoxMsg.Items.Count - 1;
        }

        private void UpLoadFirmWare_Load(object sender, EventArgs e)
        {
            //初始化界面语言
            labelDir.Text = @"\SD_Card\System";
            this.groupBoxUpgradeFile.Text = Resources.groupboxUpgradeFile;
            this.buttonUpGrade.Text = Resources.btnUpgrade;

            // Starts polling once the form has loaded; the first check comes after one second.
            t_loop.Enabled = true;
            t_loop.Interval = 1000;
        }

        private void UpLoadFirmWare_Resize(object sender, EventArgs e)
        {
        }

        private void listBoxMsg_DrawItem(object sender, DrawItemEventArgs e)
        {
            //画新内容    
            if (e.Index < 0) return;
            // The background shows which file is selected for the upgrade.
            e.DrawBackground();
            string strtext = ((ListBox)sender).Items[e.Index].ToString();
            // Uses e.Index directly, which depends on lmsgInfo holding exactly one entry per
            // listbox item.
            System.Drawing.Brush b = new System.Drawing.SolidBrush(lmsgInfo[e.Index].msgColor);
            e.Graphics.DrawString(strtext, lmsgInfo[e.Index].msgFont, b, e.Bounds);
            b.Dispose();
        }

        //定时轮询，根据通信状态刷新界面
        private void t_loop_Tick(object sender, EventArgs e)
        {
            //如果界面是显示状态      
            if (this.Visible)
            {
                // True only on the first tick after the link comes up.
                if (Zalnolix.bConnectStatus && !bResponseConnect) //正常连接
                {
                    bResponseDisConnect = false;
                    bResponseConnect = true;
                    if(iLodres == 0)
                    {
                        iReboot++;
                        int iResult;
                        // First connect after a successful load: reports that a reboot is needed
                        // and sets the internal memory.
                        if(iReboot == 1)
                        {
                            AddListbox(Resources.msgRebootTwice,2);
                            iResult = InstruComm.FMT_SetInternalMem();
                            if(iResult == 0)
                            {
                                AddListbox(Resources.msgSetInterMemSuc,0);
                            }
                            else
                            {
                                AddListbox(Resources.msgSetInterMemFail,1);
                            }
                        }
                        // Second connect after the load: sets the system memory.
                        if (iReboot == 2)
                        {
                            iResult = InstruComm.FMT_SetSysMem();
                            if (iResult == 0)
                            {
                                AddListbox(Resources.msgSetSysMemSuc, 0);
                            }
                            else
                            {
                                AddListbox(Resources.msgSetSysMemFail, 1);
                            }
                        }
                    }
                    else
                    {
                        String[] file_name = new String[100];
                        string[] file_size = new string[100];
                        int filecount = 0;
                        // Both lists are cleared together so the drawing indices stay aligned.
                        listBoxMsg.Items.Clear();
                        lmsgInfo.Clear();
                        InstruComm.DIR_GetFileName(ref file_name, ref filecount, ref file_size, strFirmwarePath, (Int32)InstrumentComm.emDriverType.eDT_SD);
                        if (filecount > 0)
                        {
                            for (int i = 0; i < filecount; i++)
                            {
                                string str1 = file_name[i].ToUpper();
                                // The upper-case match catches any name containing .FW; for
                                // example "app.fw" becomes "APP.FW" and is listed.
                                if (str1.Contains(".FW"))
                                {
                                    AddListbox(file_name[i], 0);
                                }
                            }
                        }
                        else
                        {
                            // Shown only when the folder holds no files at all. If it has files
                            // but none match, the list stays empty with no message.
                            InstruComm.CustomErrNotify(Resources.msgNoFWFile,1);
                        }
                    }
                }

                //连接中断 并且此界面显示
                if (!Zalnolix.bConnectStatus && !bResponseDisConnect)
                {
                    // Re-arms the connect branch, so the next reconnect runs it again.
                    bResponseDisConnect = true;
                    bResponseConnect = false;
                }
            }
        }

        private void listBoxMsg_MouseClick(object sender, MouseEventArgs e)
        {
           
        }

        private void listBoxMsg_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void buttonUpGrade_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip text is set again on every mouse entry, pulling the current resource
            // strings each time.
            ttp.ShowAlways = true;
            ttp.SetToolTip(this.buttonUpGrade, Resources.tipBtnUpgrade + ", " + Resources.msgZenithFirmwareName);
        }

       
    }
}
