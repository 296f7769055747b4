using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NewLife;
using NewLife.Reflection;
using NewLife.Xml;
using DRARELOR.Channel.Client.Common;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Core.Reader;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client.Services
{
    /// <summary>
    /// 站点共享状态：读卡器、服务端客户端、合法机型编号
    /// </summary>
    public class ServiceFactory : IServiceFactory
    {
        public String SiteName { get; set; }

        public String UserName { get; set; }

        /// <summary>版本（带字母）</summary>
        public String Version { get; set; } = AssemblyX.Entry?.FileVersion;

        /// <summary>正在使用的机型编号</summary>
        public String CurrentSerialNum { get; set; }

        /// <summary>准备就绪</summary>
        public Boolean Ready { get; set; }

        /// <summary>状态文字</summary>
        public String StatusText { get; set; }

        public IReadMachine reader { get; set; }

        /// <summary>合法机型编号集合</summary>
        public IList<String> LegalSN { get; set; } = new List<String>();

        /// <summary>最近一分钟内收到过读卡器心跳</summary>
        public Boolean Readerheart => reader?.SettingDic != null && reader.SettingDic.TryGetValue("Heart", out var heart)
            && heart is DateTime time && time.AddMinutes(1) > DateTime.Now;

        private ChannelClient _client;

        /// <summary>按配置创建读卡器并异步连接</summary>
        public Task Init()
        {
            var set = XmlConfig<ReaderConfig>.Current;
            var url = new Uri(set.IPAddr.EnsureStart("http://"));
            if (set.ReaderCategory == ReaderMachineCatgory.R2000)
                reader = new ImpinjR2000(url);
            else
                reader = new ImpinjR420(url);
            reader.SNChange = sn => CurrentSerialNum = sn;

            // 两种读卡器的异步连接都已在线程池上进行
            ConnectReadAsync();
            return Task.CompletedTask;
        }

        /// <summary>获取扫码频道客户端</summary>
        public ChannelClient GetClient() => _client ??= new ChannelClient(XmlConfig<Setting>.Current.ServerUrl);

        /// <summary>设置状态</summary>
        public void SetStatus(Boolean ready, String status)
        {
            Ready = ready;
            StatusText = status;
        }

        /// <summary>设置扫码错误回调</summary>
        public void SetScanError(Action<Object> action)
        {
            if (reader != null) reader.ScanError = action;
        }

        /// <summary>获取全部网关</summary>
        public IList<ServiceItem> GetGateway() => new List<ServiceItem> { new ServiceItem { Name = "Channel", Address = XmlConfig<Setting>.Current.ServerUrl } };

        public void ConnectReadAsync() => reader?.ConnectAsync();

        /// <summary>同步连接，成功后记录读卡器序列号</summary>
        public void ConnectRead()
        {
            if (reader?.Connect() == true) CurrentSerialNum = reader.GetSerialNum();
        }

        /// <summary>断开机型</summary>
        public void Disconnect() => reader?.Disconnect();

        /// <summary>读卡器序列号在合法集合中</summary>
        public Boolean VaildSerianNumber()
        {
            var sn = reader?.GetSerialNum();
            return !sn.IsNullOrEmpty() && LegalSN.Contains(sn);
        }
    }
}
