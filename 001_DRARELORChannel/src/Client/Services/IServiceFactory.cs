/*
 * Declares the contract for a shared client-side service hub. It holds the site, user, version,
 * the serial number in use, a ready flag with status text, a reader, and the list of allowed
 * serial numbers. It also exposes initialization, the channel client, a gateway list, a scan-error
 * callback, and connect and disconnect for the reader.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client.Services
{
    public interface IServiceFactory
    {
        String SiteName { get; set; }

        String UserName { get; set; }

        /// <summary>版本（带字母）</summary>
        String Version { get; set; }

        /// <summary>正在使用的机型编号</summary>
        String CurrentSerialNum { get; set; }

        /// <summary>准备就绪</summary>
        Boolean Ready { get; set; }

        /// <summary>状态文字</summary>
        String StatusText { get; set; }

        IReadMachine reader { get; set; }

        /// <summary>合法机型编号集合</summary>
        IList<String> LegalSN { get; set; }

        /// <summary>
        /// Only a getter is declared, unlike the settable properties around it, so callers can read
        /// this flag but not assign it.
        /// </summary>
        Boolean Readerheart { get; }

        Task Init();

        /// <summary>获取扫码频道客户端</summary>
        ChannelClient GetClient();

        /// <summary>设置状态</summary>
        void SetStatus(Boolean ready, String status);

        /// <summary>设置扫码错误回调</summary>
        /// <param name="action">回调</param>
        void SetScanError(Action<Object> action);

        /// <summary>获取全部网关</summary>
        IList<ServiceItem> GetGateway();

        void ConnectReadAsync();

        void ConnectRead();

        /// <summary>断开机型</summary>
        void Disconnect();


        Boolean VaildSerianNumber();
    }
}
