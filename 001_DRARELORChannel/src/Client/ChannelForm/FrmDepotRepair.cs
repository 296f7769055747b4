/*
 * Runs a scanning session for delivery orders. The operator enters an order, and Start checks the
 * reader serial and the order with DBServer before starting the reader. Tag reports then flow from
 * Reader_TagsReported to ReadRfid, which queues each new tag through Channel.AddToQueue and
 * records it in Data through dgv_AddDataList. OnUpload removes confirmed keys from Data and counts
 * them. A one-second timer rebuilds the counters from the saved RecordConfig base plus this
 * session's counts. Data keys always have the form rfid_order_site, and the counters are shared
 * between background tasks and UI callbacks.
 */
using NewLife;
using NewLife.Log;
using NewLife.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRARELOR.Channel;
using DRARELOR.Channel.Client;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Enum;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Model;
using DRARELOR.Channel.Models;

namespace DRARELOR.Channel.Client.ChannelForm
{
    public partial class FrmDepotRepair : BaseForm
    {
        /// <summary>
        /// Sent to CheckDeliveryOrder with every order check, and used on load to fill the
        /// operation-type label through Enum.GetName on OptionEnum.
        /// </summary>
        const Int32 OptType = 2;
        /// <summary>
        /// Counts Data entries actually removed by OnUpload this session; Refresh_DataList clamps
        /// it to ScanTotal.
        /// </summary>
        private Int32 UpLoadTotal;
        /// <summary>
        /// Counts distinct keys added to Data this session. It is never reset, so the saved totals
        /// shown on screen grow by exactly this amount.
        /// </summary>
        private Int32 ScanTotal;
        /// <summary>
        /// Same count as ScanTotal, but reset to 0 when Start switches to a different order or when
        /// Enter checks an order without auto-start; it feeds the scanned label only.
        /// </summary>
        private Int32 Scaned;
        /// <summary>
        /// Keys seen recently by ReadRfid; a key still in this cache is ignored, so the same tag
        /// for the same order and site is accepted again only after its entry expires.
        /// </summary>
        NewLife.Collections.DictionaryCache<String, Object> RepeatCache = new NewLife.Collections.DictionaryCache<String, Object> { Period = 60, Expire = 18000 };
        /// <summary>
        /// Order number of the last successful Start, compared on the next Start to decide whether
        /// Scaned restarts from zero.
        /// </summary>
        private string currentCode = "";
        /// <summary>
        /// True while the reader has been started from this form; the button, the Enter key and
        /// OnCloseing all flip it.
        /// </summary>
        private Boolean isStart;
        public FrmDepotRepair(IChannelService channel, IServiceFactory factory) : base(channel, factory)
        {
            InitializeComponent();            
        }
        private void FrmDepotRepair_Load(object sender, EventArgs e)
        {
            tb_order.Focus();
            dgv_table.AutoGenerateColumns = false;

            lab_optcategory.Text = Enum.GetName(typeof(OptionEnum), OptType);
            lab_sitename.Text = User.Current.SiteName;
            lab_scanman.Text = User.Current.NickName;

            var config = NewLife.Xml.XmlConfig<RecordConfig>.Current;
            lblTotaled.Text = config.DepotRepTotal.ToString();
            lblUnUpload.Text = config.DepotRepUnupload.ToString();

            // The reader check runs on a worker task so the form can finish loading; every UI
            // change from it goes through Invoke. Only result 1 enables the start button, which
            // the designer leaves disabled; -1, 0 and any other value just show a message.
            Task.Run(() =>
            {
                try
                {
                    switch (CheckReader())
                    {
                        case -1:
                            Invoke(new Func<DialogResult>(() => { return FrmMessageBox.ZShow("检查读卡器连接状态", true); }));
                            break;
                        case 1:
                            Invoke(new Func<bool>(() => { return btn_process.Enabled = true; }));
                            break;
                        case 0:
                        default:
                            Invoke(new Func<DialogResult>(() => { return FrmMessageBox.ZShow("读卡器序列号未授权", true); }));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    NewLife.Log.XTrace.WriteLine("读卡器校验失败：" + ex);
                    Invoke(new Func<DialogResult>(delegate { return FrmMessageBox.ZShow("读卡器校验失败", true); }));
                }

                try
                {
                    // Hooked even when the check failed, so tag reports always reach
                    // Reader_TagsReported once the reader is started later.
                    Factory.reader.ReadData = Reader_TagsReported;
                }
                catch (Exception ex)
                {
                    NewLife.Log.XTrace.WriteLine("读卡器处理事件加载失败：" + ex);
                    Invoke(new Func<DialogResult>(delegate { return FrmMessageBox.ZShow("读卡器处理事件加载失败", true); }));
                }

            });            

            // Starts the one-second refresh that drives Refresh_DataList for the form's whole
            // lifetime.
            t_refreshdgv.Start();
            // Long site names are cut to 9 characters with an ellipsis added, e.g. a 12-character
            // name shows its first 9 characters followed by "...".
            if (lab_sitename.Text.Length > 9)
            {
                Invoke(new Func<string>(() => { return lab_sitename.Text = lab_sitename.Text.Substring(0, 9).EnsureEnd("..."); }));
            }

            Invoke(new Action(delegate {tip_order.SetToolTip(label4, "每批袋子交接的唯一批次码，可前往环保袋系统打印交货单。"); }));
            Invoke(new Action(delegate {tip_btn.SetToolTip(btn_process, "可通过点击“开始”按钮、也可点击键盘“Enter”\r 键或者连接有线巴枪扫描交货单控制通道机开启/关闭。"); }));

            //上传本次登录前已在本地产生的历史数据
            Channel.UploadHistory();
        }
        /// <summary>
        /// Reclips panel1 to a rounded rectangle on every paint; the previous Region is disposed
        /// only after the new one is assigned, so each paint does not leave an undisposed region
        /// behind.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, panel1.Width, panel1.Height);
            using var path = GetRoundedRectPath(rect, 13); // 13为圆角半径
            var old = panel1.Region;
            panel1.Region = new Region(path);
            old?.Dispose();
        }
        /// <summary>
        /// Returning false keeps the form open; a running reader is stopped first so no new tags
        /// enter Data while the check below runs.
        /// </summary>
        public override bool OnCloseing()
        {
            if (isStart)
            {
                isStart = false;
                Stop();
                SetBtnColor();
            }

            // Closing is allowed only when Data is empty, i.e. every scanned row has been
            // confirmed uploaded; failed rows stay in Data and keep the form open. A refused close
            // saves nothing, since the labels already add this session's counts to the saved base.
            if (Data.Count != 0) return false;

            // The labels already hold base plus session counts, so saving them makes them the base
            // the next session adds to.
            var recodconfig = NewLife.Xml.XmlConfig<RecordConfig>.Current;
            recodconfig.DepotRepTotal = lblTotaled.Text.ToInt(0);
            recodconfig.DepotRepUnupload = lblUnUpload.Text.ToInt(0);
            recodconfig.Save();
            // Always true at this point, since a non-empty Data returned earlier.
            return Data.Count == 0;
        }
        private void btn_process_Click(object sender, EventArgs e)
        {
            Invoke(new Func<string>(() => { return lab_error.Text = ""; }));//清空错误
            if (!isStart)
            {                
                // The scan-error callback is registered before each start attempt; isStart takes
                // Start's result, so a failed check leaves the form stopped.
                Factory.SetScanError(OnScanError);//读取设备调用动作函数
                isStart = Start();               
            }
            else
            {
                Stop();
                isStart = false;
            }
            SetBtnColor();           
            panel1.Focus();
        }        
        private void dgv_AddDataList(ChannelModel model)
        {
            // Same key format as ReadRfid and the upload callback, so an entry here can later be
            // matched and removed by OnUpload.
            var key = model.RfidCode + "_" + model.DeliveryOrder + "_" + model.ScanSiteCode;
            ChannelModel exists;
            // A repeat of a known key only refreshes scan details and is not counted again; a new
            // key increments both session counters atomically, because several tasks add at once.
            if (Data.TryGetValue(key, out exists))
            {
                exists.ScanManCode = model.ScanManCode;
                exists.ScanSiteCode = model.ScanSiteCode;
                exists.ScanTime = model.ScanTime;
                exists.AntNumber = model.AntNumber;
            }
            else
            {
                Data.TryAdd(key, model);
                Interlocked.Increment(ref ScanTotal);
                Interlocked.Increment(ref Scaned);
            }

            // Throttles grid rebuilds to at most one per 400 ms: reads at 0, 100 and 450 ms after
            // the last rebuild redraw only at 450 ms. This shows the newest 50 rows, while the
            // timer shows 100.
            if ((DateTime.Now - RefreshTimeExpire).TotalMilliseconds > 400)
            {
                RefreshTimeExpire = DateTime.Now;
                var datas = Data.Values.OrderByDescending(d => d.ScanTime).Take(50);
                Invoke(new Func<Object>(() => { return dgv_table.DataSource = datas.ToList(); }));
            }
        }
        /// <summary>
        /// 刷新是定时
        /// </summary>
        private void Refresh_DataList()
        {
            var config = NewLife.Xml.XmlConfig<RecordConfig>.Current;
            // Keeps the session's unuploaded part from going negative: with base 3, ScanTotal 5
            // and UpLoadTotal 7, the clamp makes the label show 3 instead of 1.
            if (ScanTotal < UpLoadTotal)
            {
                UpLoadTotal = ScanTotal;
            }
            Invoke(new Func<string>(() => { return lblScanned.Text = Scaned.ToString(); }));
            // Example: base unuploaded 3, ScanTotal 10, UpLoadTotal 7 gives 3 + 10 - 7 = 6.
            Invoke(new Func<string>(() => { return lblUnUpload.Text = (config.DepotRepUnupload + ScanTotal - UpLoadTotal).ToString(); }));
            Invoke(new Func<string>(() => { return lblTotaled.Text = (config.DepotRepTotal + ScanTotal).ToString(); }));

            //保存记录
            var record = new RecordModel
            {
                Type = "DepotRep",
                Total = config.DepotRepTotal + ScanTotal,
                Unupload = config.DepotRepUnupload + ScanTotal - UpLoadTotal
            };
            // The same totals are stored once per tick on a background task, without waiting for
            // the result.
            Task.Run(() => { return Channel.AddRecordList(record); });

            var datas = Data.Values.OrderByDescending(d => d.ScanTime).Take(100);
            Invoke(new Func<Object>(() => { return dgv_table.DataSource = datas.ToList(); }));
        }
        /// <summary>
        /// 上传结果回调
        /// </summary>
        /// <param name="error"></param>
        /// <param name="success"></param>
        public override void OnUpload(IDictionary<string, string> error, IList<string> success)
        {
            //RFID_交货单_扫描站点
            foreach (var item in success)
            {
                // Success keys use the rfid_order_site format; only keys actually removed are
                // counted, so a duplicate or unknown success key does not raise UpLoadTotal.
                ChannelModel model;
                if (Data.TryRemove(item, out model))
                {
                    Interlocked.Increment(ref UpLoadTotal);
                }                
            }

            // Failed keys stay in Data, which keeps OnCloseing refusing to close; they are marked
            // as failed with the server message, or an empty remark when none is given. Unknown
            // keys are ignored.
            foreach (var item in error)
            {
                ChannelModel m;
                Data.TryGetValue(item.Key, out m);
                if (m != null)
                {
                    m.Remark = item.Value ?? "";
                    m.Status = UploadStatusEnum.上传失败;
                }
            }
        }
        /// <summary>
        /// 扫描错误回调
        /// </summary>
        /// <param name="obj"></param>
        public override void OnScanError(object obj)
        {
            var msg = "扫描过程异常：" + obj;
            // The label is updated only when the message text changes, so a repeating error does
            // not cause an Invoke on every report.
            if (msg.Trim() != (lab_error.Text??"").Trim())
            {
                Invoke(new Func<string>(() => { return lab_error.Text = msg; }));
            }

        }
        /// <summary>
        /// 按钮颜色切换
        /// </summary>
        private void SetBtnColor()
        {
            if (isStart)
            {
                btn_process.Text = "停止";
                btn_process.HoverBackColor = Color.Red;
                btn_process.PressBackColor = Color.FromArgb(255, 128, 128);
                btn_process.EnterBackColor = Color.Red;

                // The order box is locked while running so the order cannot change under an active
                // session.
                tb_order.Enabled = false;
            }
            else
            {
                btn_process.Text = "开始";
                btn_process.HoverBackColor = Color.FromArgb(42, 144, 255);
                btn_process.PressBackColor = Color.LightBlue;
                btn_process.EnterBackColor = Color.FromArgb(42, 144, 255);
                tb_order.Enabled = true;
            }
        }
        /// <summary>
        /// 检查读卡器连接
        /// </summary>
        /// <returns></returns>
        private bool CheckSn()
        {
            var sn = Factory.CurrentSerialNum;
            // Fails before any network call when there is no serial or the reader is missing or
            // disconnected.
            if (sn.IsNullOrEmpty() || Factory.reader == null || !Factory.reader.IsConnected)
            {
                FrmMessageBox.ZShow("请检查读卡器设备连接是否正常", true);
                return false;
            }

            // The server check blocks the calling thread until it answers; its reply is only
            // consulted below when no legal serial list exists and the local check fails.
            var result = Task.Run(() => { return DBServer.VaildSN(sn, User.Current.NickName, User.Current.UserCode, User.Current.SiteCode); }).Result;

            // When a legal serial list is loaded, membership in it alone decides, and the server
            // reply is not used.
            if (Factory.LegalSN.Count > 0)
            {
                if (!Factory.LegalSN.Contains(sn))
                {
                    FrmMessageBox.ZShow("检查连接读卡器序列号未授权，请加钉钉群反馈，紧急情况请拨打电话000-00000000-0", true);
                    return false;
                }
            }
            else
            {
                if (!Factory.VaildSerianNumber())
                {
                    Object exp;

                    // Anything under "result" that does not convert to true refuses the reader.
                    result.TryGetValue("result", out exp);
                    if (!exp.ToBoolean(false))
                    {
                        FrmMessageBox.ZShow("检查连接读卡器序列号未授权，请加钉钉群反馈，紧急情况请拨打电话000-00000000-0", true);
                        return false;
                    };
                }
            }
           
            return true;
        }
        /// <summary>
        /// 检查交货单
        /// </summary>
        /// <returns></returns>
        private Boolean CheckOrder()
        {            
            // The text is trimmed, and an empty or missing order is rejected before any server
            // request.
            var deliveryOrder = tb_order.Text?.Trim();
            var scanSite = User.Current.SiteCode;
            if (deliveryOrder.IsNullOrEmpty())
            {
                FrmMessageBox.ZShow("交货单不能为空", true);
                return false;
            }
            //验证交货单信息
            try
            {
                // Blocking on Result wraps any failure in an AggregateException, which the catch
                // below unwraps.
                DeliveryModel = Task.Run(() => { return DBServer.CheckDeliveryOrder(new { Order = deliveryOrder, ScanSite = scanSite, OptType }); }).Result;

                if (DeliveryModel == null || DeliveryModel.DeliveryOrderNumber.IsNullOrEmpty())
                {
                    FrmMessageBox.ZShow("交货单校验失败", true);
                    tb_order.Focus();
                    return false;
                }
                // ReadRfid uses LinkSiteCode as each tag's next site, so it must be set from the
                // destination before any tag is read.
                DeliveryModel.LinkSiteCode = DeliveryModel.DestinationCode;
                lab_optcategory.Text = ((OptionEnum)DeliveryModel.Type).ToString();
                lab_linksite.Text = DeliveryModel.DestinationName;
                lab_total.Text = DeliveryModel.Num.ToString();
                Invoke(new Func<string>(() => { return lblScanned.Text = 0.ToString(); }));
                return true;
            }
            catch (Exception ex)
            {
                // An API error with code 601 and a timeout each get their own message; every other
                // failure is logged with the order number and reported as a network error.
                if (ex is AggregateException)
                {
                    var aggregateExcp = (AggregateException)ex;
                    if (aggregateExcp.InnerExceptions[0].InnerException is NewLife.Remoting.ApiException)
                    {
                        var apiExcp = (NewLife.Remoting.ApiException)aggregateExcp.InnerExceptions[0].InnerException;
                        if (apiExcp.Code == 601)
                        {
                            FrmMessageBox.ZShow("交货单验证失败", true);
                            return false;
                        }
                    }
                    if (aggregateExcp.InnerExceptions[0] is TimeoutException)
                    {
                        FrmMessageBox.ZShow("网络请求超时", true);
                        return false;
                    }
                }
                NewLife.Log.XTrace.WriteLine(deliveryOrder + ":" + ex.Message);
                FrmMessageBox.ZShow("网络异常,交货单验证失败", true);
                return false;
            }
        }
        /// <summary>
        /// 格式化并保存Rfid
        /// </summary>
        /// <param name="rfid"></param>
        public override void ReadRfid(string rfid, double antNumber)
        {
            // Keyed the same way as Data; callers reach this only with a checked DeliveryModel,
            // because Reader_TagsReported stops the reader when it is null.
            var key = rfid + "_" + DeliveryModel.DeliveryOrderNumber + "_" + User.Current.SiteCode;
            //判断RFID是否合法
            var regex = NewLife.Xml.XmlConfig<RegexConfig>.Current;
            // The repeat cache is checked before the pattern, so repeated reads of a known key
            // skip all further work.
            if (RepeatCache.ContainsKey(key))
            {
                return;
            }
            // The tag pattern comes from RegexConfig; a non-matching tag is only logged and never
            // cached, so it is checked again on every read.
            if (Regex.IsMatch(rfid, regex.Regex))
            {
                var channel = new ChannelModel
                {
                    NextSiteCode = DeliveryModel.LinkSiteCode,
                    NType = DeliveryModel.Type,
                    SerialNum = Factory.CurrentSerialNum,
                    DeliveryOrder = DeliveryModel.DeliveryOrderNumber,
                    RfidCode = rfid,
                    RfidExceptionTypeId = -1,
                    Status = UploadStatusEnum.上传中,
                    AntNumber = antNumber,
                    ScanManCode = User.Current.UserCode,
                    ScanSiteCode = User.Current.SiteCode,
                    ScanTime = DateTime.Now
                };
                // Queueing and the grid update run on separate tasks; the cache entry is then
                // added so later reads of this key stop at the cache check.
                if (!Data.ContainsKey(key))
                {
                    Task.Run(() => { return Channel.AddToQueue(channel); });
                    Task.Run(delegate { dgv_AddDataList(channel); });
                    Object obj;
                    RepeatCache.TryAdd(key, 1, false, out obj);
                }
            }
            else
            {
                NewLife.Log.XTrace.WriteLine("【" + rfid + "】未通过校验！");
            }
        }
        #region 相关事件
        /// <summary>
        /// The value is used as the side of each corner's arc square. The arcs go clockwise from
        /// top-left at 180, 270, 0 and 90 degrees, each sweeping 90, and CloseFigure joins them
        /// with straight edges. For a 1350×729 panel with 13, the right arcs sit at X 1337 and the
        /// bottom arcs at Y 716.
        /// </summary>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            int d = radius;
            Rectangle arc = new Rectangle(rect.Location, new Size(d, d));

            GraphicsPath path = new GraphicsPath();
            path.AddArc(arc, 180, 90);  // 左上

            arc.X = rect.Right - d;
            path.AddArc(arc, 270, 90);  // 右上

            arc.Y = rect.Bottom - d;
            path.AddArc(arc, 0, 90);    // 右下

            arc.X = rect.Left;
            path.AddArc(arc, 90, 90);   // 左下

            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// 启动线程 不做读卡器连接
        /// </summary>
        /// <returns></returns>
        private bool Start()
        {
            try
            {
                // Serial check, then order check, and only then the reader starts.
                if (!CheckSn()) { return false; }
                var checkResult = CheckOrder();
                if (checkResult)
                {
                    Factory.reader.Start();
                    // Scaned restarts from zero only for a different order, so stopping and
                    // restarting the same order keeps its count.
                    if (currentCode.IsNullOrEmpty() || currentCode != DeliveryModel.DeliveryOrderNumber)
                    {
                        Scaned = 0;
                    }
                    currentCode = DeliveryModel.DeliveryOrderNumber;
                }
                return checkResult;
            }
            catch (Exception ex)
            {
                // A timeout gets its own message; any other failure reports that the reader could
                // not start.
                if (ex is AggregateException && ((AggregateException)ex).InnerExceptions[0] is TimeoutException)
                {
                    FrmMessageBox.ZShow("网络请求超时", true);
                    return false;
                }
                else
                {
                    FrmMessageBox.ZShow("无法正常开启读卡器", true);
                    return false;
                }
            }            
        }
        /// <summary>
        /// 停止线程 不做读卡器断开
        /// </summary>
        private void Stop()
        {
            // Only stops reading; the ReadData hook and the connection stay in place for the next
            // Start.
            Factory.reader.Stop();
        }
        private void Reader_TagsReported(IReadMachine reader, IDictionary<string, object> report)
        {
            // Without a checked order there is nothing to key tags by, so the reader is stopped
            // and the operator is sent back to the order box.
            if (DeliveryModel == null)
            {
                reader.Stop();
                tb_order.Focus();
                return;
            }
            // Spaces are stripped from the tag code and a null code becomes empty, which then
            // fails the pattern in ReadRfid.
            var rfid = (report["Epc"]?.ToString() ?? "").Replace(" ", "");
            var antNumber = report["AntennaPortNumber"].ToDouble(0);
            ReadRfid(rfid, antNumber);
        }
        /// <summary>
        /// Runs on the UI thread each 1000 ms set in the designer.
        /// </summary>
        private void t_refreshdgv_Tick(object sender, EventArgs e)
        {
            Refresh_DataList();
        }
        private void tb_order_KeyPress(object sender, KeyPressEventArgs e)
        {
            lab_error.Text = "";//清空错误
            // Only Enter acts. With auto-start checked it toggles the session like the button
            // does; otherwise it only checks the order and resets Scaned without starting the
            // reader.
            if (e.KeyChar == '\r')
            {
                if (cb_auto.Checked)
                {
                    if (isStart)
                    {
                        isStart = false;
                        Stop();
                    } else if (Start())
                    {
                        isStart = true;
                    }
                }
                else
                {
                    CheckOrder();
                    tb_order.Focus();
                    Scaned = 0;
                }
                SetBtnColor();
            }
        }
        #endregion
    }
}
