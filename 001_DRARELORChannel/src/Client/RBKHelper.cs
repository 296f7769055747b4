/*
 * Keeps a local backup of ChannelModel records in the LiteDB file BK/RBK.xdb, collection
 * "rfidinfo". Each method opens the file, does one operation and disposes it again, so no
 * connection stays open between calls. InsertOrSkip and Delete go through the static lock; GetAll
 * and GetFailData_REC do not. A record is identified by RfidCode, DeliveryOrder and ScanSiteCode
 * together, which is how duplicates are skipped and deletions matched.
 */
using NewLife.Log;
using NewLife.Serialization;
using NewLife.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using DRARELOR.Channel.Core.Tool;
using DRARELOR.Channel.Models;

namespace DRARELOR.Channel.Client
{
    public class RBKHelper
    {
        const string TableName = "rfidinfo";
        const string DBNAME = "RBK.xdb";

        /// <summary>
        /// Public and static, so any caller can lock on the same object as the writes here.
        /// </summary>
        public static object locks = new object();

        /// <summary>
        /// 获取备份得到所有数据
        /// </summary>
        public static IList<ChannelModel> GetAll()
        {
            // On any exception GetAll logs it, marks the span and returns an empty list.
            using var span = DefaultTracer.Instance?.NewSpan("GetAll");
            IList<ChannelModel> i = new List<ChannelModel>();
            try
            {
                var file = PathHelper.GetFullPath("BK/" + DBNAME);
                PathHelper.EnsureDirectory(file, true);
                using LiteDBHelper<ChannelModel> db = LiteDBHelper<ChannelModel>.CreateByFile(file, TableName);
                i = db.FindAll();
            }
            catch (Exception e)
            {
                span?.SetError(e);
                XTrace.WriteLine($"{e}");
            }

            return i;
        }
        /// <summary>
        /// 如果出现重复记录则不进行插入
        /// </summary>
        public static void InsertOrSkip(ChannelModel m)
        {
            lock (locks)
            {
                using var span = DefaultTracer.Instance?.NewSpan("InsertOrSkip");
                try
                {
                    var file = PathHelper.GetFullPath("BK/" + DBNAME);
                    PathHelper.EnsureDirectory(file, true);
                    using LiteDBHelper<ChannelModel> db = LiteDBHelper<ChannelModel>.CreateByFile(file, TableName);
                    // Two records count as duplicates only when RfidCode, DeliveryOrder and
                    // ScanSiteCode all match; a second scan of the same tag for another order is
                    // stored.
                    var query = getQuery(m);
                    if (db.Find(query) != null)
                    {
                        XTrace.WriteLine("重复记录:" + m.ToJson());
                        return;
                    }
                    db.Insert(m);
                    return;
                }
                catch (Exception e)
                {
                    span?.SetError(e);
                    XTrace.WriteLine($"写入本地备份文件异常：{e}");
                }
            }
        }

        /// <summary>
        /// Delete has no try/catch, so file or query errors reach the caller; it removes every
        /// record matching the three-field key.
        /// </summary>
        public static void Delete(ChannelModel m)
        {
            lock (locks)
            {
                using var span = DefaultTracer.Instance?.NewSpan("Delete");
                var file = PathHelper.GetFullPath("BK/" + DBNAME);
                PathHelper.EnsureDirectory(file, true);
                var q = getQuery(m);
                using LiteDBHelper<ChannelModel> db = LiteDBHelper<ChannelModel>.CreateByFile(file, TableName);
                db.Delete(q);
                return;
            }
        }
        private static LiteDB.BsonExpression getQuery(ChannelModel m)
        {
            var qRfid = LiteDB.Query.EQ("RfidCode", m.RfidCode);
            var qDel = LiteDB.Query.EQ("DeliveryOrder", m.DeliveryOrder);
            var qSCode = LiteDB.Query.EQ("ScanSiteCode", m.ScanSiteCode);

            return LiteDB.Query.And(qRfid, qDel, qSCode);
        }

        /// <summary>
        /// Matches on Code and DeliveryOrder, with a null order compared as an empty string.
        /// </summary>
        private static LiteDB.BsonExpression getQuery(ChannelResultModel m)
        {
            var qCode = LiteDB.Query.EQ("Code", m.Code);
            var qDel = LiteDB.Query.EQ("DeliveryOrder", m.DeliveryOrder??"");

            return LiteDB.Query.And(qCode, qDel);
        }

        /// <summary>
        /// Selects records with no delivery order that are either marked Failed or were scanned at
        /// least three minutes ago; a record scanned two minutes ago with another status is left
        /// out until a later call. This method takes no lock.
        /// </summary>
        public static IList<ChannelModel> GetFailData_REC()
        {
            //全部数据
            var file = PathHelper.GetFullPath("BK/" + DBNAME);
            PathHelper.EnsureDirectory(file, true);
            //未上传，并且单号为空（LiteDB 把空字符串存为 null）
            var param1 = LiteDB.Query.EQ("DeliveryOrder", LiteDB.BsonValue.Null);

            var param2 = LiteDB.Query.EQ("Status", UploadStatusEnum.Failed.ToString());

            var param = LiteDB.Query.And(param1, param2);

            //获取3分钟前的数据
            var time = DateTime.Now;
            // The cutoff uses local time, so ScanTime must be stored in local time to compare
            // correctly.
            var param3 = LiteDB.Query.LTE("ScanTime", time.AddMinutes(-3));
            var timeparam = LiteDB.Query.And(param1, param3);

            var myparam = LiteDB.Query.Or(param, timeparam);

            List<ChannelModel> r = new List<ChannelModel>();
            try
            {
                IList<ChannelModel> i = new List<ChannelModel>();
                using (LiteDBHelper<ChannelModel> db = LiteDBHelper<ChannelModel>.CreateByFile(file, TableName))
                {
                    // Skip 0 and take int.MaxValue read every matching record in one call.
                    i = db.FindAll(myparam, 0, int.MaxValue);
                }
                //全部单号为空的
                foreach (var items in i.GroupBy(d => new { d.RfidCode, d.DeliveryOrder, d.ScanTime }))
                {
                    var gpitems = items.ToList();
                    r.AddRange(gpitems);
                }
            }
            catch (Exception e)
            {
                // The error is only logged; the list returned is whatever was collected so far,
                // which is empty when the read itself fails.
                XTrace.WriteLine($"{e}");
            }
            return r;
        }

        public RBKHelper()
        {

        }







    }
}
