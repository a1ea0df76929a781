// Stand-in for the maker's plot information window ChannelViewer (SeeSharpTools.JY.GUI): lists each plotted line.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeeSharpTools.JY.GUI
{
    public class ChannelViewer : Form
    {
        /// <summary>
        /// One row a line: its series name and colour, and the channel (ChannelInfo.Name) and sample count (Data) of its
        /// x and y entries.
        /// </summary>
        public ChannelViewer(IList xData, IList yData, List<EasyChartXSeries> lineSeries)
        {
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in new[] { "Series", "Color", "X", "Y", "Points" })
            {
                list.Columns.Add(column, 120);
            }
            for (int i = 0; i < yData.Count; i++)
            {
                object x = i < xData.Count ? xData[i] : null;
                list.Items.Add(new ListViewItem(new[] { i < lineSeries.Count ? lineSeries[i].Name : "", i < lineSeries.Count ? lineSeries[i].Color.Name : "",
                    Get(Get(x, "ChannelInfo"), "Name") as string, Get(Get(yData[i], "ChannelInfo"), "Name") as string, ((Get(yData[i], "Data") as ICollection)?.Count ?? 0).ToString() }));
            }
            Controls.Add(list);
            Text = "Plot";
            StartPosition = FormStartPosition.Manual;
            Height = 200;
        }

        private static object Get(object item, string property)
        {
            return item == null ? null : TypeDescriptor.GetProperties(item)[property]?.GetValue(item);
        }
    }
}
