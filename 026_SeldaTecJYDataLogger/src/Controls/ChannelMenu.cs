/*
 * Builds a context menu with Plot, Plot as X and Append items. No click handlers are attached
 * here, so the owner must wire the items through the internal fields.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldaTec.JY.DataLogger.Controls
{
    /// <summary>
    /// 通道结点右键菜单
    /// </summary>
    public class ChannelMenu : UserControl
    {
        private IContainer components;
        internal ContextMenuStrip ChannelMenuStrip;
        internal ToolStripMenuItem plotToolStripMenuItem;
        internal ToolStripMenuItem plotAsXToolStripMenuItem;
        internal ToolStripMenuItem appendToolStripMenuItem;

        public ChannelMenu()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The strip was created with components as its container, so disposing that container
            // disposes the menu as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.ChannelMenuStrip = new ContextMenuStrip(this.components);
            this.plotToolStripMenuItem = new ToolStripMenuItem();
            this.plotAsXToolStripMenuItem = new ToolStripMenuItem();
            this.appendToolStripMenuItem = new ToolStripMenuItem();
            this.ChannelMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChannelMenuStrip
            // 
            this.ChannelMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.plotToolStripMenuItem,
            this.plotAsXToolStripMenuItem,
            this.appendToolStripMenuItem});
            this.ChannelMenuStrip.Name = "ChannelMenuStrip";
            this.ChannelMenuStrip.Size = new Size(153, 70);
            // 
            // plotToolStripMenuItem
            // 
            this.plotToolStripMenuItem.Name = "plotToolStripMenuItem";
            this.plotToolStripMenuItem.Size = new Size(152, 22);
            this.plotToolStripMenuItem.Text = "Plot";
            // 
            // plotAsXToolStripMenuItem
            // 
            this.plotAsXToolStripMenuItem.Name = "plotAsXToolStripMenuItem";
            this.plotAsXToolStripMenuItem.Size = new Size(152, 22);
            this.plotAsXToolStripMenuItem.Text = "Plot as X";
            // 
            // appendToolStripMenuItem
            // 
            this.appendToolStripMenuItem.Name = "appendToolStripMenuItem";
            this.appendToolStripMenuItem.Size = new Size(152, 22);
            this.appendToolStripMenuItem.Text = "Append";
            // 
            // ChannelMenu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ChannelMenu";
            this.ChannelMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
