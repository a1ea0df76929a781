/*
 * Keeps one .wvf analog waveform file per project group, named after the group and placed in the
 * folder of the project XML. Each constructor gets a Project from an argument, an XML path or an
 * open-file dialog. It then opens a handle per group through OpenNewStreams and rewrites the
 * project XML. WriteData appends one time-labelled block per call to a group's file. ReadData
 * reads the selected channels back into ChartData: only the latest PlotCount blocks in Read mode,
 * or every block in any other mode. A shared lock keeps the Read-mode read from overlapping a
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SeeSharpTools.JY.File;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;

namespace SeldaTec.JY.DataLogger.FileIO
{
    public class FileLogger
    {
        /// <summary>
        /// Its Path locates the XML that XMLWriter rewrites, and each of its groups gets one .wvf
        /// file; it stays null if the dialog is cancelled.
        /// </summary>
        private Project _project;
        /// <summary>
        /// Becomes true once OpenNewStreams has opened the handles. It blocks a second open pass
        /// and decides whether Close closes the handles before clearing the list.
        /// </summary>
        private bool isWriting = false;

        /// <summary>
        /// Shared by WriteData and the Read-mode branch of ReadData, so a block is not read while
        /// it is being appended.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Holds one handle per group, looked up by ArchiveInformation.DataGroupID. ReadData also
        /// adds any group file it has to open itself.
        /// </summary>
        private List<AnalogWaveformFile> anaWfmHandleCollection = new List<AnalogWaveformFile>();

        /// <summary>
        /// Returns the list itself, so a logger built from this one shares the same handles.
        /// </summary>
        public List<AnalogWaveformFile> FileStreamCollection
        {
            get { return anaWfmHandleCollection; }
        }
        /// <summary>
        /// 获取工程
        /// </summary>
        public Project Project
        {
            get { return _project; }
        }

        private int position = 0;
        /// <summary>
        /// Number of most recent blocks ReadData returns in Read mode; at 0 the result's Y has zero
        /// columns.
        /// </summary>
        private int _plotCount=0;

        public int PlotCount
        {
            get { return _plotCount; }
            set { _plotCount = value; }
        }

        /// <summary>
        /// Selects the ReadData branch: Read returns the latest PlotCount blocks, any other value
        /// returns every block.
        /// </summary>
        public AccessMode _mode=0;

        private OpenFileDialog dialog = new OpenFileDialog();

        #region Contructor
        /// <summary>
        /// 构造读数据
        /// </summary>
        /// <param name="project">工程</param>
        public FileLogger(Project project=null, AccessMode mode = AccessMode.Read)
        {
            // A given project must already have its Path set, and the folder holding that path is
            // created if missing. Without a project, the XML picked in the dialog supplies the
            // project with the Path and Directory stored in it.
            _mode = mode;
            try
            {
                if (project != null)
                {
                    _project = project;
                    FileInfo fileInfo = new FileInfo(_project.Path);
                    if (!fileInfo.Directory.Exists)
                    {
                        fileInfo.Directory.Create();
                    }
                }
                else
                {
                    dialog.Filter = "(*.XML文档)|*.xml";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        _project = ReadFromXML(dialog.FileName);
                    }
                }
                // Streams for all groups are opened first; then the project is serialized back to
                // its Path, overwriting the XML even when it was just read from there.
                OpenNewStreams(_project, mode);
                XMLWriter(_project);
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a plain Exception with only the original
                // message. A cancelled dialog fails this way too, because it leaves _project null.
                throw new Exception(ex.Message);
            }

        }

        public FileLogger(string xmlPath = null, AccessMode mode = AccessMode.Read)
        {
            _mode = mode;
            try
            {
                if (!string.IsNullOrEmpty(xmlPath))
                {
                    _project = ReadFromXML(xmlPath);
                    // Path and Directory are replaced with the given file's location, so the .wvf
                    // files and the rewritten XML sit beside it whatever the file stored.
                    _project.Path = xmlPath;
                    _project.Directory = new FileInfo(xmlPath).DirectoryName;
                    FileInfo fileInfo = new FileInfo(_project.Path);
                    if (!fileInfo.Directory.Exists)
                    {
                        fileInfo.Directory.Create();
                    }
                }
                else
                {
                    dialog.Filter = "XML文件(*.xml)|*.xml";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        _project = ReadFromXML(dialog.FileName);
                    }
                }
                OpenNewStreams(_project, mode);
                XMLWriter(_project);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// 重建工程
        /// </summary>
        /// <param name="handle"></param>
        public FileLogger(FileLogger handle)
        {
            try
            {
                // Takes over the other logger's project and its very handle list without opening
                // streams. isWriting stays false, so Close here clears the shared list without
                // closing the files.
                _project = handle.Project;
                anaWfmHandleCollection = handle.FileStreamCollection;
                XMLWriter(_project);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Returns null when the group file does not exist (after a message box) or holds no data.
        /// A group with no open handle is opened for reading from the project Directory and kept
        /// for later calls.
        /// </summary>
        public ChartData  ReadData(string groupName, string yRange)
        {
            ChartData chartData = new ChartData();
            try
            {
                AnalogWaveformFile anaWfmHandle = anaWfmHandleCollection.Find(x => x.ArchiveInformation.DataGroupID == groupName);
                if (anaWfmHandle == null)
                {
                    string filePath = Path.Combine(_project.Directory, groupName + ".wvf");
                    if (!System.IO.File.Exists(filePath))
                    {
                        MessageBox.Show("路径未建立，请先创建路径");
                        return null;
                    }
                    else
                    {
                        anaWfmHandle = new AnalogWaveformFile(filePath, FileOperation.OpenOrCreateForRead);
                        anaWfmHandleCollection.Add(anaWfmHandle);
                    }
                }
                if (anaWfmHandle.DataLength <= 0) return null;
                // Positions and DataLength count values across all channels, matching the double
                // buffer that Read fills.
                anaWfmHandle.SetFilePosition(0);
                if (_mode == AccessMode.Read)
                {

                    int _plotPointCount = _plotCount;

                    // Each time label marks one written block, so frameSize is the values per
                    // channel in one block. Example: 2 channels, 10 labels and DataLength 2000
                    // give frameSize 100.
                    int frameCount = anaWfmHandle.TimeLabels.Count;
                    int frameSize = (int)anaWfmHandle.DataLength / anaWfmHandle.Channels.Count / frameCount;
                    int frameSize_expect = frameSize;
                    int rowSize = _plotPointCount * frameSize;
                    // Bytes per double, because Buffer.BlockCopy takes byte offsets and counts.
                    int doublepoints = 8;

                    // Selected channel indices in expression order; each becomes one row of Y.
                    int[] yRangeArrayDisplay = ChannelParsing(yRange, anaWfmHandle.Channels.Count);

                    double[] readData_expect = new double[anaWfmHandle.Channels.Count * frameSize_expect];
                    double[,] datasource_expect = new double[yRangeArrayDisplay.Length, _plotPointCount * frameSize];

                    // Start of the last PlotCount blocks: with PlotCount 3, 2000 - 3*100*2 = 1400,
                    // so the reads start at 1400, 1600 and 1800.
                    int startPosition = (int)anaWfmHandle.DataLength - _plotPointCount * frameSize * anaWfmHandle.Channels.Count;
                    if (anaWfmHandle.DataLength - startPosition >= readData_expect.Length * _plotPointCount)
                    {
                        lock (_lock)
                        {
                            for (int j = 0; j < _plotPointCount; j++)
                            {
                                anaWfmHandle.SetFilePosition(startPosition + j * frameSize * anaWfmHandle.Channels.Count);
                                anaWfmHandle.Read(readData_expect);
                                for (int i = 0; i < yRangeArrayDisplay.Length; i++) //copy转成二维数组
                                {
                                    // A block stores each channel's frameSize values one after
                                    // another, so channel c starts at c*frameSize. It lands in row
                                    // i at column j*frameSize, making each row PlotCount
                                    // consecutive blocks of that channel.
                                    Buffer.BlockCopy(readData_expect, yRangeArrayDisplay[i] * frameSize * doublepoints, datasource_expect, (i * rowSize + j * frameSize_expect) * doublepoints, frameSize_expect * doublepoints);
                                }
                            }
                            chartData.Y = datasource_expect;
                            chartData.dx = 1.0 / (double)anaWfmHandle.SampleRate;
                            // Divides the start position by the sample rate and the channel count,
                            // so in the example the 700 per-channel values skipped are scaled like
                            // dx.
                            chartData.X0 = startPosition / anaWfmHandle.SampleRate / anaWfmHandle.Channels.Count;

                        }
                        return chartData;
                    }
                }
                else
                {
                    anaWfmHandle.SetFilePosition(0);
                    int frameSize = (int)anaWfmHandle.DataLength / anaWfmHandle.Channels.Count / anaWfmHandle.TimeLabels.Count;
                    int frameSize_expect = frameSize;
                    // byteSize is the per-channel value count of the whole file and sets the row
                    // width. Example: 2 channels, 4 labels and DataLength 800 give frameSize 100
                    // and rows of 400.
                    int byteSize = (int)anaWfmHandle.DataLength / anaWfmHandle.Channels.Count;
                    int doublepoints = 8;

                    int[] yRangeArrayDisplay = ChannelParsing(yRange, anaWfmHandle.Channels.Count);

                    double[] readData_expect = new double[anaWfmHandle.Channels.Count * frameSize_expect];
                    double[,] datasource_expect = new double[yRangeArrayDisplay.Length, byteSize];

                    for (int j = 0; j < anaWfmHandle.TimeLabels.Count; j++)
                    {
                        if (j == anaWfmHandle.TimeLabels.Count - 1)
                        {

                            // A nonzero remainder of the per-channel length over frameSize shrinks
                            // the last read and copy to that many values. In the example 400 % 100
                            // = 0 keeps it at 100.
                            int count = (int)(anaWfmHandle.DataLength / anaWfmHandle.Channels.Count) % frameSize;

                            frameSize_expect = count != 0 ? count : frameSize;
                            readData_expect = new double[anaWfmHandle.Channels.Count * frameSize_expect];
                        }
                        anaWfmHandle.SetFilePosition(j * frameSize * anaWfmHandle.Channels.Count);
                        anaWfmHandle.Read(readData_expect);
                        for (int i = 0; i < yRangeArrayDisplay.Length; i++) //copy转成二维数组
                        {
                            // Source offsets use the possibly shortened frameSize_expect, while
                            // destination columns still step by the full frameSize per block.
                            Buffer.BlockCopy(readData_expect, yRangeArrayDisplay[i] * frameSize_expect * doublepoints, datasource_expect, (i * byteSize + j * frameSize) * doublepoints, frameSize_expect * doublepoints);
                        }
                    }
                    chartData.Y = datasource_expect;
                    chartData.dx = 1.0 / (double)anaWfmHandle.SampleRate;
                    chartData.X0 = 0;
                    return chartData;

                }
                return chartData;
            }
            catch (Exception ex)
            {
                // Reads the exception's private _HResult field through reflection. When it equals
                // -2147024809 the method returns null; any other failure is rethrown as a plain
                // Exception.
                FieldInfo fi = typeof(Exception).GetField("_HResult", BindingFlags.NonPublic | BindingFlags.Instance);
                if ((int)fi.GetValue(ex) != -2147024809)
                {
                    throw new Exception(ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// 数据写入
        /// </summary>
        /// <param name="waveform">二维数据[rows,cols], rows代表通道数，cols代表采样点数</param>
        public void WriteData(string groupName, double[,] waveform)
        {
            try
            {
                // The group must already have a handle, or the lookup gives null and the call
                // fails. Each call adds a label named by the running count (0, 1, 2...) at the
                // current DataLength, then writes, so each call is one block for ReadData.
                lock (_lock)
                {
                    AnalogWaveformFile anaWfmHandle = anaWfmHandleCollection.Find(x => x.ArchiveInformation.DataGroupID == groupName);
                    // Description holds the group's FrameLength, set by OpenNewStreams.
                    anaWfmHandle.AddTimeLabel(anaWfmHandle.TimeLabels.Count.ToString(), anaWfmHandle.DataLength, DateTime.Now,
                        string.Format("{0} x {1} array", anaWfmHandle.Channels.Count, anaWfmHandle.ArchiveInformation.Description));
                    anaWfmHandle.Write(waveform);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        public void Close()
        {
            try
            {
                // Handles are closed only if OpenNewStreams opened them on this logger. The list
                // is cleared either way, so a later ReadData reopens group files from disk.
                if (anaWfmHandleCollection != null)
                {
                    if (isWriting == true)
                    {
                        foreach (AnalogWaveformFile anaWfmHandle in anaWfmHandleCollection)
                        {
                            anaWfmHandle.Close();
                        }
                        isWriting = false;
                    }
                    anaWfmHandleCollection.Clear();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Runs only while isWriting is false. Each group's file is its Name plus .wvf in the
        /// folder of project.Path. Read mode opens the file as stored. Other modes also set the
        /// sample rate, channel count, DataGroupID (group name), Description (FrameLength), start
        /// time and one named ChannelInfo per channel.
        /// </summary>
        private void OpenNewStreams(Project project, AccessMode accessMode)
        {
            try
            {
                if (isWriting == false)
                {
                    for (int i = 0; i < project.Groups.Count; i++)
                    {
                        FileInfo fileInfo = new FileInfo(project.Path);
                        string path = Path.Combine(fileInfo.DirectoryName, project.Groups[i].Name + ".wvf");
                        AnalogWaveformFile anaWfmHandle;
                        FileOperation anaWfmFileOperation = accessMode == AccessMode.Read ? FileOperation.OpenOrCreateForRead : FileOperation.OpenOrCreateForReadWrite;

                        if (accessMode == AccessMode.Read)
                        {
                            anaWfmHandle = new AnalogWaveformFile(path, anaWfmFileOperation);
                        }
                        else
                        {
                            anaWfmHandle = new AnalogWaveformFile(path, anaWfmFileOperation);
                            anaWfmHandle.Channels = new List<ChannelInfo>();
                            anaWfmHandle.SampleRate = project.Groups[i].SampleRate;//设置采样率
                            anaWfmHandle.NumberOfChannels = project.Groups[i].Channels.Count;//计数

                            anaWfmHandle.ArchiveInformation.DataGroupID = project.Groups[i].Name;
                            anaWfmHandle.ArchiveInformation.Description = project.Groups[i].FrameLength.ToString();
                            anaWfmHandle.DataStartTime = DateTime.Now;

                            for (int j = 0; j < project.Groups[i].Channels.Count; j++)
                            {
                                ChannelInfo channel = new ChannelInfo();
                                channel.Name = project.Groups[i].Channels[j].Name;
                                anaWfmHandle.Channels.Add(channel);
                            }
                        }
                        anaWfmHandleCollection.Add(anaWfmHandle);
                    }
                    isWriting = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        private void XMLWriter(Project project)
        {
            try
            {
                // FileMode.Create truncates any existing file, so the XML holds only the current
                // project; Channel.Parent is left out by its XmlIgnore.
                using (FileStream writer = new FileStream(project.Path, FileMode.Create))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(project.GetType());
                    xmlSerializer.Serialize(writer, project);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Items are split on commas. "a:b" adds a through b inclusive, and a lone number adds
        /// itself; every number must lie in [0, maxChannelCount). With 8 channels "0:2,5" gives [0,
        /// 1, 2, 5], "2:0" adds nothing, and duplicates are kept.
        /// </summary>
        private static int[] ChannelParsing(string expression, int maxChannelCount)
        {
            try
            {
                List<int> channelList = new List<int>();
                string[] channelStringList = expression.Split(',');   
                foreach (string channelString in channelStringList)
                {
                    string[] channelParsingResult = channelString.Split(':');          
                    if (channelParsingResult.Length > 2)
                    {
                        throw new Exception("无效字符串");
                    }
                    if (channelParsingResult.Length == 2)
                    {
                        try
                        {
                            int ch1 = int.Parse(channelParsingResult[0]);
                            int ch2 = int.Parse(channelParsingResult[1]);

                            if (ch1 >= 0 & ch1 < maxChannelCount & ch2 >= 0 & ch2 < maxChannelCount)
                            {
                                for (int j = int.Parse(channelParsingResult[0]); j <= int.Parse(channelParsingResult[1]); j++)
                                {
                                    channelList.Add(j);
                                }
                            }
                            else
                            {
                                throw new Exception("无效字符串");
                            }
                        }
                        catch (Exception)
                        {
                            // Parse failures and range errors both end as "无效字符串". An empty
                            // expression fails the same way, since "" does not parse as an
                            // integer.
                            throw new Exception("无效字符串");
                        }
                    }
                    else
                    {
                        try
                        {
                            int ch = int.Parse(channelParsingResult[0]);
                            if (ch >= 0 & ch < maxChannelCount)
                            {
                                channelList.Add(ch);
                            }
                            else
                            {
                                throw new Exception("无效字符串");
                            }
                        }
                        catch (Exception)
                        {
                            throw new Exception("无效字符串");
                        }
                    }
                }
                return channelList.ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// FileMode.Open needs the file to exist. The new Project only supplies the type for the
        /// serializer and is replaced by the deserialized one.
        /// </summary>
        public static Project ReadFromXML(string filePath)
        {
            try
            {
                Project _project = new Project();
                using (FileStream reader = new FileStream(filePath, FileMode.Open))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(_project.GetType());
                    _project = (Project)xmlSerializer.Deserialize(reader);
                    reader.Close();
                }
                return _project;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

    }

    /// <summary>
    /// ReadData's result: Y has one row per selected channel, and dx is 1/SampleRate.
    /// </summary>
    public class ChartData
    {
        public double[,] Y { get; set; }
        public double dx { get; set; }
        public double X0 { get; set; }
    }
}
