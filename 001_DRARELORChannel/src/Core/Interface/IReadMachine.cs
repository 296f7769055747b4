using System;
using System.Collections.Generic;
using DRARELOR.Channel.Core.Setting;

namespace DRARELOR.Channel.Core.Interface
{
    /// <summary>
    /// 读卡器（R420、R2000）的共同接口
    /// </summary>
    public interface IReadMachine
    {
        /// <summary>连接地址</summary>
        Uri CurrentAddr { get; set; }

        /// <summary>设备配置字典（SN、Heart 等）</summary>
        IDictionary<string, object> SettingDic { get; set; }

        /// <summary>底层读卡器对象</summary>
        object CurrentReader { get; }

        bool IsConnected { get; set; }

        ReaderConfig ReaderSetting { get; set; }

        /// <summary>异步连接完成：读卡器、结果、描述</summary>
        Action<object, int, string> ConnectComplate { get; set; }

        /// <summary>保持连接事件</summary>
        Action<object> KeepAlive { get; set; }

        Action<object> ConnectionLost { get; set; }

        Action<object> ScanError { get; set; }

        /// <summary>读到标签，字典含 Epc、AntennaPortNumber</summary>
        Action<IReadMachine, IDictionary<string, object>> ReadData { get; set; }

        /// <summary>识别到读卡器序列号</summary>
        Action<string> SNChange { get; set; }

        void Init();

        bool Connect(Uri uri = null);

        void ConnectAsync(Uri uri = null);

        bool ReConnect();

        void Disconnect();

        void Start();

        void Stop();

        IDictionary<string, object> GetSetting();

        string GetSerialNum();
    }
}
