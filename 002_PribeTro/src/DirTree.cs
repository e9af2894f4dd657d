/*
 * Shows a directory tree of one of three storage targets chosen by radio button. Each
 * CheckedChanged handler passes its drive type to GetCatalog. GetCatalog clears the tree, lists
 * the root through InstrumentComm.DIR_GetFileName and hands every returned entry to GetTreeView.
 * GetTreeView queries that node's path the same way and recurses, so the whole tree is loaded in
 * one pass.
 */
using System;
using System.Windows.Forms;

namespace PribeTro
{
    public partial class DirTree : Form
    {
        InstrumentComm InstruComm = new InstrumentComm();
        public DirTree()
        {
            InitializeComponent();
        }
        private void DirTree_Load(object sender, EventArgs e)
        {


        }
        private void GetCatalog(Int32 iType)
        {
            treeViewDir.Nodes.Clear();
            Int32 iDirNum = 0;
            string[] sName = new string[100];
            string[] sSize = new string[100];
            InstruComm.DIR_GetFileName(ref sName, ref iDirNum, ref sSize, "", iType);
            for (Int32 i = 0; i < iDirNum; i++)
            {
                TreeNode Dir = new TreeNode(sName[i]);
                this.treeViewDir.Nodes.Add(Dir);
                GetTreeView(Dir, iType);
            }

        }

        /// <summary>
        /// Builds the query path from CurNode.FullPath, which joins the node texts from the root
        /// down with the TreeView's PathSeparator. Recursion ends on a node whose listing returns a
        /// count of zero, and the method returns the number of direct children.
        /// </summary>
        private Int32 GetTreeView(TreeNode CurNode, Int32 iType)
        {
            Int32 iDirNum = 0;
            string[] sName = new string[100];
            string[] sSize = new string[100];
            InstruComm.DIR_GetFileName(ref sName, ref iDirNum, ref sSize, CurNode.FullPath, iType);
            for (Int32 i = 0; i < iDirNum; i++)
            {
                TreeNode Dir = new TreeNode(sName[i]);

                CurNode.Nodes.Add(Dir);
                GetTreeView(Dir, iType);
            }

            return iDirNum;
        }





        private void radioButtonSensorInternal_CheckedChanged(object sender, EventArgs e)
        {
            GetCatalog((Int32)InstrumentComm.emDriverType.eDT_Internal);
        }

        private void radioButtonMemory_CheckedChanged(object sender, EventArgs e)
        {
            GetCatalog((Int32)InstrumentComm.emDriverType.eDT_XYZMem);
        }

        private void radioButtonmicroSDCard_CheckedChanged(object sender, EventArgs e)
        {
            GetCatalog((Int32)InstrumentComm.emDriverType.eDT_SD);
        }

    }
}
