namespace DRARELOR.Channel.Core.Update
{
    /// <summary>
    /// 更新检查结果
    /// </summary>
    public class CheckVersionRes
    {
        public bool status { get; set; }

        public VersionEntity result { get; set; }
    }
}
