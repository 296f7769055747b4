/*
 * Drives an RFID reader through the native RWDev API over a network port. Connect and ConnectAsync
 * open the port, register reportData as the tag callback, apply the beep setting and pass the
 * result to Reader_ConnectAsyncComplete. That method either forwards the result to ConnectComplate
 * or reads device info into the shared ReaderConfig, applies RF power and sets IsConnected. Start
 * runs ProcessInventory on a background thread, which polls each configured antenna and reconnects
 * on errors. Tags arrive through the native callback and go out through ReadData. Every native
 * call shares the _fComAdr and _frmHandle fields, so a reconnect changes the handle that the
 * inventory loop uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Core.Setting;
using System.Threading.Tasks;
using NewLife;
using NewLife.Log;
using NewLife.Xml;

namespace DRARELOR.Channel.Client.Common
{
    public class ImpinjR2000 : IReadMachine
    {
        //创建回调
        private RFIDCallBack rfidCallBack;
        /// <summary>
        /// 使用指定连接地址初始化
        /// </summary>
        /// <param name="uri"></param>
        public ImpinjR2000(Uri uri)
        {
            CurrentAddr = uri;
            // Init creates the callback delegate once and keeps it in a field, so every connect
            // registers the same instance while this object holds it.
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            //创建回调
            rfidCallBack = new RFIDCallBack(reportData);
            // Takes the shared current ReaderConfig. Reader_ConnectAsyncComplete writes device
            // info back into it and saves it.
            ReaderSetting = XmlConfig<ReaderConfig>.Current;
        }

        #region 连接、断开、重连

        /// <summary>
        /// 连接到指定地址
        /// </summary>
        /// <param name="uri">连接地址</param>
        /// <returns></returns>
        public bool Connect(Uri uri = null)
        {
            using var span = DefaultTracer.Instance?.NewSpan(nameof(Reader_ConnectAsyncComplete), uri?.ToString() ?? "");
            try
            {
                //默认连接
                uri ??= CurrentAddr;
                // _fComAdr is reset to 255 before each open. It goes by ref to OpenNetPort and to
                // every later RWDev call on the handle.
                var handle = 0;
                _fComAdr = 255;
                int nRet = RWDev.OpenNetPort(uri.Port, uri.Host, ref _fComAdr, ref handle);
                var result = false;
                // Return code 0 counts as success, but the port is used only when the handle is
                // also positive. Only then are the tag callback registered and the IsBee beep
                // setting sent.
                if (nRet == 0)
                {
                    _frmHandle = handle;
                    if (_frmHandle > 0)
                    {
                        //初始化设备
                        RWDev.InitRFIDCallBack(rfidCallBack, true, handle);

                        //设置蜂鸣器
                        RWDev.SetBeepNotification(ref _fComAdr, (byte)ReaderSetting.IsBee.ToInt(), _frmHandle);
                        result = true;
                    }
                    else
                    {
                        XTrace.WriteLine($"连接读写器异常：【{uri.Host}@{uri.Port}】,{GetReturnCodeDesc(nRet)}_{_frmHandle}");
                    }
                }
                else
                {
                    XTrace.WriteLine($"连接读写器失败：【{uri.Host}@{uri.Port}】,异常信息:{GetReturnCodeDesc(nRet)}");

                }

                // Runs on every outcome and decides IsConnected when nobody subscribes to
                // ConnectComplate. The bool returned here reflects only the handle check.
                Reader_ConnectAsyncComplete(_frmHandle, nRet);
                // Clears the flag that ReConnect sets, so a later ReConnect can run again. The
                // catch below clears it too.
                IsConnecting = false;
                return result;
            }
            catch (Exception ex)
            {
                span?.SetError(ex, null);
                IsConnected = false;
                IsConnecting = false;
                XTrace.WriteLine("同步连接R2000异常：" + ex);
                return false;
            }
        }

        /// <summary>
        /// 异步连接，通过ConnectComplate回调获取连接结果
        /// </summary>
        /// <param name="uri"></param>
        public void ConnectAsync(Uri uri = null)
        {
            //默认连接
            uri ??= CurrentAddr;
            // The config is captured before the task starts, so the beep value is the one current
            // at call time.
            var config = ReaderSetting;
            // Runs the same open sequence as Connect on a thread-pool task and returns at once.
            // The outcome shows only through ConnectComplate, SNChange or IsConnected. This path
            // never touches IsConnecting.
            Task.Run(() =>
            {
                using (var span = DefaultTracer.Instance?.NewSpan(nameof(ConnectAsync), uri?.ToString() ?? ""))
                {
                    try
                    {
                        var handle = 0;
                        _fComAdr = 255;
                        int result = RWDev.OpenNetPort(uri.Port, uri.Host, ref _fComAdr, ref handle);
                        if (result == 0)
                        {
                            _frmHandle = handle;
                            if (handle > 0)
                            {
                                //初始化设备
                                RWDev.InitRFIDCallBack(rfidCallBack, true, handle);

                                //设置蜂鸣器
                                RWDev.SetBeepNotification(ref _fComAdr, (byte)config.IsBee.ToInt(), _frmHandle);

                            }
                            else
                            {
                                XTrace.WriteLine($"连接读写器异常：【{uri.Host}@{uri.Port}】,{GetReturnCodeDesc(result)}");
                            }
                        }
                        else
                        {
                            XTrace.WriteLine($"连接读写器失败：【{uri.Host}@{uri.Port}】,异常信息:{GetReturnCodeDesc(result)}");

                        }

                        Reader_ConnectAsyncComplete(_frmHandle, result);

                        return;
                    }
                    catch (Exception ex)
                    {
                        span?.SetError(ex, null);
                        IsConnected = false;
                        XTrace.WriteLine("异步连接R2000设备失败异常：" + ex);
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// <para>重连设备</para>
        /// <para>注意：该方法是一个阻塞式方法，设备未连接成功将一直尝试</para>
        /// </summary>
        public bool ReConnect()
        {
            // Makes one attempt: close, then open again, returning Connect's result. While an
            // attempt is in progress, a second call returns false at once. Connect, or its catch,
            // clears IsConnecting afterwards.
            if (!IsConnecting)
            {
                IsConnecting = true;
                Disconnect();
                return Connect();
            }
            return false;
        }

        /// <summary>
        /// Shared completion step for both connect paths. With a ConnectComplate subscriber it only
        /// forwards 1 or 0 (result == 0) with the code text and leaves IsConnected unchanged.
        /// Without one, success loads reader info and serial into ReaderSetting, saves it,
        /// reapplies RF power, raises SNChange and sets IsConnected. Any other result sets
        /// IsConnected false.
        /// </summary>
        private void Reader_ConnectAsyncComplete(int hander, int result)
        {
            using var span = DefaultTracer.Instance?.NewSpan(nameof(Reader_ConnectAsyncComplete), result.ToString() ?? "");
            try
            {
                var des = GetReturnCodeDesc(result);
                if (span != null) span.Tag = des;
                if (ConnectComplate != null)
                {
                    ConnectComplate?.Invoke(this, (result == 0).ToInt(), des);
                }
                else
                {
                    // Success is detected by the description text, which GetReturnCodeDesc returns
                    // for both 0x00 and 0x26.
                    if (des == "操作成功")
                    {
                        //读取设备配置
                        var sett = GetSetting();
                        // Returns the serial cached in SettingDic if one exists, so a reconnect
                        // does not query the device again.
                        var SN = GetSerialNum();
                        ReaderSetting.SN = SN;
                        ReaderSetting.FramwareVersion = $"{sett["readerType"]}_{sett["version"]}";
                        ReaderSetting.ModelName = $"UHFReader288_{sett["readerType"]}";
                        ReaderSetting.ModelNum = $"{sett["readerType"]}";
                        ReaderSetting.Save();
                        // Reloads ReaderSetting from the current config and sends its Power to the
                        // reader. A power failure is only logged and does not stop the connection
                        // from counting as successful.
                        CSetting(XmlConfig<ReaderConfig>.Current);
                        SNChange?.Invoke(SN);
                        XTrace.WriteLine($"连接完成，可接天线：{sett["Ant"]};序列号：{SN};固件版本：{sett["readerType"]}_{sett["version"]};模块名称：UHFReader288_{sett["readerType"]} ; 模型编号：{sett["readerType"]}");
                        IsConnected = true;
                        return;
                    }
                    IsConnected = false;
                }
            }
            catch (Exception ex)
            {
                span?.SetError(ex, null);
                IsConnected = false;
                XTrace.WriteLine("异步连接R2000失败：" + ex);
                return;
            }
        }
        private void CSetting(ReaderConfig config)
        {
            this.ReaderSetting = config;
            // Power is narrowed to a byte before being sent, and the same _fComAdr and handle from
            // the last open are used.
            var power = (byte)this.ReaderSetting.Power;
            int nRet_Rf_Power = RWDev.SetRfPower(ref _fComAdr, power, _frmHandle);
            if (nRet_Rf_Power != 0)
            {
                XTrace.WriteLine("设置功率失败，原因： " + GetReturnCodeDesc(nRet_Rf_Power));
            }
        }
        /// <summary>
        /// 断开设备
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
            // Closes whatever handle the last open produced. The result is only logged, and
            // IsConnected is already false before the call.
            int nRet = RWDev.CloseNetPort(_frmHandle);
            if (nRet == 0)
            {
                XTrace.WriteLine("连接器关闭成功：" + GetReturnCodeDesc(nRet));
            }
            else
            {
                XTrace.WriteLine("阅读器关闭失败：" + GetReturnCodeDesc(nRet));
            }

        }

        #endregion
        private bool IsConnecting { get; set; }
        public Uri CurrentAddr { get; set; }
        public IDictionary<string, object> SettingDic { get; set; } = new Dictionary<string, object>();
        /// <summary>
        /// Reader address byte and port handle shared by every RWDev call here. -1 is the value
        /// before any open and after a successful close in ProcessInventory.
        /// </summary>
        private byte _fComAdr = 255;
        private int _frmHandle = -1;
        public object CurrentReader { get { return _frmHandle; } }
        /// <summary>
        /// Polled by the inventory thread once per full pass over the antennas, not between
        /// antennas.
        /// </summary>
        private bool IsStopInventory { get; set; }
        private Thread _inventoryThread;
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
        /// Stops Start from spawning a second inventory thread while one is running.
        /// </summary>
        private bool isStart;
        /// <summary>
        /// 启动设备从标签中读取数据
        /// </summary>
        public void Start()
        {
            if (!isStart)
            {
                // 等上一次停止的读取线程退出，同一句柄上只留一个读取线程
                _inventoryThread?.Join();
                // Cleared only after Join. Clearing it earlier would let the old thread keep
                // looping beside the new one. Join can block for one antenna pass plus any
                // reconnect in progress.
                IsStopInventory = false;
                _inventoryThread = new Thread(ProcessInventory) { IsBackground = true };
                _inventoryThread.Start();
                isStart = true;
                XTrace.WriteLine($"R2000开始读取标签");
            }
        }

        /// <summary>
        /// 停止从标签读取
        /// </summary>
        public void Stop()
        {
            // Stop only raises the flag and returns. The thread exits after finishing its current
            // antenna pass.
            IsStopInventory = true;
            isStart = false;
            XTrace.WriteLine("停止读取");
        }

        /// <summary>
        /// 接收标签数据回调
        /// </summary>
        private void reportData(IntPtr p, int nEvt)
        {
            // PtrToStructure copies the tag into a managed struct, so the dictionary built from it
            // does not depend on the pointer after this returns.
            RFIDTag tag = (RFIDTag)Marshal.PtrToStructure(p, typeof(RFIDTag));
            var dic = new Dictionary<string, object>()
            {
                {"Epc",tag.UID },
                {"AntennaPortNumber",tag.ANT }
            };
            // Handlers run on the thread pool, so they can run concurrently and out of arrival
            // order.
            Task.Run(() => { ReadData?.Invoke(this, dic); });
        }

        #region 私有方法

        /// <summary>
        /// 获取设备序列号
        /// </summary>
        public string GetSerialNum()
        {
            // A cached serial wins. Only a successful query (0) is cached. On failure, the code
            // description is returned in place of the serial.
            if (SettingDic.TryGetValue("SN", out var sn))
            {
                return sn?.ToString() ?? "";
            }
            byte[] serialNumber = new byte[4];
            int result = RWDev.GetSeriaNo(ref _fComAdr, serialNumber, _frmHandle);
            // The 4-byte buffer always becomes 8 hex characters, even when the query failed.
            string sSerialNumber = ByteArrayToHexString(serialNumber);
            if (result == 0)
            {
                SettingDic["SN"] = sSerialNumber;
            }
            return result == 0 ? sSerialNumber : GetReturnCodeDesc(result);
        }


        /// <summary>
        /// 读取处理
        /// </summary>
        public void ProcessInventory()
        {
            // These buffers and out values are created once and reused on every Inventory_G2 call
            // for the life of the thread.
            byte AdrTID = 0;
            int CardNum = 0;
            int Totallen = 0;
            //获取到的分组数据, 一个卡组数据存到  EPClenandEPC 中，前一个字节为卡的长度，后面是数据
            byte[] EPClenandEPC = new byte[5000 * 10];
            byte[] MaskMem = new byte[2];
            byte[] Data = new byte[100];
            //mask信息的各个字段，目前暂时不支持mask操作，所有提供的信息都是空或0
            byte MaskFlag = 0x00;
            byte MaskAdr = 0x00;
            byte MaskLen = 0x00;
            byte Mode = 0x04;
            byte[] RFU = new byte[2];
            byte TimeOut = 20;
            byte RepeatTime = 1;
            while (!IsStopInventory)
            {
                // Antennas is a comma-separated list. Entries 1 to 4 map to 0x80 to 0x83, passed
                // as the antenna byte to Inventory_G2, and any other entry is skipped.
                foreach (var i in ReaderSetting.Antennas.SplitAsInt(","))
                {
                    var TagDesc = i switch
                    {
                        1 => 0x80,
                        2 => 0x81,
                        3 => 0x82,
                        4 => 0x83,
                        _ => int.MinValue,
                    };
                    if (TagDesc == int.MinValue)
                    {
                        continue;
                    }
                    int _fCmdRet = RWDev.Inventory_G2(ref _fComAdr, Mode, 0xFF, MaskFlag, MaskMem, MaskAdr, Data, MaskLen, RFU[0],
                        RFU[1], 0x00, 0x00, (byte)TagDesc, TimeOut, RepeatTime, EPClenandEPC, ref AdrTID, ref Totallen, ref CardNum, _frmHandle);
                    // The listed codes are tolerated. Any other code is logged and triggers a
                    // reconnect from this thread: close the port if the handle is between 1 and
                    // 255, wait one second, then call Connect, which blocks the loop and
                    // re-registers the callback.
                    if (_fCmdRet != 0x00 && _fCmdRet != 0x01 && _fCmdRet != 0x02 && _fCmdRet != 0x15 && _fCmdRet != 0x16 && _fCmdRet != 0xF8 && _fCmdRet != 0xF9 && _fCmdRet != 0xee && _fCmdRet != 0xff)
                    {

                        XTrace.WriteLine("读取异常" + GetReturnCodeDesc(_fCmdRet));
                        if (_frmHandle > 0 && _frmHandle < 256)
                        {
                            IsConnected = false;
                            // The handle becomes -1 only when the close succeeds. Otherwise the
                            // old value stays for the Connect below.
                            if (RWDev.CloseNetPort(_frmHandle) == 0)
                            {
                                _frmHandle = -1;
                            }
                            Thread.Sleep(1000);
                        }
                        // Matters mainly when ConnectComplate has a subscriber, since the
                        // completion step then leaves IsConnected alone. A failed reconnect is
                        // retried the next time an error code comes back.
                        if (!Connect() && IsConnected)
                        {
                            IsConnected = false;
                        }
                    }
                    var noReadCode = new int[]
                    {
                        0x00,
                        0x15,
                        0x01,
                        0x16,
                        0x02
                    };
                    // ScanError fires for every code outside 0x00, 0x01, 0x02, 0x15 and 0x16. That
                    // includes the tolerated 0xF8, 0xF9, 0xEE and 0xFF, and codes that just caused
                    // a reconnect.
                    if (!noReadCode.Contains(_fCmdRet))
                    {
                        // _fCmdRet is declared inside the loop body, so each task captures its own
                        // code.
                        _ = Task.Run(() => { ScanError?.Invoke(GetReturnCodeDesc(_fCmdRet)); }).ConfigureAwait(false);
                    }
                    // 每个天线间隔5毫秒读取一次
                    Thread.Sleep(5);
                }
            }
        }

        /// <summary>
        /// 获取设备基本信息
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, object> GetSetting()
        {
            byte[] versionInfo = new byte[2];
            byte readerType = 0;   //指示读写器类型
            byte trType = 0;       //射频规范及协议类型
            byte maxFreq = 0;      //此参数指示当前使用的最高工作频率参数，索引值并非为实际实用的工作频率值
            byte minFreq = 0;      //此参数为当前使用的最低工作频率参数，索引值并非为实际实用的工作频率值
            byte powerdBm = 0;     //指示当前读写器输出天线端口的射频功率
            byte scanTime = 0;    //询查时间
            byte Ant = 0;         //可接天线
            byte BeepEn = 0;      //蜂鸣器/继电器
            byte outputRep = 0;   //工作方式
            byte ChackAnt = 0;    //启用天线检查
            // A single info query fills every value by ref. Any non-zero result yields an empty
            // dictionary, so callers that index keys must handle that case.
            int result = RWDev.GetReaderInformation(ref _fComAdr, versionInfo, ref readerType, ref trType,
                ref maxFreq, ref minFreq, ref powerdBm, ref scanTime, ref Ant, ref BeepEn, ref outputRep, ref ChackAnt, _frmHandle);
            if (result != 0)
            {
                return new Dictionary<string, object>();
            }
            // version joins the hex of the first byte and of the rest with a dot. readerType uses
            // "X0", which is minimal uppercase hex, so 15 becomes "F".
            return new Dictionary<string, object>() {
                { "version", $"{versionInfo.ToHex(0, 1)}.{versionInfo.ToHex(1)}" },
                { "readerType", readerType.ToString("X0") },
                { "trType", trType.ToString() },
                { "dmaxfre", maxFreq.ToString() },
                { "dminfre", minFreq.ToString() },
                { "powerdBm", powerdBm.ToString() },
                { "scanTime", scanTime.ToString() },
                { "Ant", Ant.ToString() },
                { "BeepEn", BeepEn.ToString() },
                { "outputRep", outputRep.ToString() },
                { "ChackAnt", ChackAnt.ToString() },
               };
        }

        #region 翻译返回码
        /// <summary>
        /// 翻译返回码
        /// </summary>
        /// <param name="cmdRet"></param>
        /// <returns></returns>
        private string GetReturnCodeDesc(int cmdRet)
        {
            // Reader_ConnectAsyncComplete tests success by comparing against the text for 0x00 and
            // 0x26. Unlisted codes fall back to lowercase hex without a prefix, so 200 gives "c8"
            // and -1 gives "ffffffff".
            switch (cmdRet)
            {
                case 0x00:
                case 0x26:
                    return ("操作成功");
                case 0x01:
                    return ("询查时间结束前返回");
                case 0x02:
                    return ("指定的询查时间溢出");
                case 0x03:
                    return ("本条消息之后，还有消息");
                case 0x04:
                    return ("读写模块存储空间已满");
                case 0x05:
                    return ("访问密码错误");
                case 0x09:
                    return ("销毁密码错误");
                case 0x0a:
                    return ("销毁密码不能为全0");
                case 0x0b:
                    return ("电子标签不支持该命令");
                case 0x0c:
                    return ("对该命令，访问密码不能为全0");
                case 0x0d:
                    return ("电子标签已经被设置了读保护，不能再次设置");
                case 0x0e:
                    return ("电子标签没有被设置读保护，不需要解锁");
                case 0x10:
                    return ("有字节空间被锁定，写入失败");
                case 0x11:
                    return ("不能锁定");
                case 0x12:
                    return ("已经锁定，不能再次锁定");
                case 0x13:
                    return ("参数保存失败,但设置的值在读写模块断电前有效");
                case 0x14:
                    return ("无法调整");
                case 0x15:
                    return ("询查时间结束前返回");
                case 0x16:
                    return ("指定的询查时间溢出");
                case 0x17:
                    return ("本条消息之后，还有消息");
                case 0x18:
                    return ("读写模块存储空间已满");
                case 0x19:
                    return ("电子不支持该命令或者访问密码不能为0");
                case 0x1a:
                    return ("标签自定义功能执行错误");
                case 0xF8:
                    return ("检测天线错误");
                case 0xF9:
                    return ("命令执行出错");
                case 0xFA:
                    return ("有电子标签，但通信不畅，无法操作");
                case 0xFB:
                    return ("无电子标签可操作");
                case 0xFC:
                    return ("电子标签返回错误代码");
                case 0xFD:
                    return ("命令长度错误");
                case 0xFE:
                    return ("不合法的命令");
                case 0xFF:
                    return ("参数错误");
                case 0x30:
                    return ("通讯错误");
                case 0x31:
                    return ("CRC校验错误");
                case 0x32:
                    return ("返回数据长度有错误");
                case 0x33:
                    return ("通讯繁忙，设备正在执行其他指令");
                case 0x34:
                    return ("繁忙，指令正在执行");
                case 0x35:
                    return ("端口已打开");
                case 0x36:
                    return ("端口已关闭");
                case 0x37:
                    return ("无效句柄");
                case 0x38:
                    return ("无效端口");
                case 0xEE:
                    return ("命令代码错误");
                default:
                    return Convert.ToString(cmdRet, 16);
            }
        }
        /// <summary>
        /// 标签操作的异常码
        /// </summary>
        /// <param name="cmdRet"></param>
        /// <returns></returns>
        private string GetErrorCodeDesc(int cmdRet)
        {
            // Unlisted codes give an empty string rather than a hex fallback.
            switch (cmdRet)
            {
                case 0x00:
                    return ("其它错误");
                case 0x03:
                    return ("存储器超限或不被支持的PC值");
                case 0x04:
                    return ("存储器锁定");
                case 0x0b:
                    return ("电源不足");
                case 0x0f:
                    return ("非特定错误");
                default:
                    return "";
            }
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// 字节数组转换为十六进制数,如：byte[]{23,3} =="1703"
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ByteArrayToHexString(byte[] data)
        {
            // Each byte is padded to two digits before uppercasing, so {0xAB, 0x05} gives "AB05".
            // An empty array gives "". The capacity only pre-sizes the builder.
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
            {
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            }
            return sb.ToString().ToUpper();
        }


        #endregion
        #endregion
    }
}
