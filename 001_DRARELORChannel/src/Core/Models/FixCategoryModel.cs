namespace DRARELOR.Channel.Core.Models
{
    /// <summary>
    /// 维修类别
    /// </summary>
    public class FixCategoryModel
    {
        public FixCategoryModel() { }

        public FixCategoryModel(int id, string rfidExceptionType)
        {
            this.id = id;
            this.rfidExceptionType = rfidExceptionType;
        }

        public int id { get; set; }

        /// <summary>Object because DataBaseService passes the parsed JSON value on as it is.</summary>
        public object rfidExceptionType { get; set; }
    }
}
