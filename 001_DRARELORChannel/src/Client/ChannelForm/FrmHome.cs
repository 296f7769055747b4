/*
 * Hosts a Chromium browser that fills a borderless form and loads the local HomePage.html from the
 * html folder under the application base directory. A PageLoadData instance is registered for page
 * script under the name loadhomedata, and the page pulls its data by calling it. Each of its
 * methods returns a JSON string: message lists and details from the database service, a fixed set
 * of navigation links, and a configuration object built from the current user and the XML
 * settings. The object is registered in the constructor and the page is loaded later, in the
 * form's Load event.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core;
using DRARELOR.Channel.Core.Models;
using NewLife;
using NewLife.Log;
using NewLife.Serialization;
using NewLife.Model;
using NewLife.Http;
using NewLife.Xml;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using NewLife.Caching;

namespace DRARELOR.Channel.Client.ChannelForm
{
    public class FrmHome : BaseForm
    {
        private IContainer components;
        private ChromiumWebBrowser wb_window;
        private Button button1;

        public FrmHome(IChannelService channel, IServiceFactory factory) : base(channel, factory)
        {
            InitializeComponent();
            // Serif and standard families get the same font, so page text uses it whichever of the
            // two families the HTML asks for.
            BrowserSettings config = new BrowserSettings();
            config.SerifFontFamily = "微软雅黑";
            config.StandardFontFamily = "微软雅黑";
            // Legacy binding is switched on before registration so the page can call loadhomedata
            // directly, without binding it from script first.
            CefSharpSettings.LegacyJavascriptBindingEnabled = true;
            wb_window.BrowserSettings = config;

            // isAsync false makes the binding synchronous, so each method hands its string
            // straight back to the calling script. CamelCaseJavascriptNames false keeps names
            // exactly as declared, such as getNewsList.
            wb_window.JavascriptObjectRepository.Register("loadhomedata", new PageLoadData(), false,
                  new BindingOptions() { CamelCaseJavascriptNames = false });
        }

       

        private void FrmHome_Load(object sender, EventArgs e)
        {
            string url = PathHelper.CombinePath(AppDomain.CurrentDomain.BaseDirectory, "html", "HomePage.html");
            wb_window.Load(url);
        }

        /// <summary>
        /// Loads the same local page again, which reruns its scripts and their calls into
        /// loadhomedata.
        /// </summary>
        public void ReloadUrl()
        {
            string url = PathHelper.CombinePath(AppDomain.CurrentDomain.BaseDirectory, "html", "HomePage.html");

            wb_window.Load(url);
        }

        /// <summary>
        /// Opens the Chromium developer tools. The button is created hidden, so this runs only if
        /// the button is made visible.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            wb_window.ShowDevTools();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.wb_window = new ChromiumWebBrowser();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // wb_window
            // 
            this.wb_window.ActivateBrowserOnCreation = false;
            this.wb_window.Dock = DockStyle.Fill;
            this.wb_window.Location = new Point(0, 0);
            this.wb_window.Name = "wb_window";
            this.wb_window.Size = new Size(1370, 749);
            this.wb_window.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new Point(456, 91);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click_1);
            // 
            // FrmHome
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1370, 749);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.wb_window);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "FrmHome";
            this.Text = "FrmHome";
            this.Load += new EventHandler(this.FrmHome_Load);
            this.ResumeLayout(false);
        }
    }


    public class PageLoadData
    {
        public IDataBaseService DBServer { get; set; }
        public IUserService UServer { get; set; }
        public PageLoadData()
        {
            // Both services are resolved once, when FrmHome constructs this object, so they must
            // already be registered in ObjectContainer at that point.
            var serviceProvider = ObjectContainer.Provider;
            DBServer = serviceProvider.GetRequiredService<IDataBaseService>();
            UServer = serviceProvider.GetRequiredService<IUserService>();
        }

        //获取消息列表
        public string getNewsList(int pagenum = 1, int pagesize = 10)
        {
            // The database call runs on the thread pool while this thread waits on Result, so the
            // script receives the finished list rather than a task. With no arguments it asks for
            // page 1 of size 10.
            return Task.Run(() => DBServer.GetOAMsgList(pagenum, pagesize)).Result.ToJson(false);
        }

        //获取消息列表详情
        public string getNewsDetail(string id)
        {
            return Task.Run(() => DBServer.GetOAMsgDetail(id)).Result.ToJson(false);
        }

        /// <summary>
        /// Each entry has Text and Url and is serialized in the order it was added.
        /// </summary>
        public string getNavList()
        {
            List<object> tlist = new List<object>();
            tlist.Add(new { Text = "公司专栏", Url = "https://oa.corp.example/" });
            tlist.Add(new { Text = "官网", Url = "https://w3.corp.example/" });
            tlist.Add(new { Text = "公司智库", Url = "https://zk.corp.example/" });
            tlist.Add(new { Text = "设备管理系统", Url = "https://mdms.corp.example/" });
            tlist.Add(new { Text = "IT报修", Url = "https://repair.corp.example/nonDD" });
            tlist.Add(new { Text = "环保袋", Url = "https://efbag.corp.example/" });
            return tlist.ToJson(false);
        }

        const string SsoAppID = "YOUR_SSO_APP_ID";
        public string getConfig()
        {
            // Only ssoId, userId, NODE_ENV and userData's nickname, name and company are filled
            // here. All other fields keep their defaults, for example delay 500 and show.update
            // false.
            var jsondata = new ConfigJson
            {
                ssoId = SsoAppID,
                userId = UServer.Current.UserID.ToString() ?? "",
                userData = new userData
                {
                    nickname = UServer.Current.NickName,
                    name = UServer.Current.Name,
                    company = UServer.Current.SiteName
                },
                NODE_ENV = XmlConfig<Setting>.Current.NODE_ENV
            };

            return jsondata.ToJson(false);
        }

        /// <summary>
        /// Shape of the configuration object the page reads. Its lower-case property names are
        /// serialized exactly as declared.
        /// </summary>
        public class ConfigJson
        {
            //生产环境prodUrl 测试环境sitUrl
            public string NODE_ENV { get; set; } = "sitUrl";

            //SSO后台中新增的应用ID
            public string ssoId { get; set; } = "";

            //配置朝阳中的UserID
            public string userId { get; set; } = "";

            //是否开启定时器 默认开启
            public bool open { get; set; } = true;

            //轮询接口的时间间隔 默认500毫秒一次
            public int delay { get; set; } = 500;

            public userData userData { get; set; } = new userData();
            //首页展示部分界面
            public show show { get; set; } = new show();
        }
        public class userData
        {
            //-- 以下为业务方传入的扩展信息，仅做缓存使用 --
            public string nickname { get; set; } = "";

            public string name { get; set; } = "";

            public string phone { get; set; } = "";

            public string qq { get; set; } = "";

            public string wechat { get; set; } = "";

            public string email { get; set; } = "";

            public string company { get; set; } = "";


            public string remark { get; set; } = "";


            public string gender { get; set; } = "";


            public string address { get; set; } = "";
        }

        public class show
        {
            public bool update { get; set; } = false;
            
            public bool manual { get; set; } = true;
        }
    }
}
