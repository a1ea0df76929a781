using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace SeldaTec.JY.DataLogger.Controls
{
    /// <summary>
    /// 作为Chart对象的入口和出口
    /// </summary>
    public sealed class GraphFactory
    {
        /// <summary>
        /// Every chart made by CreateNewGraph is kept here until it is removed and disposed.
        /// </summary>
        private List<JYChart> chartList = new List<JYChart>();     //  1.列表对象
        private Thread t_Reload;                                    //线程对象
        #region Property
        public List<JYChart> ChartList                          // 2.Chart对象属性
        {
            get
            {
                return chartList;
            }
        }
        public JYChart ActiveChart                              // 3.当前图表
        {
            get
            {
                // Returns the first chart flagged active, or null when none is. Chart_MouseClick
                // keeps at most one flag set.
                return ChartList.Find(x => x.IsActive == true);
            }
        }
        /// <summary>
        /// Set to 1000 in the constructor; the worker waits this many milliseconds after each Refresh.
        /// </summary>
        public int TimeInternal { get; set; }                   // 4.更新时间
        #endregion
        #region Construct、Destructor
        public GraphFactory()
        {
            TimeInternal = 1000;

            // The worker runs Refresh every TimeInternal milliseconds on a separate thread; chartList
            // is locked while it is read there or changed here. A background thread, it ends with
            // the program.
            t_Reload = new Thread(() => { while (true) { Refresh(); Thread.Sleep(TimeInternal); } });
            t_Reload.IsBackground = true;
            t_Reload.Start();
        }
        /// <summary>
        /// Abort runs only when the finalizer does; the running worker holds this factory, so that
        /// is not before the worker ends.
        /// </summary>
        ~GraphFactory()
        {
            t_Reload.Abort();
        }
        #endregion
        #region Method
        /// <summary>
        /// 创建图表
        /// </summary>
        /// <returns>生成的图表</returns>
        public JYChart CreateNewGraph()
        {
            try
            {
                JYChart chart = new JYChart();
                chart.MouseClick += new MouseEventHandler(Chart_MouseClick);
                chart.Dock = DockStyle.Fill;
                lock (chartList) chartList.Add(chart);
                return chart;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 释放指定的图表
        /// </summary>
        /// <param name="index">指定图表的索引</param>
        public void RemoveGraph(int index)
        {
            try
            {
                // Disposed before removal so the chart is released even though the list no longer
                // holds it afterwards. An index out of range throws before anything changes.
                lock (chartList)
                {
                    chartList[index].Dispose();
                    chartList.RemoveAt(index);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 释放所有图表
        /// </summary>
        public void RemoveAllGraphs()
        {
            try
            {
                lock (chartList)
                {
                    foreach (var item in chartList)
                    {
                        // Every chart is disposed before the list is cleared; an exception here leaves
                        // the list unchanged.
                        item.Dispose();
                    }
                    chartList.Clear();
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 从文件读取数据并显示在图表上（等待线程调用）
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Held for the whole pass; the methods here that change the list, and the Delete
                // command's redraw in DataBrowserGUIHandler, take it too.
                lock (chartList)
                foreach (var chart in ChartList)
                {
                    //如果有1条以上的数据
                    if (chart.XDataInfo.Count * chart.YDataInfo.Count > 0)
                    {
                        //遍历所有通道组合
                        //直为一对一联系
                        for (int i = 0; i < chart.YDataInfo.Count; i++)
                        {
                            // 更新 数据集
                            {
                                var curY =  chart.YDataInfo[i];

                                //得到文件路径并处理
                                FileIO.Group group = curY.ChannelInfo.Parent;

                                // Files address channels by their position within the group,
                                // passed as a string; an unknown name gives -1, which becomes
                                // "-1".
                                int index = group.Channels.FindIndex(x => x.Name == chart.YDataInfo[i].ChannelInfo.Name);
                                string id = index.ToString();

                                //得到通道名进行赋值
                                FileIO.ChartData y = curY.FileHandle.ReadData(group.Name,id);
                                if (y != null)
                                {
                                    chart.YDataInfo[i].Data = chart.SplitTo1DArray(y.Y);
                                    // A "TimeData" X channel is built from the Y waveform's own
                                    // timing rather than read from the file.
                                    if (chart.XDataInfo[i].ChannelInfo.Name == "TimeData")
                                    {
                                        group = chart.XDataInfo[i].ChannelInfo.Parent;
                                        id = chart.XDataInfo[i].ChannelInfo.Name;
                                        double[] timeAxle = new double[y.Y.Length];

                                        // Sample j lies at X0 + j·dx; with X0 = 0 and dx = 0.001,
                                        // sample 3 lands at 0.003.
                                        for (int j = 0; j < timeAxle.Length; j++)
                                            timeAxle[j] = y.X0 + j * y.dx;
                                        chart.XDataInfo[i].Data = timeAxle;
                                    }
                                    else
                                    {
                                        //适用于X轴为指定通道的情况
                                        group = chart.XDataInfo[i].ChannelInfo.Parent;
                                        index = group.Channels.FindIndex(x => x.Name == chart.XDataInfo[i].ChannelInfo.Name);
                                        id = index.ToString();
                                        // As with the Y read, a null result leaves the data as it was.
                                        FileIO.ChartData xData = chart.XDataInfo[i].FileHandle.ReadData(group.Name, id);
                                        if (xData != null)
                                            chart.XDataInfo[i].Data = chart.SplitTo1DArray(xData.Y);
                                    }
                                }//if (y != null) End
                            }

                        }//for End

                        //最终更新图表
                        chart.Redraw(null);
                    }

                }//foreach(var chart) End

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 当前图表变成活动图表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Clears every flag first, so exactly one chart ends up active.
                if (sender is JYChart)
                {
                    JYChart chart = sender as JYChart;
                    foreach (var item in chartList)
                    {
                        item.IsActive = false;
                    }
                    chart.IsActive = true;
                }
            }
            catch (Exception e1)
            {
                throw new Exception(e1.Message);
            }
        }
        #endregion
    }
}
