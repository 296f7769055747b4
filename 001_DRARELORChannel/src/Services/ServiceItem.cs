using System;

namespace DRARELOR.Channel.Services
{
    /// <summary>
    /// 网关地址
    /// </summary>
    public class ServiceItem
    {
        /// <summary>名称</summary>
        public String Name { get; set; }

        /// <summary>地址</summary>
        public String Address { get; set; }
    }
}
