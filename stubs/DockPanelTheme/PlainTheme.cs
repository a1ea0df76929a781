// Stand-in for a DockPanelSuite theme (DockPanel.Theme must be set in 3.x and no theme package is served): the package's
// own plain parts, with a tab strip that names each document and activates the one clicked.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    public class PlainTheme : ThemeBase
    {
        /// <summary>
        /// Takes every part from the package's internal default theme (which a DockPanel refuses to show with), and a tab
        /// strip of its own.
        /// </summary>
        public PlainTheme()
        {
            ThemeBase parts = (ThemeBase)Activator.CreateInstance(typeof(DockPanel).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme"), true);
            foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties())
            {
                if (property.CanWrite)
                {
                    property.SetValue(Extender, property.GetValue(parts.Extender));
                }
            }
            Extender.DockPaneStripFactory = new StripFactory();
            Extender.AutoHideStripFactory = new AutoHideStripFactory(Extender.AutoHideStripFactory);
        }

        /// <summary>
        /// The package's auto-hide strip spans the whole panel and is cut to its tabs by a window region, which Mono does not
        /// apply: kept behind every other window of the panel, so it cannot cover the panes docked at the sides.
        /// </summary>
        private class AutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
        {
            private readonly DockPanelExtender.IAutoHideStripFactory _parts;

            public AutoHideStripFactory(DockPanelExtender.IAutoHideStripFactory parts)
            {
                _parts = parts;
            }

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                AutoHideStripBase strip = _parts.CreateAutoHideStrip(panel);
                strip.ParentChanged += (s, e) => strip.SendToBack();
                panel.ControlAdded += (s, e) => strip.SendToBack();
                return strip;
            }
        }

        private class StripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new Strip(pane);
            }
        }

        private class Strip : DockPaneStripBase
        {
            private const int TabWidth = 160;

            public Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 8;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override int HitTest(Point point)
            {
                int index = point.X / TabWidth;
                return point.Y >= 0 && point.Y < Height && index < Tabs.Count ? index : -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(new Rectangle(index * TabWidth, 0, TabWidth, Height)));
                return path;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return new Rectangle(Tabs.IndexOf(tab) * TabWidth, 0, TabWidth, Height);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Rectangle bounds = new Rectangle(i * TabWidth, 0, TabWidth - 1, Height - 1);
                    e.Graphics.FillRectangle(Tabs[i].Content == DockPane.ActiveContent ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }
    }
}
