// Stand-in for the Impinj Octane SDK's ImpinjReader (no device here): connecting succeeds for an IP
// address (optionally with ":port") or localhost and opens no socket; serial number, model and firmware
// name the stand-in. While connected it raises KeepaliveReceived once a second; while started it also
// raises, once a second, one TagReport per tag listed in the file named by READER_TAGS (default
// reader-tags.txt in the working folder): an EPC in hex, optionally followed by an antenna port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Impinj.OctaneSdk
{
    public enum ConnectAsyncResult
    {
        Success,
        Failure,
    }

    public class ImpinjReader
    {
        public delegate void TagsReportedHandler(ImpinjReader reader, TagReport report);

        public delegate void ConnectionLostHandler(ImpinjReader reader);

        public delegate void KeepaliveHandler(ImpinjReader reader);

        public delegate void ConnectAsyncCompleteHandler(ImpinjReader reader, ConnectAsyncResult result, string errorMessage);

        /// <summary>Antenna ports of the stand-in.</summary>
        internal const ushort AntennaCount = 4;

        private const int PeriodMs = 1000;

        private readonly object sync = new object();
        private Timer timer;
        private bool started;
        private Settings settings;

        public event TagsReportedHandler TagsReported;

        /// <summary>Never raised: the stand-in does not lose its connection.</summary>
        public event ConnectionLostHandler ConnectionLost;

        public event KeepaliveHandler KeepaliveReceived;

        public event ConnectAsyncCompleteHandler ConnectAsyncComplete;

        /// <summary>Kept as given; connecting to the stand-in never waits.</summary>
        public int ConnectTimeout { get; set; } = 5000;

        public string Address { get; private set; }

        public bool IsConnected { get; private set; }

        public void Connect(string address)
        {
            if (!IsReaderAddress(address))
            {
                throw new OctaneSdkException("Failed to connect to the reader at '" + address + "': not an IP address.");
            }

            lock (sync)
            {
                Address = address;
                IsConnected = true;
                started = false;
                timer ??= new Timer(Tick, null, PeriodMs, PeriodMs);
            }
        }

        /// <summary>
        /// Connects on a worker thread and raises ConnectAsyncComplete with the outcome.
        /// </summary>
        public void ConnectAsync(string address)
        {
            Task.Run(() =>
            {
                try
                {
                    Connect(address);
                }
                catch (OctaneSdkException ex)
                {
                    ConnectAsyncComplete?.Invoke(this, ConnectAsyncResult.Failure, ex.Message);
                    return;
                }
                ConnectAsyncComplete?.Invoke(this, ConnectAsyncResult.Success, "");
            });
        }

        /// <summary>
        /// Stops reporting and disconnects; calling it when not connected does nothing.
        /// </summary>
        public void Disconnect()
        {
            lock (sync)
            {
                started = false;
                IsConnected = false;
                timer?.Dispose();
                timer = null;
            }
        }

        public void Start()
        {
            EnsureConnected();
            started = true;
        }

        public void Stop()
        {
            started = false;
        }

        public FeatureSet QueryFeatureSet()
        {
            EnsureConnected();
            var features = new FeatureSet
            {
                SerialNumber = "OCTANE-STAND-IN-0001",
                FirmwareVersion = "stand-in 1.0",
                ModelName = "Octane reader stand-in",
                ModelNumber = 420,
                AntennaCount = AntennaCount,
            };
            // 16 channels from 920.625 MHz, 250 kHz apart.
            for (int i = 0; i < 16; i++)
            {
                features.TxFrequencies.Add(920.625 + i * 0.25);
            }
            return features;
        }

        /// <summary>
        /// The settings last applied, or the stand-in's defaults before any were applied.
        /// </summary>
        public Settings QuerySettings()
        {
            EnsureConnected();
            lock (sync)
            {
                return settings ??= new Settings();
            }
        }

        /// <summary>
        /// As QuerySettings: the stand-in keeps one set of settings.
        /// </summary>
        public Settings QueryDefaultSettings()
        {
            return QuerySettings();
        }

        public void ApplySettings(Settings settings)
        {
            EnsureConnected();
            lock (sync)
            {
                this.settings = settings;
            }
        }

        /// <summary>
        /// The applied settings are already kept for as long as this reader object lives.
        /// </summary>
        public void SaveSettings()
        {
            EnsureConnected();
        }

        public ConnectionStatus QueryStatus()
        {
            return new ConnectionStatus { IsConnected = IsConnected };
        }

        private void EnsureConnected()
        {
            if (!IsConnected)
            {
                throw new OctaneSdkException("The reader is not connected.");
            }
        }

        private void Tick(object state)
        {
            if (!IsConnected)
            {
                return;
            }
            if (started)
            {
                foreach (var tag in ReadTags())
                {
                    var report = new TagReport();
                    report.Tags.Add(tag);
                    TagsReported?.Invoke(this, report);
                }
            }
            KeepaliveReceived?.Invoke(this);
        }

        /// <summary>
        /// An IP address, optionally followed by ":port", or localhost.
        /// </summary>
        private static bool IsReaderAddress(string address)
        {
            var host = (address ?? "").Trim();
            int colon = host.LastIndexOf(':');
            if (colon > 0 && host.IndexOf(':') == colon && int.TryParse(host.Substring(colon + 1), out _))
            {
                host = host.Substring(0, colon);
            }
            return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || IPAddress.TryParse(host, out _);
        }

        /// <summary>
        /// The lines of the READER_TAGS file: EPC hex, optionally an antenna port (default 1) after
        /// whitespace; blank lines and # lines skipped; no file, no tags.
        /// </summary>
        private static List<Tag> ReadTags()
        {
            var tags = new List<Tag>();
            var path = Environment.GetEnvironmentVariable("READER_TAGS");
            if (string.IsNullOrEmpty(path))
            {
                path = "reader-tags.txt";
            }
            if (!File.Exists(path))
            {
                return tags;
            }

            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                tags.Add(new Tag
                {
                    Epc = TagData.FromHexString(parts[0]),
                    AntennaPortNumber = parts.Length > 1 && ushort.TryParse(parts[1], out var port) ? port : (ushort)1,
                });
            }
            return tags;
        }
    }
}
