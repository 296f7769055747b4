using System;

namespace DRARELOR.Channel.Models
{
    /// <summary>
    /// 扫描记录：一个标签在某交货单、某站点的一次扫描。本地备份存于 LiteDB 集合 "rfidinfo"
    /// </summary>
    public class ChannelModel
    {
        public int ID { get; set; }

        /// <summary>标签EPC</summary>
        public string RfidCode { get; set; }

        /// <summary>交货单号</summary>
        public string DeliveryOrder { get; set; }

        public string ScanSiteCode { get; set; }

        public string ScanManCode { get; set; }

        public string NextSiteCode { get; set; }

        /// <summary>读卡器序列号</summary>
        public string SerialNum { get; set; }

        public string Remark { get; set; }

        /// <summary>托盘号</summary>
        public string TrayNo { get; set; }

        public DateTime ScanTime { get; set; }

        /// <summary>天线号</summary>
        public double AntNumber { get; set; }

        /// <summary>操作类型</summary>
        public int NType { get; set; }

        public int RfidExceptionTypeId { get; set; }

        public UploadStatusEnum Status { get; set; }

        /// <summary>
        /// The upload queue key; it must equal the RfidCode_DeliveryOrder_ScanSiteCode key that
        /// ChannelService builds by hand.
        /// </summary>
        public override string ToString() => RfidCode + "_" + DeliveryOrder + "_" + ScanSiteCode;
    }
}
