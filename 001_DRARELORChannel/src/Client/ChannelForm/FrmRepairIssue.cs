/*
 * Runs an RFID scanning session for one delivery order at a time. Start first checks the reader's
 * serial number, then checks the typed order against the server, and only then starts the reader.
 * Each tag report passes from Reader_TagsReported to ReadRfid, which filters it by a repeat cache
 * and a configured regex, queues it for upload and records it in the shared BaseForm.Data
 * dictionary. OnUpload removes acknowledged keys and marks failed ones. A one-second timer
 * recomputes the counters from the saved RecordConfig baselines plus this session's counts and
 * rebinds the grid. Closing saves those counters only when Data is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewLife;
using Newtonsoft.Json.Linq;
using DRARELOR.Channel.Core.Enum;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Model;
using DRARELOR.Channel.Models;
using NewLife.Data;
using NewLife.Caching;
using NewLife.Collections;
using NewLife.IO;
using NewLife.Log;
using NewLife.Model;
using NewLife.Xml;
using NewLife.Reflection;
using NewLife.Threading;
using System.Text.RegularExpressions;
namespace DRARELOR.Channel.Client.ChannelForm
{
	public class FrmRepairIssue : BaseForm
	{
		/// <summary>
		/// Passed as the category in the delivery-order check, and used through OptionEnum to fill
		/// the operation-type label before any order is checked.
		/// </summary>
		private const int OptType = 6;
		/// <summary>
		/// Counts entries removed from Data after a successful upload in this session;
		/// Refresh_DataList caps it at ScanTotal.
		/// </summary>
		private int UpLoadTotal;
		/// <summary>
		/// Counts distinct keys added to Data in this session and is never reset here, so it grows
		/// on top of the saved totals.
		/// </summary>
		private int ScanTotal;
		/// <summary>
		/// Per-order count shown in lblScanned; it returns to 0 when a different order starts or
		/// when Enter is pressed without auto-start.
		/// </summary>
		private int Scaned;
		private bool isStart;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.DataGridView dgv_table;
		private System.Windows.Forms.Timer t_refreshdgv;
		private System.Windows.Forms.ToolTip tip_btn;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblUnUpload;
		private System.Windows.Forms.Label lblTotaled;
		private System.Windows.Forms.Label lblScanned;
		private DrarelorButtonEx btn_process;
		private System.Windows.Forms.Label lab_scanman;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lab_sitename;
		private System.Windows.Forms.Label label1;
		private DrarelorTextBoxEx tb_order;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lab_error;
		private System.Windows.Forms.CheckBox cb_auto;
		private System.Windows.Forms.DataGridViewTextBoxColumn RfidCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn AntNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn DeliveryOrder;
		private System.Windows.Forms.DataGridViewTextBoxColumn ScanTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn Status;
		private System.Windows.Forms.DataGridViewTextBoxColumn Remark;
		private System.Windows.Forms.Label lab_optcategory;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip tip_order;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox tb_line;
		private System.Windows.Forms.Label lab_total;
		private System.Windows.Forms.Label lab_linksite;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private int FCategory { get; set; }
		/// <summary>
		/// Holds keys already processed by ReadRfid, so repeated reads of the same tag for the same
		/// order and site are dropped until the entry expires.
		/// </summary>
		private DictionaryCache<string, object> RepeatCache = new DictionaryCache<string, object>
		{
			Period = 60,
			Expire = 18000
		};
		/// <summary>
		/// Order number of the last successful Start; a later Start keeps the Scaned count only if
		/// it names this same order.
		/// </summary>
		private string currentCode = "";
		public FrmRepairIssue(DRARELOR.Channel.Client.Services.IChannelService channel, DRARELOR.Channel.Client.Services.IServiceFactory factory) : base(channel, factory)
		{
			InitializeComponent();
		}
		private void FrmRepairIssue_Load(object sender, EventArgs e)
		{
			tb_order.Focus();
			dgv_table.AutoGenerateColumns = false;
			lab_optcategory.Text = Enum.GetName(typeof(OptionEnum), OptType);
			lab_sitename.Text = User.Current.SiteName;
			lab_scanman.Text = User.Current.NickName;
			RecordConfig record = XmlConfig<RecordConfig>.Current;
			lblTotaled.Text = record.RepairIssueTotal.ToString();
			lblUnUpload.Text = record.RepairIssueUnupload.ToString();
			// The reader check runs off the UI thread so loading is not blocked; every UI change
			// goes back through Invoke.
			Task.Run(() =>
			{
				try
				{
					// The designer leaves btn_process disabled, so only a result of 1 makes the
					// button usable; -1 and every other value only show a message.
					switch (this.CheckReader())
					{
						case -1:
							base.Invoke(new Action(() => FrmMessageBox.ZShow("检查读卡器连接状态", true)));
							break;
						case 1:
							base.Invoke(new Action(() => btn_process.Enabled = true));
							break;
						case 0:
						default:
							base.Invoke(new Action(() => FrmMessageBox.ZShow("读卡器序列号未授权", true)));
							break;
					}
				}
				catch (Exception ex)
				{
					XTrace.WriteLine("读卡器校验失败：" + ex);
					base.Invoke(new Action(() => FrmMessageBox.ZShow("读卡器校验失败", true)));
				}
				// The handler is attached even when the check failed, so reports still reach
				// Reader_TagsReported if the reader is started later.
				try
				{
					Factory.reader.ReadData = Reader_TagsReported;
				}
				catch (Exception ex)
				{
					XTrace.WriteLine("读卡器处理事件加载失败：" + ex);
					base.Invoke(new Action(() => FrmMessageBox.ZShow("读卡器处理事件加载失败", true)));
				}
			});
			t_refreshdgv.Start();
			// A 12-character site name becomes its first 9 characters followed by "...".
			if (lab_sitename.Text.Length > 9)
			{
				base.Invoke(new Action(() => lab_sitename.Text = lab_sitename.Text.Substring(0, 9).EnsureEnd("...")));
			}
			base.Invoke(new Action(delegate
			{
				this.tip_order.SetToolTip(this.label4, "每批袋子交接的唯一批次码，可前往环保袋系统打印交货单。");
			}));
			base.Invoke(new Action(delegate
			{
				this.tip_btn.SetToolTip(this.btn_process, "可通过点击“开始”按钮、也可点击键盘“Enter”\r 键或者连接有线巴枪扫描交货单控制通道机开启/关闭。");
			}));
			base.Channel.UploadHistory();
		}
		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			// The clip covers the whole panel from its origin, with arcs traced from a 13-pixel
			// square at each corner.
			Rectangle rect = new Rectangle(0, 0, this.panel1.Width, this.panel1.Height);
			using GraphicsPath roundedRectPath = this.GetRoundedRectPath(rect, 13);
			// The panel's region is reset on every paint so the rounded clip follows the panel
			// when it is resized; the replaced region is released.
			Region old = this.panel1.Region;
			this.panel1.Region = new Region(roundedRectPath);
			old?.Dispose();
		}
		public override bool OnCloseing()
		{
			if (this.isStart)
			{
				this.isStart = false;
				this.Stop();
				this.SetBtnColor();
			}
			// The form may close only when no scanned entry is still waiting for upload. A refused
			// close saves nothing, since the labels already add this session's counts to the baseline.
			if (BaseForm.Data.Count != 0) return false;
			RecordConfig record = XmlConfig<RecordConfig>.Current;
			record.RepairIssueTotal = this.lblTotaled.Text.ToInt(0);
			record.RepairIssueUnupload = this.lblUnUpload.Text.ToInt(0);
			record.Save();
			return BaseForm.Data.Count == 0;
		}
		/// <summary>
		/// The scan-error callback is registered before Start, and isStart takes Start's result, so
		/// a failed check leaves the form stopped.
		/// </summary>
		private void btn_process_Click(object sender, EventArgs e)
		{
			base.Invoke(new Action(() => lab_error.Text = ""));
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
			panel1.Focus();
		}
		/// <summary>
		/// Called on the thread pool for each accepted tag, with the same code_order_site key that
		/// ReadRfid builds. A key already present is updated in place without touching the
		/// counters, while a new key raises both ScanTotal and Scaned.
		/// </summary>
		private void dgv_AddDataList(ChannelModel model)
		{
			string key = model.RfidCode + "_" + model.DeliveryOrder + "_" + model.ScanSiteCode;
			if (BaseForm.Data.TryGetValue(key, out ChannelModel channelModel))
			{
				channelModel.ScanManCode = model.ScanManCode;
				channelModel.ScanSiteCode = model.ScanSiteCode;
				channelModel.ScanTime = model.ScanTime;
				channelModel.AntNumber = model.AntNumber;
			}
			else
			{
				BaseForm.Data.TryAdd(key, model);
				Interlocked.Increment(ref ScanTotal);
				Interlocked.Increment(ref Scaned);
			}
			// Rebinding is limited to one every 400 ms and shows only the newest 50 rows. Reads
			// arriving 150 ms and 450 ms after a refresh rebind only on the second read; the timer
			// later shows up to 100 rows.
			if ((DateTime.Now - RefreshTimeExpire).TotalMilliseconds > 400.0)
			{
				RefreshTimeExpire = DateTime.Now;
				var list = BaseForm.Data.Values.OrderByDescending(d => d.ScanTime).Take(50);
				base.Invoke(new Action(() => dgv_table.DataSource = list.ToList()));
			}
		}
		/// <summary>
		/// Called each timer tick. With saved Total 100 and Unupload 5, ScanTotal 12 and
		/// UpLoadTotal 10, the labels show 7 not uploaded and 112 in total. Capping UpLoadTotal at
		/// ScanTotal keeps the not-uploaded figure from dropping below its saved baseline.
		/// </summary>
		private void Refresh_DataList()
		{
			RecordConfig record = XmlConfig<RecordConfig>.Current;
			if (this.ScanTotal < this.UpLoadTotal)
			{
				this.UpLoadTotal = this.ScanTotal;
			}
			base.Invoke(new Action(() => this.lblScanned.Text = this.Scaned.ToString()));
			base.Invoke(new Action(() => lblUnUpload.Text = (record.RepairIssueUnupload + this.ScanTotal - this.UpLoadTotal).ToString()));
			base.Invoke(new Action(() => lblTotaled.Text = (record.RepairIssueTotal + this.ScanTotal).ToString()));
			RecordModel recordModel = new RecordModel
			{
				Type = "RepairIssue",
				Total = record.RepairIssueTotal + this.ScanTotal,
				Unupload = record.RepairIssueUnupload + this.ScanTotal - this.UpLoadTotal
			};
			// The same figures are handed to the channel in the background on every tick, so the
			// UI thread does not wait on it.
			Task.Run(() => this.Channel.AddRecordList(recordModel));
			var list = BaseForm.Data.Values.OrderByDescending(d => d.ScanTime).Take(100);
			base.Invoke(new Action(() => dgv_table.DataSource = list.ToList()));
		}
		/// <summary>
		/// Only keys still present in Data are counted, so a key listed twice in success is counted
		/// once. Error keys not found in Data are ignored, and a null message is stored as an empty
		/// remark.
		/// </summary>
		public override void OnUpload(IDictionary<string, string> error, IList<string> success)
		{
			foreach (string key in success)
			{
				if (BaseForm.Data.TryRemove(key, out _))
				{
					Interlocked.Increment(ref UpLoadTotal);
				}
			}
			foreach (KeyValuePair<string, string> kvp in error)
			{
				BaseForm.Data.TryGetValue(kvp.Key, out ChannelModel channelModel);
				if (channelModel != null)
				{
					channelModel.Remark = (kvp.Value ?? "");
					channelModel.Status = UploadStatusEnum.CheckError;
				}
			}
		}
		public override void OnScanError(object obj)
		{
			string msg = "扫描过程异常：" + obj;
			// Compares trimmed text so that a repeated identical error does not reset the label on
			// every report.
			if (msg.Trim() != (this.lab_error.Text ?? "").Trim())
			{
				base.Invoke(new Action(() => lab_error.Text = msg));
			}
		}

		/// <summary>
		/// While running, the order box is disabled, so the order cannot change during a session.
		/// </summary>
		private void SetBtnColor()
		{
			if (isStart)
			{
				btn_process.Text = "停止";
				this.btn_process.HoverBackColor = Color.Red;
				this.btn_process.PressBackColor = Color.FromArgb(255, 128, 128);
				this.btn_process.EnterBackColor = Color.Red;
				tb_order.Enabled = false;
			}
			else
			{
				btn_process.Text = "开始";
				this.btn_process.HoverBackColor = Color.FromArgb(42, 144, 255);
				this.btn_process.PressBackColor = Color.LightBlue;
				this.btn_process.EnterBackColor = Color.FromArgb(42, 144, 255);
				tb_order.Enabled = true;
			}
		}
		/// <summary>
		/// The reader must be connected and report a serial number before the server is asked. The
		/// server call blocks until it returns. When the LegalSN list is non-empty it alone
		/// decides. Otherwise the local check decides, with the server's "result" value as a
		/// fallback; a missing value counts as false and rejects the reader.
		/// </summary>
		private bool CheckSn()
		{
			string currentSerialNum = Factory.CurrentSerialNum;
			if (currentSerialNum.IsNullOrEmpty() || Factory.reader == null || !Factory.reader.IsConnected)
			{
				FrmMessageBox.ZShow("请检查读卡器设备连接是否正常", true);
				return false;
			}
			IDictionary<string, object> result = Task.Run(() => DBServer.VaildSN(currentSerialNum, User.Current.NickName, User.Current.UserCode, User.Current.SiteCode)).Result;
			if (this.Factory.LegalSN.Count > 0)
			{
				if (!this.Factory.LegalSN.Contains(currentSerialNum))
				{
					FrmMessageBox.ZShow("检查连接读卡器序列号未授权，请加钉钉群反馈，紧急情况请拨打电话010-00000000-0", true);
					return false;
				}
			}
			else
			{
				if (!this.Factory.VaildSerianNumber())
				{
					result.TryGetValue("result", out object obj);
					if (!obj.ToBoolean(false))
					{
						FrmMessageBox.ZShow("检查连接读卡器序列号未授权，请加钉钉群反馈，紧急情况请拨打电话010-00000000-0", true);
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Sets DeliveryModel, which ReadRfid reads for every tag. The blocking call wraps failures
		/// in an AggregateException, so the catch looks at its first inner exception. It resets the
		/// lblScanned text but not the Scaned field; callers reset that themselves.
		/// </summary>
		private bool CheckOrder()
		{
			string deliveryOrder = this.tb_order.Text?.Trim();
			string siteCode = User.Current.SiteCode;
			if (deliveryOrder.IsNullOrEmpty())
			{
				FrmMessageBox.ZShow("交货单不能为空", true);
				return false;
			}
			try
			{
				DeliveryModel = Task.Run(() => DBServer.CheckDeliveryOrder(new
				{
					number = deliveryOrder,
					scanSite = siteCode,
					category = OptType
				})).Result;
				if (this.DeliveryModel == null || this.DeliveryModel.DeliveryOrderNumber.IsNullOrEmpty())
				{
					FrmMessageBox.ZShow("交货单校验失败", true);
					this.tb_order.Focus();
					return false;
				}
				// The destination code becomes the LinkSiteCode, which ReadRfid copies into each
				// model as NextSiteCode.
				DeliveryModel.LinkSiteCode = this.DeliveryModel.DestinationCode;
				this.lab_optcategory.Text = ((OptionEnum)this.DeliveryModel.Type).ToString();
				lab_linksite.Text = DeliveryModel.DestinationName;
				lab_total.Text = DeliveryModel.Num.ToString();
				base.Invoke(new Action(() => lblScanned.Text = "0"));
				return true;
			}
			catch (Exception ex)
			{
				if (ex is AggregateException aggregate)
				{
					if (aggregate.InnerExceptions[0].InnerException is NewLife.Remoting.ApiException apiException && apiException.Code == 601)
					{
						FrmMessageBox.ZShow("交货单验证失败", true);
						return false;
					}
					if (aggregate.InnerExceptions[0] is TimeoutException)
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
		/// Each arc is drawn in a square whose side is radius, so the corner's radius is half of
		/// that. The corners run clockwise from the top left. For a 1350×729 panel with radius 13,
		/// the right arcs start at x 1337 and the bottom arcs at y 716.
		/// </summary>
		private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
		{
			Rectangle arcRect = new Rectangle(rect.Location, new Size(radius, radius));
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddArc(arcRect, 180f, 90f);
			arcRect.X = rect.Right - radius;
			graphicsPath.AddArc(arcRect, 270f, 90f);
			arcRect.Y = rect.Bottom - radius;
			graphicsPath.AddArc(arcRect, 0f, 90f);
			arcRect.X = rect.Left;
			graphicsPath.AddArc(arcRect, 90f, 90f);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
		/// <summary>
		/// The reader starts only after both checks pass. Restarting with the same order keeps
		/// Scaned, while a new order zeroes it. Timeouts from the blocking server calls arrive
		/// wrapped in an AggregateException.
		/// </summary>
		private bool Start()
		{
			bool result;
			try
			{
				if (!this.CheckSn())
				{
					result = false;
				}
				else
				{
					bool checkResult = this.CheckOrder();
					if (checkResult)
					{
						Factory.reader.Start();
						if (this.currentCode.IsNullOrEmpty() || this.currentCode != this.DeliveryModel.DeliveryOrderNumber)
						{
							this.Scaned = 0;
						}
						this.currentCode = this.DeliveryModel.DeliveryOrderNumber;
					}
					result = checkResult;
				}
			}
			catch (Exception ex)
			{
				if (ex is AggregateException aggregate && aggregate.InnerExceptions[0] is TimeoutException)
				{
					FrmMessageBox.ZShow("网络请求超时", true);
					result = false;
				}
				else
				{
					FrmMessageBox.ZShow("无法正常开启读卡器", true);
					result = false;
				}
			}
			return result;
		}
		private void Stop()
		{
			Factory.reader.Stop();
		}
		/// <summary>
		/// Without a checked order the reader is stopped, so no tag is recorded. Spaces are removed
		/// from the EPC, so "E2 00 1A" becomes "E2001A", and a missing or non-numeric antenna value
		/// becomes 0.
		/// </summary>
		private void Reader_TagsReported(IReadMachine reader, IDictionary<string, object> report)
		{
			if (DeliveryModel == null)
			{
				reader.Stop();
				tb_order.Focus();
				return;
			}
			string code = (report["Epc"]?.ToString() ?? "").Replace(" ", "");
			double antNumber = report["AntennaPortNumber"].ToDouble(0.0);
			ReadRfid(code, antNumber);
		}
		/// <summary>
		/// Filters run in this order: repeat cache, then regex, then Data membership. A code that
		/// fails the regex is logged but not cached, so it is checked again on every read. Queuing
		/// and grid insertion run as separate tasks, and the key is cached only after both are
		/// launched.
		/// </summary>
		public override void ReadRfid(string code, double antNumber)
		{
			string key = code + "_" + this.DeliveryModel.DeliveryOrderNumber + "_" + User.Current.SiteCode;
			RegexConfig config = XmlConfig<RegexConfig>.Current;
			if (!RepeatCache.ContainsKey(key))
			{
				if (Regex.IsMatch(code, config.Regex))
				{
					ChannelModel model = new ChannelModel
					{
						NextSiteCode = DeliveryModel.LinkSiteCode,
						NType = DeliveryModel.Type,
						SerialNum = this.Factory.CurrentSerialNum,
						DeliveryOrder = DeliveryModel.DeliveryOrderNumber,
						RfidCode = code,
						RfidExceptionTypeId = this.FCategory,
						Status = UploadStatusEnum.NotUploaded,
						AntNumber = antNumber,
						ScanManCode = User.Current.UserCode,
						ScanSiteCode = User.Current.SiteCode,
						ScanTime = DateTime.Now
					};
					if (!BaseForm.Data.ContainsKey(key))
					{
						Task.Run(() => Channel.AddToQueue(model));
						Task.Run(() => dgv_AddDataList(model));
						RepeatCache.TryAdd(key, 1, false, out _);
					}
				}
				else
				{
					XTrace.WriteLine("【" + code + "】未通过校验！");
				}
			}
		}
		/// <summary>
		/// The designer sets a 1000 ms interval, so the counters and grid refresh once a second.
		/// </summary>
		private void t_refreshdgv_Tick(object sender, EventArgs e)
		{
			this.Refresh_DataList();
		}
		/// <summary>
		/// Enter comes from the keyboard or from a wired scanner reading an order. With auto-start
		/// checked it toggles the session as the button does. Otherwise it only checks the order
		/// and zeroes Scaned, whatever the check returns.
		/// </summary>
		private void tb_order_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				if (this.cb_auto.Checked)
				{
					if (this.isStart)
					{
						this.isStart = false;
						this.Stop();
					}
					else
					{
						if (this.Start())
						{
							this.isStart = true;
						}
					}
				}
				else
				{
					this.CheckOrder();
					this.Scaned = 0;
				}
				this.SetBtnColor();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the layout. The process button starts disabled, and the grid columns bind by
		/// DataPropertyName to ChannelModel properties because automatic column generation is
		/// turned off at load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tb_line = new System.Windows.Forms.TextBox();
			this.lab_total = new System.Windows.Forms.Label();
			this.lab_error = new System.Windows.Forms.Label();
			this.lab_linksite = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.lblUnUpload = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.lblScanned = new System.Windows.Forms.Label();
			this.lblTotaled = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.dgv_table = new System.Windows.Forms.DataGridView();
			this.RfidCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AntNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DeliveryOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ScanTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Remark = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lab_optcategory = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cb_auto = new System.Windows.Forms.CheckBox();
			this.tb_order = new DrarelorTextBoxEx();
			this.label4 = new System.Windows.Forms.Label();
			this.btn_process = new DrarelorButtonEx();
			this.lab_scanman = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lab_sitename = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.t_refreshdgv = new System.Windows.Forms.Timer(this.components);
			this.tip_btn = new System.Windows.Forms.ToolTip(this.components);
			this.tip_order = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dgv_table).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(10, 10);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1350, 729);
			this.panel1.TabIndex = 1;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel3.Controls.Add(this.tb_line);
			this.panel3.Controls.Add(this.lab_total);
			this.panel3.Controls.Add(this.lab_error);
			this.panel3.Controls.Add(this.lab_linksite);
			this.panel3.Controls.Add(this.label12);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Controls.Add(this.label14);
			this.panel3.Controls.Add(this.lblUnUpload);
			this.panel3.Controls.Add(this.label15);
			this.panel3.Controls.Add(this.lblScanned);
			this.panel3.Controls.Add(this.lblTotaled);
			this.panel3.Controls.Add(this.label16);
			this.panel3.Location = new System.Drawing.Point(20, 10);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1310, 50);
			this.panel3.TabIndex = 34;
			this.tb_line.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tb_line.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
			this.tb_line.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tb_line.ForeColor = System.Drawing.Color.FromArgb(238, 238, 238);
			this.tb_line.Location = new System.Drawing.Point(0, 49);
			this.tb_line.Multiline = true;
			this.tb_line.Name = "tb_line";
			this.tb_line.Size = new System.Drawing.Size(1310, 1);
			this.tb_line.TabIndex = 10;
			this.lab_total.AutoSize = true;
			this.lab_total.Font = new System.Drawing.Font("微软雅黑", 13f, System.Drawing.FontStyle.Bold);
			this.lab_total.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.lab_total.Location = new System.Drawing.Point(364, 14);
			this.lab_total.Name = "lab_total";
			this.lab_total.Size = new System.Drawing.Size(23, 25);
			this.lab_total.TabIndex = 2;
			this.lab_total.Text = "0";
			this.lab_error.AutoSize = true;
			this.lab_error.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
			this.lab_error.ForeColor = System.Drawing.Color.Red;
			this.lab_error.Location = new System.Drawing.Point(908, 14);
			this.lab_error.Name = "lab_error";
			this.lab_error.Size = new System.Drawing.Size(0, 22);
			this.lab_error.TabIndex = 28;
			this.lab_linksite.AutoSize = true;
			this.lab_linksite.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
			this.lab_linksite.ForeColor = System.Drawing.Color.Black;
			this.lab_linksite.Location = new System.Drawing.Point(80, 16);
			this.lab_linksite.Name = "lab_linksite";
			this.lab_linksite.Size = new System.Drawing.Size(58, 22);
			this.lab_linksite.TabIndex = 1;
			this.lab_linksite.Text = "未设置";
			this.label12.AutoSize = true;
			this.label12.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label12.ForeColor = System.Drawing.Color.FromArgb(255, 93, 93);
			this.label12.Location = new System.Drawing.Point(601, 15);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(58, 21);
			this.label12.TabIndex = 0;
			this.label12.Text = "未传：";
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label13.ForeColor = System.Drawing.Color.FromArgb(42, 144, 255);
			this.label13.Location = new System.Drawing.Point(754, 15);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(58, 21);
			this.label13.TabIndex = 0;
			this.label13.Text = "总数：";
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label14.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
			this.label14.Location = new System.Drawing.Point(448, 15);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(58, 21);
			this.label14.TabIndex = 0;
			this.label14.Text = "已扫：";
			this.lblUnUpload.AutoSize = true;
			this.lblUnUpload.Font = new System.Drawing.Font("微软雅黑", 13f, System.Drawing.FontStyle.Bold);
			this.lblUnUpload.ForeColor = System.Drawing.Color.FromArgb(255, 93, 93);
			this.lblUnUpload.Location = new System.Drawing.Point(665, 13);
			this.lblUnUpload.Name = "lblUnUpload";
			this.lblUnUpload.Size = new System.Drawing.Size(23, 25);
			this.lblUnUpload.TabIndex = 11;
			this.lblUnUpload.Text = "0";
			this.label15.AutoSize = true;
			this.label15.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label15.Location = new System.Drawing.Point(285, 15);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(74, 21);
			this.label15.TabIndex = 0;
			this.label15.Text = "交货量：";
			this.lblScanned.AutoSize = true;
			this.lblScanned.Font = new System.Drawing.Font("微软雅黑", 13f, System.Drawing.FontStyle.Bold);
			this.lblScanned.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
			this.lblScanned.Location = new System.Drawing.Point(511, 13);
			this.lblScanned.Name = "lblScanned";
			this.lblScanned.Size = new System.Drawing.Size(23, 25);
			this.lblScanned.TabIndex = 13;
			this.lblScanned.Text = "0";
			this.lblTotaled.AutoSize = true;
			this.lblTotaled.Font = new System.Drawing.Font("微软雅黑", 13f, System.Drawing.FontStyle.Bold);
			this.lblTotaled.ForeColor = System.Drawing.Color.FromArgb(42, 144, 255);
			this.lblTotaled.Location = new System.Drawing.Point(818, 13);
			this.lblTotaled.Name = "lblTotaled";
			this.lblTotaled.Size = new System.Drawing.Size(23, 25);
			this.lblTotaled.TabIndex = 12;
			this.lblTotaled.Text = "0";
			this.label16.AutoSize = true;
			this.label16.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label16.Location = new System.Drawing.Point(20, 15);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(74, 21);
			this.label16.TabIndex = 0;
			this.label16.Text = "下一站：";
			this.panel4.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel4.Controls.Add(this.dgv_table);
			this.panel4.Location = new System.Drawing.Point(20, 178);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(1310, 533);
			this.panel4.TabIndex = 2;
			this.dgv_table.AllowUserToAddRows = false;
			this.dgv_table.AllowUserToDeleteRows = false;
			this.dgv_table.AllowUserToResizeColumns = false;
			this.dgv_table.AllowUserToResizeRows = false;
			this.dgv_table.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgv_table.BackgroundColor = System.Drawing.Color.White;
			this.dgv_table.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgv_table.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dgv_table.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(249, 249, 251);
			dataGridViewCellStyle.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgv_table.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dgv_table.ColumnHeadersHeight = 40;
			this.dgv_table.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgv_table.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				this.RfidCode,
				this.AntNumber,
				this.DeliveryOrder,
				this.ScanTime,
				this.Status,
				this.Remark
			});
			this.dgv_table.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgv_table.EnableHeadersVisualStyles = false;
			this.dgv_table.GridColor = System.Drawing.SystemColors.ControlLight;
			this.dgv_table.Location = new System.Drawing.Point(0, 0);
			this.dgv_table.Name = "dgv_table";
			this.dgv_table.ReadOnly = true;
			this.dgv_table.RowHeadersVisible = false;
			this.dgv_table.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			this.dgv_table.RowTemplate.Height = 23;
			this.dgv_table.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgv_table.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgv_table.Size = new System.Drawing.Size(1310, 533);
			this.dgv_table.TabIndex = 1;
			this.RfidCode.DataPropertyName = "RfidCode";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.RfidCode.DefaultCellStyle = dataGridViewCellStyle2;
			this.RfidCode.HeaderText = "RFID编号";
			this.RfidCode.Name = "RfidCode";
			this.RfidCode.ReadOnly = true;
			this.RfidCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AntNumber.DataPropertyName = "AntNumber";
			this.AntNumber.HeaderText = "天线";
			this.AntNumber.Name = "AntNumber";
			this.AntNumber.ReadOnly = true;
			this.AntNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.DeliveryOrder.DataPropertyName = "DeliveryOrder";
			this.DeliveryOrder.HeaderText = "交货单";
			this.DeliveryOrder.Name = "DeliveryOrder";
			this.DeliveryOrder.ReadOnly = true;
			this.DeliveryOrder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ScanTime.DataPropertyName = "ScanTime";
			this.ScanTime.HeaderText = "扫描时间";
			this.ScanTime.Name = "ScanTime";
			this.ScanTime.ReadOnly = true;
			this.ScanTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Status.DataPropertyName = "Status";
			this.Status.HeaderText = "上传状态";
			this.Status.Name = "Status";
			this.Status.ReadOnly = true;
			this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Remark.DataPropertyName = "Remark";
			this.Remark.HeaderText = "备注";
			this.Remark.Name = "Remark";
			this.Remark.ReadOnly = true;
			this.Remark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Controls.Add(this.lab_optcategory);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.cb_auto);
			this.panel2.Controls.Add(this.tb_order);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.btn_process);
			this.panel2.Controls.Add(this.lab_scanman);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.lab_sitename);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Location = new System.Drawing.Point(20, 59);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1310, 120);
			this.panel2.TabIndex = 2;
			this.lab_optcategory.AutoSize = true;
			this.lab_optcategory.Font = new System.Drawing.Font("微软雅黑", 12f);
			this.lab_optcategory.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.lab_optcategory.Location = new System.Drawing.Point(360, 76);
			this.lab_optcategory.Name = "lab_optcategory";
			this.lab_optcategory.Size = new System.Drawing.Size(58, 21);
			this.lab_optcategory.TabIndex = 33;
			this.lab_optcategory.Text = "未设置";
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label2.Location = new System.Drawing.Point(269, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 21);
			this.label2.TabIndex = 32;
			this.label2.Text = "操作类型：";
			this.cb_auto.AutoSize = true;
			this.cb_auto.Location = new System.Drawing.Point(605, 24);
			this.cb_auto.Name = "cb_auto";
			this.cb_auto.Size = new System.Drawing.Size(98, 24);
			this.cb_auto.TabIndex = 31;
			this.cb_auto.Text = "校验自启动";
			this.cb_auto.UseVisualStyleBackColor = true;
			this.tb_order.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.tb_order.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_order.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.tb_order.HotColor = System.Drawing.Color.FromArgb(56, 125, 255);
			this.tb_order.Location = new System.Drawing.Point(361, 22);
			this.tb_order.Name = "tb_order";
			this.tb_order.Size = new System.Drawing.Size(200, 29);
			this.tb_order.TabIndex = 27;
			this.tb_order.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_order_KeyPress);
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label4.Location = new System.Drawing.Point(285, 26);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(74, 21);
			this.label4.TabIndex = 26;
			this.label4.Text = "交货单：";
			this.btn_process.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btn_process.BorderColor = System.Drawing.Color.Black;
			this.btn_process.BorderWidth = 3;
			this.btn_process.Enabled = false;
			this.btn_process.EnterBackColor = System.Drawing.Color.FromArgb(42, 144, 255);
			this.btn_process.EnterForeColor = System.Drawing.Color.White;
			this.btn_process.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.btn_process.FlatAppearance.BorderSize = 0;
			this.btn_process.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btn_process.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btn_process.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_process.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
			this.btn_process.HoverBackColor = System.Drawing.Color.FromArgb(42, 144, 255);
			this.btn_process.HoverForeColor = System.Drawing.Color.White;
			this.btn_process.IsBorderSolid = false;
			this.btn_process.Location = new System.Drawing.Point(1194, 38);
			this.btn_process.Name = "btn_process";
			this.btn_process.PressBackColor = System.Drawing.Color.LightBlue;
			this.btn_process.PressForeColor = System.Drawing.Color.White;
			this.btn_process.Radius = 10;
			this.btn_process.Size = new System.Drawing.Size(100, 40);
			this.btn_process.TabIndex = 16;
			this.btn_process.Text = "开始";
			this.btn_process.UseVisualStyleBackColor = true;
			this.btn_process.Click += new System.EventHandler(this.btn_process_Click);
			this.lab_scanman.AutoSize = true;
			this.lab_scanman.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.lab_scanman.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.lab_scanman.Location = new System.Drawing.Point(91, 76);
			this.lab_scanman.Name = "lab_scanman";
			this.lab_scanman.Size = new System.Drawing.Size(58, 21);
			this.lab_scanman.TabIndex = 11;
			this.lab_scanman.Text = "未设置";
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label3.Location = new System.Drawing.Point(20, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 21);
			this.label3.TabIndex = 12;
			this.label3.Text = "扫描人：";
			this.lab_sitename.AutoSize = true;
			this.lab_sitename.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.lab_sitename.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.lab_sitename.Location = new System.Drawing.Point(91, 26);
			this.lab_sitename.Name = "lab_sitename";
			this.lab_sitename.Size = new System.Drawing.Size(58, 21);
			this.lab_sitename.TabIndex = 13;
			this.lab_sitename.Text = "未设置";
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.label1.Location = new System.Drawing.Point(4, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 21);
			this.label1.TabIndex = 14;
			this.label1.Text = "扫描网点：";
			this.t_refreshdgv.Interval = 1000;
			this.t_refreshdgv.Tick += new System.EventHandler(this.t_refreshdgv_Tick);
			this.tip_btn.IsBalloon = true;
			this.tip_btn.ShowAlways = true;
			this.tip_order.IsBalloon = true;
			this.tip_order.ShowAlways = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.ClientSize = new System.Drawing.Size(1370, 749);
			base.ControlBox = false;
			base.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FrmRepairIssue";
			this.Text = "DepotRepair";
			base.Load += new System.EventHandler(this.FrmRepairIssue_Load);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.dgv_table).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
