using System.ComponentModel;
using NewLife.Xml;

namespace DRARELOR.Channel.Core.Setting
{
    /// <summary>
    /// 各操作类型的扫描总数与未上传数
    /// </summary>
    [XmlConfigFile("Config/RecordConfig.config")]
    public class RecordConfig : XmlConfig<RecordConfig>
    {
        [Description("发袋总数")]
        public int SendTotal { get; set; }
        [Description("发袋未上传")]
        public int SendUnupload { get; set; }

        public int ReceiveTotal { get; set; }
        public int ReceiveUnupload { get; set; }

        public int FixTotal { get; set; }
        public int FixUnupload { get; set; }

        public int ScrapTotal { get; set; }
        public int ScrapUnupload { get; set; }

        [Description("库房维修总数")]
        public int DepotRepTotal { get; set; }
        [Description("库房维修未上传")]
        public int DepotRepUnupload { get; set; }

        public int RepairRecTotal { get; set; }
        public int RepairRecUnupload { get; set; }

        [Description("维修发放总数")]
        public int RepairIssueTotal { get; set; }
        [Description("维修发放未上传")]
        public int RepairIssueUnupload { get; set; }

        public int StoreReceiveTotal { get; set; }
        public int StoreReceiveUnupload { get; set; }

        public int StoreSendTotal { get; set; }
        public int StoreSendUnupload { get; set; }
    }
}
