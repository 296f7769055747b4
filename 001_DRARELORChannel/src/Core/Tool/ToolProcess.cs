using System;
using System.Diagnostics;
using System.IO;
using NewLife.Log;

namespace DRARELOR.Channel.Core.Tool
{
    /// <summary>
    /// 启动外部程序
    /// </summary>
    public static class ToolProcess
    {
        /// <summary>
        /// 启动程序；程序不存在或启动失败返回 false
        /// </summary>
        public static bool Start(string path, string args)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;

            try
            {
                var p = Process.Start(new ProcessStartInfo(path, args)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(path),
                });
                return p != null;
            }
            catch (Exception ex)
            {
                XTrace.WriteLine($"启动程序失败 {path}：{ex.Message}");
                return false;
            }
        }
    }
}
