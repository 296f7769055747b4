namespace DRARELOR.Channel.Core.Models
{
    /// <summary>
    /// 消息列表项
    /// </summary>
    public class OAMsgList
    {
        public string id { get; set; }

        public string title { get; set; }

        public string time { get; set; }
    }
}
