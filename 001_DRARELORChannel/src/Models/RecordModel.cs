namespace DRARELOR.Channel.Models
{
    /// <summary>
    /// 某操作类型的扫描总数与未上传数
    /// </summary>
    public class RecordModel
    {
        public int ID { get; set; }

        /// <summary>操作类型，如 Send、RepairIssue</summary>
        public string Type { get; set; }

        public int Total { get; set; }

        public int Unupload { get; set; }

        /// <summary>AddRecordList keys by the type, so one record is kept per type.</summary>
        public override string ToString() => Type;
    }
}
