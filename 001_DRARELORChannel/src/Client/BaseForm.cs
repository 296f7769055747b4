/*
 * Base window for the channel screens. The two-argument constructor attaches the form to the
 * channel service: upload results go to the virtual OnUpload, and each non-upload event becomes a
 * DeliveryModel plus a call to the virtual ReadRfid, which each screen overrides. The static Data
 * dictionary is shared by every form. Closing is cancelled when OnCloseing returns false, and the
 * message then shows the size of Data. CheckReader uses Factory, DBServer and User together to
 * decide whether the attached reader's serial number may still be used.
 */
using NewLife;
using NewLife.Log;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Models;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client
{
    /// <summary>
    /// 各个窗口的基础类，把基本的ReadRfid和需要定制的加入进来统一管理
    /// </summary>
    public class BaseForm : Form
    {

        /// <summary>
        /// Only the two-argument constructor sets Factory; CheckReader reads the reader,
        /// VaildSerianNumber and LegalSN from it.
        /// </summary>
        public IServiceFactory Factory { get; set; }
        public IUserService User { get; set; }
        /// <summary>
        /// Neither constructor sets User or DBServer, yet CheckReader reads both, so they must be
        /// assigned before it runs.
        /// </summary>
        public IDataBaseService DBServer { get; set; }

        public IChannelService Channel { get; set; }
        public IDeviceService Device { get; set; }
        /// <summary>
        /// 用于判断返回的结果是否是自己的，如果是的则不操作电子称，否则操作
        /// </summary>
        protected Model.DeliveryOrderModel DeliveryModel { get; set; }
        /// <summary>
        /// Starts at DateTime.MinValue, which is earlier than any real time.
        /// </summary>
        protected DateTime RefreshTimeExpire { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Static, so every form instance reads and writes the same dictionary; GetUnUplaod and the
        /// closing message both count it.
        /// </summary>
        public static ConcurrentDictionary<string, ChannelModel> Data = new ConcurrentDictionary<string, ChannelModel>();

        /// <summary>
        /// 创建窗体的界面线程
        /// </summary>
        private readonly System.Threading.Thread _uiThread = System.Threading.Thread.CurrentThread;

        public BaseForm()
        {
        }

        /// <summary>
        /// Mono runs Control.Invoke on the calling thread while the form's handle is still being
        /// made (the Load handlers start tasks that call Invoke then); wait until it is made so the
        /// call runs on the UI thread as it does under .NET.
        /// </summary>
        public new object Invoke(Delegate method)
        {
            while (System.Threading.Thread.CurrentThread != _uiThread && !InvokeRequired && !IsDisposed) System.Threading.Thread.Sleep(10);
            return base.Invoke(method);
        }

        /// <summary>
        /// OnUpload is assigned and so replaces any earlier handler, while NonUploadData uses +=
        /// and adds another handler each time a form is built, until Cus_Closing sets it to null.
        /// </summary>
        public BaseForm(IChannelService channel, IServiceFactory factory)
        {
            this.Channel = channel;
            this.Factory = factory;
            this.Channel.OnUpload = OnUpload;
            this.Channel.NonUploadData += (ChannelModel sender) =>
            {
                Factory.CurrentSerialNum = sender.SerialNum;//记录收发错误时使用，读取时表示此事件没有重置SN
                // The model is rebuilt from the event before ReadRfid runs, so an override sees
                // the order that belongs to this read.
                DeliveryModel = new Model.DeliveryOrderModel()
                {
                    DeliveryOrderNumber = sender.DeliveryOrder,
                    LinkSiteCode = sender.NextSiteCode,
                    Type = sender.NType,
                    OriginCode = sender.ScanSiteCode
                };
                ReadRfid(sender.RfidCode, sender.AntNumber);
            };
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base OnCloseing always allows closing; a derived form returns false to keep
            // itself open.
            if (!OnCloseing())
            {
                e.Cancel = true;
                // The count is Data.Count, which covers every form, not only this one.
                FrmMessageBox.ZShow($"尚有{Data.Count}未上传,请稍后关闭窗口", true);
                return;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 激活或者回到本界面都需要调用此方法，锁定本界面
        /// </summary>
        public virtual void Cus_Activated() { }

        /// <summary>
        /// 离开本界面都需要调用此方法，使用表单的HIde方法
        /// </summary>
        public virtual void Cus_Leave() { }

        /// <summary>
        /// 根据具体界面可能自己缓存等待上传需要重写
        /// </summary>
        /// <returns>是否允许退出</returns>
        public virtual bool Cus_Closing()
        {
            //取消上传和无上传回调事件，避免重复进行
            this.Channel.OnUpload = null;
            // Setting the event to null also removes every handler added with += by other forms
            // sharing this channel.
            this.Channel.NonUploadData = null;
            return true;
        }

        /// <summary>
        /// 检查是否还有未上传的数据
        /// </summary>
        public virtual int GetUnUplaod()
        {
            return Data.Count;
        }

        /// <summary>
        /// 上传后删除数据
        /// </summary>
        public virtual void OnUpload(IDictionary<string, string> error, IList<string> success) { }

        /// <summary>
        /// 读取rfid，具体到每个界面具体自己实现
        /// </summary>
        public virtual void ReadRfid(string rfid, double antNumber) { }

        /// <summary>
        /// 扫描的SN码和默认缓存的SN码不一致
        /// </summary>
        public virtual void OnScanError(object obj) { }

        /// <summary>
        /// 检查是是否允许关闭，不允许则使用CancelEventArgs取消关闭
        /// </summary>
        public virtual bool OnCloseing()
        {
            return true;
        }
        /// <summary>
        /// 检查特性码是否还能继续使用
        /// -1：
        /// 0：使用次数已用完
        /// 1：可使用
        /// </summary>
        protected int CheckReader()
        {
            // Returns -1 without calling the database when the reader gives no serial number or
            // reports "无效句柄".
            var sn = Factory.reader.GetSerialNum();
            if (sn.IsNullOrEmpty() || sn == "无效句柄") { return -1; }
            // Task.Run(...).Result blocks the calling thread until VaildSN finishes, and the
            // database is queried before the cache check below.
            var r = Task.Run(() =>
            {
                return DBServer.VaildSN(sn, User.Current.NickName, User.Current.UserCode, User.Current.SiteCode);
            }).Result;

            // When LegalSN has entries, a serial already in it is accepted whatever the database
            // said; otherwise Factory.VaildSerianNumber decides whether the database "result" is
            // consulted. A serial that passes the database check is added to LegalSN.
            if (Factory.LegalSN.Count > 0)
            {
                if (!Factory.LegalSN.Contains(sn))
                {
                    r.TryGetValue("result", out var res);
                    if (!res.ToBoolean())
                    {
                        return 0;
                    }
                    Factory.LegalSN.Add(sn);
                }
            }
            else
            {
                if (!Factory.VaildSerianNumber())
                {
                    r.TryGetValue("result", out var res);
                    if (!res.ToBoolean())
                    {
                        return 0;
                    }
                    Factory.LegalSN.Add(sn);
                }
            }

            // Reached when the serial is cached, passed the factory check, or was approved by the
            // database.
            return 1;
        }

    }
}
