using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Services;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client
{
    /// <summary>
    /// 主窗体：左侧菜单，右侧页签（第0页为首页）
    /// </summary>
    public class FrmMain : Form
    {
        public DrarelorLeftMenu LeftMenu { get; } = new DrarelorLeftMenu { Dock = DockStyle.Left };

        public TabControl Tabs { get; } = new TabControl { Dock = DockStyle.Fill };

        public FrmMain(IServiceFactory factory, IUserService user, IDataBaseService db, IChannelService channel, IDeviceService device)
        {
            Text = "RFID通道客户端";
            Size = new Size(1480, 800);

            var home = new FrmHome(channel, factory) { Factory = factory, User = user, DBServer = db, Device = device };
            home.TopLevel = false;
            home.Dock = DockStyle.Fill;
            var page = new TabPage { Name = "FrmHome", Text = "首页" };
            page.Controls.Add(home);
            Tabs.TabPages.Add(page);
            home.Show();

            var menus = new ClientRoleService(factory).GetClientMenus();
            var top = 56;
            foreach (var m in menus ?? Enumerable.Empty<Core.Models.FormMenuModel>())
            {
                var item = new DrarelorMenuItem
                {
                    Name = "DrarelorMenuItem",
                    Title = m.Title,
                    PicName = m.PicName,
                    HoverPicName = m.HoverPicName,
                    FormName = m.FormName,
                    Tips = m.Tips,
                    tcontrol = Tabs,
                    Factory = factory,
                    User = user,
                    DBServer = db,
                    Channel = channel,
                    Device = device,
                    Location = new Point(0, top),
                };
                top += item.Height;
                LeftMenu.Controls.Add(item);
            }

            Controls.Add(Tabs);
            Controls.Add(LeftMenu);

            FormClosing += (s, e) =>
            {
                channel.FlushData();
                channel.SaveRecord();
                factory.Disconnect();
            };
        }
    }
}
