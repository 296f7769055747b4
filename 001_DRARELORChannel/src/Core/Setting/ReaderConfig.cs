using System.ComponentModel;
using NewLife.Xml;
using DRARELOR.Channel.Core.Reader;

namespace DRARELOR.Channel.Core.Setting
{
    /// <summary>
    /// 读卡器配置。默认值指向本机，首次安装即可运行
    /// </summary>
    [XmlConfigFile("Config/ReaderConfig.config")]
    public class ReaderConfig : XmlConfig<ReaderConfig>
    {
        [Description("读卡器型号")]
        public ReaderMachineCatgory ReaderCategory { get; set; } = ReaderMachineCatgory.R420;

        [Description("读卡器地址")]
        public string IPAddr { get; set; } = "127.0.0.1";

        [Description("天线，逗号分隔")]
        public string Antennas { get; set; } = "1";

        [Description("输出功率dbm")]
        public double Power { get; set; } = 30;

        [Description("灵敏度dbm")]
        public double RxSensitivity { get; set; } = -45;

        [Description("读取模式")]
        public int ReadModel { get; set; } = 1002;

        [Description("探索模式")]
        public int SearchModel { get; set; } = 1;

        [Description("蜂鸣器")]
        public bool IsBee { get; set; }

        [Description("序列号")]
        public string SN { get; set; }

        [Description("固件版本")]
        public string FramwareVersion { get; set; }

        [Description("model名称")]
        public string ModelName { get; set; }

        [Description("model编号")]
        public string ModelNum { get; set; }
    }
}
