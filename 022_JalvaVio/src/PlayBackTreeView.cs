using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JalvaVio
{
    public partial class PlayBackTreeView : DockContent
    {
        public PlayBackTreeView()
        {
            InitializeComponent();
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
        /// Set while a parent is checked from its children, so that parent's AfterCheck skips
        /// copying its state back down to the siblings.
        /// </summary>
        bool check = false;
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
            // Set only after the loop, so each child's own AfterCheck still cascades further down.
            check = true;
        }
        void setparent(TreeNode node)
        {
            if (node.Parent != null)
            {
                // A parent becomes checked only once all its children are, and unchecking any
                // child unchecks it.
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
            // Closing only hides the panel, so the same instance stays in the dock.
            DockState = DockState.Hidden;

            e.Cancel = true;
        }
    }
}
