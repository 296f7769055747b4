/*
 * Queues scanned RFID channel records in memory and uploads them to the server in timed batches,
 * keeping failed items in a local store so they can be retried. Records enter the ready queue
 * through AddToQueue, which also hands each one to a backup service, or through UploadHistory,
 * which reloads what the local store holds. StartUpLoad creates a timer whose callback, DoUploadN,
 * takes up to one batch from the queue, passes it to uploadRFID and puts the failed items back.
 * uploadRFID posts the batch in groups, then deletes uploaded items from the local store and
 * writes failed ones there with the server's remark. Per-type counters are collected by
 * AddRecordList and written to RecordConfig by SaveRecord, while FlushData stops the timer and
 * persists everything still queued.
 */
using LiteDB;
using NewLife;
using NewLife.Log;
using NewLife.Serialization;
using NewLife.Threading;
using NewLife.Xml;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using DRARELOR.Channel.Client.Common;
using DRARELOR.Channel.Core.Models;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Core.Tool;

using DRARELOR.Channel.Models;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client.Services
{
    public class ChannelService : IChannelService
    {
        #region 复制上传逻辑

        public IServiceFactory Factory { get; set; }
        public IDeviceService Device { get; set; }
        /// <summary>
        /// Called from DoUploadN's finally block with a map from each still-failing composite key
        /// to its status text, and with the composite keys of the items uploaded in that run.
        /// </summary>
        public Action<IDictionary<string, string>, IList<string>> OnUpload { get; set; }
        public Action<object> OnScanError { get; set; }
        /// <summary>
        /// Holds the items waiting for upload. It is shared between callers and the timer callback,
        /// and TryAdd rejects a second item under a key already present.
        /// </summary>
        private ConcurrentDictionary<string, ChannelModel> _ReadyQueue { get; set; } = new ConcurrentDictionary<string, ChannelModel>();
        /// <summary>
        /// Keeps one RecordModel per key, and AddRecordList replaces an existing entry, so the
        /// latest record for a key is the one SaveRecord sees.
        /// </summary>
        private ConcurrentDictionary<string, RecordModel> _RecordQueue { get; set; } = new ConcurrentDictionary<string, RecordModel>();
        private TimerX _timer;
        /// <summary>
        /// Read only when the timer is created, so changing it after StartUpLoad has no effect on
        /// the running timer.
        /// </summary>
        public int ProcessPeriod { get; set; } = 5000;
        /// <summary>
        /// DoUploadN decrements before it checks, so a batch holds at most BatchSize - 1 items: 101
        /// gives 100.
        /// </summary>
        public int BatchSize { get; set; } = 101;
        /// <summary>
        /// Invoked once for each history record that UploadHistory newly adds to the queue.
        /// </summary>
        public Action<ChannelModel> NonUploadData { get; set; }

        private BackUpDataService _BackUpDataService = new BackUpDataService();
        public ChannelService(IServiceFactory factory, IDeviceService dev)
        {
            this.Factory = factory;
            this.Device = dev;
            // Started here because AddToQueue passes every new item to this service.
            _BackUpDataService.Start();
        }
        /// <summary>
        /// 生成初始化上传数据
        /// </summary>
        public void UploadHistory()
        {
            // Loads the locally persisted items, which include failed items written by uploadRFID
            // and queued items written by FlushData.
            var channels = RBKHelper.GetAll();

            foreach (var e in channels)
            {
                var key = e.RfidCode + "_" + e.DeliveryOrder + "_" + e.ScanSiteCode;
                // TryAdd returns false when the key is already queued, so NonUploadData fires at
                // most once per key.
                if (this._ReadyQueue.TryAdd(key, e))
                {
                    this.NonUploadData?.Invoke(e);
                }
            }
        }
        private void Generator(IList<ChannelModel> channelModels)
        {
            Random rd = new Random(4000);

            for (int i = 0; i < 500; i++)
            {
                var currentRD = rd.Next(4016, 9999);

                channelModels.Add(new ChannelModel
                {
                    SerialNum = "1111111",
                    AntNumber = 123456,
                    DeliveryOrder = "ZZZ20250107000001",
                    ScanManCode = "02100.4900",
                    ScanSiteCode = "02100",
                    RfidCode = "10000900000000002649" + currentRD,
                });
            }
        }
        private void InitTimer()
        {
            if (_timer != null) return;

            // The second null check inside the lock ensures that concurrent StartUpLoad calls
            // create only one timer.
            lock (this)
            {
                if (_timer == null)
                {
                    // The first tick comes after 2000 ms and later ticks every ProcessPeriod ms,
                    // and the callback runs asynchronously.
                    _timer = new TimerX(DoUploadN, null, 2000, this.ProcessPeriod, "ClientChannelUploadTimerX") { Async = true };
                }
            }
        }
        /// <summary>
        /// 开始上传
        /// </summary>
        public void StartUpLoad()
        {
            this.InitTimer();
        }

        private void DoUploadN(object obj)
        {
            var list = new List<ChannelModel>();
            var result = new Dictionary<string, string>();
            var uploadedKeys = new List<string>();
            try
            {
                // The keys are a snapshot, so items added during the loop wait for a later tick.
                var keys = this._ReadyQueue.Keys;
                var count = this._ReadyQueue.Count;
                var batchCount = BatchSize;
                foreach (var key in keys)
                {
                    if (--batchCount == 0)
                        break;
                    // 先拿到该项数据 
                    _ReadyQueue.TryRemove(key, out ChannelModel model);
                    if (model != null)
                    {
                        result.Add($"{model.RfidCode}_{model.DeliveryOrder}_{model.ScanSiteCode}", "待处理");
                        list.Add(model);
                    }
                }

                var currentBatchQueueCount = list.Count;
                // On an empty batch, every Unupload counter in RecordConfig is zeroed and saved.
                // The finally block still runs and, with both collections empty, only logs.
                if (currentBatchQueueCount == 0)
                {
                    var o = XmlConfig<RecordConfig>.Current;
                    o.SendUnupload = 0;
                    o.ReceiveUnupload = 0;
                    o.FixUnupload = 0;
                    o.ScrapUnupload = 0;
                    o.DepotRepUnupload = 0;
                    o.RepairRecUnupload = 0;
                    o.RepairIssueUnupload = 0;
                    o.StoreReceiveUnupload = 0;
                    o.StoreSendUnupload = 0;
                    o.Save();

                    return;
                }

                XTrace.WriteLine($"当前队列: {currentBatchQueueCount}/{count} ");
                var uploadResults = uploadRFID(list);

                //上传报错的
                if (uploadResults != null && uploadResults.Count > 0)
                {
                    foreach (var item in list)
                    {
                        //最新的请求结果
                        var currentResult = uploadResults.Find(e => e.Code == item.RfidCode);
                        var key = item.RfidCode + "_" + item.DeliveryOrder + "_" + item.ScanSiteCode;
                        if (currentResult == null)
                        {
                            //上传成功都舍弃
                            uploadedKeys.Add(key);
                            result.Remove(key);
                        }
                        else
                        {
                            if (result.ContainsKey(key))
                            {
                                result[key] = currentResult.Remark;
                            }
                            // A failed item goes back under item.ToString(), the same key
                            // AddToQueue uses, and it keeps its remark in result for OnUpload.
                            this._ReadyQueue.TryAdd(item?.ToString() ?? "", item);
                        }
                    }

                }
                else
                {
                    // No failures means the whole batch was uploaded, so no status entries are
                    // reported and every composite key counts as uploaded.
                    result = new Dictionary<string, string>();
                    uploadedKeys = list.Select(e => e.RfidCode + "_" + e.DeliveryOrder + "_" + e.ScanSiteCode).ToList();
                }
            }
            catch (Exception ex)
            {
                XTrace.WriteLine($"上传异常：{ex.GetTrue()},涉及RFID【{list.Select(e => e.RfidCode).Join(",")}】");
                // On any exception, every item taken in this run is put back for the next tick.
                foreach (var item in list)
                {
                    //异常的不需要本地备份了
                    _ReadyQueue.TryAdd(item?.ToString() ?? "", item);
                }

                // The loop runs over a copy of the keys while it overwrites their values.
                foreach (var key in result.Keys.ToArray())
                {
                    result[key] = "上传异常";
                }

            }

            finally
            {

                if (uploadedKeys.Any() || result.Any())
                {
                    OnUpload?.Invoke(result, uploadedKeys);
                    // When more than one batch is still queued, SetNext(0) runs the next tick
                    // right away instead of waiting ProcessPeriod.
                    if (this._ReadyQueue.Count > this.BatchSize)
                    {
                        _timer?.SetNext(0);
                    }
                }
                else
                {
                    XTrace.WriteLine("待上传数据为0");
                }


            }
        }
        /// <summary>
        /// The ID is reset and the item is backed up before the queue insert, so the backup happens
        /// even when TryAdd returns false for a duplicate key.
        /// </summary>
        public bool AddToQueue(ChannelModel model)
        {
            var key = model?.ToString() ?? "";
            model.ID = 0;
            _BackUpDataService.AddList(new List<ChannelModel> { model });
            return this._ReadyQueue.TryAdd(key, model);
        }
        public void Clear()
        {
            //保留最后100条数据
            if (this._ReadyQueue != null && this._ReadyQueue.Any())
            {
                // Logs at most the first 100 entries in enumeration order. The line after the if
                // then drops the whole queue without persisting it.
                var infos = this._ReadyQueue.Take(100);

                XTrace.WriteLine("清空队列，Top100："+infos.ToJson());
            }

            this._ReadyQueue = new();
        }
        //重要逻辑
        private IList<ChannelResultModel> uploadRFID(IList<ChannelModel> uploadDatas)
        {
            List<ChannelResultModel> failures = new List<ChannelResultModel>();
            if (uploadDatas == null || uploadDatas.Count == 0)
            {
                return failures;
            }
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            using var _span = DefaultTracer.Instance?.NewSpan("uploadRFID");
            // Items of the groups the server has answered; only the others count as failed when a request throws.
            var sent = new List<ChannelModel>();
            try
            {

                // Each group built with the size argument 20 becomes one POST, so a large batch
                // makes several requests in sequence.
                var groupDatas = GroupHelper.GetGroupList(uploadDatas.ToList(), 20);
                foreach (var group in groupDatas)
                {
                    var models = group.Select(e => new BatchUploadModel
                    {
                        batchNo = e.DeliveryOrder,
                        rfid = e.RfidCode,
                        type = e.NType,
                        pdaVersion = NewLife.Reflection.AssemblyX.Entry.FileVersion,
                        pdaSn = e.SerialNum,
                        trayNo = e.TrayNo,
                        scanManCode = e.ScanManCode,
                        siteCode = e.ScanSiteCode,
                        nextSiteCode = e.NextSiteCode,
                        scanDate = e.ScanTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        RfidExceptionTypeId = e.RfidExceptionTypeId
                    }).ToList();
                    // Blocks on the request, and an exception here stops the remaining groups and
                    // goes to the catch block.
                    var result = Factory.GetClient()
                                                .PostAsync<IList<ChannelResultModel>>("RFID/BasicData/uploadRFID", models).Result;
                    // The server answers with entries only for the rfids it rejected, and these
                    // are gathered across all groups.
                    if (result != null && result.Count > 0)
                    {
                        failures.AddRange(result);
                    }
                    sent.AddRange(group);
                }
                // Returns the empty list early, but the finally block still runs and deletes every
                // item from the local store.
                if (failures == null || failures.Count == 0)
                {
                    return failures;
                }
            }
            catch (Exception ex)
            {
                _span?.SetError(ex, null);
                //上传异常后，已上传分组的结果保留
                failures.AddRange(uploadDatas.Except(sent).Select(e => new ChannelResultModel
                {
                    Code = e.RfidCode,
                    DeliveryOrder = e.DeliveryOrder,
                    Remark = "数据上传失败",
                    Result = ChannelResults.Faild,
                }));
                XTrace.WriteLine($"数据上传异常{ex}");
            }
            finally
            {
                foreach (var item in uploadDatas)
                {
                    // With no failures at all, every item of the batch is deleted from the local
                    // store.
                    if (failures == null || failures.Count == 0)
                    {
                        RBKHelper.Delete(item);
                    }
                    else
                    {
                        var currentOne = failures.Find(e => e.Code == item.RfidCode);
                        if (currentOne != null)
                        {
                            item.Remark = currentOne.Remark;
                            item.Status = UploadStatusEnum.Failed;
                            // Stores the failed item so that UploadHistory can reload it later.
                            RBKHelper.InsertOrSkip(item);
                        }
                        else
                        {
                            RBKHelper.Delete(item);
                        }
                    }
                }

                stopwatch.Stop();
                // Records the elapsed milliseconds under the tag "D" whether the upload succeeded
                // or threw.
                Device.TraceCost("D", (int)stopwatch.ElapsedMilliseconds, "扫描数据上传");
            }

            return failures;
        }
        public int GetQueueCount()
        {
            return this._ReadyQueue.Count;
        }
        public void FlushData()
        {
            using var span = DefaultTracer.Instance?.NewSpan("FlushData");
            // _timer is not reset to null, so a later StartUpLoad will not create a new timer.
            _timer?.Dispose();
            //强制刷新缓存到本地
            foreach (var item in this._ReadyQueue)
            {
                // Each queued item is written to the local store, but the in-memory queue is not
                // emptied.
                RBKHelper.InsertOrSkip(item.Value);
            }
        }

        public bool AddRecordList(RecordModel model)
        {
            var key = model?.ToString() ?? "";
            model.ID = 0;
            var isAdd = this._RecordQueue.TryAdd(key, model);
            // A failed add means the key exists, so the old entry is removed and the new one
            // added. This returns false only if another thread re-adds the key in between.
            if (!isAdd)
            {
                this._RecordQueue.Remove(key);
                return this._RecordQueue.TryAdd(key, model);
            }
            return true;
        }
        /// <summary>
        /// Copies Total and Unupload from each record into the matching RecordConfig pair by Type.
        /// Unknown types are ignored, and when two records share a Type the one enumerated last
        /// wins. One Save at the end writes every change.
        /// </summary>
        public void SaveRecord()
        {
            var o = XmlConfig<RecordConfig>.Current;
            foreach (var item in this._RecordQueue)
            {
                switch (item.Value.Type)
                {
                    case "Send":
                        o.SendTotal = item.Value.Total;
                        o.SendUnupload = item.Value.Unupload;
                        break;
                    case "Receive":
                        o.ReceiveTotal = item.Value.Total;
                        o.ReceiveUnupload = item.Value.Unupload;
                        break;
                    case "Fix":
                        o.FixTotal = item.Value.Total;
                        o.FixUnupload = item.Value.Unupload;
                        break;
                    case "Scrap":
                        o.ScrapTotal = item.Value.Total;
                        o.ScrapUnupload = item.Value.Unupload;
                        break;
                    case "DepotRep":
                        o.DepotRepTotal = item.Value.Total;
                        o.DepotRepUnupload = item.Value.Unupload;
                        break;
                    case "RepairRec":
                        o.RepairRecTotal = item.Value.Total;
                        o.RepairRecUnupload = item.Value.Unupload;
                        break;
                    case "RepairIssue":
                        o.RepairIssueTotal = item.Value.Total;
                        o.RepairIssueUnupload = item.Value.Unupload;
                        break;
                    case "StoreReceive":
                        o.StoreReceiveTotal = item.Value.Total;
                        o.StoreReceiveUnupload = item.Value.Unupload;
                        break;
                    case "StoreSend":
                        o.StoreSendTotal = item.Value.Total;
                        o.StoreSendUnupload = item.Value.Unupload;
                        break;

                    default:
                        break;
                }
            }
            o.Save();

        }
        #endregion
    }
}
