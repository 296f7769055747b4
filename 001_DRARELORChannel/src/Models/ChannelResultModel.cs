/*
 * Holds the result for one tag and the two-value enum it uses. A reply that omits Result leaves it
 * as Success, because Success is the enum's zero value.
 */
namespace DRARELOR.Channel.Models
{
    /// <summary>
    /// 上传结果：服务端只返回未被接受的标签
    /// </summary>
    public class ChannelResultModel
    {
        /// <summary>标签EPC</summary>
        public string Code { get; set; }

        public string DeliveryOrder { get; set; }

        /// <summary>失败原因</summary>
        public string Remark { get; set; }

        public ChannelResults Result { get; set; }
    }

    /// <summary>
    /// 上传结果类型（Faild 按服务端的拼写）
    /// </summary>
    public enum ChannelResults
    {
        Success,
        Faild,
    }
}
