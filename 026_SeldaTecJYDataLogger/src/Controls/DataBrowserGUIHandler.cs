/*
 * Connects a WinForms tree of opened logger projects to three context menus and a chart factory.
 * Clicks are sorted by node depth: level 0 is a project, 1 a group, 2 a channel. A right click
 * opens the menu for that depth and remembers the node, and other clicks only update the current
 * project. Menu commands then act on the remembered node, or open an XML file, add its project to
 * the shared list in TreeViewHandler and rebuild the tree from that list. No tree click reaches
 * this class until ConfigureTreeView has hooked the tree's events, which the constructor does when
 * it is given a tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeeSharpTools.JY.File;
using System.Security.Policy;
using SeldaTec.JY.DataLogger.FileIO;
using System.Windows.Forms;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;

namespace SeldaTec.JY.DataLogger.Controls
{
    public class DataBrowserGUIHandler
    {
        #region local variable
        private List<double[]> plotData;

        private GraphFactory graphFactory;  //图表工厂类，用于生成新的波形图

        private ContextMenu _contextMenu;   //右键菜单
        private OpenFileDialog _openFileDialog;  //打开文件对话框
        private ChannelMenu _channelMenu;   //通道右键菜单
        private BlankMenu _blankMenu;      //空白处右键菜单

        /// <summary>
        /// Set by a right click or double click on a channel node: the group that FindGroup finds
        /// and the channel's position among its sibling nodes.
        /// </summary>
        Group selectedGroup;
        int selectedIndex;

        string path;    //当前文件路径

        AnalogWaveformFile anaWavFile;

        //保存treeview的树结构
        private TreeView _currenttreeview = null;
        /// <summary>
        /// Last right-clicked node, stored after its menu is shown; the Delete and plot commands
        /// read it so they act on the node under the menu.
        /// </summary>
        private TreeNode _currentClickTreeNode = null;

        //保存当前选中波形所在的工程文件
        private Project _curPrj = null;

        /// <summary>
        /// 用于根据JYChart对象获取对应的 树控件X、Y结点
        /// </summary>
        private Dictionary<JYChart, TreeNode> _chartToXNode = new Dictionary<JYChart, TreeNode>(8);
        private Dictionary<JYChart, TreeNode> _chartToYNode = new Dictionary<JYChart, TreeNode>(8);

        #endregion
        /// <summary>
        /// Each menu item is wired to its handler once, and the menus and file dialog are reused
        /// for the life of this object. Creating the GraphFactory last also starts its refresh
        /// thread.
        /// </summary>
        public DataBrowserGUIHandler(TreeView tree = null)
        {
            _contextMenu = new ContextMenu();
            _contextMenu.addToolStripMenuItem.Click += AddToolStripMenuItem_Click;
            _contextMenu.deleteToolStripMenuItem.Click += DeleteToolStripMenuItem_Click;

            _openFileDialog = new OpenFileDialog();

            _channelMenu = new ChannelMenu();
            _channelMenu.plotToolStripMenuItem.Click += PlotToolStripMenuItem_Click;
            _channelMenu.plotAsXToolStripMenuItem.Click += PlotAsXToolStripMenuItem_Click;
            _channelMenu.appendToolStripMenuItem.Click += AppendStripMenuItem_Click;

            _blankMenu = new BlankMenu();
            _blankMenu.newToolStripMenuItem.Click += NewToolStripMenuItem_Click;

            if (tree != null)
            {
                ConfigureTreeView(tree);
            }

            graphFactory = new GraphFactory();
        }
        public GraphFactory GraphFactory
        {
            get
            {
                return graphFactory;
            }
        }
        public void ConfigureTreeView(TreeView treeview)
        {
            // TreeViewHandler is static, so configuring a second tree replaces the node collection
            // that it rebuilds for every handler.
            TreeViewHandler.TreeViewNodes = treeview.Nodes;

            treeview.NodeMouseClick += Tree_NodeMouseClick;
            treeview.NodeMouseDoubleClick += Tree_NodeDoubleMouseClick;
            treeview.MouseClick += Tree_MouseClick;
        }
        #region Event Handler
        private Group FindGroup(TreeNode node)
        {
            try
            {
                // Walks up from a channel node: the grandparent's text names the project and the
                // parent's text names the group, each matched by Name. An unknown project name, or
                // a node with no grandparent, makes the expression throw, and only the message is
                // carried into the new exception; an unknown group name yields null.
                return TreeViewHandler.ProjectList.Find(x => x.Name == node.Parent.Parent.Text).Groups.Find(x => x.Name == node.Parent.Text);
            }
            catch(System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        /// <summary>
        /// 更新打开的工程对象
        /// </summary>
        /// <param name="pNode">选中项</param>
        private void vUpdateProjectInf(TreeNode pNode)
        {
            // Climbs at most two levels so any node resolves to its project node; a channel climbs
            // to its group and then to its project. _curPrj becomes null when no project has that
            // name.
            if (pNode.Level >= 2)
            {
                pNode = pNode.Parent;
            }
            if (pNode.Level >= 1)
            {
                pNode = pNode.Parent;
            }

            //能够确认到Project结点
            _curPrj = TreeViewHandler.ProjectList.Find(x => x.Name == pNode.Text);
        }

        public Project CurProject
        {
            get
            {
                return _curPrj;
            }
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeView tree = sender as TreeView;

            // Anything other than a right click on a node only updates the current project and
            // leaves the remembered node unchanged.
            if (e.Button != MouseButtons.Right || tree == null || e.Node == null)
            {
                //更新菜单项对象
                vUpdateProjectInf(e.Node);
                               
                return;
            }

            switch (e.Node.Level)
            {
                case 0:        //右击工程结点
                    _contextMenu.Show();
                    _contextMenu.FunctionMenuStrip.Show(tree, e.Location);
                    break;
                // Group nodes get no menu, but the node is still remembered below.
                case 1:        //右击group结点
                    break;
                case 2:        //右击Channel结点
                    _channelMenu.Show();
                    selectedGroup = FindGroup(e.Node);
                    selectedIndex = e.Node.Index;
                    _channelMenu.ChannelMenuStrip.Show(tree, e.Location);
                    break;
            }

            _currenttreeview = e.Node.TreeView;
            _currentClickTreeNode = e.Node;
        }

        private void Tree_NodeDoubleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double click on a channel only records its group and index; nothing is plotted
            // here.
            if (e.Node.Level == 2)
            {
                selectedGroup = FindGroup(e.Node);              //自定义方法，逐级查找所在的group
                selectedIndex = e.Node.Index;                   //获取该节点在group中的索引值
            }
        }

        private void Tree_MouseClick(object sender, MouseEventArgs e)
        {
            TreeView tree = sender as TreeView;
            // The blank-area menu appears only for right clicks that hit no node, either because
            // GetNodeAt finds none or because the point lies outside the found node's Bounds.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            Point ClickPoint = new Point(e.X, e.Y);    //确认鼠标点击的位置
            TreeNode CurrentNode = tree.GetNodeAt(ClickPoint);

            bool bflag = false;

            if (CurrentNode == null)
            {
                bflag = true;
            }else if (!CurrentNode.Bounds.Contains(e.X, e.Y))
            {
                bflag = true;
            }

            if (bflag)
            {
                _blankMenu.Show();
                _blankMenu.blankMenuStrip.Show(tree, e.Location);
            }
        }
        #endregion Event Handler
        #region Menu Handler
        /// <summary>
        /// Opens an XML file for reading and adds its project; AddProject rejects a path already
        /// listed. The tree is rebuilt whether or not a file was chosen.
        /// </summary>
        private void AddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _openFileDialog.Filter = "XML文件(*.xml)|*.xml";
            if (_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                path = _openFileDialog.FileName;
                FileLogger file = new FileLogger(path, AccessMode.Read);

                TreeViewHandler.AddProject(file.Project);
            }
            TreeViewHandler.RefreshTreeView();
        }
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a project node that was last right-clicked can be deleted.
            if (_currentClickTreeNode == null || _currentClickTreeNode.Level != 0)
                return;

            //逐级遍历
            Project prj = TreeViewHandler.ProjectList.Find(x => x.Name ==  _currentClickTreeNode.Text);
            // When no project matches the node text, prj is null and the removal changes nothing.
            TreeViewHandler.RemoveProject(prj);

            TreeViewHandler.RefreshTreeView();

            // Charts are redrawn with the removed project, after it has already left the list, while
            // the factory's worker is kept out of them.
            lock (graphFactory.ChartList)
            foreach (var item in graphFactory.ChartList)
            {
                item.Redraw(prj);
            }

        }
        private void PlotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_currentClickTreeNode != null && _currentClickTreeNode.Level == 2)
            {
            }
        }
        private void PlotAsXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_currentClickTreeNode != null && _currentClickTreeNode.Level == 2)
            {
            }
        }
        private void AppendStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_currentClickTreeNode != null && _currentClickTreeNode.Level == 2)
            {
            }
        }
        /// <summary>
        /// Same steps as the Add command, reached from the blank-area menu.
        /// </summary>
        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _openFileDialog.Filter = "XML文件(*.xml)|*.xml";
            if (_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                path = _openFileDialog.FileName;
                FileLogger file = new FileLogger(path, AccessMode.Read);

                TreeViewHandler.AddProject(file.Project);
            }
            TreeViewHandler.RefreshTreeView();
        }

        #endregion
    }
}
