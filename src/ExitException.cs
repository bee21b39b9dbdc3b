using System;

namespace SpiritLevel
{
    /// <summary>
    /// 退出异常
    /// </summary>
    public class ExitException : Exception
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ExitException()
            : base()
        {

        }
    }
}
