/*
 * Data-only class for the server's latest-version reply: two flags, four text fields and an
 * edition mark. The mark is int?, so a reply that omits it leaves null rather than 0.
 */
namespace DRARELOR.Channel.Core.Update
{
    /// <summary>
    /// 服务端的最新版本
    /// </summary>
    public class VersionEntity
    {
        /// <summary>是否需要升级</summary>
        public bool upgrade { get; set; }

        /// <summary>强制升级</summary>
        public bool force { get; set; }

        public string editionNum { get; set; }

        public string downloadAddress { get; set; }

        public string updateExplain { get; set; }

        public string hashcode { get; set; }

        /// <summary>版本标记，与本地 LocalUpdate 的 VersionMark 比较</summary>
        public int? editionMark { get; set; }
    }
}
