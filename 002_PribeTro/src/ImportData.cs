/*
 * Lists the files on a connected instrument, lets the user choose a local folder from a drive
 * tree, and downloads the selected files packet by packet into that folder, optionally converting
 * each one to RINEX. Once a second, t_loop fills objstruFileInfo from DIR_GetFileName when a
 * connection appears or the instrument folder changes, and listView1 is rebuilt from that list. A
 * context-menu choice sets strFormat and enables t_down, whose tick picks the next selected file,
 * opens fsMyfile and starts a worker thread running CrossThreadFlush. That thread passes each
 * packet request to the UI thread through ThreadFunction. After the last packet, ThreadFunction
 * either re-enables t_down for the next selected file or starts t_Probar to reset the bar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.IO;
using Framework.Controls;
using Mdb2RinexConvLib;
using System.Threading;
using System.Windows.Forms;

namespace PribeTro
{
    public partial class ImportData : Form
    {

        /// <summary>
        /// Matches ThreadFunction's signature so the method can pass itself to Control.Invoke.
        /// </summary>
        private delegate void ThreadWork(int i);

        private xmlFunction xmlFun = new xmlFunction();
        InstrumentComm InstruComm = new InstrumentComm();
        private OpenFileDialog openFileDlg = new OpenFileDialog();
        /// <summary>
        /// True while one file is downloading; CrossThreadFlush loops on it, and it is cleared on
        /// completion, on failure or when the form is gone.
        /// </summary>
        private bool bloop = false;
        /// <summary>
        /// Set when the folder combo changes, so the next t_loop tick reloads the listing even
        /// while already connected.
        /// </summary>
        private bool bfilePathChanged = false;
        private string strPathName = "";
        private string strSavePath = "";
        /// <summary>
        /// Filled by DLF_GetFileContent; the payload of each packet starts at ilen - iDatalen - 5.
        /// </summary>
        private byte[] byData = new byte[1900];
        /// <summary>
        /// Position in listView1.SelectedItems of the file being handled; reset to 0 on right-click
        /// so each batch starts at the first selected item.
        /// </summary>
        private int iFileSelectIndex = 0;
        private int iSendPack = 0;
        private int iSucPack = 0;
        /// <summary>
        /// Starts at 1 so CrossThreadFlush's end test (iSendPack == iAllPackNum) is false until the
        /// first reply sets the real packet count.
        /// </summary>
        private int iAllPackNum = 1;
        private int ilen = 0;
        private int iDatalen = 0;
        /// <summary>
        /// Edge flags: the listing is reloaded once per change to connected, not on every tick
        /// while connected.
        /// </summary>
        private bool bResponseConnect = false;
        private bool bResponseDisConnect = false;
        private string strDownPath = "";
        /// <summary>
        /// "MDB" or "RINEX", set by the menu item; with "RINEX" each finished file is converted.
        /// </summary>
        private string strFormat = "MDB";
        private string strSelectFile = "";

        public struct struFileInfo
        {
            public string Name;
            public Int32 Size;
        }
        
        /// <summary>
        /// Backing list for listView1; sorting reorders this list and ShowFileList rebuilds the
        /// view from it.
        /// </summary>
        public List<struFileInfo> objstruFileInfo = new List<struFileInfo>();
        /// <summary>
        /// True when the previous click on that column already sorted by it, so the next click only
        /// reverses the order.
        /// </summary>
        private bool bSortName = false;
        private bool bSortSize = false;

        public ImportData()
        {
            InitializeComponent();
        }

        private void ImportData_Load(object sender, EventArgs e)
        {
            comboBoxFilePath.Items.Add("DBX\\_Owi_LogSession");
            comboBoxFilePath.Items.Add("//data//gps//rinex");
            // Setting SelectedIndex fires comboBoxFilePath_SelectedIndexChanged, which sets
            // strDownPath and bfilePathChanged so the first t_loop tick loads the listing.
            comboBoxFilePath.SelectedIndex = 0;

            splitContainer1.Width = this.Width - 20;
            splitContainer1.Top = comboBoxFilePath.Bottom + 10;
            splitContainer1.Left = 10;
            splitContainer1.Height = this.Height - 160;

            labelProgress.Top = splitContainer1.Bottom + 10;
            DownprogressBar.Top = labelProgress.Bottom + 10;
            DownprogressBar.Width = this.Width - 20;
            comboBoxFilePath.Width = splitContainer1.Panel1.Width - 10; 
            textBoxSavePath.Left = splitContainer1.Panel2.Left + 10;
            textBoxSavePath.Width = splitContainer1.Panel2.Width;
            labelSavePath.Left = textBoxSavePath.Left;

            // The last saved download folder becomes the text box's starting value.
            xmlFun.LoadFile("Parameters.xml");
            textBoxSavePath.Text = xmlFun.GetValue(0, "DownLoadPath");

            labelSavePath.Text = PribeTro.Properties.Resources.groupboxSavePath;
            labelProgress.Text = PribeTro.Properties.Resources.labelProgress;

            listView1.View = View.Details;
            listView1.Columns.Add(PribeTro.Properties.Resources.ColumnFileName, 220, HorizontalAlignment.Left);
            listView1.Columns.Add(PribeTro.Properties.Resources.ColumnSize, 200, HorizontalAlignment.Left);

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            for (int i = 0; i < allDrives.Length; i++)
            {
                TreeNode tnSubNode = new TreeNode(allDrives[i].Name);
                // Only fixed and network drives are attached to the tree; nodes for other drive
                // types are not added.
                switch (allDrives[i].DriveType)
                {
                    case DriveType.Fixed:
                        tnSubNode.SelectedImageIndex = 0;
                        tnSubNode.ImageIndex = 0;
                        treeViewDir.Nodes.Add(tnSubNode);
                        break;
                    case DriveType.Network:
                        tnSubNode.SelectedImageIndex = 2;
                        tnSubNode.ImageIndex = 2;
                        treeViewDir.Nodes.Add(tnSubNode);
                        break;
                }
                // Loads one level of subfolders so the drive shows an expand sign; deeper levels
                // load on expand.
                AddDirectories(tnSubNode);
            }
            treeViewDir.EndUpdate();

            t_loop.Enabled = true;
            t_loop.Interval = 1000; 
        }

        private void ImportData_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread. Each ThreadFunction call blocks in Invoke until the UI thread
        /// has handled one packet, so iSendPack changes only on the UI thread. If the device
        /// reports 3 packets, the loop makes three calls and stops when iSendPack is 3.
        /// </summary>
        private void CrossThreadFlush()
        {
            while (bloop)
            {
                if (iSendPack == iAllPackNum)
                {
                    bloop = false;
                    return;
                }
                ThreadFunction(iSendPack);
            }
        }
     
        /// <summary>
        /// Called from the worker thread, it re-calls itself on the UI thread; on the UI thread it
        /// fetches the next packet, appends its payload to fsMyfile and updates the progress bar.
        /// </summary>
        private void ThreadFunction(int j)
        {
            if (this.DownprogressBar.InvokeRequired)
            {
                ThreadWork d = new ThreadWork(ThreadFunction);
                try
                {
                    this.Invoke(d, new object[] { j });
                }
                catch (InvalidOperationException) when (IsDisposed)
                {
                    // The form is gone (the program was closed during the download).
                    bloop = false;
                    fsMyfile.Close();
                }
            }
            else
            {
                // Packet numbers are 1-based: the counter rises before the request, so the first
                // request asks for packet 1.
                iSendPack++;
                // Fills byData and updates the packet count, lengths and success counter through
                // the ref arguments; 0 means success.
                int rtn = InstruComm.DLF_GetFileContent(strPathName, iSendPack, ref iAllPackNum, ref iSucPack, ref ilen, ref iDatalen, ref byData);
                if (rtn == 0)
                {
                    // The payload is the iDatalen bytes that come just before the last 5 bytes of
                    // the ilen-byte frame: with ilen 1029 and iDatalen 1024, copying starts at 0.
                    int startIndex = ilen - iDatalen - 5;
                    fsMyfile.Write(byData, startIndex, iDatalen);
                    // Multiplying before dividing keeps integer precision: packet 3 of 8 gives 300
                    // / 8 = 37.
                    int DowntotalPercent = 100*iSendPack / iAllPackNum;
                    String tempStr = String.Format("{0,1}%", DowntotalPercent.ToString());
                    this.DownprogressBar.Position = DowntotalPercent;
                    this.DownprogressBar.Text = tempStr;
                    // On the last packet, the file is closed and reported, converted if RINEX was
                    // chosen, and the batch moves on.
                    if (iSendPack == iAllPackNum)
                    {
                        fsMyfile.Close();
                        InstruComm.CustomErrNotify(strSelectFile + " " + PribeTro.Properties.Resources.msgDownSuccess, 0);
                        if (strFormat == "RINEX")
                            ConvertToRinex(strSavePath + "\\" + strSelectFile, strSavePath);
                        iFileSelectIndex++;
                        // The next file starts from a t_down tick, which resets the packet
                        // counters and starts a new worker thread.
                        if (iFileSelectIndex < listView1.SelectedItems.Count)
                            t_down.Enabled = true;
                        else
                        {
                            // The bar is reset to 0% one second later, so 100% stays visible
                            // briefly.
                            t_Probar.Interval = 1000;
                            t_Probar.Enabled = true;
                            Zalnolix.bCursor = false;
                        }
                    }


                }
                else
                {
                    // On failure the loop stops and the remaining selected files are not
                    // attempted; the return code goes into the message.
                    bloop = false;
                    InstruComm.CustomErrNotify(rtn.ToString()+ " " + strSelectFile + " " + PribeTro.Properties.Resources.msgDownFailed, 1);  
                    fsMyfile.Close();
                    Zalnolix.bCursor = false;
                }
                // Refresh repaints the bar at once instead of waiting for a paint message.
                DownprogressBar.Refresh();

            }
        }

        /// <summary>
        /// One-shot: disables itself. It skips existing local files the user won't overwrite, opens
        /// the output file for the first one to download, resets the counters and starts the worker
        /// thread.
        /// </summary>
        private void t_down_Tick(object sender, EventArgs e)
        {
            t_down.Enabled = false;   
            if (listView1.SelectedItems.Count == 0)
            {
                return;
            }

            // strSavePath comes from SavePath, which copies the text box when a menu item is
            // chosen.
            if (strSavePath == "" )
            {
                MessageBox.Show("Pls choose a path", "Message", MessageBoxButtons.OK);
                Zalnolix.bCursor = false;
                return;
            }

            // Moves past each existing file the user declines to overwrite; answering Yes breaks
            // out and that file is overwritten. With a, b, c selected, a present and declined, and
            // b absent, the download starts with b.
            do
            {
                strSelectFile = listView1.SelectedItems[iFileSelectIndex].SubItems[0].Text;
                strPathName = strDownPath + "/" + strSelectFile;
                // Local paths use a backslash, while instrument paths in strPathName use "/".
                if (System.IO.File.Exists(strSavePath + "\\" + strSelectFile))
                {
                    DialogResult result = MessageBox.Show(strSelectFile + " " + PribeTro.Properties.Resources.mbCheckExistFile, PribeTro.Properties.Resources.mbCheckTitle, MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                    {

                        if (strFormat == "RINEX")
                        {
                            DialogResult result2 = MessageBox.Show(PribeTro.Properties.Resources.mbMsgConvertRinex, PribeTro.Properties.Resources.mbCheckTitle, MessageBoxButtons.YesNo);
                            if (result2 == DialogResult.Yes)
                                ConvertToRinex(strSavePath + "\\" + strSelectFile, strSavePath);
                        }
                        iFileSelectIndex++;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            } while (iFileSelectIndex < listView1.SelectedItems.Count);
            // When every selected file was skipped, the batch ends without starting a thread.
            if (iFileSelectIndex >= listView1.SelectedItems.Count)
            {
                Zalnolix.bCursor = false;
                return;
            }
            
            try
            {
                // FileMode.Create truncates an existing file, which the user agreed to overwrite
                // above.
                fsMyfile = new FileStream(strSavePath + "\\" + listView1.SelectedItems[iFileSelectIndex].SubItems[0].Text, FileMode.Create, FileAccess.Write);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                MessageBox.Show(PribeTro.Properties.Resources.msgPathNotFound, "Message", MessageBoxButtons.OK);
                Zalnolix.bCursor = false;
                return;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                MessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK);
                Zalnolix.bCursor = false;
                return;
            }
                
            

            iSendPack = 0;
            iSucPack = 0;
            iAllPackNum = 1;
            bloop = true;
            // Each file gets its own worker thread.
            thread = new Thread(new ThreadStart(CrossThreadFlush));
            thread.Start();
        }

        private void splitContainer1_Panel1_Resize(object sender, EventArgs e)
        {
            // Keeps the list filling the left panel with a 10-pixel margin.
            listView1.Width = splitContainer1.Panel1.Width - 20;
            listView1.Height = splitContainer1.Panel1.Height - 20;
            listView1.Left = splitContainer1.Panel1.Left + 10;
            listView1.Top = splitContainer1.Panel1.Top + 10;

        }

        /// <summary>
        /// Replaces the node's children with one node per subfolder of the folder at its FullPath.
        /// Any exception is swallowed: when listing fails before Nodes.Clear, the node keeps its
        /// old children.
        /// </summary>
        private void AddDirectories(TreeNode tnSubNode)
        {
            treeViewDir.BeginUpdate();

            try
            {
                // Under Mono the root "/" joined to a folder by the tree's backslash separator is taken for a UNC path.
                DirectoryInfo cnDirectory = new DirectoryInfo(tnSubNode.FullPath.Replace("/\\", "/"));
                DirectoryInfo[] adiSubDirs = cnDirectory.GetDirectories();

                tnSubNode.Nodes.Clear();

                foreach (DirectoryInfo DirInfo in adiSubDirs)
                {
                    TreeNode tnTargetNode = new TreeNode(DirInfo.Name);
                    tnTargetNode.ImageIndex = 1;
                    tnTargetNode.SelectedImageIndex = 1;
                    tnSubNode.Nodes.Add(tnTargetNode);
                }
            }
            catch
            {

            }


            treeViewDir.EndUpdate();
        }

        /// <summary>
        /// Same child-loading as AddDirectories, but without the path rewrite, update batching or
        /// exception handling, so GetDirectories errors reach the caller.
        /// </summary>
        private void ExpandSubNote(TreeNode tnSubNode)
        {
            DirectoryInfo cnDirectory = new DirectoryInfo(tnSubNode.FullPath);
            DirectoryInfo[] adiSubDirs = cnDirectory.GetDirectories();

            tnSubNode.Nodes.Clear();

            foreach (DirectoryInfo DirInfo in adiSubDirs)
            {
                TreeNode tnTargetNode = new TreeNode(DirInfo.Name);
                tnTargetNode.ImageIndex = 1;
                tnTargetNode.SelectedImageIndex = 1;
                tnSubNode.Nodes.Add(tnTargetNode);
            }
        }

        private void splitContainer1_Panel2_Resize(object sender, EventArgs e)
        {
        }

        private void splitContainer1_Panel2_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the tree filling the right panel.
            treeViewDir.Width = splitContainer1.Panel2.Width - 20;
            treeViewDir.Height = splitContainer1.Panel2.Height - 20;
            treeViewDir.Top = splitContainer1.Panel2.Top + 10;
        }

        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu opens only on a right-click with a non-empty selection.
            if (e.Button == MouseButtons.Right)
            {
                if (listView1.SelectedItems.Count > 0)
                {
                    iFileSelectIndex = 0;
                    contextMenuStrip1.Show(MousePosition);
                }
            }
        }

        /// <summary>
        /// Copies the text box into strSavePath and stores it as DownLoadPath, so it is the
        /// starting folder on the next load.
        /// </summary>
        private void SavePath()
        {
            strSavePath = textBoxSavePath.Text;
            // Reloaded, so that a port saved by File > Connect since this page loaded is kept.
            xmlFun.LoadFile("Parameters.xml");
            xmlFun.SetValue(0, "DownLoadPath", strSavePath);
            xmlFun.SaveFile("Parameters.xml");
        }

        private void saveAsMDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SavePath();
            strFormat = "MDB";
            // The batch begins on t_down's next tick.
            t_down.Enabled = true;
            Zalnolix.bCursor = true;
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listView1.Items.Count; i++)
                listView1.Items[i].Selected = true;
        }

        /// <summary>
        /// Polls once a second while the form is visible: it reloads the listing when a connection
        /// appears or the folder changes, and on disconnect it re-arms so the next connect reloads
        /// again.
        /// </summary>
        private void t_loop_Tick(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if ((Zalnolix.bConnectStatus && !bResponseConnect )|| bfilePathChanged)
                {
                    listView1.Items.Clear();
                    objstruFileInfo.Clear();
                    bfilePathChanged = false;
                    bResponseDisConnect = false;
                    bResponseConnect = true;
                    // Room for 100 entries; sizes arrive as text and are parsed to int.
                    String[] strName = new String[100];
                    String[] strSize = new String[100];
                    int FileNum = 0;
                    InstruComm.DIR_GetFileName(ref strName, ref FileNum, ref strSize, strDownPath, (Int32)InstrumentComm.emDriverType.eDT_SD);
                    if (FileNum > 0)
                    {

                        struFileInfo struInfo;
                        for (int i = 0; i < FileNum; i++)
                        {
                            struInfo.Name = strName[i];
                            struInfo.Size = int.Parse(strSize[i]);
                            objstruFileInfo.Add(struInfo);
                        }
                        // The first display is sorted by size, ascending.
                        BubbleSort();
                        ShowFileList();
                    }
                    else
                    {

                        InstruComm.CustomErrNotify(PribeTro.Properties.Resources.msgNoFiles, 1);
                    }
                }
                if (!Zalnolix.bConnectStatus && !bResponseDisConnect) 
                {
                    bResponseDisConnect = true;
                    bResponseConnect = false;
                }
            }
        }

        /// <summary>
        /// Deletes the selected files on the instrument one at a time, always taking the first
        /// selected item, since removing it shifts the next one to index 0. It stops at the first
        /// nonzero return, leaving the remaining items selected.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            do
            {
                int rtn = InstruComm.DEL_DeletFile(strDownPath+"/"+listView1.SelectedItems[0].SubItems[0].Text);
                if(rtn == 0)
                {
                    // The lambda reads SelectedItems[0] before the Remove below, so it matches the
                    // item being deleted.
                    objstruFileInfo.RemoveAll(f => f.Name == listView1.SelectedItems[0].SubItems[0].Text);
                    listView1.SelectedItems[0].Remove();
                }
                else
                    break;

            } while (listView1.SelectedItems.Count > 0);
        }

        private void treeViewDir_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Loads each child's own children, keeping the tree one level ahead so expanded
            // children show expand signs.
            for (int i = 0; i < e.Node.Nodes.Count; i++)
                AddDirectories(e.Node.Nodes[i]);
        }

        private void ImportData_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void treeViewDir_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The same "/\\" to "/" rewrite as in AddDirectories, so a Mono root joined by the
            // backslash separator gives a usable path.
            textBoxSavePath.Text = e.Node.FullPath.Replace("/\\", "/");
        }

        /// <summary>
        /// Converts the MDB file at strSrc into strDes with fixed settings, then reports success
        /// after Convert returns.
        /// </summary>
        private void ConvertToRinex(string strSrc, string strDes)
        {
            Mdb42RnxClass objMdb42Rnx = new Mdb42RnxClass();
            objMdb42Rnx.AddSourceFile(strSrc);
            objMdb42Rnx.TargetFileTypes = 21;
            objMdb42Rnx.SatSystemTypes = 3;
            objMdb42Rnx.ObservationTypes = 197;
            objMdb42Rnx.Decimation = 1;
            objMdb42Rnx.ForceKinematic = false;
            objMdb42Rnx.AgencyName = "";
            objMdb42Rnx.Observer = "";
            objMdb42Rnx.RunBy = "PribeTro";
            objMdb42Rnx.ProgramVersion = PribeTro.Properties.Resources.labelVersionContent;
            objMdb42Rnx.AntennaName = "GMXZENITH25";
            objMdb42Rnx.ReceiverName = "ZALNOLIX ZENITH25";
            objMdb42Rnx.AntennaSerialNumber = "";
            objMdb42Rnx.FileNameCreation = Mdb2RinexConvLib.FileNameCreationType.NotChanged;
            objMdb42Rnx.Convert(strDes);
            InstruComm.CustomErrNotify(PribeTro.Properties.Resources.msgConvertToRinexSuccess, 0);
        }
        private void saveAsRinexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SavePath();
            strFormat = "RINEX";
            t_down.Enabled = true;
            Zalnolix.bCursor = true;
        }

        private void t_Probar_Tick(object sender, EventArgs e)
        {
            // One-shot: returns the bar to 0%.
            t_Probar.Enabled = false;
            DownprogressBar.Position = 0;
            DownprogressBar.Text = "0%";
        }

        /// <summary>
        /// Sorts objstruFileInfo by Size, ascending, in place. The inner loop walks from the end
        /// toward i, swapping adjacent pairs with Reverse(j - 1, 2), so after pass i the smallest
        /// remaining entry sits at i. Sizes [5, 2, 9] become [2, 5, 9] on the first pass.
        /// </summary>
        private void BubbleSort()
        {
            int cnt = this.objstruFileInfo.Count;
            for (int i = 0; i <= cnt - 1; i++)
            {
                for (int j = cnt - 1; j > i; j--)
                {
                    if (this.objstruFileInfo[j].Size<this.objstruFileInfo[j - 1].Size)
                    {
                        this.objstruFileInfo.Reverse(j - 1, 2);
                    }
                }
            }
        }
        
        /// <summary>
        /// Appends one row per entry; Items[i] assumes listView1 was empty first, which is why
        /// every caller clears it.
        /// </summary>
        private void ShowFileList()
        {
            for (int i = 0; i < this.objstruFileInfo.Count; i++)
            {
                this.listView1.Items.Add(this.objstruFileInfo[i].Name);
                this.listView1.Items[i].SubItems.Add(this.objstruFileInfo[i].Size.ToString());
            }
        }

        /// <summary>
        /// The first click on a column sorts ascending by it and clears the other column's flag;
        /// later clicks on the same column reverse the current order. The size sort done on load
        /// sets no flag, so the first size click sorts ascending again.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int item = e.Column;
            if (item == 0)
            {
                this.listView1.Items.Clear();
                if (this.bSortName == false)
                {
                    this.objstruFileInfo.Sort((small, big) => { return small.Name.CompareTo(big.Name); });
                    bSortName = !bSortName;
                    bSortSize = false;
                }
                else
                {
                    this.objstruFileInfo.Reverse();
                }

                ShowFileList();
            }
            if (item == 1)
            {
                this.listView1.Items.Clear();
                if (this.bSortSize == false)
                {
                    // Compares by subtracting sizes.
                    this.objstruFileInfo.Sort((small, big) => { return small.Size - big.Size; });
                    bSortSize = !bSortSize;
                    bSortName = false;
                }
                else
                {
                    this.objstruFileInfo.Reverse();
                }

                ShowFileList();
            }
        }

        /// <summary>
        /// Switches the instrument folder and forces a reload. For the second entry, the first menu
        /// item is relabelled "Save as Rinex" and the second is hidden; the first item still runs
        /// saveAsMDBToolStripMenuItem_Click, so files are saved as downloaded, with no conversion.
        /// </summary>
        private void comboBoxFilePath_SelectedIndexChanged(object sender, EventArgs e)
        {
            bfilePathChanged = true;
            strDownPath = comboBoxFilePath.Text;
            if (comboBoxFilePath.SelectedIndex == 1)
            {
                contextMenuStrip1.Items[0].Text = "Save as Rinex";
                contextMenuStrip1.Items[1].Visible = false;
            }
            else
            {
                contextMenuStrip1.Items[0].Text = "Save as MDB";
                contextMenuStrip1.Items[1].Visible = true;
            }
        }
    }
}
