/*
 * Dockable playback panel that lists opened recording projects as a checkable tree of projects,
 * groups and channels, and plots the checked channels on a separate chart panel. Files are read
 * through FileLogger and registered with TreeViewHandler. Plotting maps each node back to data by
 * its position, so tree order must match LoggerList, each project's Groups and its file streams.
 */
using System;
using System.Windows.Forms;
using SeldaTec.JY.DataLogger.Controls;
using SeldaTec.JY.DataLogger.FileIO;
using WeifenLuo.WinFormsUI.Docking;

namespace JalvaVio
{
    public partial class PlayBackTreeView : DockContent
    {
        /// <summary>
        /// Created lazily by GetInstance and never reset, because closing the panel only hides it.
        /// </summary>
        private static PlayBackTreeView _instance;

        //回放波形图，关闭时只隐藏
        internal JYChart Chart { get; } = new JYChart { Dock = DockStyle.Fill };
        /// <summary>
        /// HideOnClose keeps this panel and its chart alive when the chart tab is closed.
        /// </summary>
        internal DockContent ChartView { get; } = new DockContent { Text = "Playback Chart", TabText = "Playback Chart", HideOnClose = true };

        /// <summary>
        /// One playback panel serves every workspace, as TreeViewHandler keeps one list of opened
        /// projects.
        /// </summary>
        internal static PlayBackTreeView GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PlayBackTreeView();
            }
            return _instance;
        }

        public PlayBackTreeView()
        {
            InitializeComponent();
            // No code here adds tree nodes, so the tree is filled only through the collection
            // handed to TreeViewHandler.
            TreeViewHandler.TreeViewNodes = treeViewNode.Nodes;
            ChartView.Controls.Add(Chart);
        }

        //打开波形文件：选择工程文件(XML)
        internal void OpenWaveFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "XML文件(*.xml)|*.xml" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    OpenWaveFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Opens a saved project for reading and lists its groups and channels; LoggerList keeps
        /// its FileLogger at the project's place in ProjectList. A file that is no saved project
        /// is reported and changes nothing.
        /// </summary>
        internal void OpenWaveFile(string path)
        {
            try
            {
                // Any failure from here on, such as a file that cannot be read as a project, ends
                // in the message box below.
                FileLogger logger = new FileLogger(path, AccessMode.Read);
                TreeViewHandler.AddProject(logger.Project);
                // AddProject may refuse the project, so the logger is kept only when its project
                // reached ProjectList, and is closed otherwise.
                if (TreeViewHandler.ProjectList.Contains(logger.Project))
                    TreeViewHandler.LoggerList.Add(logger);
                else
                    logger.Close();
                TreeViewHandler.RefreshTreeView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //关闭所有已打开的波形文件
        internal void CloseWaveFile()
        {
            // Loggers are closed before the list is cleared, because clearing first would drop
            // them while still open.
            TreeViewHandler.LoggerList.ForEach(x => x.Close());
            TreeViewHandler.LoggerList.Clear();
            TreeViewHandler.ClearProject();
            TreeViewHandler.RefreshTreeView();
            Chart.Clear();
        }

        /// <summary>
        /// Plots every checked channel over the whole recording: the first replaces what the chart
        /// showed, the others are appended.
        /// </summary>
        internal void PlotCheckedChannels()
        {
            Chart.Clear();
            bool first = true;
            foreach (TreeNode projectNode in treeViewNode.Nodes)
            {
                // Project node N reads LoggerList[N]. This holds because OpenWaveFile adds a
                // logger exactly when its project is kept.
                FileLogger logger = TreeViewHandler.LoggerList[projectNode.Index];
                foreach (TreeNode groupNode in projectNode.Nodes)
                {
                    Group group = logger.Project.Groups[groupNode.Index];
                    // Read mode returns only the newest PlotCount frames: here all of the group's.
                    logger.PlotCount = logger.FileStreamCollection[groupNode.Index].TimeLabels.Count;
                    foreach (TreeNode channelNode in groupNode.Nodes)
                    {
                        if (!channelNode.Checked)
                            continue;
                        if (first)
                            Chart.Plot(logger, group, channelNode.Index);
                        else
                            Chart.AppendPlot(logger, group, channelNode.Index);
                        // The flag turns false after the first checked channel anywhere in the
                        // tree. With nothing checked, the chart stays cleared.
                        first = false;
                    }
                }
            }
        }

        private void treeViewNode_ItemDrag(object sender, ItemDragEventArgs e)         
        {
            TreeNode node = e.Item as TreeNode;
            if (e.Button == MouseButtons.Left && node != null)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }
        /// <summary>
        /// setchild sets this before setparent runs. A parent changed by setparent then skips
        /// setchild in its own AfterCheck, so its other children keep their state.
        /// </summary>
        bool check = false;
        /// <summary>
        /// Example: unchecking one of three checked channels unchecks its group and project but
        /// leaves the other two channels checked. Checking a group checks all of its channels.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!check)
            {
                setchild(e.Node);
            }
            setparent(e.Node);
            check = false;
        }

        void setchild(TreeNode node)
        {
            foreach(TreeNode item in node.Nodes)
            {
                item.Checked = node.Checked;
            }
            check = true;
        }
        /// <summary>
        /// A checked node checks its parent only when every sibling is checked; an unchecked node
        /// always unchecks it. The parent's own AfterCheck then continues the walk upward.
        /// </summary>
        void setparent(TreeNode node)
        {
            if (node.Parent != null)
            {
                if (node.Checked)
                {
                    foreach (TreeNode item in node.Parent.Nodes)
                    {
                        if (!item.Checked)
                            return;
                    }
                }
                node.Parent.Checked = node.Checked;
            }
        }

        private void PlayBackTreeView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the instance returned by GetInstance, together with its
            // open loggers.
            DockState = DockState.Hidden;

            e.Cancel = true;
        }
    }
}
