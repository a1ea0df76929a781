namespace JalvaVio
{
    partial class PlayBackTreeView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.treeViewNode = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeViewNode
            // 
            this.treeViewNode.AllowDrop = true;
            this.treeViewNode.CheckBoxes = true;
            this.treeViewNode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewNode.Location = new System.Drawing.Point(0, 0);
            this.treeViewNode.Margin = new System.Windows.Forms.Padding(2);
            this.treeViewNode.Name = "treeViewNode";
            this.treeViewNode.Size = new System.Drawing.Size(269, 395);
            this.treeViewNode.TabIndex = 0;
            this.treeViewNode.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeViewNode.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewNode_ItemDrag);
            // 
            // PlayBackTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(269, 395);
            this.Controls.Add(this.treeViewNode);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "PlayBackTreeView";
            this.TabText = "Playback Channel List";
            this.Text = "Playback Channel List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlayBackTreeView_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TreeView treeViewNode;
    }
}
