using System;

namespace JalvaVio.CustomControl
{
    /// <summary>
    /// 表头复选框点击事件的参数
    /// </summary>
    public class CheckBoxHeaderCellEventArgs : EventArgs
    {
    }
}
