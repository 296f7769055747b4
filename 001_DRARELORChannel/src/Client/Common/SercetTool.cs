/*
 * Static helpers for device credentials: a six-character check for dynamic passwords, RC4
 * encryption of a password keyed by the configured DeviceSecret, and RSA encryption of a
 * timestamped, device-tagged payload. Both encryptions return Base64.
 */
using NewLife;
using NewLife.Log;
using NewLife.Xml;
using System;
using System.Security.Cryptography;

namespace DRARELOR.Channel.Client.Common
{
    public class SercetTool
    {
        /// <summary>
        /// 是否动态密钥
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static bool IsDynamicPwd(string pwd)
        {
            // Null becomes "" and whitespace is trimmed first, so " 123456 " passes while "12345"
            // fails the length test. "-12345" has length 6 but ToInt gives a negative value, so it
            // returns false.
            pwd = pwd?.Trim() ?? "";
            if (pwd.Length != 6) return false;
            if (pwd == "000000") return true;

            return pwd.ToInt() > 0;
        }

        /// <summary>
        /// 进行密钥的加密
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string Encrypt(string pwd)
        {
            var ss = XmlConfig<Setting>.Current;

            /**
             * 先进行Encoding编码为UTF8的byte[]数组
             * 使用设备密钥作为秘钥进行对称加密
             * 采用base64编码返回
             * **/
            return SecurityHelper.RC4(pwd.GetBytes(), ss.DeviceSecret.GetBytes()).ToBase64();
        }
        /// <summary>使用RSA公钥加密带时间戳和设备密钥的数据</summary>
        /// <param name="data"></param>
        /// <param name="deviceKey"></param>
        /// <param name="throwOnError">是否抛出异常。加密失败时抛出异常，也可以通过关闭该参数不抛异常而直接返回null</param>
        /// <returns></returns>
        public static String Encrypt4(String data, String deviceKey, Boolean throwOnError)
        {
            // Null or empty data returns null before any encryption, whatever throwOnError says.
            if (data.IsNullOrEmpty()) return null;

            // 用于加密data的密钥
            var key = "<RSAKeyValue><Modulus>n4QSvn8OR9kCcihrwzJ4f4xyGq7uwzIURWtRRPCxDTkuj9ea2J1K7bkGvmqhqYCkEEOEGkuYVuunSCjnfcw6Kabk470RS662ioVfdzpUaXlBhhmgVU0I2zXGp41YQlIEgGPQ/uv4CgeEHZFjAR0btz3wkluZ0pfTIQrRNp7c8orAzqvfPMBDFxsbXnzVY5vrcCxJ5+eCV+PjLUcwzMCptVhE7XZRWfjhHLpSBm3ME09rZuc6mTs+c/Xc9naqRaLPKN+qUInFgGIR7tmd9sFLIP4tSQc2HhwHz1lrEq0yG0C0yD27GaUGVpWIh2K56hCwf3ikj/ndSK4sLYJ+Pa1KFQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

            try
            {
                // 构造待加密字符串
                data = $"{DateTime.Now.ToLong()}@{deviceKey}@{data}";
                var rsa = new RSACryptoServiceProvider();
                rsa.FromXmlString(key);
                // false selects PKCS#1 v1.5 padding. Data that does not fit one block makes
                // Encrypt throw, and the catch rethrows or returns null.
                return rsa.Encrypt(data.GetBytes(), false).ToBase64();
            }
            catch
            {
                if (throwOnError) throw;
                return null;
            }
        }
    }
}
