/*
 * Contract for the signed-in user made only of settable properties, with no behaviour. It holds
 * text identifiers, three integer identifiers and one flag, so each implementing class decides
 * where the values are kept.
 */
using System;

namespace DRARELOR.Channel.Interface
{
    /// <summary>
    /// 登录用户
    /// </summary>
    public interface IUserInfo
    {
        /// <summary>昵称</summary>
        String NickName { get; set; }

        /// <summary>用户编号</summary>
        String UserCode { get; set; }

        /// <summary>站点编号</summary>
        String SiteCode { get; set; }

        /// <summary>站点名称</summary>
        String SiteName { get; set; }

        /// <summary>姓名</summary>
        String Name { get; set; }

        /// <summary>
        /// Numeric user identifier, kept apart from the text UserCode above.
        /// </summary>
        Int32 UserID { get; set; }

        /// <summary>省份，检查更新用</summary>
        Int32 ProvinceID { get; set; }

        /// <summary>城市，检查更新用</summary>
        Int32 CityID { get; set; }

        /// <summary>是否转运中心，检查更新用</summary>
        Boolean TransportCenter { get; set; }
    }
}
