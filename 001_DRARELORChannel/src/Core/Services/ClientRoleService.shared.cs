/*
 * Fetches the client's menu list from the server path "BasicData/GetClientMenus", blocking until
 * the reply arrives, and records the reply as JSON on the trace span. On any failure it logs the
 * error and returns an empty list, so callers never receive an exception from this call.
 */
using NewLife;
using NewLife.Log;
using NewLife.Reflection;
using NewLife.Remoting;
using NewLife.Security;
using NewLife.Serialization;

using System;
using System.Collections.Generic;

using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Models;
using DRARELOR.Channel.Core.Tool;
using DRARELOR.Channel.Services;

namespace DRARELOR.Channel.Core.Services
{
    public class ClientRoleService : IClientRoleService
    {
        public IServiceFactory Factory { get; set; }

        public ClientRoleService(IServiceFactory fact)
        {
            Factory = fact;
        }

        public IList<FormMenuModel> GetClientMenus()
        {
            using var span = DefaultTracer.Instance?.NewSpan("GetClientMenus");
            var client = Factory.GetClient();
            var msg = "";
            try
            {
                // .Result blocks the caller; a null reply is returned as it is, not replaced by an
                // empty list.
                var res = client.GetAsync<IList<FormMenuModel>>("BasicData/GetClientMenus").Result;
                // A null exception with a message records the reply JSON on the span.
                span?.SetError(null, res != null ? res.ToJson() : null);
                return res;
            }
            catch (Exception x)
            {
                span?.SetError(x);
                msg = "调用更新检查接口异常：" + x;
                return new List<FormMenuModel>();
            }
            finally
            {
                // msg is only set in the catch block, so a successful call logs nothing.
                if (!msg.IsNullOrEmpty())
                {
                    XTrace.WriteLine(msg);
                }
            }
        }
    }
}
