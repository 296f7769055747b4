/*
 * Data for one uploaded tag. Every field is text except the two integers at the end, so the scan
 * time travels as a preformatted string rather than a DateTime.
 */
namespace DRARELOR.Channel.Models
{
    /// <summary>
    /// 上传接口 RFID/BasicData/uploadRFID 的单条数据
    /// </summary>
    public class BatchUploadModel
    {
        /// <summary>交货单号</summary>
        public string batchNo { get; set; }

        public string rfid { get; set; }

        public string pdaVersion { get; set; }

        public string pdaSn { get; set; }

        public string trayNo { get; set; }

        public string scanManCode { get; set; }

        public string siteCode { get; set; }

        public string nextSiteCode { get; set; }

        /// <summary>yyyy-MM-dd HH:mm:ss</summary>
        public string scanDate { get; set; }

        public int type { get; set; }

        /// <summary>
        /// Stays 0 when never set, because it is a plain int.
        /// </summary>
        public int RfidExceptionTypeId { get; set; }
    }
}
