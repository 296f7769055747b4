using System;
using System.Collections.Generic;
using DRARELOR.Channel.Models;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client.Services
{
    /// <summary>
    /// 扫描数据的上传队列
    /// </summary>
    public interface IChannelService
    {
        IServiceFactory Factory { get; set; }

        IDeviceService Device { get; set; }

        /// <summary>上传完成回调：各键的结果、已上传的键</summary>
        Action<IDictionary<string, string>, IList<string>> OnUpload { get; set; }

        Action<object> OnScanError { get; set; }

        /// <summary>上传周期，毫秒</summary>
        int ProcessPeriod { get; set; }

        int BatchSize { get; set; }

        /// <summary>本地备份中未上传的数据重新入队时回调</summary>
        Action<ChannelModel> NonUploadData { get; set; }

        /// <summary>生成初始化上传数据</summary>
        void UploadHistory();

        /// <summary>开始上传</summary>
        void StartUpLoad();

        bool AddToQueue(ChannelModel model);

        void Clear();

        int GetQueueCount();

        /// <summary>强制刷新缓存到本地</summary>
        void FlushData();

        bool AddRecordList(RecordModel model);

        void SaveRecord();
    }
}
