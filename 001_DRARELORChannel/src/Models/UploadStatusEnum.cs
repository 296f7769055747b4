/*
 * Upload states for a scan record. None is zero, so it is the default of a new record.
 */
namespace DRARELOR.Channel.Models
{
    /// <summary>
    /// 上传状态（各窗体使用各自的名称）
    /// </summary>
    public enum UploadStatusEnum
    {
        None,
        NotUploaded,
        上传中,
        Failed,
        上传失败,
        CheckError,
        Exception,
    }
}
