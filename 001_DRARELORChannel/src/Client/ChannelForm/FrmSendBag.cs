/*
 * Runs an RFID channel reader for one delivery order at a time, recording bags handed over at the
 * user's site. The operator enters a delivery order; Start checks the reader serial and the order
 * with the server and only then starts the reader. Each reported tag goes through
 * Reader_TagsReported and ReadRfid, which filter it by the configured regex and a repeat cache,
 * hand it to Channel.AddToQueue and store it in the shared Data dictionary under a
 * "code_order_site" key. OnUpload removes uploaded keys from Data and marks failed ones. A
 * one-second timer rebuilds the counters from the saved RecordConfig totals plus this session's
 * counts, and closing is refused while Data still holds items.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewLife;
using NewLife.Collections;
using NewLife.Configuration;
using NewLife.Log;
using NewLife.Remoting;
using NewLife.Windows;
using NewLife.Xml;
using DRARELOR.Channel.Core.Enum;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Model;
using DRARELOR.Channel.Models;

namespace DRARELOR.Channel.Client.ChannelForm
{
    public class FrmSendBag : BaseForm
    {
        /// <summary>
        /// Operation type passed as "type" to CheckDeliveryOrder; its OptionEnum name is shown at
        /// load until CheckOrder replaces it with the order's own type.
        /// </summary>
        private const int OptType = 2;

        /// <summary>
        /// 已上传总数
        /// </summary>
        private int UpLoadTotal;

        /// <summary>
        /// 扫描总数
        /// </summary>
        private int ScanTotal;

        /// <summary>
        /// 已交件数
        /// </summary>
        private int Scaned;

        /// <summary>
        /// True while this form has the reader running; SetBtnColor and the Enter-key toggle both
        /// read it.
        /// </summary>
        private bool isStart;

        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private DrarelorButtonEx btn_process;
        private DrarelorTextBoxEx tb_order;
        private Label label5;
        private Label lab_scanman;
        private Label label3;
        private Label lab_sitename;
        private Label label1;
        private Panel panel3;
        private Label label2;
        private Label lab_linksite;
        private Label label7;
        private Label lab_total;
        private Label label9;
        private Label label8;
        private Label label6;
        private Label lblUnUpload;
        private Label lblTotaled;
        private Label lblScanned;
        private Panel panel4;
        private DataGridView dgv_table;
        private System.Windows.Forms.Timer t_refreshdgv;
        private TextBox tb_line;
        private Label label4;
        private CheckBox cb_auto;
        private DataGridViewTextBoxColumn RfidCode;
        private DataGridViewTextBoxColumn AntNumber;
        private DataGridViewTextBoxColumn DeliveryOrder;
        private DataGridViewTextBoxColumn ScanTime;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn Remark;
        private ToolTip tip_order;
        private ToolTip tip_btn;
        private Label lab_error;
        private Label lab_optcategory;
        private DrarelorTextBoxEx tb_carSign;
        private Label lb_carsign;

        /// <summary>
        /// Keys already accepted by ReadRfid; a repeat read of the same tag, order and site is
        /// dropped before the regex check until the entry expires (Expire is in seconds, so 18000
        /// is five hours).
        /// </summary>
        private readonly DictionaryCache<string, object> RepeatCache = new DictionaryCache<string, object>() { Period = 60, Expire = 18000 };

        /// <summary>
        /// Read once at construction; the key press and tag report handlers use this copy, while
        /// tb_carSign_Leave and ReadRfid read the current config on every call.
        /// </summary>
        private RegexConfig RegexCfg = XmlConfig<RegexConfig>.Current;

        /// <summary>
        /// Order number of the last successful Start; restarting on the same order keeps Scaned
        /// instead of resetting it.
        /// </summary>
        private string currentCode = "";

        public FrmSendBag(Services.IChannelService channel, Services.IServiceFactory factory) : base(channel, factory)
        {
            InitializeComponent();
        }

        private void FrmSendBag_Load(object sender, EventArgs e)
        {
            tb_order.Focus();
            dgv_table.AutoGenerateColumns = false;
            // OptType 2 is looked up by value, so this label shows the OptionEnum member with that
            // number.
            lab_optcategory.Text = Enum.GetName(typeof(OptionEnum), OptType);
            lab_sitename.Text = User.Current.SiteName;
            lab_scanman.Text = User.Current.NickName;

            var config = XmlConfig<RecordConfig>.Current;
            // The counters start from the saved totals; OnCloseing writes the label values back,
            // and Refresh_DataList adds session counts on top of the same saved base.
            lblTotaled.Text = config.SendTotal.ToString();
            lblUnUpload.Text = config.SendUnupload.ToString();

            // The reader check runs off the UI thread, so every UI change inside goes through
            // Invoke. Only a CheckReader result of 1 enables the start button; -1 and every other
            // value show a message and leave it disabled.
            Task.Run(() =>
            {
                try
                {
                    var cr = CheckReader();
                    switch (cr)
                    {
                        case -1: Invoke(new Func<DialogResult>(() => { return FrmMessageBox.ZShow("检查读卡器连接状态", true); })); break;
                        case 1: Invoke(new Func<bool>(() => btn_process.Enabled = true)); break;
                        case 0:
                        default: Invoke(new Func<DialogResult>(() => { return FrmMessageBox.ZShow("读卡器序列号未授权", true); })); break;
                    }
                }
                catch (Exception ex)
                {
                    XTrace.WriteLine("读卡器校验失败：" + ex);
                    Invoke(new Func<DialogResult>(() => { return FrmMessageBox.ZShow("读卡器校验失败", true); }));
                }
                try
                {
                    // The data callback is registered even when the check above failed;
                    // Reader_TagsReported then relies on DeliveryModel being null to refuse tags.
                    Factory.reader.ReadData = Reader_TagsReported;
                }
                catch (Exception ex)
                {
                    XTrace.WriteLine("读卡器处理事件加载失败：" + ex);
                    Invoke(new Func<DialogResult>(() => { return FrmMessageBox.ZShow("读卡器处理事件加载失败", true); }));
                }
            });

            t_refreshdgv.Start();
            var labname = lab_sitename.Text;
            // Names longer than 9 characters are cut to their first 9 plus "..."; a 12-character
            // name shows as 9 characters and "...".
            if (labname.Length > 9)
            {
                Invoke(new Func<string>(() => lab_sitename.Text = (labname.Substring(0, 9)).EnsureEnd("...")));
            }
            Invoke(new Action(() => { tip_order.SetToolTip(label5, "每批袋子交接的唯一批次码，可前往环保袋系统打印交货单。"); }));
            Invoke(new Action(() => { tip_btn.SetToolTip(btn_process, "可通过点击“开始”按钮、也可点击键盘“Enter”\r 键或者连接有线巴枪扫描交货单控制通道机开启/关闭。"); }));

            // Called once per form load, after the timer is already running.
            Channel.UploadHistory();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, panel1.Width, panel1.Height); // 添加变量定义控件的绘制范围
            using GraphicsPath path = GetRoundedRectPath(rect, 13);
            // Setting Region clips the panel to the rounded path, and this is done on every paint,
            // so the shape follows resizing. The replaced region is released.
            var old = panel1.Region;
            panel1.Region = new Region(path);
            old?.Dispose();
        }

        /// <summary>
        /// Stops a running reader before deciding, so no new tags arrive while Data is checked.
        /// </summary>
        public override bool OnCloseing()
        {
            if (isStart)
            {
                isStart = false;
                Stop();
                SetBtnColor();
            }

            // The form may close only when no scanned item is still waiting in Data. A refused close
            // saves nothing: the labels are the saved base plus this session's counts, and the form
            // keeps adding those counts to the base.
            if (Data.Count != 0) return false;

            var config = XmlConfig<RecordConfig>.Current;
            config.SendTotal = lblTotaled.Text.ToInt(0);
            config.SendUnupload = lblUnUpload.Text.ToInt(0);
            config.Save();
            return Data.Count == 0;
        }

        /// <summary>
        /// Start's result becomes isStart, so a failed serial or order check leaves the button
        /// showing 开始. The scan-error callback is registered before each start from this button.
        /// </summary>
        private void btn_process_Click(object sender, EventArgs e)
        {
            if (!isStart)
            {
                Factory.SetScanError(OnScanError);
                isStart = Start();
            }
            else
            {
                Stop();
                isStart = false;
            }
            SetBtnColor();
            // Moves focus away from tb_order, which SetBtnColor disables while the reader runs.
            panel1.Focus();
        }

        /// <summary>
        /// Enter comes from the keyboard or a wired scanner. With 校验自启动 ticked it toggles the
        /// reader, and Start validates the order; otherwise it only validates the order and resets
        /// the per-order count.
        /// </summary>
        private void tb_order_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (cb_auto.Checked)
                {
                    if (isStart)
                    {
                        isStart = false;
                        Stop();
                    }
                    else
                    {
                        isStart = Start();
                    }
                }
                else
                {
                    CheckOrder();
                    // Scaned is reset whatever CheckOrder returned.
                    Scaned = 0;
                }
                SetBtnColor();
            }
        }

        /// <summary>
        /// Enter validates the car sign. An empty value keeps focus in the box; a value failing
        /// NewCarSignRegex is cleared first. A valid value moves focus on to cb_auto.
        /// </summary>
        private void tb_carSign_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                var carSign = tb_carSign.Text.Trim();
                if (string.IsNullOrEmpty(carSign))
                {
                    FrmMessageBox.ZShow("车签号为空，请重新输入", true);
                    tb_carSign.Focus();
                    return;
                }
                else if (!Regex.Match(carSign, RegexCfg.NewCarSignRegex).Success)
                {
                    FrmMessageBox.ZShow("车签不符合正则，请重新输入", true);
                    tb_carSign.Text = "";
                    tb_carSign.Focus();
                    return;
                }
                cb_auto.Focus();
            }
        }

        /// <summary>
        /// 车签输入框：验证输入值非空情况
        /// Mono raises Leave twice for one click and again each time the main window is activated, as when
        /// the message box closes; check once the focus has settled, and only when it has left 车签.
        /// </summary>
        private void tb_carSign_Leave(object sender, EventArgs e) => BeginInvoke(new Action(() =>
        {
            if (tb_carSign.Focused) return;
            var config = XmlConfig<RegexConfig>.Current;
            var carSign = tb_carSign.Text.Trim();
            if (string.IsNullOrEmpty(carSign))
            {
                FrmMessageBox.ZShow("车签号为空，请重新输入", true);
                tb_carSign.Focus();
                return;
            }
            else if (!Regex.Match(carSign, config.NewCarSignRegex).Success)
            {
                FrmMessageBox.ZShow("车签不符合正则，请重新输入", true);
                tb_carSign.Text = "";
                tb_carSign.Focus();
            }
        }));

        private void tb_rfid_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Factory.CurrentSerialNum = "22486001";
                var dic = new System.Collections.Generic.Dictionary<string, object>();
                dic.Add("AntennaPortNumber", 1000);
                Reader_TagsReported(null, dic);
            }
        }

        /// <summary>
        /// 数据集合添加数据
        /// </summary>
        private void dgv_AddDataList(ChannelModel model)
        {
            // The key joins tag, order and site, for example "E200", "D1" and "S9" give
            // "E200_D1_S9"; ReadRfid builds the same shape for its checks.
            var code = $"{model.RfidCode}_{model.DeliveryOrder}_{model.ScanSiteCode}";
            // A repeat of an existing key only refreshes scanner, site, time and antenna in place
            // and is not counted again; only new keys raise ScanTotal and Scaned.
            if (Data.TryGetValue(code, out var md))
            {
                md.ScanManCode = model.ScanManCode;
                md.ScanSiteCode = model.ScanSiteCode;
                md.ScanTime = model.ScanTime;
                md.AntNumber = model.AntNumber;
            }
            else
            {
                Data.TryAdd(code, model);
                Interlocked.Increment(ref ScanTotal);
                Interlocked.Increment(ref Scaned);
            }

            // Runs on a background task, so the newest 100 by ScanTime are listed and bound on the
            // UI thread through Invoke.
            var list = Data.Values.OrderByDescending(d => d.ScanTime).Take(100);
            Invoke(new Func<object>(() => dgv_table.DataSource = list.ToList()));
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        private void Refresh_DataList()
        {
            var record = XmlConfig<RecordConfig>.Current;
            var deliveryOrder = tb_order.Text.Trim();
            // Keeps ScanTotal - UpLoadTotal from going negative. Example: saved SendTotal 120,
            // SendUnupload 3, ScanTotal 10, UpLoadTotal 7 show 未传 6 and 总数 130.
            if (ScanTotal < UpLoadTotal) { UpLoadTotal = ScanTotal;  }
            Invoke(new Func<string>(() => lblScanned.Text = Scaned + ""));
            Invoke(new Func<string>(() => lblUnUpload.Text = (record.SendUnupload + ScanTotal - UpLoadTotal) + ""));
            Invoke(new Func<string>(() => lblTotaled.Text = (record.SendTotal + ScanTotal) + ""));

            // The same two figures are passed to Channel.AddRecordList on a background task on
            // every timer tick.
            var recordModel = new RecordModel
            {
                Type="Send",
                Total = (record.SendTotal + ScanTotal),
                Unupload = (record.SendUnupload + ScanTotal - UpLoadTotal),
            };
            Task.Run(() => Channel.AddRecordList(recordModel));

            // Rebinds the grid at most once per 400 ms, listing the newest 50 items.
            if ((DateTime.Now - RefreshTimeExpire).TotalMilliseconds > 400)
            {
                RefreshTimeExpire = DateTime.Now;
                var list = Data.Values.OrderByDescending(d => d.ScanTime).Take(50);
                Invoke(new Func<Object>(() => dgv_table.DataSource = list.ToList()));
            }
        }

        public override void OnUpload(IDictionary<string, string> error, System.Collections.Generic.IList<string> success)
        {
            // A success key counts toward UpLoadTotal only if it was still in Data, so a key
            // reported twice counts once.
            foreach (var item in success)
            {
                if (Data.TryRemove(item, out _))
                {
                    Interlocked.Increment(ref UpLoadTotal);
                }
            }

            // Failed items stay in Data, marked Exception with the server message as Remark, so
            // they remain in the grid and still block closing.
            foreach (var item in error)
            {
                Data.TryGetValue(item.Key, out var m);
                if (m != null)
                {
                    m.Remark = item.Value ?? "";
                    m.Status = UploadStatusEnum.Exception;
                }
            }
        }

        public override void OnScanError(object obj)
        {
            var msg = "扫描过程异常：" + obj?.ToString();
            // Skips the Invoke when the label already shows the same message; a null argument
            // yields just the prefix.
            if (msg.Trim() != (lab_error.Text ?? "").Trim())
            {
                Invoke(new Func<string>(() => lab_error.Text = msg));
            }
        }

        private void SetBtnColor()
        {
            if (isStart)
            {
                btn_process.Text = "停止";
                btn_process.HoverBackColor = Color.Red;
                btn_process.PressBackColor = Color.FromArgb(255, 128, 128);
                btn_process.EnterBackColor = Color.Red;
                // The order box is locked while scanning, so the order cannot change under a
                // running reader.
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
        /// 验证序列号
        /// </summary>
        private bool CheckSn()
        {
            var sn = Factory.CurrentSerialNum;
            // Needs a serial number and a connected reader before any server call.
            if (sn.IsNullOrEmpty() || Factory.reader == null || !Factory.reader.IsConnected)
            {
                FrmMessageBox.ZShow("请检查读卡器设备连接是否正常", true);
                return false;
            }

            // The server check always runs first and blocks the calling thread on .Result.
            var dic = Task.Run(() => DBServer.VaildSN(sn, User.Current.NickName, User.Current.UserCode, User.Current.SiteCode)).Result;
            // When Factory.LegalSN has entries, membership alone decides and the server answer is
            // not used. Otherwise the server's "result" decides only if
            // Factory.VaildSerianNumber() fails; a missing "result" converts to false and rejects
            // the serial.
            if (Factory.LegalSN.Count > 0)//网络验证通过，剔除SN号判断不合法
            {
                if (!Factory.LegalSN.Contains(sn))
                {
                    FrmMessageBox.ZShow("检查连接读卡器序列号未授权，请加钉钉群反馈，紧急情况请拨打电话010-55550100-1", true);
                    return false;
                }
            }
            else if (!Factory.VaildSerianNumber())
            {
                dic.TryGetValue("result", out var result);
                var b = result.ToBoolean(false);
                if (!b)
                {
                    FrmMessageBox.ZShow("检查连接读卡器序列号未授权，请加钉钉群反馈，紧急情况请拨打电话010-55550100-1", true);
                    return false;
                }
            }
            return true;
        }

        private bool CheckOrder()
        {
            var deliveryOrder = tb_order.Text?.Trim();
            var scanSite = User.Current.SiteCode;
            if (deliveryOrder.IsNullOrEmpty())
            {
                FrmMessageBox.ZShow("交货单不能为空", true);
                return false;
            }
            try
            {
                // Blocking server check with order, site and OptType; a reply with no order number
                // counts as a failure, and on failure DeliveryModel keeps the returned value,
                // which may be null.
                DeliveryModel = Task.Run(() => DBServer.CheckDeliveryOrder(new { deliveryOrder, scanSite, type = OptType })).Result;
                if (DeliveryModel == null || DeliveryModel.DeliveryOrderNumber.IsNullOrEmpty())
                {
                    FrmMessageBox.ZShow("交货单校验失败", true);
                    tb_order.Focus();
                    return false;
                }
                //判断交货单下是否有可写入托盘号的扫描区域
                if (DeliveryModel.FlagTrayNoBlank)
                {
                    tb_carSign.Visible = true;
                    lb_carsign.Visible = true;
                    tb_carSign.Focus();
                }
                else
                {
                    tb_carSign.Visible = false;
                    lb_carsign.Visible = false;
                }

                // ReadRfid copies LinkSiteCode into each model's NextSiteCode, so the order's
                // destination becomes the next site.
                DeliveryModel.LinkSiteCode = DeliveryModel.DestinationCode;

                lab_linksite.Text = DeliveryModel.DestinationName;
                lab_total.Text = DeliveryModel.Num.ToString();
                lab_optcategory.Text = ((OptionEnum)DeliveryModel.Type).ToString() ?? "";
                if (lab_linksite.Text.Length > 9)
                {
                    Invoke(new Func<string>(() => lab_linksite.Text = lab_linksite.Text.Substring(0, 9).EnsureEnd("...")));
                }
                Invoke(new Func<string>(() => lblScanned.Text = 0 + ""));
                return true;
            }
            catch (Exception ex)
            {
                // .Result wraps failures in AggregateException. An ApiException with code 601 is
                // looked for one level below the first inner exception, a timeout at the first
                // inner exception; anything else gets the generic network message.
                if (ex is AggregateException agr)
                {
                    if (agr.InnerExceptions[0].InnerException is ApiException ex1 && ex1.Code == 601)
                    {
                        XTrace.WriteLine("交货单验证：" + ex1.Message);
                        FrmMessageBox.ZShow("交货单验证失败", true);
                        return false;
                    }
                    else if (agr.InnerExceptions[0] is TimeoutException)
                    {
                        FrmMessageBox.ZShow("网络请求超时", true);
                        return false;
                    }
                }
                XTrace.WriteLine(deliveryOrder + ":" + ex.Message);
                FrmMessageBox.ZShow("网络异常,交货单验证失败", true);
                return false;
            }

        }

        /// <summary>
        /// The caller owns the returned path; panel1_Paint disposes it.
        /// </summary>
        public GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The radius argument is used as the arc diameter, so 13 gives corner arcs drawn in
            // 13×13 squares, a radius of 6.5.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));//按照矩形的大小，构造一个直径大小的矩形
            GraphicsPath path = new GraphicsPath();

            //左上角
            path.AddArc(arcRect, 180, 90);
            //右上角
            arcRect.X = rect.Right - diameter;//把矩形定位到右上角
            path.AddArc(arcRect, 270, 90);
            //右下角
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            //左下角
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            path.CloseFigure();//关闭该图形，如果是折线图形，那么会将起点和终点连接起来
            return path;
        }

        /// <summary>
        /// 启动扫描
        /// </summary>
        private bool Start()
        {
            // The serial is checked before the order, and the reader starts only when both pass.
            try
            {
                //判断序列号是否通过
                if (!CheckSn()) { return false; }
                var b = CheckOrder();
                if (b)
                {
                    Factory.reader.Start();
                    //接着扫
                    if (currentCode.IsNullOrEmpty() || currentCode != DeliveryModel.DeliveryOrderNumber)
                    {
                        Scaned = 0;
                    }
                    currentCode = DeliveryModel.DeliveryOrderNumber;
                }
                return b;
            }
            catch (Exception ex)
            {

                // CheckOrder handles its own exceptions, so a timeout here comes from CheckSn's
                // blocking call; every other exception gets the reader message.
                if (ex is AggregateException agr && agr.InnerExceptions[0] is TimeoutException)
                {
                    FrmMessageBox.ZShow("网络请求超时", true);
                }
                else
                {
                    FrmMessageBox.ZShow("无法正常开启读卡器", true);
                }
                return false;
            }
        }

        private void Stop()
        {
            Factory.reader.Stop();
        }

        #region 处理事件

        private void Reader_TagsReported(IReadMachine reader, IDictionary<string, object> report)
        {
            // No validated order: the reader is stopped and the operator sent back to the order
            // box.
            if (DeliveryModel == null) //校验验证未通过
            {
                reader.Stop();
                Invoke(new Func<bool>(() => tb_order.Focus()));
                return;
            }

            var tray = tb_carSign.Text;
            if (DeliveryModel.FlagTrayNoBlank)//如果出现扫描区域要求写入托盘号则必须填写托盘号
            {
                // Tags are dropped without a message while a required tray number is empty or
                // fails NewCarSignRegex.
                if (tray.IsNullOrEmpty() || !Regex.Match(tray, RegexCfg.NewCarSignRegex).Success) { return; }
            }

            // Spaces are stripped from the EPC, so "E2 00 1A" becomes "E2001A" before matching and
            // keying.
            string code = (report["Epc"]?.ToString() ?? "").Replace(" ", "");
            var antNumber = report["AntennaPortNumber"].ToDouble();
            ReadRfid(code, antNumber);
        }

        public override void ReadRfid(string code, double antNumber)
        {
            var config = XmlConfig<RegexConfig>.Current;
            // Same "code_order_site" shape as the Data key, so cache, Data and upload results all
            // refer to one entry per tag, order and site.
            var signCode = code + "_" + DeliveryModel.DeliveryOrderNumber + "_" + User.Current.SiteCode;
            if (RepeatCache.ContainsKey(signCode))
            {
                return;
            }
            if (Regex.IsMatch(code, config.Regex))
            {
                var model = new ChannelModel
                {
                    NextSiteCode = DeliveryModel.LinkSiteCode,
                    NType = DeliveryModel.Type,
                    SerialNum = Factory.CurrentSerialNum,
                    DeliveryOrder = DeliveryModel.DeliveryOrderNumber,
                    RfidCode = code,
                    RfidExceptionTypeId = -1,
                    Status = UploadStatusEnum.None,
                    AntNumber = antNumber,
                    TrayNo = tb_carSign.Text.Trim(),
                    ScanManCode = User.Current.UserCode,
                    ScanSiteCode = User.Current.SiteCode,
                    ScanTime = DateTime.Now
                };
                // A key still in Data, for example one whose cache entry expired before upload, is
                // neither queued again nor re-cached.
                if (!Data.ContainsKey(signCode))
                {
                    // Queueing and the grid update run as separate tasks with no ordering between
                    // them.
                    Task.Run(() => Channel.AddToQueue(model));
                    Task.Run(() => dgv_AddDataList(model));
                    RepeatCache.TryAdd(signCode, 1, false, out _);//添加缓存
                }
            }
            else
            {
                XTrace.WriteLine($"【{code}】未通过校验！");
            }
        }

        #endregion

        /// <summary>
        /// The designer sets a 1000 ms interval; the tick runs on the UI thread.
        /// </summary>
        private void t_refreshdgv_Tick(object sender, EventArgs e)
        {
            Refresh_DataList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout only. tb_carSign and its label start hidden until CheckOrder finds an order that
        /// needs a tray number, btn_process starts disabled until the load check enables it, and
        /// tb_line is drawn as a grey separator.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            panel1 = new Panel();
            panel4 = new Panel();
            dgv_table = new DataGridView();
            RfidCode = new DataGridViewTextBoxColumn();
            AntNumber = new DataGridViewTextBoxColumn();
            DeliveryOrder = new DataGridViewTextBoxColumn();
            ScanTime = new DataGridViewTextBoxColumn();
            Status = new DataGridViewTextBoxColumn();
            Remark = new DataGridViewTextBoxColumn();
            panel3 = new Panel();
            lab_error = new Label();
            tb_line = new TextBox();
            lblUnUpload = new Label();
            lblTotaled = new Label();
            lblScanned = new Label();
            lab_total = new Label();
            lab_linksite = new Label();
            label9 = new Label();
            label8 = new Label();
            label6 = new Label();
            label7 = new Label();
            label2 = new Label();
            panel2 = new Panel();
            tb_carSign = new DrarelorTextBoxEx();
            lb_carsign = new Label();
            lab_optcategory = new Label();
            cb_auto = new CheckBox();
            label4 = new Label();
            btn_process = new DrarelorButtonEx();
            tb_order = new DrarelorTextBoxEx();
            label5 = new Label();
            lab_scanman = new Label();
            label3 = new Label();
            lab_sitename = new Label();
            label1 = new Label();
            t_refreshdgv = new System.Windows.Forms.Timer(components);
            tip_order = new ToolTip(components);
            tip_btn = new ToolTip(components);
            panel1.SuspendLayout();
            panel4.SuspendLayout();
            ((ISupportInitialize)dgv_table).BeginInit();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BackColor = Color.White;
            panel1.Controls.Add(panel4);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Location = new Point(10, -5);
            panel1.Margin = new Padding(4, 5, 4, 5);
            panel1.Name = "panel1";
            panel1.Size = new Size(1350, 727);
            panel1.TabIndex = 0;
            panel1.Paint += panel1_Paint;
            // 
            // panel4
            // 
            panel4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel4.Controls.Add(dgv_table);
            panel4.Location = new Point(20, 178);
            panel4.Name = "panel4";
            panel4.Size = new Size(1323, 594);
            panel4.TabIndex = 6;
            // 
            // dgv_table
            // 
            dgv_table.AllowUserToAddRows = false;
            dgv_table.AllowUserToDeleteRows = false;
            dgv_table.AllowUserToResizeColumns = false;
            dgv_table.AllowUserToResizeRows = false;
            dgv_table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_table.BackgroundColor = Color.White;
            dgv_table.BorderStyle = BorderStyle.None;
            dgv_table.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dgv_table.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle.BackColor = Color.FromArgb(249, 249, 251);
            dataGridViewCellStyle.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            dgv_table.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            dgv_table.ColumnHeadersHeight = 40;
            dgv_table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_table.Columns.AddRange(new DataGridViewColumn[] { RfidCode, AntNumber, DeliveryOrder, ScanTime, Status, Remark });
            dgv_table.Dock = DockStyle.Fill;
            dgv_table.EnableHeadersVisualStyles = false;
            dgv_table.GridColor = SystemColors.ControlLight;
            dgv_table.Location = new Point(0, 0);
            dgv_table.Name = "dgv_table";
            dgv_table.ReadOnly = true;
            dgv_table.RowHeadersVisible = false;
            dgv_table.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv_table.RowTemplate.Height = 23;
            dgv_table.ScrollBars = ScrollBars.Vertical;
            dgv_table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_table.Size = new Size(1323, 594);
            dgv_table.TabIndex = 0;
            // 
            // RfidCode
            // 
            RfidCode.DataPropertyName = "RfidCode";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            RfidCode.DefaultCellStyle = dataGridViewCellStyle2;
            RfidCode.HeaderText = "RFID编号";
            RfidCode.MinimumWidth = 8;
            RfidCode.Name = "RfidCode";
            RfidCode.ReadOnly = true;
            RfidCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AntNumber
            // 
            AntNumber.DataPropertyName = "AntNumber";
            AntNumber.HeaderText = "天线";
            AntNumber.MinimumWidth = 8;
            AntNumber.Name = "AntNumber";
            AntNumber.ReadOnly = true;
            AntNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DeliveryOrder
            // 
            DeliveryOrder.DataPropertyName = "DeliveryOrder";
            DeliveryOrder.HeaderText = "交货单";
            DeliveryOrder.MinimumWidth = 8;
            DeliveryOrder.Name = "DeliveryOrder";
            DeliveryOrder.ReadOnly = true;
            DeliveryOrder.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ScanTime
            // 
            ScanTime.DataPropertyName = "ScanTime";
            ScanTime.HeaderText = "扫描时间";
            ScanTime.MinimumWidth = 8;
            ScanTime.Name = "ScanTime";
            ScanTime.ReadOnly = true;
            ScanTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Status
            // 
            Status.DataPropertyName = "Status";
            Status.HeaderText = "上传状态";
            Status.MinimumWidth = 8;
            Status.Name = "Status";
            Status.ReadOnly = true;
            Status.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Remark
            // 
            Remark.DataPropertyName = "Remark";
            Remark.HeaderText = "备注";
            Remark.MinimumWidth = 8;
            Remark.Name = "Remark";
            Remark.ReadOnly = true;
            Remark.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel3
            // 
            panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel3.Controls.Add(lab_error);
            panel3.Controls.Add(tb_line);
            panel3.Controls.Add(lblUnUpload);
            panel3.Controls.Add(lblTotaled);
            panel3.Controls.Add(lblScanned);
            panel3.Controls.Add(lab_total);
            panel3.Controls.Add(lab_linksite);
            panel3.Controls.Add(label9);
            panel3.Controls.Add(label8);
            panel3.Controls.Add(label6);
            panel3.Controls.Add(label7);
            panel3.Controls.Add(label2);
            panel3.Location = new Point(20, 10);
            panel3.Name = "panel3";
            panel3.Size = new Size(1323, 47);
            panel3.TabIndex = 5;
            // 
            // lab_error
            // 
            lab_error.AutoSize = true;
            lab_error.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, 134);
            lab_error.ForeColor = Color.Red;
            lab_error.Location = new Point(319, 9);
            lab_error.Name = "lab_error";
            lab_error.Size = new Size(0, 22);
            lab_error.TabIndex = 11;
            // 
            // tb_line
            // 
            tb_line.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tb_line.BackColor = Color.FromArgb(238, 238, 238);
            tb_line.BorderStyle = BorderStyle.None;
            tb_line.ForeColor = Color.FromArgb(238, 238, 238);
            tb_line.Location = new Point(0, 49);
            tb_line.Multiline = true;
            tb_line.Name = "tb_line";
            tb_line.Size = new Size(1323, 15);
            tb_line.TabIndex = 10;
            // 
            // lblUnUpload
            // 
            lblUnUpload.AutoSize = true;
            lblUnUpload.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lblUnUpload.ForeColor = Color.FromArgb(255, 93, 93);
            lblUnUpload.Location = new Point(665, 13);
            lblUnUpload.Name = "lblUnUpload";
            lblUnUpload.Size = new Size(23, 25);
            lblUnUpload.TabIndex = 3;
            lblUnUpload.Text = "0";
            // 
            // lblTotaled
            // 
            lblTotaled.AutoSize = true;
            lblTotaled.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lblTotaled.ForeColor = Color.FromArgb(42, 144, 255);
            lblTotaled.Location = new Point(818, 13);
            lblTotaled.Name = "lblTotaled";
            lblTotaled.Size = new Size(23, 25);
            lblTotaled.TabIndex = 3;
            lblTotaled.Text = "0";
            // 
            // lblScanned
            // 
            lblScanned.AutoSize = true;
            lblScanned.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lblScanned.ForeColor = Color.FromArgb(0, 192, 0);
            lblScanned.Location = new Point(511, 13);
            lblScanned.Name = "lblScanned";
            lblScanned.Size = new Size(23, 25);
            lblScanned.TabIndex = 3;
            lblScanned.Text = "0";
            // 
            // lab_total
            // 
            lab_total.AutoSize = true;
            lab_total.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            lab_total.ForeColor = Color.FromArgb(64, 64, 64);
            lab_total.Location = new Point(364, 14);
            lab_total.Name = "lab_total";
            lab_total.Size = new Size(23, 25);
            lab_total.TabIndex = 2;
            lab_total.Text = "0";
            // 
            // lab_linksite
            // 
            lab_linksite.AutoSize = true;
            lab_linksite.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, 134);
            lab_linksite.ForeColor = Color.Black;
            lab_linksite.Location = new Point(80, 16);
            lab_linksite.Name = "lab_linksite";
            lab_linksite.Size = new Size(58, 22);
            lab_linksite.TabIndex = 1;
            lab_linksite.Text = "未设置";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label9.ForeColor = Color.FromArgb(255, 93, 93);
            label9.Location = new Point(601, 15);
            label9.Name = "label9";
            label9.Size = new Size(58, 21);
            label9.TabIndex = 0;
            label9.Text = "未传：";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label8.ForeColor = Color.FromArgb(42, 144, 255);
            label8.Location = new Point(754, 15);
            label8.Name = "label8";
            label8.Size = new Size(58, 21);
            label8.TabIndex = 0;
            label8.Text = "总数：";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label6.ForeColor = Color.FromArgb(0, 192, 0);
            label6.Location = new Point(448, 15);
            label6.Name = "label6";
            label6.Size = new Size(58, 21);
            label6.TabIndex = 0;
            label6.Text = "已扫：";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label7.Location = new Point(285, 15);
            label7.Name = "label7";
            label7.Size = new Size(74, 21);
            label7.TabIndex = 0;
            label7.Text = "交货量：";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label2.Location = new Point(20, 15);
            label2.Name = "label2";
            label2.Size = new Size(74, 21);
            label2.TabIndex = 0;
            label2.Text = "下一站：";
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel2.Controls.Add(tb_carSign);
            panel2.Controls.Add(lb_carsign);
            panel2.Controls.Add(lab_optcategory);
            panel2.Controls.Add(cb_auto);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(btn_process);
            panel2.Controls.Add(tb_order);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(lab_scanman);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(lab_sitename);
            panel2.Controls.Add(label1);
            panel2.Location = new Point(20, 59);
            panel2.Name = "panel2";
            panel2.Size = new Size(1320, 119);
            panel2.TabIndex = 4;
            // 
            // tb_carSign
            // 
            tb_carSign.BorderColor = Color.FromArgb(153, 153, 153);
            tb_carSign.BorderStyle = BorderStyle.FixedSingle;
            tb_carSign.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            tb_carSign.HotColor = Color.FromArgb(56, 125, 255);
            tb_carSign.Location = new Point(645, 22);
            tb_carSign.Name = "tb_carSign";
            tb_carSign.Size = new Size(147, 29);
            tb_carSign.TabIndex = 23;
            tb_carSign.Visible = false;
            tb_carSign.KeyPress += tb_carSign_KeyPress;
            tb_carSign.Leave += tb_carSign_Leave;
            // 
            // lb_carsign
            // 
            lb_carsign.AutoSize = true;
            lb_carsign.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            lb_carsign.Location = new Point(591, 26);
            lb_carsign.Name = "lb_carsign";
            lb_carsign.Size = new Size(58, 21);
            lb_carsign.TabIndex = 22;
            lb_carsign.Text = "车签：";
            lb_carsign.Visible = false;
            // 
            // lab_optcategory
            // 
            lab_optcategory.AutoSize = true;
            lab_optcategory.Font = new Font("微软雅黑", 12F);
            lab_optcategory.ForeColor = Color.FromArgb(153, 153, 153);
            lab_optcategory.Location = new Point(361, 76);
            lab_optcategory.Name = "lab_optcategory";
            lab_optcategory.Size = new Size(58, 21);
            lab_optcategory.TabIndex = 21;
            lab_optcategory.Text = "未设置";
            // 
            // cb_auto
            // 
            cb_auto.AutoSize = true;
            cb_auto.Location = new Point(822, 25);
            cb_auto.Name = "cb_auto";
            cb_auto.Size = new Size(98, 24);
            cb_auto.TabIndex = 20;
            cb_auto.Text = "校验自启动";
            cb_auto.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label4.Location = new Point(269, 76);
            label4.Name = "label4";
            label4.Size = new Size(90, 21);
            label4.TabIndex = 10;
            label4.Text = "操作类型：";
            // 
            // btn_process
            // 
            btn_process.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_process.BorderColor = Color.Black;
            btn_process.BorderWidth = 3;
            btn_process.Enabled = false;
            btn_process.EnterBackColor = Color.FromArgb(42, 144, 255);
            btn_process.EnterForeColor = Color.White;
            btn_process.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            btn_process.FlatAppearance.BorderSize = 0;
            btn_process.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btn_process.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btn_process.FlatStyle = FlatStyle.Flat;
            btn_process.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold, GraphicsUnit.Point, 134);
            btn_process.HoverBackColor = Color.FromArgb(42, 144, 255);
            btn_process.HoverForeColor = Color.White;
            btn_process.IsBorderSolid = false;
            btn_process.Location = new Point(1159, 67);
            btn_process.Name = "btn_process";
            btn_process.PressBackColor = Color.LightBlue;
            btn_process.PressForeColor = Color.White;
            btn_process.Radius = 10;
            btn_process.Size = new Size(100, 40);
            btn_process.TabIndex = 9;
            btn_process.Text = "开始";
            btn_process.UseVisualStyleBackColor = true;
            btn_process.Click += btn_process_Click;
            // 
            // tb_order
            // 
            tb_order.BorderColor = Color.FromArgb(153, 153, 153);
            tb_order.BorderStyle = BorderStyle.FixedSingle;
            tb_order.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            tb_order.HotColor = Color.FromArgb(56, 125, 255);
            tb_order.Location = new Point(361, 22);
            tb_order.Name = "tb_order";
            tb_order.Size = new Size(200, 29);
            tb_order.TabIndex = 8;
            tb_order.KeyPress += tb_order_KeyPress;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label5.Location = new Point(285, 26);
            label5.Name = "label5";
            label5.Size = new Size(74, 21);
            label5.TabIndex = 3;
            label5.Text = "交货单：";
            // 
            // lab_scanman
            // 
            lab_scanman.AutoSize = true;
            lab_scanman.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            lab_scanman.ForeColor = Color.FromArgb(153, 153, 153);
            lab_scanman.Location = new Point(91, 76);
            lab_scanman.Name = "lab_scanman";
            lab_scanman.Size = new Size(58, 21);
            lab_scanman.TabIndex = 4;
            lab_scanman.Text = "未设置";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label3.Location = new Point(20, 76);
            label3.Name = "label3";
            label3.Size = new Size(74, 21);
            label3.TabIndex = 5;
            label3.Text = "扫描人：";
            // 
            // lab_sitename
            // 
            lab_sitename.AutoSize = true;
            lab_sitename.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            lab_sitename.ForeColor = Color.FromArgb(153, 153, 153);
            lab_sitename.Location = new Point(91, 26);
            lab_sitename.Name = "lab_sitename";
            lab_sitename.Size = new Size(58, 21);
            lab_sitename.TabIndex = 6;
            lab_sitename.Text = "未设置";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label1.Location = new Point(4, 26);
            label1.Name = "label1";
            label1.Size = new Size(90, 21);
            label1.TabIndex = 7;
            label1.Text = "扫描网点：";
            // 
            // t_refreshdgv
            // 
            t_refreshdgv.Enabled = true;
            t_refreshdgv.Interval = 1000;
            t_refreshdgv.Tick += t_refreshdgv_Tick;
            // 
            // tip_order
            // 
            tip_order.IsBalloon = true;
            tip_order.ShowAlways = true;
            // 
            // tip_btn
            // 
            tip_btn.IsBalloon = true;
            tip_btn.ShowAlways = true;
            // 
            // FrmSendBag
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(1284, 724);
            ControlBox = false;
            Controls.Add(panel1);
            Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmSendBag";
            Text = " ";
            Load += FrmSendBag_Load;
            panel1.ResumeLayout(false);
            panel4.ResumeLayout(false);
            ((ISupportInitialize)dgv_table).EndInit();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);

        }
    }
}
