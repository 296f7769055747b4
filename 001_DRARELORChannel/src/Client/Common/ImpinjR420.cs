/*
 * Wraps an Octane SDK ImpinjReader as an IReadMachine. Init creates the SDK reader and routes its
 * connection-lost, connect-complete, keepalive and tag-report events to this object's Action
 * properties. ConnectAsync reports through Reader_ConnectAsyncComplete, which either forwards the
 * result or stores the feature set in ReaderSetting, loads settings and raises SNChange. Connect
 * instead blocks and sets IsConnected itself. SettingDic caches the serial, heartbeat time and
 * queried features across reconnects.
 */
using Impinj.OctaneSdk;
using System;
using System.Threading.Tasks;
using DRARELOR.Channel.Core.Interface;
using System.Collections.Concurrent;
using DRARELOR.Channel.Core.Setting;
using System.Collections.Generic;
using System.Linq;
using NewLife;
using NewLife.Log;
using NewLife.Xml;

namespace DRARELOR.Channel.Client.Common
{
    public class ImpinjR420 : IReadMachine
    {
        public Uri CurrentAddr { get; set; }
        /// <summary>
        /// 设备配置字典
        /// </summary>
        public IDictionary<string, object> SettingDic { get; set; }
        private ImpinjReader reader { get; set; }
        public object CurrentReader { get { return reader; } }
        /// <summary>
        /// Copied into reader.ConnectTimeout only during Init, so changing it later has no effect
        /// until Init runs again.
        /// </summary>
        public int TimeOut { get; set; } = 10000;
        public bool IsConnected { get; set; }

        public ReaderConfig ReaderSetting { get; set; }

        public Action<object, int, string> ConnectComplate { get; set; }

        /// <summary>
        /// 保持连接事件
        /// </summary>
        public Action<object> KeepAlive { get; set; }

        public Action<object> ConnectionLost { get; set; }
        public Action<IReadMachine, IDictionary<string, object>> ReadData { get; set; }

        public Action<string> SNChange { get; set; }
        public Action<object> ScanError { get; set; }
        /// <summary>
        /// 使用指定的连接地址创建读写器
        /// </summary>
        /// <param name="uri"></param>
        public ImpinjR420(Uri uri)
        {
            CurrentAddr = uri;
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Each Init creates a new SDK reader and hooks the handlers onto it. _first is reset
            // so the next successful async connect loads config again. SettingDic is created only
            // if missing, so its cache survives.
            reader = new ImpinjReader();
            reader.ConnectionLost += Reader_ConnectionLost;
            reader.ConnectAsyncComplete += Reader_ConnectAsyncComplete;
            reader.KeepaliveReceived += Reader_KeepaliveReceived;
            //注册使用回调获取数据
            reader.TagsReported += Reader_TagsReported;
            ReaderSetting = XmlConfig<ReaderConfig>.Current;
            //设置超时时间
            reader.ConnectTimeout = TimeOut;
            _first = true;
            if (SettingDic == null)
                SettingDic = new ConcurrentDictionary<string, object>();
        }

        private void Reader_ConnectionLost(ImpinjReader reader)
        {
            IsConnected = false;
            ConnectionLost?.Invoke(reader);
        }
        private void Reader_KeepaliveReceived(ImpinjReader reader)
        {
            // Every keepalive refreshes the heartbeat time and marks the reader connected, even
            // after a connection-lost event.
            SettingDic["Heart"] = DateTime.Now;
            IsConnected = true;
            KeepAlive?.Invoke(reader);
        }

        /// <summary>
        /// 异步连接读取连接状态
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="result"></param>
        /// <param name="errorMessage"></param>
        private void Reader_ConnectAsyncComplete(ImpinjReader reader, ConnectAsyncResult result, string errorMessage)
        {
            // With a subscriber, the raw result is forwarded and nothing else happens: no feature
            // query, no config load, no IsConnected change.
            if (ConnectComplate != null)
            {
                ConnectComplate?.Invoke(reader, (int)result, errorMessage);
                return;
            }
            using (var span = DefaultTracer.Instance?.NewSpan(nameof(Reader_ConnectAsyncComplete), result.ToString() ?? ""))
            {
                if (result == ConnectAsyncResult.Failure)
                {
                    IsConnected = false;
                    return;
                }
                var feat = reader.QueryFeatureSet();
                SettingDic["SN"] = feat.SerialNumber;
                ReaderSetting.SN = feat.SerialNumber;
                ReaderSetting.FramwareVersion = feat.FirmwareVersion;
                ReaderSetting.ModelName = feat.ModelName;
                ReaderSetting.ModelNum = feat.ModelNumber.ToString() ?? "";
                ReaderSetting.Save();
                XTrace.WriteLine($"连接完成，可接天线总数：{feat.AntennaCount};序列号：{feat.SerialNumber};固件版本：{feat.FirmwareVersion};模块名称：{feat.ModelName};模型编号：{feat.ModelNumber};读卡器地址：{reader.Address}");
                // LoadConfig runs on the first successful completion after Init, or whenever the
                // SDK reports the reader as not connected.
                if (!reader.IsConnected || _first)
                {
                    ConfigTool.LoadConfig(reader);
                    _first = false;
                }
                SNChange?.Invoke(feat.SerialNumber);
                IsConnected = true;
            }
        }
        private bool _first;
        private void Reader_TagsReported(ImpinjReader reader, TagReport report)
        {
            // Only the first tag in each report is passed on, on a thread-pool task. A null first
            // entry yields an empty dictionary.
            Task.Run(() => ReadData?.Invoke(this, report.Tags[0]?.ToDictionary() ?? new Dictionary<string, object>()));
        }
        /// <summary>
        /// 同步连接
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public bool Connect(Uri uri = null)
        {
            using var span = DefaultTracer.Instance?.NewSpan(nameof(Connect), uri?.ToString() ?? "");
            try
            {
                // Blocks until the SDK connects or throws. Only uri.Host is used. Unlike the async
                // path, this one skips the feature query and config load.
                IsConnected = false;
                //默认连接
                uri ??= CurrentAddr;
                reader.Connect(uri.Host);
                IsConnected = true;
                isConnecting = false;
                return true;
            }
            catch (Exception ex)
            {
                span?.SetError(ex, null);
                IsConnected = false;
                XTrace.WriteLine("同步连接R420设备失败：" + ex);
                return false;
            }
            finally
            {
                isConnecting = false;
            }
        }

        /// <summary>
        /// 异步连接
        /// </summary>
        /// <param name="uri"></param>
        public void ConnectAsync(Uri uri = null)
        {
            // Returns at once. IsConnected stays false until Reader_ConnectAsyncComplete or a
            // keepalive sets it.
            IsConnected = false;
            //默认连接
            uri ??= CurrentAddr;
            reader.ConnectAsync(uri.Host);
        }

        private bool isConnecting = false;

        /// <summary>
        /// 重连设备
        /// </summary>
        public bool ReConnect()
        {

            // Same guard as the R2000 reader: overlapping calls return false, and Connect's
            // finally clears the flag.
            if (!isConnecting)
            {
                isConnecting = true;
                Disconnect();
                return Connect();
            }
            return false;

        }

        /// <summary>
        /// 断开设备
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
            reader?.Disconnect();
        }

        /// <summary>
        /// 设备开始扫描标签
        /// </summary>
        public void Start()
        {
            reader.Start();
        }
        /// <summary>
        /// 设备停止扫描标签
        /// </summary>
        public void Stop()
        {
            reader.Stop();
        }

     
        /// <summary>
        /// 读取设备基本设置信息
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, object> GetSetting()
        {
            try
            {
                var res = reader.QueryFeatureSet();
                // 合并到并发字典，保留已缓存的序列号和心跳
                foreach (var item in res.ToDictionary()) SettingDic[item.Key] = item.Value;
                return SettingDic;
            }
            catch (Exception ex)
            {
                XTrace.WriteLine("读取配置异常：" + ex);
                return new Dictionary<string, object>();
            }
        }
        /// <summary>
        /// 读取设备序列号
        /// </summary>
        /// <returns></returns>
        public string GetSerialNum()
        {
            try
            {
                // Set by Reader_ConnectAsyncComplete on the async path. Otherwise the first call
                // queries the reader and caches the result.
                if (SettingDic.TryGetValue("SN", out var sn))
                {
                    return sn?.ToString() ?? "";
                }
                var data = reader.QueryFeatureSet().SerialNumber;
                SettingDic["SN"] = data;
                return data;
            }
            catch (Exception ex)
            {
                XTrace.WriteLine("读取序列号异常：" + ex);
                return "";
            }
        }
    }
}
