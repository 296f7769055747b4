/*
 * Reads an integer version mark from a JSON file named LocalUpdate in the given folder. It returns
 * 0 when the file is missing, the mark is blank, or reading or parsing fails.
 */
using NewLife.Log;
using Newtonsoft.Json;
using System;
using System.IO;

namespace DRARELOR.Channel.Client.Services
{
    public class LocalUpdateService
    {
        public static Int32 GetCfg(string drarelorScanDirPath)
        {
            try
            {
                string localFile = Path.Combine(drarelorScanDirPath, "LocalUpdate");

                if (!File.Exists(localFile))
                {
                    XTrace.WriteLine("LocalUpdate 文件不存在！");
                    return 0;
                }

                string json = File.ReadAllText(localFile);

                var localModel = JsonConvert.DeserializeObject<LocalModel>(json);
                var versionMark = localModel.VersionMark?.Trim();
                if (string.IsNullOrEmpty(versionMark))
                {
                    versionMark = "0";
                }
                // A non-numeric mark such as "1.2", or a file that deserializes to null, throws
                // here, and the catch block turns that into 0.
                return Int32.Parse(versionMark);
            }
            catch (Exception ex)
            {
                XTrace.WriteLine($"{ex}");
            }
            return 0;
        }
    }

    public class LocalModel
    {
        public String VersionMark { get; set; }
    }
}
