/*
 * Gives the client access to the server's basic-data and database endpoints. Each call goes
 * through the client from Factory and blocks on .Result, except the two async methods, which
 * await. Two methods also touch local XML configuration: VaildSN sends the reader and record
 * settings along, and GetFixCateogryAndConfig saves the received fault categories into
 * FixCategoryConfig.
 */
using LiteDB;
using NewLife;
using NewLife.Serialization;
using NewLife.Xml;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRARELOR.Channel.Core.Models;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Core.Tool;
using DRARELOR.Channel.Model;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Client.Services
{
    public class DataBaseService : IDataBaseService
    {

        /// <summary>
        /// Both config objects are captured into fields when the service is built, and VaildSN
        /// serializes these captured objects.
        /// </summary>
        private ReaderConfig readerConfig = XmlConfig<ReaderConfig>.Current;

        private RecordConfig recordConfig = XmlConfig<RecordConfig>.Current;

        public IServiceFactory Factory { get; set; }
        public DataBaseService(IServiceFactory fact)
        {
            this.Factory = fact;
        }

        public DeliveryOrderModel CheckDeliveryOrder(object data)
        {
            return Factory.GetClient().PostAsync<DeliveryOrderModel>("RFID/BasicData/checkDeliveryOrder", data).Result;
        }

        public DeliveryOrderModel GetOrCreateOrder(string lastSiteCode, int type)
        {
            return Factory.GetClient().PostAsync<DeliveryOrderModel>("RFID/BasicData/getOrder",
                                new
                                {
                                    lastSiteCode = lastSiteCode,
                                    type = type,
                                }).Result;
        }

        /// <summary>
        /// Any failure, whether from the network, the server or deserialization, returns an empty
        /// string instead of throwing.
        /// </summary>
        public string GetRegex()
        {
            try
            {
                return Factory.GetClient().GetAsync<string>("RFID/DataBase/GetRegex").Result;
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        public IList<OAMsgList> GetOAMsgList(int pagenum, int pagesize)
        {
            return Factory.GetClient().PostAsync<IList<OAMsgList>>("RFID/DataBase/GetOAList",
                                new
                                {
                                    pagenum = pagenum,
                                    pagesize = pagesize,
                                }).Result;
        }
        public OAMsgDetail GetOAMsgDetail(string msgid)
        {
            return Factory.GetClient().PostAsync<OAMsgDetail>("RFID/DataBase/GetOADetail",
                                new
                                {
                                    msgid = msgid,
                                }).Result;
        }
        public IDictionary<string, object> VaildSN(string deviceSn, string createrName, string createrCode, string siteCode)
        {

            // An empty or null name falls back to the creator code.
            if (createrName.IsNullOrEmpty())
            {
                createrName = createrCode;
            }
            // Both configurations are serialized into one JSON string, which is sent as the
            // systemParam field of the request.
            var modelStr = JsonConvert.SerializeObject(new
            {
                readerConfig = readerConfig,
                recordConfig = recordConfig
            });
            return Factory.GetClient().PostAsync<IDictionary<string, object>>("RFID/DataBase/VaildSN",
                                new
                                {
                                    Sn = deviceSn,
                                    createrName = createrName,
                                    createCode = createrCode,
                                    siteCode = siteCode,
                                    systemParam = modelStr
                                }).Result;
        }

        public async Task<IList<string>> GetAllVaildSN()
        {
            var result = await Factory.GetClient().GetAsync<IList<string>>("RFID/DataBase/AllVaildSNs");

            // LegalSN is replaced only by a non-empty list, so a null or empty reply keeps the
            // previous list. The reply is returned either way.
            if (result != null && result.Count > 0)
            {
                Factory.LegalSN = result;
            }

            return result;
        }

        public async Task<IDictionary<string, object>> GetFixCateogryAndConfig()
        {
            var result = await Factory.GetClient().GetAsync<IDictionary<string, object>>("RFID/DataBase/GetFixCategory");
            IDictionary<string, object> orginZone = null;
            // Without a reply or a "result" key, the method returns null and leaves
            // FixCategoryConfig untouched.
            if (result != null && result.ContainsKey("result"))
            {
                // Builds a map from category id to exception type. ToDictionary throws if the
                // server sends the same id twice.
                orginZone = JsonHelper.Convert<List<FixCategoryModel>>(result["result"]).ToDictionary(e => e.id.ToString() ?? "", e => e.rfidExceptionType);
                var data = XmlConfig<FixCategoryConfig>.Current;
                // The whole Category array is replaced with the received categories and saved.
                data.Category = orginZone.Select(e => new FixCategoryModel(e.Key.ToInt(), e.Value?.ToString() ?? "")).ToArray();
                data.Save();
            }
            return orginZone;
        }

    }
}
