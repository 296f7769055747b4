/*
 * Checks program start-up against the server fixture. Signing in builds the left menu and the home
 * tab, while a wrong password ends start-up with a single dialog. Opening another screen is
 * refused while BaseForm.Data holds a record. The home page's script object returns the server's
 * news and the signed-in user's config. Each test calls Program.Start itself and disposes the
 * window it gets.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CefSharp.WinForms;
using DRARELOR.Channel.Client;
using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    [Collection("server")]
    public class StartTests
    {
        public StartTests(ChannelServerFixture server) { }

        [Fact]
        public void Start_signs_in_and_builds_the_menu_and_the_home_tab()
        {
            using var dialogs = new Dialogs();
            using var main = Program.Start(new[] { "admin", "admin123" });

            Assert.NotNull(main);
            var items = LeftMenuItems.All(main);
            // The menu holds these five forms in this order, and the first tab is the home form.
            Assert.Equal(new[] { "FrmHome", "FrmConfigure", "FrmSendBag", "FrmRepairIssue", "FrmDepotRepair" }, items.Select(e => e.FormName));
            Assert.Equal("FrmHome", main.Tabs.TabPages[0].Name);
            Assert.IsType<FrmHome>(main.Tabs.TabPages[0].Controls[0]);
        }

        [Fact]
        public void Start_with_a_wrong_password_shows_the_refusal_and_ends()
        {
            using var dialogs = new Dialogs();

            // A refused sign-in returns no main window.
            Assert.Null(Program.Start(new[] { "admin", "wrong" }));
            Assert.Contains("用户名或密码错误", Assert.Single(dialogs.Texts));
        }

        [Fact]
        public void Switching_screens_is_refused_while_the_open_form_has_pending_records()
        {
            using var dialogs = new Dialogs();
            using var main = Program.Start(new[] { "admin", "admin123" });
            main.Show();

            LeftMenuItems.Open(main, "FrmConfigure");
            Assert.Equal("FrmConfigure", main.Tabs.TabPages[1].Name);
            // Any entry in Data counts as pending, so an empty record is enough to block the
            // switch.
            BaseForm.Data["pending"] = new ChannelModel();
            try
            {
                LeftMenuItems.Open(main, "FrmSendBag");
            }
            finally
            {
                // Cleared in finally, since a leftover record would block closing the window and
                // later tests.
                BaseForm.Data.Clear();
            }

            Assert.Contains("当前窗体有数据未上传,暂时无法关闭当前窗体", dialogs.Texts);
            // The refused switch leaves the configure form in the second tab.
            Assert.Equal("FrmConfigure", main.Tabs.TabPages[1].Name);
        }

        [Fact]
        public void Home_page_data_comes_from_the_server_and_the_signed_in_user()
        {
            using var dialogs = new Dialogs();
            using var main = Program.Start(new[] { "admin", "admin123" });
            var home = (FrmHome)main.Tabs.TabPages[0].Controls[0];
            var browser = (ChromiumWebBrowser)home.Controls.Find("wb_window", false)[0];
            // The object the home page's script calls, registered under the name loadhomedata.
            var page = (PageLoadData)browser.JavascriptObjectRepository.Get("loadhomedata");

            // The arguments and the expected ids must match the news in the server fixture's data.
            var news = JArray.Parse(page.getNewsList(2, 2));
            Assert.Equal(new[] { "12", "11" }, news.Select(e => (String)e["id"]));
            Assert.Equal("管理员", (String)JObject.Parse(page.getConfig())["userData"]["nickname"]);
        }
    }
}
