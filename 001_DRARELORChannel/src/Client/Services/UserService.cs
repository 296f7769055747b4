using System;
using DRARELOR.Channel.Interface;

namespace DRARELOR.Channel.Client.Services
{
    /// <summary>
    /// 通过服务端登录，成功后记住当前用户
    /// </summary>
    public class UserService : IUserService
    {
        /// <summary>当前用户</summary>
        public IUserInfo Current { get; set; }

        public IServiceFactory Factory { get; set; }

        public UserService(IServiceFactory fact)
        {
            Factory = fact;
        }

        /// <summary>登录</summary>
        public IUserInfo Login(String account, String password)
        {
            return SetCurrent(Factory.GetClient().PostAsync<UserInfo>("User/Login", new { account, password }).Result);
        }

        /// <summary>工序电脑登录</summary>
        public IUserInfo FactoryLogin(String account, String password, String sn, String version, String key)
        {
            return SetCurrent(Factory.GetClient().PostAsync<UserInfo>("User/FactoryLogin", new { account, password, sn, version, key }).Result);
        }

        private IUserInfo SetCurrent(UserInfo user)
        {
            Current = user;
            Factory.UserName = user?.Name;
            Factory.SiteName = user?.SiteName;
            return user;
        }
    }

    /// <summary>
    /// 登录用户
    /// </summary>
    public class UserInfo : IUserInfo
    {
        public String NickName { get; set; }
        public String UserCode { get; set; }
        public String SiteCode { get; set; }
        public String SiteName { get; set; }
        public String Name { get; set; }
        public Int32 UserID { get; set; }
        public Int32 ProvinceID { get; set; }
        public Int32 CityID { get; set; }
        public Boolean TransportCenter { get; set; }
    }
}
