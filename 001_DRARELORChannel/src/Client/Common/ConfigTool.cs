using System;
using Impinj.OctaneSdk;
using NewLife;
using NewLife.Xml;
using DRARELOR.Channel.Core.Setting;

namespace DRARELOR.Channel.Client.Common
{
    /// <summary>
    /// 把读卡器配置写入 R420
    /// </summary>
    public static class ConfigTool
    {
        /// <summary>
        /// 按 ReaderConfig 设置读取模式、探索模式、天线及其功率和灵敏度，并应用到读卡器
        /// </summary>
        public static void LoadConfig(ImpinjReader reader)
        {
            var set = XmlConfig<ReaderConfig>.Current;

            // Starting from the reader's defaults means anything not set below keeps the reader's
            // own value.
            Settings settings = reader.QueryDefaultSettings();

            // ImpinjR420 turns each tag into a dictionary and the forms read its antenna port.
            settings.Report.IncludeAntennaPortNumber = true;
            settings.ReaderMode = (ReaderMode)set.ReadModel;
            settings.SearchMode = (SearchMode)set.SearchModel;

            // All ports are disabled first so that only the listed antennas end up enabled.
            settings.Antennas.DisableAll();
            foreach (var port in set.Antennas.SplitAsInt(","))
            {
                var antenna = settings.Antennas.GetAntenna((ushort)port);
                antenna.IsEnabled = true;
                antenna.MaxRxSensitivity = false;
                antenna.RxSensitivityInDbm = set.RxSensitivity;
                antenna.TxPowerInDbm = set.Power;
            }

            reader.ApplySettings(settings);
        }
    }
}
