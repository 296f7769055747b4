// Stand-in for the Impinj Octane SDK's reader settings (no SDK here): the parts of Settings that
// UhfReader.OpenIPJ and the client's ConfigTool set. The stand-in ImpinjReader keeps what it is given.
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    public class Settings
    {
        public ReportConfig Report { get; set; } = new ReportConfig();

        public ReaderMode ReaderMode { get; set; } = ReaderMode.AutoSetDenseReaderDeepScan;

        public SearchMode SearchMode { get; set; } = SearchMode.SingleTarget;

        public ushort Session { get; set; }

        public ushort TagPopulationEstimate { get; set; } = 32;

        public AntennaConfigGroup Antennas { get; set; } = new AntennaConfigGroup(ImpinjReader.AntennaCount);
    }

    /// <summary>
    /// One entry per antenna port of the reader, ports numbered from 1.
    /// </summary>
    public class AntennaConfigGroup
    {
        private readonly List<AntennaConfig> antennas = new List<AntennaConfig>();

        public AntennaConfigGroup(ushort count)
        {
            for (ushort port = 1; port <= count; port++)
            {
                antennas.Add(new AntennaConfig { PortNumber = port, IsEnabled = true, MaxRxSensitivity = true, RxSensitivityInDbm = -80, TxPowerInDbm = 30 });
            }
        }

        public void DisableAll()
        {
            foreach (var antenna in antennas)
            {
                antenna.IsEnabled = false;
            }
        }

        /// <summary>
        /// A port the reader does not have throws, as UhfReader.OpenIPJ expects.
        /// </summary>
        public AntennaConfig GetAntenna(ushort portNumber)
        {
            return antennas.Find(a => a.PortNumber == portNumber)
                ?? throw new OctaneSdkException("Invalid antenna port number: " + portNumber);
        }
    }

    public class AntennaConfig
    {
        public ushort PortNumber { get; set; }

        public bool IsEnabled { get; set; }

        public bool MaxRxSensitivity { get; set; }

        public double RxSensitivityInDbm { get; set; }

        public double TxPowerInDbm { get; set; }
    }
}
