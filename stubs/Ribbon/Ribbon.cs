// Stand-in for the office-style ribbon control library (System.Windows.Forms.Ribbon*): a Ribbon shows its tabs, their
// panels and the panels' items as plain WinForms controls and raises each item's Click.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms
{
    /// <summary>
    /// Shows a ribbon as plain WinForms controls: when the Ribbon is created it reads Tabs and
    /// builds a tab page per tab, a group box per panel and one control per item, so later
    /// additions are not shown. Each item keeps Text, Visible and Enabled and copies them onto its
    /// control once that exists. A button's click raises the item's Click and, with drop-down
    /// items, opens them as a context menu. A check box raises Click when the user changes it, not
    /// when Checked is set in code.
    /// </summary>
    public enum RibbonArrowDirection
    {
        Left
    }

    public class Ribbon : Control
    {
        public Ribbon()
        {
            Dock = DockStyle.Top;
            Height = 120;
        }

        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        /// <summary>
        /// Builds one tab page a tab, one group box a panel and one control an item, once the ribbon is created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (RibbonTab tab in Tabs)
            {
                TabPage page = new TabPage(tab.Text);
                FlowLayoutPanel panels = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
                foreach (RibbonPanel panel in tab.Panels)
                {
                    FlowLayoutPanel items = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Location = new Point(3, 16) };
                    items.Controls.AddRange(panel.Items.Select(item => item.CreateView()).ToArray());
                    GroupBox box = new GroupBox { Text = panel.Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    box.Controls.Add(items);
                    panels.Controls.Add(box);
                }
                page.Controls.Add(panels);
                tabs.TabPages.Add(page);
            }
            Controls.Add(tabs);
        }
    }

    public class RibbonTab : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public abstract class RibbonItem : Component
    {
        private string _text;
        private bool _visible = true, _enabled = true;
        protected Control View;

        public event EventHandler Click;
        public string Name { get; set; }
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public string Text { get { return _text; } set { _text = value; Sync(); } }
        public bool Visible { get { return _visible; } set { _visible = value; Sync(); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; Sync(); } }

        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal Control CreateView()
        {
            View = NewView();
            Sync();
            return View;
        }

        protected abstract Control NewView();

        private void Sync()
        {
            if (View != null)
            {
                View.Text = _text;
                View.Visible = _visible;
                View.Enabled = _enabled;
            }
        }
    }

    /// <summary>
    /// A button with its large image above its text; with DropDownItems, a click also opens them as a menu.
    /// </summary>
    public class RibbonButton : RibbonItem
    {
        public List<RibbonItem> DropDownItems { get; } = new List<RibbonItem>();

        protected override Control NewView()
        {
            Button button = new Button { Image = LargeImage ?? Image, TextImageRelation = TextImageRelation.ImageAboveText, AutoSize = true, MinimumSize = new Size(60, 70) };
            button.Click += (s, e) =>
            {
                PerformClick();
                if (DropDownItems.Count > 0)
                {
                    ContextMenuStrip menu = new ContextMenuStrip();
                    menu.Items.AddRange(DropDownItems.Select(item => new ToolStripMenuItem(item.Text, item.SmallImage ?? item.Image, (s2, e2) => item.PerformClick())).ToArray());
                    menu.Show(button, 0, button.Height);
                }
            };
            return button;
        }
    }

    public class RibbonOrbMenuItem : RibbonButton
    {
        public RibbonArrowDirection DropDownArrowDirection { get; set; }
    }

    public class RibbonCheckBox : RibbonItem
    {
        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; if (View != null) ((CheckBox)View).Checked = value; }
        }

        protected override Control NewView()
        {
            CheckBox box = new CheckBox { Checked = _checked, AutoSize = true };
            box.CheckedChanged += (s, e) =>
            {
                if (_checked != box.Checked)
                {
                    _checked = box.Checked;
                    PerformClick();
                }
            };
            return box;
        }
    }

    public class RibbonSeparator : RibbonItem
    {
        protected override Control NewView()
        {
            return new Label { Width = 2, Height = 60, BorderStyle = BorderStyle.Fixed3D };
        }
    }
}
