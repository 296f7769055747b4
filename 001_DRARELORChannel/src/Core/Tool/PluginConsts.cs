using System;
using System.IO;

namespace DRARELOR.Channel.Core.Tool
{
    /// <summary>
    /// 更新程序的路径，均在程序目录下
    /// </summary>
    public static class PluginConsts
    {
        /// <summary>更新检查结果标记文件</summary>
        public static readonly string CheckVersionPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CheckVersion.json");

        /// <summary>更新程序</summary>
        public static readonly string UpdatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update", "DRARELOR.Channel.Update.exe");
    }
}
