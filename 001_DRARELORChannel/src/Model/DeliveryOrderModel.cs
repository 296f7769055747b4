/*
 * Data-only shape of a delivery order as the client holds it. It carries the order number, site
 * and destination codes, an integer operation type, a count and a flag that governs tray entry.
 */
namespace DRARELOR.Channel.Model
{
    /// <summary>
    /// 交货单
    /// </summary>
    public class DeliveryOrderModel
    {
        public string DeliveryOrderNumber { get; set; }

        /// <summary>下一站点</summary>
        public string LinkSiteCode { get; set; }

        public string OriginCode { get; set; }

        public string DestinationCode { get; set; }

        public string DestinationName { get; set; }

        /// <summary>操作类型</summary>
        public int Type { get; set; }

        /// <summary>数量</summary>
        public int Num { get; set; }

        /// <summary>扫描时必须填写托盘号</summary>
        public bool FlagTrayNoBlank { get; set; }
    }
}
