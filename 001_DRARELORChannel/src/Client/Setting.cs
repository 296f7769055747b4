using System;
using System.ComponentModel;
using NewLife.Xml;

namespace DRARELOR.Channel.Client
{
    /// <summary>
    /// 客户端设置
    /// </summary>
    [XmlConfigFile("Config/Setting.config")]
    public class Setting : XmlConfig<Setting>
    {
        [Description("服务端地址")]
        public String ServerUrl { get; set; } = "http://127.0.0.1:5080";

        [Description("设备密钥")]
        public String DeviceSecret { get; set; } = "";

        [Description("首页环境。生产环境prodUrl 测试环境sitUrl")]
        public String NODE_ENV { get; set; } = "sitUrl";
    }
}
