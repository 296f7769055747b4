/*
 * Shows and edits the reader settings kept in XmlConfig<ReaderConfig>.Current. On load, InitData
 * fills the three combo boxes with label/enum pairs, and LoadConfig then copies the stored
 * settings into the controls. Save checks the address, disconnects the reader, keeps power and
 * sensitivity inside per-model ranges, and saves. ReloadConfig then either builds a new reader
 * object or updates the current one, and reconnects. Reset writes defaults and refreshes the
 * controls without reconnecting, and panel1's paint handler clips the panel to a rounded outline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Impinj.OctaneSdk;
using NewLife;
using NewLife.Log;
using NewLife.Xml;
using DRARELOR.Channel.Client.Common;
using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Reader;
using DRARELOR.Channel.Core.Setting;

namespace DRARELOR.Channel.Client.ChannelForm
{
    public class FrmConfigure : BaseForm
    {
        /// <summary>
        /// Owns the two tooltips created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private ComboBox cb_readernum;
        private Label label4;
        private DrarelorButtonEx btn_reset;
        private DrarelorButtonEx btn_save;
        private ComboBox cb_searchModel;
        private ComboBox cb_readerMode;
        private DrarelorTextBoxEx tb_Rx;
        private DrarelorTextBoxEx tb_Antennas;
        private DrarelorTextBoxEx tb_Power;
        private DrarelorTextBoxEx tb_IP;
        private Label label17;
        private Label lab_Framware;
        private Label label9;
        private Label label16;
        private Label lab_sn;
        private Label label8;
        private Label label15;
        private Label label3;
        private Label label14;
        private Label lab_modelnum;
        private Label label13;
        private Label label2;
        private Label label12;
        private Label lab_modelname;
        private Label label11;
        private Label label1;
        private Label label5;
        private DrarelorCheckBoxEx check_bee;
        private ToolTip tip_power;
        private ToolTip tip_rx;

        /// <summary>
        /// InitializeComponent wires Load, Paint and both button clicks; the controls are filled
        /// later, in FrmConfigure_Load.
        /// </summary>
        public FrmConfigure(IChannelService channel, IServiceFactory factory) : base(channel, factory)
        {
            InitializeComponent();
        }

        private void FrmConfigure_Load(object sender, EventArgs e)
        {
            // This must run before LoadConfig, which can only select combo items that InitData has
            // already added.
            InitData();

            tip_power.SetToolTip(label17, "通道机功率强度，功率越大越容易读取到袋子，同时也更容易串读到其他批次的袋子，可前往设置页面配置。");
            tip_rx.SetToolTip(label12, "环保袋信号强度，数值越低越容易读取，同时也更容易串读到其他批次的袋子，可前往设置页面配置。");

            LoadConfig();
        }

        private void btn_reset_Click(object sender, EventArgs e)
        {
            // Any result other than OK leaves the stored settings untouched.
            if (FrmMessageBox.ZShow("确认重置?", false) != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The same Current instance is read by LoadConfig and btn_save_Click, so edits
                // made here are what Save writes.
                var set = XmlConfig<ReaderConfig>.Current;

                // 功率，分不同的机型  r2000  1-30   r420 10-32.5 ；
                // 重置时选择值到默认高值
                switch (set.ReaderCategory)
                {
                    // The defaults, 28 for R2000 and 30 for R420 or any other category, lie inside
                    // the ranges that btn_save_Click enforces.
                    case ReaderMachineCatgory.R2000:
                        set.Power = 28;
                        break;
                    case ReaderMachineCatgory.R420:
                    default:
                        set.Power = 30;
                        break;
                }

                // -45 is also the value btn_save_Click substitutes for an out-of-range
                // sensitivity.
                set.RxSensitivity = -45;
                set.ReadModel = (int)ReaderMode.AutoSetDenseReaderDeepScan;
                set.SearchModel = (int)SearchMode.SingleTarget;
                set.Save();

                // Only the controls are refreshed; the reader connection is not touched here.
                LoadConfig();
                FrmMessageBox.ZShow("重置配置成功!", true);
            }
            catch (Exception ex)
            {
                XTrace.WriteLine("重置配置失败：" + ex);

                FrmMessageBox.ZShow("重置配置失败!", true);
            }
        }


        /// <summary>
        /// The order of steps is: check the address, disconnect, parse, limit the values, save,
        /// show the final values, then reconnect through ReloadConfig.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            // An invalid address returns before the reader is disconnected, so it keeps reading.
            if (!isIp(tb_IP.Text.Trim()))
            {
                FrmMessageBox.ZShow("Ip地址错误，请重新输入!", true);
                return;
            }

            // 在更改配置期间断开读写
            Factory.reader?.Disconnect();

            try
            {
                // 天线
                var arrString = (tb_Antennas.Text ?? "").Trim();
                // tb_Antennas is read-only in the designer, so this list normally repeats the
                // stored value.
                var arrInt = arrString.SplitAsInt(",").ToList();

                // 功率
                double power = tb_Power.Text.ToDouble();

                double rx = tb_Rx.Text.ToDouble();


                var set = XmlConfig<ReaderConfig>.Current;

                // 是否开启蜂鸣器
                set.IsBee = check_bee.Checked;

                // ip及其端口
                string ip = tb_IP.Text?.Trim() ?? "";
                set.IPAddr = ip;
                
                // 天线
                set.Antennas = arrInt.Join();
                // RX敏感度 -30到-70
                rx = rx > -30 ? -45 : rx < -70 ? -45 : rx;
                set.RxSensitivity = rx;
                // 读取模式
                int selectedKey = (int)((KeyValuePair<string, ReaderMode>)cb_readerMode.SelectedItem).Value;
                set.ReadModel = selectedKey;
                // 探索模式
                int selectedsearch = (int)((KeyValuePair<string, SearchMode>)cb_searchModel.SelectedItem).Value;
                set.SearchModel = selectedsearch;
                // 读卡器型号  R2000、R420，判断当前选择类型是否发生改变
                var category = ((KeyValuePair<string, ReaderMachineCatgory>)cb_readernum.SelectedItem).Value;
                // This flag tells ReloadConfig to build a new reader object rather than update the
                // existing one.
                bool categoryChanged = false;
                if (category != set.ReaderCategory)
                {
                    categoryChanged = true;
                    set.ReaderCategory = category;
                }

                // The limits use the newly chosen model. For R2000, 31 or 0.5 becomes 28 and 20 is
                // kept; for R420, 33 or 5 becomes 30. Any other category passes unchanged.
                switch (category)
                {
                    case ReaderMachineCatgory.R2000:
                        power = power > 30 ? 28 : power < 1 ? 28 : power;
                        break;
                    case ReaderMachineCatgory.R420:
                        power = power > 32.5 ? 30 : power < 10 ? 30 : power;
                        break;
                }

                set.Power = power;

                set.Save();

                // 放到保存的过程才设置
                tb_Power.Text = power.ToString();
                tb_Rx.Text = rx.ToString();

                // ReloadConfig runs on the UI thread and sleeps for one second, so the form stalls
                // briefly before the success message.
                ReloadConfig(set, categoryChanged);
                panel1.Focus();

                FrmMessageBox.ZShow("保存配置成功,自动尝试重新连接！", true);
            }
            catch (OctaneSdkException ex)
            {
                // Exceptions from the Octane SDK get a message pointing to the R420 connection
                // settings; all other exceptions fall to the general catch.
                XTrace.WriteLine("Octane SDK exception: " + ex.Message);

                FrmMessageBox.ZShow("请检查R420设备连接配置信息!", true);
            }
            catch (Exception ex)
            {
                XTrace.WriteLine($"设备参数保存异常：{ex}");
                FrmMessageBox.ZShow("保存配置失败!", true);
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, panel1.Width, panel1.Height);

            using GraphicsPath path = GetRoundedRectPath(rect, 13);

            // The previous Region is disposed after the new one is assigned, so repeated paints do
            // not pile up regions.
            var old = panel1.Region;
            panel1.Region = new Region(path);
            old?.Dispose();
        }

        /// <summary>
        /// For each combo box, every item is checked and the one whose enum matches the stored
        /// value is selected; with no match, the earlier selection stays. Identity labels fall back
        /// to "未识别" when the stored value is null.
        /// </summary>
        private void LoadConfig()
        {
            var set = XmlConfig<ReaderConfig>.Current;
            //ip
            check_bee.Checked = set.IsBee;
            this.tb_IP.Text = set.IPAddr;
            this.tb_Antennas.Text = set.Antennas;
            this.tb_Power.Text = set.Power.ToString();
            this.tb_Rx.Text = set.RxSensitivity.ToString();
            foreach (KeyValuePair<string, ReaderMode> keyValuePair in this.cb_readerMode.Items)
            {
                // ReadModel and SearchModel are stored as ints, so the enum is cast before
                // comparing.
                if ((int)keyValuePair.Value == set.ReadModel)
                {
                    this.cb_readerMode.SelectedItem = keyValuePair;
                }
            }

            foreach (KeyValuePair<string, SearchMode> keyValuePair in this.cb_searchModel.Items)
            {
                if ((int)keyValuePair.Value == set.SearchModel)
                {
                    this.cb_searchModel.SelectedItem = keyValuePair;
                }
            }

            foreach (KeyValuePair<string, ReaderMachineCatgory> keyValuePair in this.cb_readernum.Items)
            {
                if (keyValuePair.Value == set.ReaderCategory)
                {
                    this.cb_readernum.SelectedItem = keyValuePair;
                }
            }

            this.lab_sn.Text = set.SN ?? "未识别";
            this.lab_Framware.Text = set.FramwareVersion ?? "未识别";
            this.lab_modelname.Text = set.ModelName ?? "未识别";
            this.lab_modelnum.Text = set.ModelNum ?? "未识别";
        }

        /// <summary>
        /// Each combo item is a KeyValuePair, and the designer's DisplayMember "Key" shows its
        /// label. LoadConfig and btn_save_Click cast items back to this exact pair type.
        /// </summary>
        private void InitData()
        {
            Dictionary<string, ReaderMode> readerModeDic = new Dictionary<string, ReaderMode>();
            readerModeDic.Add("自动设置",ReaderMode.AutoSetDenseReader) ;
            readerModeDic.Add("深度扫描", ReaderMode.AutoSetDenseReaderDeepScan);
            readerModeDic.Add("静态快速", ReaderMode.AutoSetStaticFast);
            readerModeDic.Add("静态DRM", ReaderMode.AutoSetStaticDRM);
            foreach (KeyValuePair<string, ReaderMode> keyValuePair in readerModeDic)
            {
                this.cb_readerMode.Items.Add(keyValuePair);
            }

            Dictionary<string, SearchMode> searchModelDic = new Dictionary<string, SearchMode>();
            searchModelDic.Add("多次", SearchMode.DualTarget);
            searchModelDic.Add("单次", SearchMode.SingleTarget);
            searchModelDic.Add("高吞吐", SearchMode.TagFocus);
            searchModelDic.Add("高吞吐单次", SearchMode.SingleTargetReset);
            searchModelDic.Add("高吞吐多次", SearchMode.DualTargetBtoASelect);
            foreach (KeyValuePair<string, SearchMode> keyValuePair in searchModelDic)
            {
                this.cb_searchModel.Items.Add(keyValuePair);
            }

            Dictionary<string, ReaderMachineCatgory> readerNumDic = new Dictionary<string, ReaderMachineCatgory>();
            readerNumDic.Add(ReaderMachineCatgory.R2000.ToString(), ReaderMachineCatgory.R2000);
            readerNumDic.Add(ReaderMachineCatgory.R420.ToString(), ReaderMachineCatgory.R420);
            foreach (KeyValuePair<string, ReaderMachineCatgory> keyValuePair in readerNumDic)
            {
                this.cb_readernum.Items.Add(keyValuePair);
            }
        }

        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The arc box is radius by radius, so each corner's curve radius is half the argument:
            // 13 gives 6.5-pixel corners.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();

            // 左上角的圆弧
            path.AddArc(arcRect, 180, 90);

            // 右上角的圆弧
            arcRect.X = rect.Right - diameter;
            // Arcs are added clockwise from the top-left corner; GraphicsPath joins each arc to
            // the next with a straight edge. On a 1265×705 panel, this box starts at X = 1252.
            path.AddArc(arcRect, 270, 90);

            // 右下角的圆弧
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            // 左下角的圆弧
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            // Closing the figure adds the final left edge, from the bottom-left arc back to the
            // start.
            path.CloseFigure();
            return path;
        }

        public static bool isIp(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }

            ip = ip.Trim();
            //匹配ip地址和端口的正则表达式
            string ipPortPattern =
                @"^(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\:([0-9]|[1-9]\d{1,3}|[1-5]\d{4}|6[0-4]\d{3}|65[0-4]\d{2}|655[0-2]\d|6553[0-5])$";
            // This address-only pattern also allows up to three digits with leading zeros, such as
            // "001", while the octets in the port pattern allow at most two digits below 100.
            string ipPattern = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";

            if (Regex.IsMatch(ip, ipPortPattern) || Regex.IsMatch(ip, ipPattern))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 立即尝试重新连接读卡器 set 读写配置信息  change配置的读卡器类型是否发生切换
        /// </summary>
        private void ReloadConfig(ReaderConfig set, bool change)
        {
            //  尝试重新连接;
            XTrace.WriteLine("尝试重新连接读卡器,断开读卡器");

            // 保存原事件操作
            var changeAct = Factory.reader.SNChange;

            // 断开读卡器连接
            Factory.Disconnect();

            // 睡眠一秒，等待单实例类型关闭
            Thread.Sleep(1000);

            // On a model change, a new reader object of the matching type takes over the SNChange
            // handler captured before Disconnect. Otherwise, the existing object receives the
            // saved settings and address.
            if (change)
            {
                // 构造新的读卡器客户端对象
                var url = new Uri(set.IPAddr.EnsureStart("http://"));
                switch (set.ReaderCategory)
                {
                    case ReaderMachineCatgory.R2000:
                        Factory.reader = new ImpinjR2000(url);
                        break;
                    case ReaderMachineCatgory.R420:
                        Factory.reader = new ImpinjR420(url);
                        break;
                }

                // 尝试重新连接前：将需要设置的  读卡器识别后的事件  重新设置
                Factory.reader.SNChange = changeAct;
            }
            else
            {
                // 将最新的配置文件设置到单实例对象中
                Factory.reader.ReaderSetting = set;
                // The settings object assigned here is the same Current instance that was just
                // saved.
                Factory.reader.CurrentAddr = new Uri(set.IPAddr.EnsureStart("http://"));
            }

            // 立即进行重新连接
            Factory.ConnectRead();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the two tooltips, so disposing it releases them as
            // well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The combo boxes display the pair's Key, the antenna box is read-only,
        /// and the handlers for Load, Paint and both buttons are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.check_bee = new DrarelorCheckBoxEx();
            this.label5 = new Label();
            this.cb_readernum = new ComboBox();
            this.label4 = new Label();
            this.btn_reset = new DrarelorButtonEx();
            this.btn_save = new DrarelorButtonEx();
            this.cb_searchModel = new ComboBox();
            this.cb_readerMode = new ComboBox();
            this.tb_Rx = new DrarelorTextBoxEx();
            this.tb_Antennas = new DrarelorTextBoxEx();
            this.tb_Power = new DrarelorTextBoxEx();
            this.tb_IP = new DrarelorTextBoxEx();
            this.label17 = new Label();
            this.lab_Framware = new Label();
            this.label9 = new Label();
            this.label16 = new Label();
            this.lab_sn = new Label();
            this.label8 = new Label();
            this.label15 = new Label();
            this.label3 = new Label();
            this.label14 = new Label();
            this.lab_modelnum = new Label();
            this.label13 = new Label();
            this.label2 = new Label();
            this.label12 = new Label();
            this.lab_modelname = new Label();
            this.label11 = new Label();
            this.label1 = new Label();
            this.tip_power = new ToolTip(this.components);
            this.tip_rx = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.check_bee);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.cb_readernum);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.btn_reset);
            this.panel1.Controls.Add(this.btn_save);
            this.panel1.Controls.Add(this.cb_searchModel);
            this.panel1.Controls.Add(this.cb_readerMode);
            this.panel1.Controls.Add(this.tb_Rx);
            this.panel1.Controls.Add(this.tb_Antennas);
            this.panel1.Controls.Add(this.tb_Power);
            this.panel1.Controls.Add(this.tb_IP);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.lab_Framware);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.lab_sn);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.lab_modelnum);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.lab_modelname);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(10, 10);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1265, 705);
            this.panel1.TabIndex = 12;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // check_bee
            // 
            this.check_bee.BackColor = Color.Transparent;
            this.check_bee.Checked = false;
            this.check_bee.Location = new Point(1021, 60);
            this.check_bee.Name = "check_bee";
            this.check_bee.Padding = new Padding(1);
            this.check_bee.Size = new Size(32, 30);
            this.check_bee.TabIndex = 40;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(929, 65);
            this.label5.Name = "label5";
            this.label5.Size = new Size(93, 20);
            this.label5.TabIndex = 38;
            this.label5.Text = "蜂鸣器操作：";
            // 
            // cb_readernum
            // 
            this.cb_readernum.DisplayMember = "Key";
            this.cb_readernum.FormattingEnabled = true;
            this.cb_readernum.Location = new Point(619, 193);
            this.cb_readernum.Name = "cb_readernum";
            this.cb_readernum.Size = new Size(150, 28);
            this.cb_readernum.TabIndex = 37;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(520, 197);
            this.label4.Name = "label4";
            this.label4.Size = new Size(93, 20);
            this.label4.TabIndex = 36;
            this.label4.Text = "读卡器型号：";
            // 
            // btn_reset
            // 
            this.btn_reset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_reset.BorderColor = Color.FromArgb(42, 144, 255);
            this.btn_reset.BorderWidth = 2;
            this.btn_reset.EnterBackColor = Color.FromArgb(228, 237, 255);
            this.btn_reset.EnterForeColor = Color.FromArgb(42, 144, 255);
            this.btn_reset.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.btn_reset.FlatAppearance.BorderSize = 0;
            this.btn_reset.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btn_reset.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btn_reset.FlatStyle = FlatStyle.Flat;
            this.btn_reset.HoverBackColor = Color.White;
            this.btn_reset.HoverForeColor = Color.FromArgb(42, 144, 255);
            this.btn_reset.IsBorderSolid = true;
            this.btn_reset.Location = new Point(809, 392);
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.PressBackColor = Color.LightBlue;
            this.btn_reset.PressForeColor = Color.FromArgb(42, 144, 255);
            this.btn_reset.Radius = 10;
            this.btn_reset.Size = new Size(120, 40);
            this.btn_reset.TabIndex = 35;
            this.btn_reset.Text = "重置";
            this.btn_reset.UseVisualStyleBackColor = true;
            this.btn_reset.Click += new EventHandler(this.btn_reset_Click);
            // 
            // btn_save
            // 
            this.btn_save.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_save.BorderColor = Color.Black;
            this.btn_save.BorderWidth = 3;
            this.btn_save.EnterBackColor = Color.FromArgb(42, 144, 255);
            this.btn_save.EnterForeColor = Color.White;
            this.btn_save.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btn_save.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btn_save.FlatStyle = FlatStyle.Flat;
            this.btn_save.HoverBackColor = Color.FromArgb(42, 144, 255);
            this.btn_save.HoverForeColor = Color.White;
            this.btn_save.IsBorderSolid = false;
            this.btn_save.Location = new Point(972, 392);
            this.btn_save.Name = "btn_save";
            this.btn_save.PressBackColor = Color.LightBlue;
            this.btn_save.PressForeColor = Color.White;
            this.btn_save.Radius = 10;
            this.btn_save.Size = new Size(120, 40);
            this.btn_save.TabIndex = 34;
            this.btn_save.Text = "保存";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            // 
            // cb_searchModel
            // 
            this.cb_searchModel.DisplayMember = "Key";
            this.cb_searchModel.FormattingEnabled = true;
            this.cb_searchModel.Location = new Point(359, 193);
            this.cb_searchModel.Name = "cb_searchModel";
            this.cb_searchModel.Size = new Size(150, 28);
            this.cb_searchModel.TabIndex = 33;
            // 
            // cb_readerMode
            // 
            this.cb_readerMode.DisplayMember = "Key";
            this.cb_readerMode.FormattingEnabled = true;
            this.cb_readerMode.Location = new Point(113, 193);
            this.cb_readerMode.Name = "cb_readerMode";
            this.cb_readerMode.Size = new Size(150, 28);
            this.cb_readerMode.TabIndex = 32;
            // 
            // tb_Rx
            // 
            this.tb_Rx.BorderColor = Color.FromArgb(153, 153, 153);
            this.tb_Rx.BorderStyle = BorderStyle.FixedSingle;
            this.tb_Rx.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tb_Rx.HotColor = Color.FromArgb(56, 125, 255);
            this.tb_Rx.Location = new Point(864, 127);
            this.tb_Rx.Name = "tb_Rx";
            this.tb_Rx.Size = new Size(150, 29);
            this.tb_Rx.TabIndex = 31;
            // 
            // tb_Antennas
            // 
            this.tb_Antennas.BorderColor = Color.FromArgb(153, 153, 153);
            this.tb_Antennas.BorderStyle = BorderStyle.FixedSingle;
            this.tb_Antennas.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tb_Antennas.HotColor = Color.FromArgb(56, 125, 255);
            this.tb_Antennas.Location = new Point(359, 127);
            this.tb_Antennas.Name = "tb_Antennas";
            this.tb_Antennas.ReadOnly = true;
            this.tb_Antennas.Size = new Size(150, 29);
            this.tb_Antennas.TabIndex = 30;
            // 
            // tb_Power
            // 
            this.tb_Power.BorderColor = Color.FromArgb(153, 153, 153);
            this.tb_Power.BorderStyle = BorderStyle.FixedSingle;
            this.tb_Power.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tb_Power.HotColor = Color.FromArgb(56, 125, 255);
            this.tb_Power.Location = new Point(619, 127);
            this.tb_Power.Name = "tb_Power";
            this.tb_Power.Size = new Size(150, 29);
            this.tb_Power.TabIndex = 29;
            // 
            // tb_IP
            // 
            this.tb_IP.BorderColor = Color.FromArgb(153, 153, 153);
            this.tb_IP.BorderStyle = BorderStyle.FixedSingle;
            this.tb_IP.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tb_IP.HotColor = Color.FromArgb(56, 125, 255);
            this.tb_IP.Location = new Point(113, 127);
            this.tb_IP.Name = "tb_IP";
            this.tb_IP.Size = new Size(150, 29);
            this.tb_IP.TabIndex = 28;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(534, 131);
            this.label17.Name = "label17";
            this.label17.Size = new Size(79, 20);
            this.label17.TabIndex = 26;
            this.label17.Text = "输出功率：";
            // 
            // lab_Framware
            // 
            this.lab_Framware.AutoSize = true;
            this.lab_Framware.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_Framware.Location = new Point(330, 65);
            this.lab_Framware.Name = "lab_Framware";
            this.lab_Framware.Size = new Size(51, 20);
            this.lab_Framware.TabIndex = 25;
            this.lab_Framware.Text = "未识别";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = Color.FromArgb(153, 153, 153);
            this.label9.Location = new Point(867, 156);
            this.label9.Name = "label9";
            this.label9.Size = new Size(141, 20);
            this.label9.TabIndex = 12;
            this.label9.Text = "R420：-30~-70dbm";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(302, 131);
            this.label16.Name = "label16";
            this.label16.Size = new Size(51, 20);
            this.label16.TabIndex = 23;
            this.label16.Text = "天线：";
            // 
            // lab_sn
            // 
            this.lab_sn.AutoSize = true;
            this.lab_sn.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_sn.Location = new Point(113, 65);
            this.lab_sn.Name = "lab_sn";
            this.lab_sn.Size = new Size(51, 20);
            this.lab_sn.TabIndex = 22;
            this.lab_sn.Text = "未识别";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.FromArgb(153, 153, 153);
            this.label8.Location = new Point(532, 156);
            this.label8.Name = "label8";
            this.label8.Size = new Size(252, 20);
            this.label8.TabIndex = 21;
            this.label8.Text = "R420:10~32.5dbm；R2000:1~30dbm";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(72, 131);
            this.label15.Name = "label15";
            this.label15.Size = new Size(36, 20);
            this.label15.TabIndex = 20;
            this.label15.Text = "IP：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(274, 197);
            this.label3.Name = "label3";
            this.label3.Size = new Size(79, 20);
            this.label3.TabIndex = 19;
            this.label3.Text = "探索模式：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(29, 197);
            this.label14.Name = "label14";
            this.label14.Size = new Size(79, 20);
            this.label14.TabIndex = 18;
            this.label14.Text = "读取模式：";
            // 
            // lab_modelnum
            // 
            this.lab_modelnum.AutoSize = true;
            this.lab_modelnum.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_modelnum.Location = new Point(794, 65);
            this.lab_modelnum.Name = "lab_modelnum";
            this.lab_modelnum.Size = new Size(51, 20);
            this.lab_modelnum.TabIndex = 17;
            this.lab_modelnum.Text = "未识别";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(695, 65);
            this.label13.Name = "label13";
            this.label13.Size = new Size(94, 20);
            this.label13.TabIndex = 16;
            this.label13.Text = "model编号：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(246, 65);
            this.label2.Name = "label2";
            this.label2.Size = new Size(79, 20);
            this.label2.TabIndex = 15;
            this.label2.Text = "固件版本：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(793, 131);
            this.label12.Name = "label12";
            this.label12.Size = new Size(65, 20);
            this.label12.TabIndex = 14;
            this.label12.Text = "灵敏度：";
            // 
            // lab_modelname
            // 
            this.lab_modelname.AutoSize = true;
            this.lab_modelname.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_modelname.Location = new Point(562, 65);
            this.lab_modelname.Name = "lab_modelname";
            this.lab_modelname.Size = new Size(51, 20);
            this.lab_modelname.TabIndex = 13;
            this.lab_modelname.Text = "未识别";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(463, 65);
            this.label11.Name = "label11";
            this.label11.Size = new Size(94, 20);
            this.label11.TabIndex = 27;
            this.label11.Text = "model名称：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(29, 65);
            this.label1.Name = "label1";
            this.label1.Size = new Size(79, 20);
            this.label1.TabIndex = 24;
            this.label1.Text = "设备识别：";
            // 
            // tip_power
            // 
            this.tip_power.IsBalloon = true;
            this.tip_power.ShowAlways = true;
            // 
            // tip_rx
            // 
            this.tip_rx.IsBalloon = true;
            this.tip_rx.ShowAlways = true;
            // 
            // FrmConfigure
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(244, 246, 248);
            this.ClientSize = new Size(1284, 724);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigure";
            this.ShowIcon = false;
            this.Text = "FrmConfigure";
            this.Load += new EventHandler(this.FrmConfigure_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
