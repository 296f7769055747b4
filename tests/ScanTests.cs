/*
 * Drives the three scan screens and the channel service end to end against the shared server
 * fixture. The tests follow records from the local backup and upload queue to the server, and
 * check what stays in BaseForm.Data when the server refuses one. Screen tests sign in through
 * Start, which waits for a reader serial, and open screens from the left menu. They enter orders
 * through Enter, which calls each screen's private key handler by reflection. BaseForm.Data and
 * the RBKHelper backup are shared by the whole process, so the constructor, Close and ClearBackup
 * empty them to keep one test's leftovers out of the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NewLife;
using NewLife.Reflection;
using DRARELOR.Channel.Client;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Models;
using DRARELOR.Channel.Services;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    /// <summary>
    /// The scan screens behind the reader licence check: records reach a screen's ReadRfid through
    /// Channel.UploadHistory → NonUploadData, as the screens' own code hands them on.
    /// </summary>
    [Collection("server")]
    public class ScanTests
    {
        /// <summary>
        /// The order matters: tests index their expected values by position and count the licence
        /// message as i + 1.
        /// </summary>
        private static readonly String[] Screens = { "FrmSendBag", "FrmRepairIssue", "FrmDepotRepair" };

        public ScanTests(ChannelServerFixture server)
        {
            // The upload sends the entry program's version; under the test runner the client is not the entry.
            AssemblyX.Entry ??= AssemblyX.Create(typeof(Program).Assembly);
            // xUnit builds a new instance for every test, so each test starts with an empty Data
            // and backup.
            ClearBackup();
        }

        [Fact]
        public void Records_from_the_backup_reach_the_server_and_a_refused_one_stays_pending_with_its_remark()
        {
            // Every Record call takes a fresh tag, so the backup holds three distinct records. Two
            // are for an order the server accepts; the third order is refused and must stay
            // behind.
            var refused = Record(NewTag(), "ZZZ20250107000099");
            RBKHelper.InsertOrSkip(Record(NewTag(), "ZZZ20250107000001"));
            RBKHelper.InsertOrSkip(Record(NewTag(), "ZZZ20250107000001"));
            RBKHelper.InsertOrSkip(refused);

            using var dialogs = new Dialogs();
            using var main = Start();
            try
            {
                var form = LeftMenuItems.Open(main, "FrmSendBag");

                // Done when two uploads are counted and the one record left pending has received
                // the server's remark; allows 20 seconds.
                Assert.True(Dialogs.Pump(() => Field<Int32>(form, "UpLoadTotal") == 2 && BaseForm.Data.Count == 1
                                              && BaseForm.Data.Values.Single().Remark != null, 20000));
                var left = Assert.Single(BaseForm.Data);
                // The refused record stays keyed by its ToString, carrying the server's remark and
                // the Exception status.
                Assert.Equal((refused.ToString(), "交货单不存在", UploadStatusEnum.Exception), (left.Key, left.Value.Remark, left.Value.Status));
                // Only the refused record remains in the backup after the accepted ones are
                // uploaded.
                Assert.Equal(new[] { refused.ToString() }, RBKHelper.GetAll().Select(e => e.ToString()));
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Each_screen_shows_a_known_order_and_refuses_an_unknown_or_empty_one()
        {
            using var dialogs = new Dialogs();
            using var main = Start();
            // Per screen, in the order of Screens: an order that exists, the site label text and
            // the total label text expected for it.
            var orders = new[] { ("ZZZ20250107000001", "上海分拨中心", "500"), ("ZZZ20250107000003", "北京朝阳站", "50"), ("ZZZ20250107000004", "北京分拨中心", "30") };
            for (var i = 0; i < Screens.Length; i++)
            {
                var form = LeftMenuItems.Open(main, Screens[i]);
                // Each screen shows the licence message once when it opens, so a count of i + 1
                // means this screen's has appeared.
                Assert.True(Dialogs.Pump(() => dialogs.Texts.Count(t => t == "读卡器序列号未授权") == i + 1));

                Enter(form, orders[i].Item1);
                Assert.Equal((orders[i].Item2, orders[i].Item3), (Find(form, "lab_linksite").Text, Find(form, "lab_total").Text));
                // An unknown order and then an empty one each add one refusal per screen, counted
                // to 3 after the loop.
                Enter(form, "ZZZ2025010799");
                Enter(form, "");
            }

            Assert.Equal(3, dialogs.Texts.Count(t => t == "交货单验证失败"));
            Assert.Equal(3, dialogs.Texts.Count(t => t == "交货单不能为空"));
        }

        [Fact]
        public void The_licence_check_keeps_start_disabled_and_refuses_starting_on_each_screen()
        {
            using var dialogs = new Dialogs();
            using var main = Start();
            for (var i = 0; i < Screens.Length; i++)
            {
                var form = LeftMenuItems.Open(main, Screens[i]);
                Assert.True(Dialogs.Pump(() => dialogs.Texts.Count(t => t == "读卡器序列号未授权") == i + 1));
                // With the licence refused, the start button stays disabled.
                Assert.False(Find(form, "btn_process").Enabled);

                ((CheckBox)Find(form, "cb_auto")).Checked = true;
                Enter(form, "ZZZ20250107000001");
                // The refusal adds exactly one start-attempt message per screen and leaves the
                // screen stopped with its button still reading 开始.
                Assert.Equal(i + 1, dialogs.Texts.Count(t => t.StartsWith("检查连接读卡器序列号未授权")));
                Assert.False(Field<Boolean>(form, "isStart"));
                Assert.Equal("开始", Find(form, "btn_process").Text);
            }
        }

        [Fact]
        public void Leaving_an_empty_car_sign_gives_its_message_once_and_returns_the_focus()
        {
            using var dialogs = new Dialogs();
            using var main = Start();
            try
            {
                var form = LeftMenuItems.Open(main, "FrmSendBag");
                Assert.True(Dialogs.Pump(() => dialogs.Texts.Contains("读卡器序列号未授权")));
                // An order whose scan area takes a car sign: 车签 appears and takes the focus.
                Enter(form, "ZZZ20250107000002");
                var carSign = Find(form, "tb_carSign");
                Assert.True(Dialogs.Pump(() => carSign.Focused, 3000));

                // The window manager activates the main window again each time a box closes; should the
                // message come again, a car sign that passes ends the round so the test fails rather than hangs.
                Func<Int32> messages = () => dialogs.Texts.Count(t => t == "车签号为空，请重新输入");
                // A Windows Forms timer ticks on the UI thread while Pump runs, so it can change
                // the car sign box between message boxes.
                using var breaker = new Timer { Interval = 50, Enabled = true };
                breaker.Tick += (s, e) => { if (messages() > 1) carSign.Text = "CS01"; };

                // Moving the focus away from the empty car sign box triggers its check.
                Find(form, "tb_order").Focus();
                // The result is not asserted; the wait only gives a second message time to appear
                // before the count is checked.
                Dialogs.Pump(() => messages() > 1, 3000);
                Assert.Equal(1, messages());
                Assert.True(carSign.Focused);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void The_same_tag_for_the_same_order_and_site_is_queued_once_and_a_code_failing_the_regex_not_at_all()
        {
            using var dialogs = new Dialogs();
            using var main = Start();
            try
            {
                var form = LeftMenuItems.Open(main, "FrmSendBag");
                var tag = NewTag();
                // The day's CSV backup, where each queued record gets one line.
                var csv = new BackUpDataService().GetFileName();
                // Orders the server refuses, so the records stay pending in Data.
                var first = Record(tag, "ZZZ20250107000098");
                var other = Record(tag, "ZZZ20250107000097");
                // The same record twice, the same tag under another order, and a code that is not
                // hex; only two entries are expected in Data and in the CSV.
                foreach (var m in new[] { first, first, other, Record("NOTAHEXTAG", "ZZZ20250107000098") })
                    form.Channel.NonUploadData(m);

                Assert.True(Dialogs.Pump(() => BaseForm.Data.Count == 2 && Lines(csv).Count(l => l.Contains(tag)) == 2));
                // Extra time for a late duplicate to reach the CSV before the count is checked
                // again.
                Dialogs.Pump(() => false, 500);
                Assert.Equal(2, Lines(csv).Count(l => l.Contains(tag)));
                // Data keys are the records' ToString values; ordering makes the comparison
                // independent of arrival order.
                Assert.Equal(new[] { other.ToString(), first.ToString() }, BaseForm.Data.Keys.OrderBy(k => k));
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void A_refused_close_keeps_each_screens_totals_as_they_were()
        {
            using var dialogs = new Dialogs();
            using var main = Start();
            try
            {
                foreach (var screen in Screens)
                {
                    var form = LeftMenuItems.Open(main, screen);
                    var total = Find(form, "lblTotaled");
                    // The total may not start at zero, so the test compares against the value
                    // before the record.
                    var before = total.Text.ToInt();
                    // An order the server refuses, so the record stays pending and closing is refused.
                    form.Channel.NonUploadData(Record(NewTag(), "ZZZ20250107000098"));
                    Assert.True(Dialogs.Pump(() => total.Text == (before + 1).ToString()));

                    // Closing is refused while the record is pending, so the form stays
                    // undisposed.
                    form.Close();
                    Assert.False(form.IsDisposed);
                    // The totals must not move during the wait that follows the refusal.
                    Dialogs.Pump(() => false, 1500);
                    Assert.Equal((before + 1).ToString(), total.Text);
                    // Emptying Data lets the next screen open and lets Close end the test.
                    BaseForm.Data.Clear();
                }
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Flushing_before_the_first_upload_keeps_the_queue_and_a_failed_request_requeues_only_its_unanswered_groups()
        {
            var flushed = Record(NewTag(), "ZZZ20250107000001");
            // This service never starts uploading, so FlushData must write its queue to the backup
            // instead of dropping it.
            var idle = new ChannelService(new ServiceFactory(), new DeviceService());
            idle.AddToQueue(flushed);
            idle.FlushData();
            Assert.Contains(flushed.ToString(), RBKHelper.GetAll().Select(e => e.ToString()));
            ClearBackup();

            // A server that answers the first request with no failures and fails the second.
            var listener = new System.Net.HttpListener();
            var url = $"http://127.0.0.1:{ChannelServerFixture.FreePort()}/";
            listener.Prefixes.Add(url);
            listener.Start();
            var requests = 0;
            System.Threading.Tasks.Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    var body = ++requests == 1 ? "{\"code\":0,\"data\":[]}" : "{\"code\":500,\"message\":\"busy\"}";
                    context.Response.OutputStream.Write(body.GetBytes(), 0, body.GetBytes().Length);
                    context.Response.Close();
                }
            });
            var set = NewLife.Xml.XmlConfig<DRARELOR.Channel.Client.Setting>.Current;
            var server = set.ServerUrl;
            // Points the client at the listener; the finally block restores the address.
            set.ServerUrl = url.TrimEnd('/');
            try
            {
                var channel = new ChannelService(new ServiceFactory(), new DeviceService());
                var records = Enumerable.Range(0, 25).Select(i => Record(NewTag(), "ZZZ20250107000001")).ToList();
                records.ForEach(e => channel.AddToQueue(e));
                IDictionary<String, String> failed = null;
                IList<String> uploaded = null;
                channel.OnUpload = (error, success) => (failed, uploaded) = (error, success);
                channel.StartUpLoad();

                Assert.True(Dialogs.Pump(() => uploaded != null));
                // The counts mean the 25 records went out as a request of 20 that succeeded and a
                // request of 5 that failed. Those 5 are reported with one message and put back in
                // both the backup and the queue.
                Assert.Equal(20, uploaded.Count);
                Assert.Equal(5, failed.Count);
                Assert.All(failed.Values, e => Assert.Equal("数据上传失败", e));
                Assert.Equal(5, RBKHelper.GetAll().Count());
                Assert.Equal(5, channel.GetQueueCount());
                channel.FlushData();
                // The CSV backup of these records is written before the next test reads the file.
                var csv = new BackUpDataService().GetFileName();
                // Waits until all 25 records have their CSV line, including the 5 flushed again.
                Assert.True(Dialogs.Pump(() => Lines(csv).Count(l => records.Any(e => l.Contains(e.RfidCode))) == 25));
            }
            finally
            {
                set.ServerUrl = server;
                listener.Close();
                ClearBackup();
            }
        }

        [Fact]
        public void The_csv_backup_writes_its_header_once_per_file_and_quotes_a_value_holding_a_comma()
        {
            var channel = new ChannelService(new ServiceFactory(), new DeviceService());
            var csv = new BackUpDataService().GetFileName();
            // Deleting the file lets the test see the header written when the file is created.
            File.Delete(csv);
            var first = Record(NewTag(), "ZZZ20250107000001");
            first.Remark = "袋子破损,需维修";

            channel.AddToQueue(first);
            // A header plus one record gives two lines.
            Assert.True(Dialogs.Pump(() => Lines(csv).Length == 2));
            channel.AddToQueue(Record(NewTag(), "ZZZ20250107000001"));
            Assert.True(Dialogs.Pump(() => Lines(csv).Length == 3));

            var lines = Lines(csv);
            Assert.StartsWith("ID,RfidCode,DeliveryOrder,", lines[0]);
            // A second record in the same file must not repeat the header.
            Assert.Single(lines, l => l.StartsWith("ID,"));
            // The remark holds a comma, so it is written inside quotes.
            Assert.Contains(",\"袋子破损,需维修\",", lines[1]);
        }

        /// <summary>Signs in, shows the main window and waits for the reader (stand-in) to report its serial.</summary>
        private static FrmMain Start()
        {
            var main = Program.Start(new[] { "admin", "admin123" });
            main.Show();
            var factory = LeftMenuItems.All(main).First().Factory;
            // A screen's factory reports a serial once the reader is connected, and the screen
            // tests depend on it.
            Assert.True(Dialogs.Pump(() => !factory.CurrentSerialNum.IsNullOrEmpty()));
            return main;
        }

        /// <summary>Closes the program as the user does, then drops what the test left pending.</summary>
        private static void Close(FrmMain main)
        {
            // Data is emptied first because closing is refused while records are pending.
            BaseForm.Data.Clear();
            main.Close();
            ClearBackup();
        }

        private static Control Find(Form form, String name) => form.Controls.Find(name, true)[0];

        /// <summary>
        /// Reads a private instance field by name; a wrong name gives a null FieldInfo and a
        /// NullReferenceException.
        /// </summary>
        private static T Field<T>(Object form, String name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>Types into the order box and presses Enter.</summary>
        private static void Enter(BaseForm form, String order)
        {
            Find(form, "tb_order").Text = order;
            // Calls the private handler directly with a carriage return, as pressing Enter would.
            form.GetType().GetMethod("tb_order_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new Object[] { null, new KeyPressEventArgs('\r') });
        }

        /// <summary>The day's CSV, read while the backup loop may be writing it.</summary>
        private static String[] Lines(String csv)
        {
            if (!File.Exists(csv)) return new String[0];
            // Sharing read, write and delete lets the test read while the backup loop keeps the
            // file open.
            using var reader = new StreamReader(new FileStream(csv, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
            // Splits on either line ending and drops empty lines, so a trailing newline adds no
            // count.
            return reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static void ClearBackup()
        {
            BaseForm.Data.Clear();
            // Deletes each backed-up record one by one.
            foreach (var e in RBKHelper.GetAll()) RBKHelper.Delete(e);
        }

        /// <summary>
        /// 24 uppercase hex characters taken from a new GUID, so every record gets a tag no other
        /// test uses.
        /// </summary>
        private static String NewTag() => Guid.NewGuid().ToString("N").Substring(0, 24).ToUpper();

        /// <summary>A record of the signed-in admin (site 02100).</summary>
        private static ChannelModel Record(String tag, String order) => new ChannelModel
        {
            RfidCode = tag,
            DeliveryOrder = order,
            ScanSiteCode = "02100",
            ScanManCode = "02100.4900",
            NextSiteCode = "02200",
            SerialNum = "OCTANE-STAND-IN-0001",
            ScanTime = DateTime.Now,
            AntNumber = 1,
            RfidExceptionTypeId = -1,
        };
    }
}
