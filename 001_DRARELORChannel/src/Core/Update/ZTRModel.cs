namespace DRARELOR.Channel.Core.Update
{
    /// <summary>
    /// 更新检查的响应外壳，data 为 CheckVersionRes 的 JSON 文本
    /// </summary>
    public class ZTRModel
    {
        public string data { get; set; }
    }
}
