using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeldaTec.JY.DataLogger.FileIO;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.ArrayUtility;
using static SeeSharpTools.JY.ArrayUtility.ArrayManipulation;
using SeeSharpTools.JY.File;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Collections.Generic;
namespace SeldaTec.JY.DataLogger.Controls
{
    public class JYChart : UserControl
    {
        private List<ChannelData> yLData = new List<ChannelData>();
        private List<ChannelData> xLData = new List<ChannelData>();
        Action<double, double, string> showCursorValue;
        private ChartData chartData;
        private bool isActive;
        private bool xyMode;
        private IContainer components;
        private SplitContainer splitContainer1;
        private StatusStrip statusStrip_statusBar;
        private ToolStripStatusLabel tsStatusLabel_isActive;
        private ToolStripStatusLabel toolStripStatusLabel_showChannelList;
        private ToolStripStatusLabel toolStripStatusLabel_points;
        private Panel panel1;
        private EasyChartX easyChartX1;
        public Action<double, double, string> ShowCursorValue
        {
            get { return showCursorValue; }
            set { showCursorValue = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                if (isActive)
                {
                    panel1.BorderStyle = BorderStyle.Fixed3D;
                    tsStatusLabel_isActive.BackColor = Color.LawnGreen;
                }
                else
                {
                    panel1.BorderStyle = BorderStyle.None;
                    tsStatusLabel_isActive.BackColor = Color.Transparent;
                }
            }
        }
        public List<ChannelData> YDataInfo
        {
            get { return yLData; }
        }
        public List<ChannelData> XDataInfo
        {
            get { return xLData; }
        }
        public JYChart()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clear all data in chart.
        /// </summary>
        public void Clear()
        {
            try
            {
                this.xLData.Clear();
                this.yLData.Clear();
                this.xyMode = false;
                this.easyChartX1.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Plot data into the chart.
        /// </summary>
        /// <param name="fileHandle"> FileLogger instance which contains the channel to be plotted.</param>
        /// <param name="group"> Group instance which the channel belongs to.</param>
        /// <param name="selection"> The channel selection index to be plotted.</param>
        public void Plot(FileLogger fileHandle, Group group, int selection)
        {
            try
            {
                if (fileHandle != null)
                {
                    this.xyMode = false;
                    chartData = fileHandle.ReadData(group.Name, selection.ToString());
                    if (chartData != null)
                    {
                        Channel timeChannel = new Channel() { Name = "TimeData" };
                        double[] td = new double[chartData.Y.Length];
                        for (int i = 0; i < td.Length; i++)
                        {
                            td[i] = chartData.X0 + i * chartData.dx;
                        }
                        this.yLData.Clear();
                        this.yLData.Add(new ChannelData()
                        {
                            ChannelInfo = group.Channels[selection],
                            Data = SplitTo1DArray(chartData.Y),
                            FileHandle = fileHandle
                        });
                        this.xLData.Clear();
                        this.xLData.Add(new ChannelData()
                        {
                            ChannelInfo = timeChannel,
                            Data = td
                        });
                        PlotData plotData = TrimJaggedArray(xLData, yLData);
                        this.easyChartX1.Plot(plotData.X, plotData.Y);
                        this.easyChartX1.Series[easyChartX1.SeriesCount - 1].Name = group.Channels[selection].Name;
                        System.Threading.Thread.Sleep(1);
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
        public void PlotX(FileLogger fileHandle, Group group, int selection)
        {
            try
            {
                if (fileHandle != null)
                {
                    this.xyMode = true;
                    chartData = fileHandle.ReadData(group.Name, selection.ToString());
                    if (chartData != null)
                    {
                        this.xLData.Clear();
                        for (int i = 0; i < this.yLData.Count; i++)
                        {
                            var ch = new ChannelData()
                            {
                                ChannelInfo = group.Channels[selection],
                                Data = SplitTo1DArray(chartData.Y),
                                FileHandle = fileHandle
                            };
                            this.xLData.Add(ch);
                        }
                        PlotData plotData = TrimJaggedArray(xLData, yLData);
                        this.easyChartX1.Plot(plotData.X, plotData.Y);
                        this.easyChartX1.Series[easyChartX1.SeriesCount - 1].Name = group.Channels[selection].Name;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Append data to the existing data in the chart.
        /// </summary>
        /// <param name="fileHandle"> FileLogger instance which contains the channel to be plotted.</param>
        /// <param name="group"> Group instance which the channel belongs to.</param>
        /// <param name="selection"> The channel selection index to be plotted.</param>
        public void AppendPlot(FileLogger fileHandle, Group group, int selection)
        {
            try
            {
                if (fileHandle != null)
                {
                    chartData = fileHandle.ReadData(group.Name, selection.ToString());
                    if (chartData != null)
                    {
                        this.yLData.Add(new ChannelData()
                        {
                            ChannelInfo = group.Channels[selection],
                            Data = SplitTo1DArray(chartData.Y),
                            FileHandle = fileHandle
                        });
                        if (this.xyMode)
                        {
                            this.xLData.Add(new ChannelData()
                            {
                                ChannelInfo = this.xLData[0].ChannelInfo,
                                Data = this.xLData[0].Data,
                                FileHandle = fileHandle
                            });
                            PlotData plotData = TrimJaggedArray(xLData, yLData);
                            this.easyChartX1.Plot(plotData.X, plotData.Y);
                            this.easyChartX1.Series[easyChartX1.SeriesCount - 1].Name = group.Channels[selection].Name;

                        }
                        else
                        {
                            Channel timeChannel = new Channel() { Name = "TimeData" };
                            double[] td = new double[chartData.Y.Length];
                            for (int i = 0; i < td.Length; i++)
                            {
                                td[i] = chartData.X0 + i * chartData.dx;
                            }
                            this.xLData.Add(new ChannelData()
                            {
                                ChannelInfo = timeChannel,
                                Data = td
                            });
                            PlotData plotData = TrimJaggedArray(xLData, yLData);
                            this.easyChartX1.Plot(plotData.X, plotData.Y);
                            this.easyChartX1.Series[easyChartX1.SeriesCount - 1].Name = group.Channels[selection].Name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void Redraw(Project removedProject = null)
        {
            try
            {
                if (removedProject != null)
                {
                    string title = removedProject.Name;
                    int removeDex = 0;
                    while (true)
                    {
                        removeDex = yLData.FindIndex(x => x.ChannelInfo.Parent.Parent.Name == title);
                        if (removeDex == -1) { break; }
                        yLData.RemoveAt(removeDex);
                        xLData.RemoveAt(removeDex);
                    }
                    if (yLData.Count == 0)
                    {
                        this.easyChartX1.Clear();
                        return;
                    }
                    if (this.xyMode && xLData.Exists(x => x.ChannelInfo.Parent.Parent.Name == title))
                    {
                        this.xyMode = false;
                        for (int i = 0; i < yLData.Count; i++)
                        {
                            Channel timeChannel = new Channel() { Name = "TimeData" };
                            double[] td = new double[yLData[i].Data.Length];
                            for (int j = 0; j < td.Length; j++)
                            {
                                td[j] = j * (1.0 / yLData[i].ChannelInfo.Parent.SampleRate);
                            }
                            var d = new ChannelData
                            {
                                ChannelInfo = timeChannel,
                                Data = td
                            };
                            xLData[i] = d;
                        }
                    }
                }
                PlotData plotData = TrimJaggedArray(xLData, yLData);
                this.easyChartX1.Plot(plotData.X, plotData.Y);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private double[,] ListTo2DArray(List<ChannelData> input)
        {
            try
            {
                double[,] output = new double[input.Count, input[0].Data.Length];
                for (int i = 0; i < input.Count; i++)
                {
                    for (int j = 0; j < input[0].Data.Length; j++)
                    {
                        output[i, j] = input[i].Data[j];
                    }
                }
                return output;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
        private double[][] ListToJaggedArray(List<ChannelData> input)
        {
            try
            {
                double[][] output = new double[input.Count][];
                for (int i = 0; i < input.Count; i++)
                {
                    int n = input[i].Data.Length;
                    output[i] = new double[n];
                    for (int j = 0; j < output[i].Length; j++)
                    {
                        output[i][j] = input[i].Data[j];
                    }
                }
                return output;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
        
        public double[] SplitTo1DArray(double[,] input)
        {
            try
            {
                double[] output = new double[input.GetLength(1)];
                GetArraySubset(input, 0, ref output, ArrayManipulation.IndexType.Row);
                return output;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private void easyChartX1_MouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }
        private void toolStripStatusLabel_showChannelList_Click(object sender, EventArgs e)
        {
            try
            {
                var easyChartXLineSeries = this.easyChartX1.LineSeries;
                List<string> nameList = new List<string>();
                for (int i = 0; i < easyChartXLineSeries.Count; i++)
                {
                    nameList.Add((easyChartXLineSeries[i] as EasyChartXSeries).Name);
                }
                var showPage = new ChannelViewer(xLData, yLData, easyChartXLineSeries);
                var loc = Control.MousePosition;
                loc.Y -= showPage.Height;
                showPage.Width = (int)(this.Width * 0.9);
                showPage.Location = loc;
                showPage.ShowDialog();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        private void easyChartX1_CursorPositionChanged(object sender, EasyChartXCursorEventArgs e)
        {
            if (this.showCursorValue != null)
            {
                if (e.SeriesIndex >= 0)
                {
                    string name = e.ParentChart.Series[e.SeriesIndex].Name;
                    var plotArea = e.ParentChartArea;
                    double x = plotArea.XCursor.Value;
                    double y = plotArea.YCursor.Value;
                    this.showCursorValue(x, y, name);
                }
            }
        }

        public static Point GetMousePositionWindowsForms()
        {
            Point point = Control.MousePosition;
            return new Point(point.X, point.Y);
        }

        public PlotData TrimJaggedArray(List<ChannelData> xData, List<ChannelData> yData)
        {
            PlotData plotData = new PlotData();
            double[][] x = new double[xData.Count][];
            double[][] y = new double[yData.Count][];
            for (int i = 0; i < xData.Count; i++)
            {
                int length = Math.Min(xData[i].Data.Length, yData[i].Data.Length);
                x[i] = new double[length];
                y[i] = new double[length];
                for (int j = 0; j < x[i].Length; j++)
                {
                    x[i][j] = xData[i].Data[j];
                    y[i][j] = yData[i].Data[j];
                }
            }
            plotData.X = x;
            plotData.Y = y;
            return plotData;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JYChart));
            EasyChartXSeries easyChartXSeries1 = new EasyChartXSeries();
            this.splitContainer1 = new SplitContainer();
            this.statusStrip_statusBar = new StatusStrip();
            this.tsStatusLabel_isActive = new ToolStripStatusLabel();
            this.toolStripStatusLabel_showChannelList = new ToolStripStatusLabel();
            this.toolStripStatusLabel_points = new ToolStripStatusLabel();
            this.easyChartX1 = new EasyChartX();
            this.panel1 = new Panel();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip_statusBar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Margin = new Padding(4, 4, 4, 4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip_statusBar);
            this.splitContainer1.Size = new Size(743, 632);
            this.splitContainer1.SplitterDistance = 598;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 5;
            // 
            // statusStrip_statusBar
            // 
            this.statusStrip_statusBar.BackColor = SystemColors.ControlLight;
            this.statusStrip_statusBar.Dock = DockStyle.Fill;
            this.statusStrip_statusBar.ImageScalingSize = new Size(24, 24);
            this.statusStrip_statusBar.Items.AddRange(new ToolStripItem[] {
            this.tsStatusLabel_isActive,
            this.toolStripStatusLabel_showChannelList,
            this.toolStripStatusLabel_points});
            this.statusStrip_statusBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip_statusBar.Location = new Point(0, 0);
            this.statusStrip_statusBar.Name = "statusStrip_statusBar";
            this.statusStrip_statusBar.Padding = new Padding(1, 0, 19, 0);
            this.statusStrip_statusBar.RightToLeft = RightToLeft.No;
            this.statusStrip_statusBar.Size = new Size(743, 29);
            this.statusStrip_statusBar.SizingGrip = false;
            this.statusStrip_statusBar.TabIndex = 0;
            this.statusStrip_statusBar.Text = "statusStrip1";
            // 
            // tsStatusLabel_isActive
            // 
            this.tsStatusLabel_isActive.Alignment = ToolStripItemAlignment.Right;
            this.tsStatusLabel_isActive.BackColor = SystemColors.Control;
            this.tsStatusLabel_isActive.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.tsStatusLabel_isActive.BorderStyle = Border3DStyle.SunkenInner;
            this.tsStatusLabel_isActive.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsStatusLabel_isActive.Image = ((Image)(resources.GetObject("tsStatusLabel_isActive.Image")));
            this.tsStatusLabel_isActive.ImageTransparentColor = Color.Magenta;
            this.tsStatusLabel_isActive.Name = "tsStatusLabel_isActive";
            this.tsStatusLabel_isActive.Size = new Size(25, 24);
            this.tsStatusLabel_isActive.Text = "   ";
            // 
            // toolStripStatusLabel_showChannelList
            // 
            this.toolStripStatusLabel_showChannelList.Name = "toolStripStatusLabel_showChannelList";
            this.toolStripStatusLabel_showChannelList.Size = new Size(98, 24);
            this.toolStripStatusLabel_showChannelList.Text = "显示Plot资讯";
            this.toolStripStatusLabel_showChannelList.Click += new EventHandler(this.toolStripStatusLabel_showChannelList_Click);
            // 
            // toolStripStatusLabel_points
            // 
            this.toolStripStatusLabel_points.Name = "toolStripStatusLabel_points";
            this.toolStripStatusLabel_points.Size = new Size(0, 24);
            // 
            // easyChartX1
            // 
            this.easyChartX1.AxisX.AutoScale = true;
            this.easyChartX1.AxisX.AutoZoomReset = false;
            this.easyChartX1.AxisX.Color = Color.Black;
            this.easyChartX1.AxisX.InitWithScaleView = false;
            this.easyChartX1.AxisX.IsLogarithmic = false;
            this.easyChartX1.AxisX.LabelAngle = 0;
            this.easyChartX1.AxisX.LabelEnabled = true;
            this.easyChartX1.AxisX.LabelFormat = null;
            this.easyChartX1.AxisX.MajorGridColor = Color.Black;
            this.easyChartX1.AxisX.MajorGridCount = -1;
            this.easyChartX1.AxisX.MajorGridEnabled = true;
            this.easyChartX1.AxisX.MajorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisX.Maximum = 1D;
            this.easyChartX1.AxisX.Minimum = 0D;
            this.easyChartX1.AxisX.MinorGridColor = Color.Black;
            this.easyChartX1.AxisX.MinorGridEnabled = false;
            this.easyChartX1.AxisX.MinorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisX.TickWidth = 1F;
            this.easyChartX1.AxisX.Title = "";
            this.easyChartX1.AxisX.TitleOrientation = EasyChartXAxis.AxisTextOrientation.Auto;
            this.easyChartX1.AxisX.TitlePosition = EasyChartXAxis.AxisTextPosition.Center;
            this.easyChartX1.AxisX.ViewMaximum = 10000D;
            this.easyChartX1.AxisX.ViewMinimum = 0D;
            this.easyChartX1.AxisX2.AutoScale = true;
            this.easyChartX1.AxisX2.AutoZoomReset = false;
            this.easyChartX1.AxisX2.Color = Color.Black;
            this.easyChartX1.AxisX2.InitWithScaleView = false;
            this.easyChartX1.AxisX2.IsLogarithmic = false;
            this.easyChartX1.AxisX2.LabelAngle = 0;
            this.easyChartX1.AxisX2.LabelEnabled = true;
            this.easyChartX1.AxisX2.LabelFormat = null;
            this.easyChartX1.AxisX2.MajorGridColor = Color.Black;
            this.easyChartX1.AxisX2.MajorGridCount = -1;
            this.easyChartX1.AxisX2.MajorGridEnabled = true;
            this.easyChartX1.AxisX2.MajorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisX2.Maximum = 1000D;
            this.easyChartX1.AxisX2.Minimum = 0D;
            this.easyChartX1.AxisX2.MinorGridColor = Color.Black;
            this.easyChartX1.AxisX2.MinorGridEnabled = false;
            this.easyChartX1.AxisX2.MinorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisX2.TickWidth = 1F;
            this.easyChartX1.AxisX2.Title = "";
            this.easyChartX1.AxisX2.TitleOrientation = EasyChartXAxis.AxisTextOrientation.Auto;
            this.easyChartX1.AxisX2.TitlePosition = EasyChartXAxis.AxisTextPosition.Center;
            this.easyChartX1.AxisX2.ViewMaximum = 1000D;
            this.easyChartX1.AxisX2.ViewMinimum = 0D;
            this.easyChartX1.AxisY.AutoScale = true;
            this.easyChartX1.AxisY.AutoZoomReset = false;
            this.easyChartX1.AxisY.Color = Color.Black;
            this.easyChartX1.AxisY.InitWithScaleView = false;
            this.easyChartX1.AxisY.IsLogarithmic = false;
            this.easyChartX1.AxisY.LabelAngle = 0;
            this.easyChartX1.AxisY.LabelEnabled = true;
            this.easyChartX1.AxisY.LabelFormat = null;
            this.easyChartX1.AxisY.MajorGridColor = Color.Black;
            this.easyChartX1.AxisY.MajorGridCount = 6;
            this.easyChartX1.AxisY.MajorGridEnabled = true;
            this.easyChartX1.AxisY.MajorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisY.Maximum = 3D;
            this.easyChartX1.AxisY.Minimum = 0D;
            this.easyChartX1.AxisY.MinorGridColor = Color.Black;
            this.easyChartX1.AxisY.MinorGridEnabled = false;
            this.easyChartX1.AxisY.MinorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisY.TickWidth = 1F;
            this.easyChartX1.AxisY.Title = "";
            this.easyChartX1.AxisY.TitleOrientation = EasyChartXAxis.AxisTextOrientation.Auto;
            this.easyChartX1.AxisY.TitlePosition = EasyChartXAxis.AxisTextPosition.Center;
            this.easyChartX1.AxisY.ViewMaximum = 3.5D;
            this.easyChartX1.AxisY.ViewMinimum = 0D;
            this.easyChartX1.AxisY2.AutoScale = true;
            this.easyChartX1.AxisY2.AutoZoomReset = false;
            this.easyChartX1.AxisY2.Color = Color.Black;
            this.easyChartX1.AxisY2.InitWithScaleView = false;
            this.easyChartX1.AxisY2.IsLogarithmic = false;
            this.easyChartX1.AxisY2.LabelAngle = 0;
            this.easyChartX1.AxisY2.LabelEnabled = true;
            this.easyChartX1.AxisY2.LabelFormat = null;
            this.easyChartX1.AxisY2.MajorGridColor = Color.Black;
            this.easyChartX1.AxisY2.MajorGridCount = 6;
            this.easyChartX1.AxisY2.MajorGridEnabled = true;
            this.easyChartX1.AxisY2.MajorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisY2.Maximum = 3.5D;
            this.easyChartX1.AxisY2.Minimum = 0D;
            this.easyChartX1.AxisY2.MinorGridColor = Color.Black;
            this.easyChartX1.AxisY2.MinorGridEnabled = false;
            this.easyChartX1.AxisY2.MinorGridType = EasyChartXAxis.GridStyle.Solid;
            this.easyChartX1.AxisY2.TickWidth = 1F;
            this.easyChartX1.AxisY2.Title = "";
            this.easyChartX1.AxisY2.TitleOrientation = EasyChartXAxis.AxisTextOrientation.Auto;
            this.easyChartX1.AxisY2.TitlePosition = EasyChartXAxis.AxisTextPosition.Center;
            this.easyChartX1.AxisY2.ViewMaximum = 3.5D;
            this.easyChartX1.AxisY2.ViewMinimum = 0D;
            this.easyChartX1.BackColor = SystemColors.ControlLight;
            this.easyChartX1.ChartAreaBackColor = SystemColors.ControlLight;
            this.easyChartX1.Cumulitive = false;
            this.easyChartX1.Dock = DockStyle.Fill;
            this.easyChartX1.GradientStyle = EasyChartX.ChartGradientStyle.None;
            this.easyChartX1.LegendBackColor = Color.Transparent;
            this.easyChartX1.LegendFont = new Font("Microsoft Sans Serif", 8F);
            this.easyChartX1.LegendForeColor = Color.Black;
            this.easyChartX1.LegendVisible = true;
            easyChartXSeries1.Color = Color.Red;
            easyChartXSeries1.Marker = EasyChartXSeries.MarkerType.None;
            easyChartXSeries1.Name = "Series1";
            easyChartXSeries1.Type = EasyChartXSeries.LineType.FastLine;
            easyChartXSeries1.Visible = true;
            easyChartXSeries1.Width = EasyChartXSeries.LineWidth.Thin;
            easyChartXSeries1.XPlotAxis = EasyChartXAxis.PlotAxis.Primary;
            easyChartXSeries1.YPlotAxis = EasyChartXAxis.PlotAxis.Primary;
            this.easyChartX1.LineSeries.Add(easyChartXSeries1);
            this.easyChartX1.Location = new Point(0, 0);
            this.easyChartX1.Margin = new Padding(5);
            this.easyChartX1.Miscellaneous.CheckInfinity = false;
            this.easyChartX1.Miscellaneous.CheckNaN = false;
            this.easyChartX1.Miscellaneous.CheckNegtiveOrZero = false;
            this.easyChartX1.Miscellaneous.DirectionChartCount = 3;
            this.easyChartX1.Miscellaneous.Fitting = EasyChartX.FitType.Range;
            this.easyChartX1.Miscellaneous.MarkerSize = 7;
            this.easyChartX1.Miscellaneous.MaxSeriesCount = 32;
            this.easyChartX1.Miscellaneous.MaxSeriesPointCount = 4000;
            this.easyChartX1.Miscellaneous.ShowFunctionMenu = true;
            this.easyChartX1.Miscellaneous.SplitLayoutColumnInterval = 0F;
            this.easyChartX1.Miscellaneous.SplitLayoutDirection = EasyChartXUtility.LayoutDirection.LeftToRight;
            this.easyChartX1.Miscellaneous.SplitLayoutRowInterval = 0F;
            this.easyChartX1.Miscellaneous.SplitViewAutoLayout = true;
            this.easyChartX1.Name = "easyChartX1";
            this.easyChartX1.SeriesCount = 1;
            this.easyChartX1.Size = new Size(743, 598);
            this.easyChartX1.SplitView = false;
            this.easyChartX1.TabIndex = 0;
            this.easyChartX1.XCursor.AutoInterval = true;
            this.easyChartX1.XCursor.Color = Color.Red;
            this.easyChartX1.XCursor.Interval = 0.001D;
            this.easyChartX1.XCursor.Mode = EasyChartXCursor.CursorMode.Zoom;
            this.easyChartX1.XCursor.SelectionColor = Color.LightGray;
            this.easyChartX1.XCursor.Value = double.NaN;
            this.easyChartX1.YCursor.AutoInterval = true;
            this.easyChartX1.YCursor.Color = Color.Red;
            this.easyChartX1.YCursor.Interval = 0.001D;
            this.easyChartX1.YCursor.Mode = EasyChartXCursor.CursorMode.Disabled;
            this.easyChartX1.YCursor.SelectionColor = Color.LightGray;
            this.easyChartX1.YCursor.Value = double.NaN;
            this.easyChartX1.CursorPositionChanged += new EasyChartX.CursorEvents(this.easyChartX1_CursorPositionChanged);
            this.easyChartX1.MouseClick += new MouseEventHandler(this.easyChartX1_MouseClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.Controls.Add(this.easyChartX1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(743, 598);
            this.panel1.TabIndex = 2;
            // 
            // JYChart
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "JYChart";
            this.Size = new Size(743, 632);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip_statusBar.ResumeLayout(false);
            this.statusStrip_statusBar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
    public class ChannelData
    {
        public double[] Data { get; set; }
        public Channel ChannelInfo { get; set; }
        public FileLogger FileHandle { get; set; }
    }
    public class PlotData
    {
        public double[][] X { get; set; }
        public double[][] Y { get; set; }
    }
}
