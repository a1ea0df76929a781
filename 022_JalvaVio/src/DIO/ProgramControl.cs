/*
 * Enums for recorded line operations, digital I/O direction and digital levels.
 */
namespace JalvaVio.DIO
{
    #region 线条录入历史操作
    public enum enumOPType
    {
        NON = -1,
        Start = 0, //线条开始
        Stop = 1,  //线条结束
    }
    #endregion 线条录入历史操作

    //枚举DIO的类型I或O
    public enum DIODirection
    {
        Output, Input
    }
    public enum DIODStatus
    {
        /// <summary>
        /// Values start at 2, so default(DIODStatus) is 0 and matches no named member.
        /// </summary>
        HighLevel = 2, LowLevel = 3
    }
}
