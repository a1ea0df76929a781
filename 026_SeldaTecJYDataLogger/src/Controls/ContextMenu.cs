/*
 * Builds a context menu with Add and Delete items. No click handlers are attached here, so the
 * owner must wire them through the internal fields.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldaTec.JY.DataLogger.Controls
{
    /// <summary>
    /// 工程结点右键菜单
    /// </summary>
    public class ContextMenu : UserControl
    {
        private IContainer components;
        internal ContextMenuStrip FunctionMenuStrip;
        internal ToolStripMenuItem addToolStripMenuItem;
        internal ToolStripMenuItem deleteToolStripMenuItem;

        public ContextMenu()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The strip belongs to components, so disposing the container here also frees the
            // menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.FunctionMenuStrip = new ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.FunctionMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // FunctionMenuStrip
            // 
            this.FunctionMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.FunctionMenuStrip.Name = "FunctionMenuStrip";
            this.FunctionMenuStrip.Size = new Size(153, 48);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new Size(152, 22);
            this.addToolStripMenuItem.Text = "Add";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(152, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            // 
            // ContextMenu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ContextMenu";
            this.FunctionMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
