namespace JalvaVio.Device
{
    /// <summary>
    /// 采集通道信息，用于图表和通道列表的显示
    /// </summary>
    class DaqChannelInfo
    {
        //通道名称
        public string ChannelName { get; set; }
    }
}
