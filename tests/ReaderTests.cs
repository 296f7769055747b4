/*
 * Exercises the reader classes and the reader settings screen against the shared server fixture.
 * The settings test drives FrmConfigure through its named controls and saves twice, once with a
 * bad address and once with a good one. It then checks the stored config, the dialog texts, and
 * that the form's existing reader object reconnects. The reader tests point the READER_TAGS
 * environment variable at a temporary tags file, start a reader and collect what reaches ReadData.
 * The config and that variable are process-wide, so every test that changes them restores them in
 * a finally block.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NewLife;
using NewLife.Xml;
using DRARELOR.Channel.Client;
using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Common;
using DRARELOR.Channel.Core.Interface;
using DRARELOR.Channel.Core.Setting;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share its fixture and do not run in parallel with each other,
    /// which these tests need because they change process-wide config and environment.
    /// </summary>
    [Collection("server")]
    public class ReaderTests
    {
        /// <summary>
        /// Taking the fixture makes xUnit start the collection's server before these tests run; the
        /// instance itself is not kept.
        /// </summary>
        public ReaderTests(ChannelServerFixture server) { }

        [Fact]
        public void Save_refuses_a_bad_address_and_stores_an_out_of_range_power_as_the_model_default()
        {
            // The current address and power are kept so the finally block can put them back.
            var set = XmlConfig<ReaderConfig>.Current;
            var (ip, power) = (set.IPAddr, set.Power);
            // A saved power of 20 lets the first, refused save be seen to leave the power
            // unchanged.
            set.Power = 20;
            set.Save();
            try
            {
                using var dialogs = new Dialogs();
                using var main = Program.Start(new[] { "admin", "admin123" });
                main.Show();
                var form = (FrmConfigure)LeftMenuItems.Open(main, "FrmConfigure");
                Control Box(String name) => form.Controls.Find(name, true)[0];
                // Kept so that after the second save the test can assert the factory still holds
                // this same reader and has reconnected it rather than replacing it.
                var reader = form.Factory.reader;

                // The last octet 300 is above 255, so this save is refused and neither field is
                // stored, as the power still reading 20 shows.
                Box("tb_Power").Text = "40";
                Box("tb_IP").Text = "127.0.0.300";
                ((Button)Box("btn_save")).PerformClick();
                Assert.Equal((ip, 20d), (set.IPAddr, set.Power));

                // This time the save goes through with the power box still at 40, yet the stored
                // power and the box both come back as 30.
                Box("tb_IP").Text = "127.0.0.1:5084";
                ((Button)Box("btn_save")).PerformClick();
                Assert.Equal(("127.0.0.1:5084", 30d, "30"), (set.IPAddr, set.Power, Box("tb_Power").Text));
                // One dialog per save, in order: the address refusal first, then the
                // save-and-reconnect message.
                Assert.Equal(new[] { "Ip地址错误，请重新输入!", "保存配置成功,自动尝试重新连接！" }, dialogs.Texts);
                Assert.Same(reader, form.Factory.reader);
                Assert.True(reader.IsConnected);
                // The port written in the address text carries through to the reader's current
                // address.
                Assert.Equal(5084, reader.CurrentAddr.Port);
            }
            finally
            {
                set.IPAddr = ip;
                set.Power = power;
                set.Save();
            }
        }

        [Fact]
        public void R420_hands_each_tag_of_the_tags_file_to_ReadData()
        {
            // The serial reported through SNChange is compared with the configured SN once the
            // connection is up.
            String sn = null;
            var reader = new ImpinjR420(new Uri("http://127.0.0.1")) { SNChange = e => sn = e };
            reader.ConnectAsync();
            // ConnectAsync returns before the connection is made, so the test waits on both
            // conditions.
            Assert.True(Dialogs.Pump(() => sn != null && reader.IsConnected));
            Assert.Equal(XmlConfig<ReaderConfig>.Current.SN, sn);

            Assert.Equal(TwoTags, ReadTwoTags(reader));
        }

        [Fact]
        public void R2000_hands_each_tag_of_the_tags_file_to_ReadData_through_the_inventory_loop()
        {
            var reader = new ImpinjR2000(new Uri("http://127.0.0.1")) { SNChange = e => { } };
            Assert.True(reader.Connect());

            Assert.Equal(TwoTags, ReadTwoTags(reader));
        }

        [Fact]
        public void Connecting_to_an_address_that_is_not_an_IP_fails_and_leaves_the_reader_offline()
        {
            // A host name instead of an IP address, for which both Connect calls return false.
            var uri = new Uri("http://no-reader");
            var r420 = new ImpinjR420(uri);
            var r2000 = new ImpinjR2000(uri) { SNChange = e => { } };

            Assert.False(r420.Connect());
            Assert.False(r420.IsConnected);
            Assert.False(r2000.Connect());
            Assert.False(r2000.IsConnected);
        }

        [Fact]
        public void Both_readers_connect_with_no_serial_listener()
        {
            var r420 = new ImpinjR420(new Uri("http://127.0.0.1"));
            r420.ConnectAsync();
            // The first keepalive, a second later, would also mark it connected, after setting Heart.
            Assert.True(Dialogs.Pump(() => r420.IsConnected, 5000));
            Assert.False(r420.SettingDic.ContainsKey("Heart"));
            r420.Disconnect();

            var r2000 = new ImpinjR2000(new Uri("http://127.0.0.1"));
            Assert.True(r2000.Connect());
            Assert.True(r2000.IsConnected);
            r2000.Disconnect();
        }

        [Fact]
        public void Stopping_one_R2000_leaves_another_reading_and_a_quick_restart_reads_on_one_thread()
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "E2001234567890ABCDEF0001 1" });
            Environment.SetEnvironmentVariable("READER_TAGS", file);
            // Two readers on the same address, so stopping one must not stop the other's inventory
            // loop.
            var (first, second) = (new ImpinjR2000(new Uri("http://127.0.0.1")), new ImpinjR2000(new Uri("http://127.0.0.1")));
            // Reads arrive on reader threads, hence Interlocked; replacing the array works because
            // both lambdas capture the variable, so later increments land in the new array.
            var reads = new Int32[2];
            first.ReadData = (m, tag) => Interlocked.Increment(ref reads[0]);
            second.ReadData = (m, tag) => Interlocked.Increment(ref reads[1]);
            try
            {
                Assert.True(first.Connect() && second.Connect());
                first.Start();
                second.Start();
                first.Stop();
                // The wait lets the stopped reader's last round finish before the counters are
                // reset.
                Thread.Sleep(600);
                reads = new Int32[2];
                Thread.Sleep(1000);
                Assert.Equal(0, reads[0]);
                Assert.True(reads[1] > 0);

                // One thread reads the tag about four times a second (one 250 ms round per call).
                second.Stop();
                second.Start();
                Thread.Sleep(600);
                reads = new Int32[2];
                Thread.Sleep(2000);
                // Two seconds at about four reads a second gives about 8; a second loop left
                // running after the restart would give about 16, above the range.
                Assert.InRange(reads[1], 1, 12);
            }
            finally
            {
                first.Stop();
                second.Stop();
                first.Disconnect();
                second.Disconnect();
                Environment.SetEnvironmentVariable("READER_TAGS", null);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Sorted by EPC, matching the order ReadTwoTags returns.
        /// </summary>
        private static readonly (String, Double)[] TwoTags = { ("E2001234567890ABCDEF0001", 1), ("E2001234567890ABCDEF0002", 2) };

        /// <summary>Starts the reader on a tags file of two tags and reads EPC and port as the scan screens do.</summary>
        private static (String, Double)[] ReadTwoTags(IReadMachine reader)
        {
            var file = Path.GetTempFileName();
            // The comment line and the blank line must be skipped, since only two tags are
            // expected.
            File.WriteAllLines(file, new[] { "# two tags", "E2001234567890ABCDEF0001 1", "", "E2001234567890ABCDEF0002 2" });
            Environment.SetEnvironmentVariable("READER_TAGS", file);
            var seen = new ConcurrentDictionary<(String, Double), Boolean>();
            // Spaces are stripped from the EPC and the port is made a double; keying a dictionary
            // on the pair keeps repeated reads of a tag from being counted twice.
            reader.ReadData = (m, tag) => seen[((tag["Epc"]?.ToString() ?? "").Replace(" ", ""), tag["AntennaPortNumber"].ToDouble())] = true;
            try
            {
                reader.Start();
                // The result of the wait is not asserted here; a timeout shows up in the caller's
                // comparison with TwoTags.
                Dialogs.Pump(() => seen.Count >= 2, 5000);
                reader.Stop();
                // Lets a round still running finish before the reader is disconnected and the tags
                // file is deleted.
                Thread.Sleep(300);
            }
            finally
            {
                reader.Disconnect();
                Environment.SetEnvironmentVariable("READER_TAGS", null);
                File.Delete(file);
            }
            return seen.Keys.OrderBy(e => e.Item1).ToArray();
        }
    }
}
