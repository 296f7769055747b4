namespace DRARELOR.Channel.Core.Models
{
    /// <summary>
    /// 消息详情
    /// </summary>
    public class OAMsgDetail
    {
        public string id { get; set; }

        public string title { get; set; }

        public string time { get; set; }

        public string content { get; set; }
    }
}
