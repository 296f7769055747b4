/*
 * Declares user login for the client: it keeps the current user and the shared service factory,
 * with a plain login and a variant that also takes serial number, version and key.
 */
using System;
using DRARELOR.Channel.Interface;

namespace DRARELOR.Channel.Client.Services
{
    public interface IUserService
    {
        /// <summary>当前用户</summary>
        IUserInfo Current { get; set; }

        IServiceFactory Factory { get; set; }

        /// <summary>登录</summary>
        /// <param name="account">账户</param>
        /// <param name="password">密码</param>
        IUserInfo Login(String account, String password);

        /// <summary>工序电脑登录</summary>
        IUserInfo FactoryLogin(String account, String password, String sn, String version, String key);
    }
}
