// Stand-in for the maker's scrolling chart StripChart (SeeSharpTools.JY.GUI): each Plot appends samples and the last DisplayPoints scroll by.
using System;
using System.Collections.Generic;
using System.Linq;
using SeeSharpTools.JY.ArrayUtility;

namespace SeeSharpTools.JY.GUI
{
    public class StripChart : EasyChartX
    {
        private List<double>[] _lines = new List<double>[0];
        private long _count;

        /// <summary>
        /// How many of the newest samples a line shows.
        /// </summary>
        public int DisplayPoints { get; set; } = 1000;

        public int LineNum
        {
            get { return SeriesCount; }
            set { SeriesCount = value; }
        }

        /// <summary>
        /// One name a possible line (Miscellaneous.MaxSeriesCount of them); names past LineNum are kept only once
        /// LineNum reaches them.
        /// </summary>
        public string[] SeriesNames
        {
            get { return Enumerable.Range(0, Miscellaneous.MaxSeriesCount).Select(i => i < SeriesCount ? Series[i].Name : "Series" + i).ToArray(); }
            set
            {
                for (int i = 0; i < value.Length && i < SeriesCount; i++)
                {
                    Series[i].Name = value[i];
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Appends one line a row (or column) of data and shows the newest DisplayPoints samples, x being the sample number.
        /// </summary>
        public void Plot(double[,] data, MajorOrder majorOrder = MajorOrder.Row)
        {
            bool byRow = majorOrder == MajorOrder.Row;
            int lines = data.GetLength(byRow ? 0 : 1), points = data.GetLength(byRow ? 1 : 0);
            if (_lines.Length != lines)
            {
                _lines = Enumerable.Range(0, lines).Select(l => new List<double>()).ToArray();
            }
            for (int l = 0; l < lines; l++)
            {
                for (int i = 0; i < points; i++)
                {
                    _lines[l].Add(byRow ? data[l, i] : data[i, l]);
                }
                _lines[l].RemoveRange(0, Math.Max(0, _lines[l].Count - DisplayPoints));
            }
            _count += points;
            long first = _count - (lines > 0 ? _lines[0].Count : 0);
            Plot(_lines.Select(line => line.Select((v, i) => (double)(first + i)).ToArray()).ToArray(), _lines.Select(line => line.ToArray()).ToArray());
        }

        public new void Clear()
        {
            _lines = new List<double>[0];
            _count = 0;
            base.Clear();
        }
    }
}
