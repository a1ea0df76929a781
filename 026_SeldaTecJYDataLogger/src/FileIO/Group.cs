using System.Collections.Generic;
using System.Xml.Serialization;

namespace SeldaTec.JY.DataLogger.FileIO
{
    /// <summary>
    /// 通道组：同一采样率、同一帧长的一组通道，存为一个波形文件
    /// </summary>
    public class Group
    {
        private List<Channel> _channels = new List<Channel>();

        public string Name { get; set; }
        public double SampleRate { get; set; }
        /// <summary>
        /// 每帧每通道的采样点数
        /// </summary>
        public int FrameLength { get; set; }
        [XmlIgnore]
        public Project Parent { get; internal set; }

        /// <summary>
        /// The channels point back at this group whenever the list is reached, also after XmlSerializer filled it.
        /// </summary>
        public List<Channel> Channels
        {
            get { _channels.ForEach(x => x.Parent = this); return _channels; }
            set { _channels = value; }
        }
    }
}
