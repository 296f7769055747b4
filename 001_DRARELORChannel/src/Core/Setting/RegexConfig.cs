using System.ComponentModel;
using NewLife.Xml;

namespace DRARELOR.Channel.Core.Setting
{
    /// <summary>
    /// 标签与车签的校验正则。Regex 启动时由服务端刷新
    /// </summary>
    [XmlConfigFile("Config/RegexConfig.config")]
    public class RegexConfig : XmlConfig<RegexConfig>
    {
        [Description("标签EPC正则")]
        public string Regex { get; set; } = "^[0-9A-Fa-f]{8,32}$";

        [Description("车签正则")]
        public string NewCarSignRegex { get; set; } = "^[0-9A-Za-z]+$";
    }
}
