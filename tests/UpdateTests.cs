/*
 * Tests the update check, the marker file reader, the local edition mark and the station secret
 * helpers. ServeVersion edits LatestVersion in a copy of the fixture's data file and restarts the
 * fixture on it, so ProcessUpdate sees a different served version. The ProcessUpdate test is one
 * sequence in which the dialog count grows step by step, so its steps must stay in order. Its
 * finally block deletes the stored upgrade config and restarts the fixture on its default data.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using NewLife;
using NewLife.Security;
using NewLife.Xml;
using Newtonsoft.Json.Linq;
using Setting = DRARELOR.Channel.Client.Setting;
using DRARELOR.Channel.Client.Common;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Core.Tool;
using DRARELOR.Scan.ClientData.Services;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    [Collection("server")]
    public class UpdateTests
    {
        /// <summary>
        /// Kept so ServeVersion and the cleanup can restart the server.
        /// </summary>
        private readonly ChannelServerFixture _server;

        public UpdateTests(ChannelServerFixture server) => _server = server;

        /// <summary>Restarts the server stand-in with its data file's LatestVersion changed.</summary>
        private void ServeVersion(String editionNum, Int32 editionMark, Boolean force)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(ChannelServerFixture.Folder, "channel-data.json")));
            data["LatestVersion"]["editionNum"] = editionNum;
            data["LatestVersion"]["editionMark"] = editionMark;
            data["LatestVersion"]["force"] = force;
            var file = Path.Combine(Path.GetTempPath(), "update-test-data.json");
            File.WriteAllText(file, data.ToString());
            _server.Start(file);
        }

        /// <summary>
        /// The same local version and user each time, so only the served version changes the
        /// result.
        /// </summary>
        private static Boolean Check() =>
            new UpdateService(new ServiceFactory()).ProcessUpdate("1.0.0", "02100", "02100.4900", 1, 1, true);

        [Fact]
        public void ProcessUpdate_stores_a_newer_edition_and_reports_the_missing_updater()
        {
            using var dialogs = new Dialogs();
            try
            {
                // missing user data, equal versions: no update, nothing stored
                Assert.False(new UpdateService(new ServiceFactory()).ProcessUpdate("1.0.0", "02100", "", 1, 1, true));
                Assert.False(Check());
                Assert.Empty(dialogs.Texts);

                // a higher editionNum without upgrade: the updater is tried, nothing stored, force false goes on
                ServeVersion("1.0.1", 0, false);
                Assert.False(Check());
                // Launching the updater fails here and gives one dialog, and force false lets the
                // check return false.
                Assert.Equal(new[] { "更新程序启动失败，请检查" }, dialogs.Texts);
                Assert.False(UpgradeConfig.Current.isUpgrade);
                // a local edition number never stored: any served one is newer
                UpgradeConfig.Current.editionNum = "";
                Assert.False(Check());
                // The empty local edition number triggers a second launch attempt and so a second
                // dialog.
                Assert.Equal(2, dialogs.Texts.Count);
                UpgradeConfig.Current.editionNum = "1.0.0";

                // a newer edition mark: the upgrade is stored, and a forced one ends the program
                ServeVersion("1.1.0", 5, true);
                Assert.True(Check());
                // The newer mark gives one more dialog, and the served edition and force flag are
                // stored in UpgradeConfig.
                Assert.Equal(3, dialogs.Texts.Count);
                var cfg = UpgradeConfig.Current;
                Assert.True(cfg.isUpgrade && cfg.force);
                Assert.Equal("1.1.0", cfg.editionNum);

                // no server: logged, false
                XmlConfig<Setting>.Current.ServerUrl = "http://127.0.0.1:1";
                // Nothing listens on port 1, so the check fails without adding a dialog.
                Assert.False(Check());
                Assert.Equal(3, dialogs.Texts.Count);
            }
            finally
            {
                File.Delete(UpgradeConfig.Current.ConfigFile);
                UpgradeConfig.Current = null;
                _server.Start(null);
            }
        }

        [Fact]
        public void CheckFile_accepts_only_a_complete_marker_file()
        {
            var service = new UpdateService(new ServiceFactory());
            var path = PluginConsts.CheckVersionPath;
            try
            {
                File.Delete(path);
                // A missing file is refused.
                Assert.False(service.CheckFile(out _, out _));
                // Empty text, a false status, and a true status with no result are each refused
                // with a null version.
                foreach (var text in new[] { "", "{\"status\":false,\"result\":{\"editionNum\":\"1.1.0\"}}", "{\"status\":true}" })
                {
                    File.WriteAllText(path, text);
                    Assert.False(service.CheckFile(out var none, out _));
                    Assert.Null(none);
                }

                // Only a true status with a full result is accepted, and it gives the edition and
                // the upgrade flag.
                File.WriteAllText(path, "{\"status\":true,\"result\":{\"upgrade\":true,\"editionNum\":\"1.1.0\",\"editionMark\":5}}");
                Assert.True(service.CheckFile(out var ver, out var needUpdate));
                Assert.Equal("1.1.0", ver.editionNum);
                Assert.True(needUpdate);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void GetCfg_reads_the_local_edition_mark()
        {
            var dir = Path.Combine(Path.GetTempPath(), "update-test-local");
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "LocalUpdate");
            File.Delete(file);
            // A missing file, a blank mark and a non-numeric mark all give 0; only a plain number
            // is read.
            Assert.Equal(0, LocalUpdateService.GetCfg(dir));

            File.WriteAllText(file, "{\"VersionMark\":\" \"}");
            Assert.Equal(0, LocalUpdateService.GetCfg(dir));
            File.WriteAllText(file, "{\"VersionMark\":\"12\"}");
            Assert.Equal(12, LocalUpdateService.GetCfg(dir));
            File.WriteAllText(file, "{\"VersionMark\":\"v12\"}");
            Assert.Equal(0, LocalUpdateService.GetCfg(dir));
        }

        [Fact]
        public void Station_secrets()
        {
            // Six digits are accepted, even with surrounding spaces; five digits, a sign or a
            // letter are refused.
            Assert.True(SercetTool.IsDynamicPwd("000000"));
            Assert.True(SercetTool.IsDynamicPwd(" 123456 "));
            Assert.False(SercetTool.IsDynamicPwd("12345"));
            Assert.False(SercetTool.IsDynamicPwd("-12345"));
            Assert.False(SercetTool.IsDynamicPwd("12a456"));

            var set = XmlConfig<Setting>.Current;
            var secret = set.DeviceSecret;
            set.DeviceSecret = "station-secret";
            try
            {
                var text = SercetTool.Encrypt("654321");
                Assert.NotEqual("654321", text);
                // The Base64 text is decoded and run through RC4 under the device secret to get
                // the plain text back.
                Assert.Equal("654321", SecurityHelper.RC4(text.ToBase64(), "station-secret".GetBytes()).ToStr());
            }
            finally
            {
                set.DeviceSecret = secret;
            }

            Assert.Null(SercetTool.Encrypt4("", "key", true));
            // Encrypt4 returns null for empty input, and a short text encrypts to 256 bytes.
            Assert.Equal(256, SercetTool.Encrypt4("654321", "key", true).ToBase64().Length);
            // more than one RSA block cannot be encrypted
            var tooLong = new String('x', 300);
            // Encrypt4 returns null for this too-long text when its last argument is false and
            // throws when it is true.
            Assert.Null(SercetTool.Encrypt4(tooLong, "key", false));
            Assert.ThrowsAny<CryptographicException>(() => SercetTool.Encrypt4(tooLong, "key", true));
        }
    }
}
