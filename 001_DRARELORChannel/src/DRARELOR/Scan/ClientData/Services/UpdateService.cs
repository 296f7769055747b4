/*
 * Checks the server for a newer client and starts the external updater. ProcessUpdate validates
 * the user and site details, builds the request from the local upgrade config and edition mark,
 * and calls CheckUpdate. CheckUpdate posts it, decodes the nested reply, and saves the upgrade
 * fields into UpgradeConfig when the server says an upgrade exists. ProcessUpdate then compares
 * the integer editionMark when upgrade is set, or the dotted editionNum otherwise, and launches
 * the updater through ProcesstUpdProc only when the server's value is higher. CheckFile separately
 * reads the marker file that the updater writes.
 */
using NewLife;
using NewLife.Log;
using NewLife.Reflection;
using NewLife.Remoting;
using NewLife.Security;
using NewLife.Serialization;
using NewLife.Web;
using NewLife.Xml;

using Newtonsoft.Json;

using System;
using System.IO;
using System.Net.Http;

using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Models;
using DRARELOR.Channel.Core.Services;
using DRARELOR.Channel.Core.Setting;
using DRARELOR.Channel.Core.Tool;
using DRARELOR.Channel.Core.Update;
using DRARELOR.Channel.Services;

namespace DRARELOR.Scan.ClientData.Services
{
    public class UpdateService
    {

        private IServiceFactory Factory { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UpdateService(IServiceFactory fact)
        {
            Factory = fact;
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        public VersionEntity CheckUpdate(object jsonData, string softVersion)
        {
            // Deleting the marker first means CheckFile returns false until a fresh file is
            // written.
            using var span = NewLife.Log.DefaultTracer.Instance?.NewSpan("CheckUpdate", softVersion);
            //进程调用更新进程前先删除标记文件
            if (File.Exists(PluginConsts.CheckVersionPath))
            { File.Delete(PluginConsts.CheckVersionPath); }

            var msg = "";
            var client = Factory.GetClient();
            VersionEntity result = null;
            try
            {
                // The reply is parsed twice: the outer object's data field is itself a JSON string
                // holding CheckVersionRes. Because .Result is used, network failures arrive as
                // AggregateException.
                var data = JsonConvert.DeserializeObject<ZTRModel>(client.PostAsync("Update/CheckUpdate", jsonData).Result);
                if (data.data.IsNullOrEmpty()) { throw new Exception("检查版本接口失败响应为空"); }
                var msgData = JsonConvert.DeserializeObject<CheckVersionRes>(data.data);
                // A null inner object returns null at once; finally still runs, but msg is empty,
                // so nothing is logged.
                if (msgData == null) return null; else result = msgData.result;
                // UpgradeConfig is saved only when upgrade is true; otherwise the stored fields
                // stay as they were.
                if (result != null && result.upgrade)
                {
                    //写入升级标识文件
                    var updCfg = UpgradeConfig.Current;
                    updCfg.isUpgrade = result.upgrade;
                    updCfg.downloadAddress = result.downloadAddress;
                    updCfg.force = result.force;
                    updCfg.updateExplain = result.updateExplain;
                    updCfg.editionNum = result.editionNum;
                    updCfg.hashcode = result.hashcode;
                    updCfg.Save();
                }
            }
            catch (AggregateException x)
            {
                span?.SetError(x);
                // An inner HttpRequestException logs only its message; an ApiException with code
                // 603 as the first inner exception logs a fixed text; anything else logs the full
                // exception.
                var ht = x.InnerException as HttpRequestException;
                if (ht != null)
                {
                    msg = "更新检查接口调用异常:" + ht.Message;
                }
                else if (x.InnerExceptions[0] is ApiException api && api.Code == 603)
                {
                    msg = $"更新检查失败，设备管理系统接口异常";
                }
                else msg = "调用更新检查接口异常：" + x;
            }
            catch (Exception xe)
            {
                span?.SetError(xe);
                msg = "调用更新检查接口异常：" + xe;
            }
            finally
            {
                if (!msg.IsNullOrEmpty())
                {
                    XTrace.WriteLine(msg);
                }
            }

            // Null whenever the call or parsing failed, and also when the server returned no
            // result.
            return result;
        }

        /// <summary>
        /// 检查更新结果文件是否完整
        /// </summary>
        public bool CheckFile(out VersionEntity verEntity, out bool isNeedUpdate)
        {
            XTrace.WriteLine("更新程序检查标记文件是否完整");
            verEntity = null;
            isNeedUpdate = false;
            if (!File.Exists(PluginConsts.CheckVersionPath))
            {
                XTrace.WriteLine("文件不存在");
                return false;
            }
            var verString = File.ReadAllText(PluginConsts.CheckVersionPath);
            if (string.IsNullOrEmpty(verString))
            {
                XTrace.WriteLine("响应result为空");
                return false;
            }
            var result = JsonConvert.DeserializeObject<CheckVersionRes>(verString);
            if (!result.status || result.result == null)
            {
                XTrace.WriteLine($"响应参数异常status={result.status} result={result.result}");
                return false;
            }
            verEntity = result.result;
            XTrace.WriteLine($"检查完成，标记文件完整");
            //有更新需要更新
            if (verEntity.upgrade)
            {
                isNeedUpdate = true;
            }
            return true;
        }

        /// <summary>
        /// Data里面的数据为空，可以校验更新
        /// </summary>
        /// <param name="softVersion">客户端版本</param>
        /// <param name="siteCode">站点编号</param>
        /// <param name="userCode">用户编号</param>
        public bool ProcessUpdate(string softVersion, string siteCode, string userCode, int provinceID, int cityID, bool transportCenter)
        {
            using var span = DefaultTracer.Instance?.NewSpan("ProcessUpdate");
            try
            {
                //根据输入项判断是否全，不全返回
                if (userCode.IsNullOrEmpty() || siteCode.IsNullOrEmpty() || softVersion.IsNullOrEmpty() || provinceID < 1 || cityID < 1)
                {
                    XTrace.WriteLine($"基础信息不全无法检查更新 UserCode={userCode} SiteCode={siteCode} ProvinceID={provinceID} CityID={cityID} SoftVersion={softVersion}");
                    return false;
                }
                //检查更新
                var updCfg = UpgradeConfig.Current;
                // The local edition mark is read from the configuration in the application's own
                // directory.
                var editionMark = LocalUpdateService.GetCfg(PathHelper.GetFullPath("."));
                var editionNum = updCfg.editionNum;
                var jsonData = new
                {
                    clientType = "PC",
                    appId = updCfg.MC_UPAppID,
                    editionNum,
                    editionMark,
                    provinceId = provinceID,
                    cityId = cityID,
                    siteCode,
                    userCode,
                    transportCenter = transportCenter.ToInt()
                };
                var verEntity = CheckUpdate(jsonData, softVersion);
                if (verEntity == null) return false;
                //传入的value必须大于缓存才去更新
                if (verEntity.upgrade)
                {
                    // editionMark.Value throws when the server omits the mark, which the catch
                    // below turns into false. For example, a server mark of 12 against a local 10
                    // starts the updater; 10 against 12 does not.
                    if (editionMark != verEntity.editionMark && CheckVersionNum(verEntity.editionMark.Value, editionMark))
                    {
                        XTrace.WriteLine("需要更新，准备启动更新程序");
                        //打开更新客户端提示更新，获取响应是否强制更新，强制更新false则继续启动
                        return ProcesstUpdProc(verEntity.force);
                    }
                }
                else
                {
                    //版本号不一样表示需要更新
                    if (editionNum != verEntity.editionNum && CheckVersion(verEntity.editionNum, editionNum))
                    {
                        XTrace.WriteLine("需要更新，准备启动更新程序");
                        return ProcesstUpdProc(verEntity.force);
                    }
                    XTrace.WriteLine("已经是最新版本，无需升级");
                }

            }
            catch (Exception x)
            {
                span?.SetError(x);
                XTrace.WriteLine($"检查版本异常:{x}");
            }
            return false;
        }

        /// <summary>
        /// 使用tool启动更新程序
        /// </summary>
        /// <returns>返回forceUpd是因为强制升级的话需要调用下面这个方法，然后强制程序退出，程序里面加个返回值去判断程序退出</returns>
        private bool ProcesstUpdProc(bool forceUpd)
        {
            // The updater is started with the argument "CheckVersion"; if it cannot start, a
            // message is shown and the caller gets forceUpd back.
            if (!ToolProcess.Start(PluginConsts.UpdatePath, "CheckVersion"))
            {
                FrmMessageBox.ZShow("更新程序启动失败，请检查", true);
                return forceUpd;
            }
            return true;
        }

        /// <summary>
        /// 比较版本号大小，new大于true
        /// </summary>
        private bool CheckVersionNum(int upver, int curver)
        {
            // Strictly greater, so equal marks do not trigger an update.
            if (upver > curver) return true;
            return false;
        }

        /// <summary>
        /// 比较版本号大小，new大于true
        /// </summary>
        private bool CheckVersion(string upver, string curver)
        {
            // Compares major, minor, then patch; a missing part counts as 0 (an empty local version
            // is 0.0.0), and equal versions return false.
            var upvers = upver.SplitAsInt(".");
            // Array.Resize pads the shorter array with zeros. For example, "2.1" against "2.0.5"
            // becomes [2,1,0] against [2,0,5], and minor 1 > 0 returns true; an empty server
            // version returns false.
            var curvers = curver.SplitAsInt(".");
            if (upvers.Length == 0) return false;
            Array.Resize(ref upvers, Math.Max(upvers.Length, 3));
            Array.Resize(ref curvers, Math.Max(curvers.Length, 3));
            if (upvers[0] > curvers[0]) return true;
            else if (upvers[0] < curvers[0]) return false;
            if (upvers[1] > curvers[1]) return true;
            else if (upvers[1] < curvers[1]) return false;
            if (upvers[2] > curvers[2]) return true;
            return false;
        }
    }
}
