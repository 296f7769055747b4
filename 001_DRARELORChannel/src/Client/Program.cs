using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewLife;
using NewLife.Log;
using NewLife.Model;
using NewLife.Xml;
using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Services;
using DRARELOR.Scan.ClientData.Services;

namespace DRARELOR.Channel.Client
{
    public static class Program
    {
        /// <summary>
        /// 启动：命令行传入账号、密码
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var main = Start(args);
            if (main != null) Application.Run(main);
        }

        /// <summary>
        /// 登录并创建各服务，返回主窗体；登录失败或需要升级时返回null
        /// </summary>
        public static FrmMain Start(String[] args)
        {
            var factory = new ServiceFactory();
            var user = new UserService(factory);
            var db = new DataBaseService(factory);
            try
            {
                if (args == null || args.Length < 2) throw new ArgumentException("请在命令行输入账号和密码");
                user.Login(args[0], args[1]);
            }
            catch (Exception ex)
            {
                FrmMessageBox.ZShow("登录失败：" + ex.GetTrue().Message, true);
                return null;
            }

            ObjectContainer.Current.AddSingleton<IDataBaseService>(db);
            ObjectContainer.Current.AddSingleton<IUserService>(user);

            var u = user.Current;
            if (new UpdateService(factory).ProcessUpdate(factory.Version, u.SiteCode, u.UserCode, u.ProvinceID, u.CityID, u.TransportCenter)) return null;

            try
            {
                // 在线程池上等待，避免消息框留下的界面同步上下文造成死锁
                Task.Run(async () =>
                {
                    await db.GetAllVaildSN();
                    await db.GetFixCateogryAndConfig();
                }).Wait();
            }
            catch (Exception ex)
            {
                XTrace.WriteException(ex);
            }
            var regex = db.GetRegex();
            if (!regex.IsNullOrEmpty())
            {
                var cfg = XmlConfig<RegexConfig>.Current;
                cfg.Regex = regex;
                cfg.Save();
            }

            factory.Init();
            var device = new DeviceService();
            var channel = new ChannelService(factory, device);
            channel.StartUpLoad();

            return new FrmMain(factory, user, db, channel, device);
        }
    }
}
