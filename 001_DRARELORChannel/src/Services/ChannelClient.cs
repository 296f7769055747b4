using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using NewLife.Remoting;

namespace DRARELOR.Channel.Services
{
    /// <summary>
    /// 扫码频道客户端。GET 参数放在查询串，POST 发送 JSON，应答为 {code, data}
    /// </summary>
    public class ChannelClient : ApiHttpClient
    {
        public ChannelClient() { }

        /// <summary>实例化</summary>
        /// <param name="urls">服务端地址</param>
        public ChannelClient(String urls) : base(urls) { }

        /// <summary>
        /// POST 参数的 JSON 到 action（相对服务端地址），返回原始响应文本，不拆 {code, data}
        /// </summary>
        public async Task<String> PostAsync(String action, Object args)
        {
            var request = BuildRequest(HttpMethod.Post, action, args, typeof(String));
            using var response = await SendAsync(request, CancellationToken.None).ConfigureAwait(false);
            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }
    }
}
