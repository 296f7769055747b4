// Stand-in for the Impinj Octane SDK's FeatureSet and connection status (no SDK here): what the stand-in
// ImpinjReader answers to QueryFeatureSet and QueryStatus.
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    public class FeatureSet
    {
        public string SerialNumber { get; set; }

        public string FirmwareVersion { get; set; }

        public string ModelName { get; set; }

        public uint ModelNumber { get; set; }

        public ushort AntennaCount { get; set; }

        /// <summary>
        /// Transmit frequencies in MHz, in the order the reader lists them.
        /// </summary>
        public List<double> TxFrequencies { get; set; } = new List<double>();
    }

    public class ConnectionStatus
    {
        public bool IsConnected { get; set; }
    }
}
