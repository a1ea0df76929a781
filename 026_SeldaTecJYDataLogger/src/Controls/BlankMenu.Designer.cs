using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldaTec.JY.DataLogger.Controls
{
    public class BlankMenu : UserControl
    {
        private IContainer components;
        internal ContextMenuStrip blankMenuStrip;
        internal ToolStripMenuItem newToolStripMenuItem;

        public BlankMenu()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.blankMenuStrip = new ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.blankMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // blankMenuStrip
            // 
            this.blankMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.newToolStripMenuItem});
            this.blankMenuStrip.Name = "blankMenuStrip";
            this.blankMenuStrip.Size = new Size(153, 48);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new Size(152, 22);
            this.newToolStripMenuItem.Text = "New";
            // 
            // BlankMenu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "BlankMenu";
            this.blankMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
