namespace DRARELOR.Channel.Core.Enum
{
    /// <summary>
    /// 操作类型，与 RecordConfig 的记录类型同序
    /// </summary>
    public enum OptionEnum
    {
        Send = 0,
        Receive = 1,
        Fix = 2,
        Scrap = 3,
        DepotRep = 4,
        RepairRec = 5,
        RepairIssue = 6,
        StoreReceive = 7,
        StoreSend = 8,
    }
}
