using System;

namespace DRARELOR.Channel.Services
{
    /// <summary>
    /// 设备服务
    /// </summary>
    public interface IDeviceService
    {
        /// <summary>记录耗时</summary>
        /// <param name="type">类型</param>
        /// <param name="cost">耗时，毫秒</param>
        /// <param name="remark">说明</param>
        void TraceCost(String type, Int32 cost, String remark);
    }
}
