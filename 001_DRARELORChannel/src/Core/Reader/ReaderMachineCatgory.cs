namespace DRARELOR.Channel.Core.Reader
{
    /// <summary>
    /// 读卡器型号
    /// </summary>
    public enum ReaderMachineCatgory
    {
        R2000,
        R420,
    }
}
