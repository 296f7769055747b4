using System.ComponentModel;
using NewLife.Xml;

namespace DRARELOR.Channel.Core.Setting
{
    /// <summary>
    /// 升级信息，检查更新发现新版本时写入
    /// </summary>
    [XmlConfigFile("Config/UpgradeConfig.config")]
    public class UpgradeConfig : XmlConfig<UpgradeConfig>
    {
        [Description("是否升级")]
        public bool isUpgrade { get; set; }

        [Description("强制升级")]
        public bool force { get; set; }

        [Description("下载地址")]
        public string downloadAddress { get; set; }

        [Description("更新说明")]
        public string updateExplain { get; set; }

        [Description("版本号")]
        public string editionNum { get; set; } = "1.0.0";

        public string hashcode { get; set; }

        [Description("升级应用ID")]
        public string MC_UPAppID { get; set; } = "";
    }
}
