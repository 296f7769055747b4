using System.Collections.Generic;
using System.Threading.Tasks;
using DRARELOR.Channel.Core.Models;
using DRARELOR.Channel.Model;

namespace DRARELOR.Channel.Client.Services
{
    /// <summary>
    /// 服务端基础数据
    /// </summary>
    public interface IDataBaseService
    {
        IServiceFactory Factory { get; set; }

        DeliveryOrderModel CheckDeliveryOrder(object data);

        DeliveryOrderModel GetOrCreateOrder(string lastSiteCode, int type);

        string GetRegex();

        IList<OAMsgList> GetOAMsgList(int pagenum, int pagesize);

        OAMsgDetail GetOAMsgDetail(string msgid);

        IDictionary<string, object> VaildSN(string deviceSn, string createrName, string createrCode, string siteCode);

        Task<IList<string>> GetAllVaildSN();

        Task<IDictionary<string, object>> GetFixCateogryAndConfig();
    }
}
