using System.ComponentModel;
using NewLife.Xml;
using DRARELOR.Channel.Core.Models;

namespace DRARELOR.Channel.Core.Setting
{
    /// <summary>
    /// 维修类别，离线时使用上次从服务端取得的
    /// </summary>
    [XmlConfigFile("Config/FixCategoryConfig.config")]
    public class FixCategoryConfig : XmlConfig<FixCategoryConfig>
    {
        [Description("维修类别")]
        public FixCategoryModel[] Category { get; set; } = new FixCategoryModel[0];
    }
}
