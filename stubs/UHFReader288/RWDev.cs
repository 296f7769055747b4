// Stand-in for the UHFReader288 native DLL wrapper (no device here): RWDev with the calls ImpinjR2000
// makes. Opening succeeds for an IP address or localhost; each inventory round hands the tags listed
// in the READER_TAGS file (default reader-tags.txt in the working folder) to the registered callback;
// a round on a handle that is not open answers 0x37 (invalid handle).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace DRARELOR.Channel.Client.Common
{
    /// <summary>
    /// Called once per tag seen; <c>p</c> points at an <see cref="RFIDTag"/>.
    /// </summary>
    public delegate void RFIDCallBack(IntPtr p, int nEvt);

    /// <summary>
    /// One tag as handed to <see cref="RFIDCallBack"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct RFIDTag
    {
        /// <summary>
        /// The EPC as hex text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string UID;

        /// <summary>
        /// The antenna port the tag was seen on.
        /// </summary>
        public byte ANT;
    }

    public static class RWDev
    {
        /// <summary>
        /// How long one inventory round takes; with four antennas each tag comes about once a second.
        /// </summary>
        private const int RoundMs = 250;

        private static readonly Dictionary<int, RFIDCallBack> _callbacks = new Dictionary<int, RFIDCallBack>();
        private static readonly HashSet<int> _open = new HashSet<int>();
        private static int _lastHandle;
        private static byte _power = 30;
        private static byte _beep = 1;

        /// <summary>
        /// Opens the reader at <paramref name="ip"/>; 0 and a handle from 1 to 255 for an IP address or
        /// localhost, 0x30 (communication error) otherwise.
        /// </summary>
        public static int OpenNetPort(int port, string ip, ref byte comAdr, ref int handle)
        {
            if (!IPAddress.TryParse(ip, out _) && !string.Equals(ip, "localhost", StringComparison.OrdinalIgnoreCase))
                return 0x30;

            handle = Interlocked.Increment(ref _lastHandle) % 255 + 1;
            lock (_callbacks) _open.Add(handle);
            return 0;
        }

        public static int CloseNetPort(int handle)
        {
            lock (_callbacks)
            {
                _callbacks.Remove(handle);
                _open.Remove(handle);
            }
            return 0;
        }

        public static int InitRFIDCallBack(RFIDCallBack callback, bool uidBack, int handle)
        {
            lock (_callbacks) _callbacks[handle] = callback;
            return 0;
        }

        public static int SetBeepNotification(ref byte comAdr, byte beepEn, int handle)
        {
            _beep = beepEn;
            return 0;
        }

        public static int SetRfPower(ref byte comAdr, byte powerDbm, int handle)
        {
            _power = powerDbm;
            return 0;
        }

        /// <summary>
        /// Fixed serial number 00000288 (hex).
        /// </summary>
        public static int GetSeriaNo(ref byte comAdr, byte[] serialNumber, int handle)
        {
            serialNumber[0] = 0x00;
            serialNumber[1] = 0x00;
            serialNumber[2] = 0x02;
            serialNumber[3] = 0x88;
            return 0;
        }

        /// <summary>
        /// Fixed version 01.00 and reader type 88, four antennas; power and beeper as last set.
        /// </summary>
        public static int GetReaderInformation(ref byte comAdr, byte[] versionInfo, ref byte readerType, ref byte trType,
            ref byte maxFreq, ref byte minFreq, ref byte powerDbm, ref byte scanTime, ref byte ant, ref byte beepEn,
            ref byte outputRep, ref byte checkAnt, int handle)
        {
            versionInfo[0] = 0x01;
            versionInfo[1] = 0x00;
            readerType = 0x88;
            trType = 0;
            maxFreq = 0;
            minFreq = 0;
            powerDbm = _power;
            scanTime = 0;
            ant = 4;
            beepEn = _beep;
            outputRep = 0;
            checkAnt = 0;
            return 0;
        }

        /// <summary>
        /// One inventory round on the antenna <paramref name="tagDesc"/> names (0x80 is port 1). Every
        /// tag of the tags file goes to the callback registered for <paramref name="handle"/>, with the
        /// port from the file or else this round's port. The counts are set as if each tag took a length
        /// byte and its EPC bytes in <paramref name="epcLenAndEpc"/> (left unwritten). Returns 0x01 when the round ends,
        /// 0x37 (invalid handle) at once when <paramref name="handle"/> is not open.
        /// </summary>
        public static int Inventory_G2(ref byte comAdr, byte mode, byte session, byte maskFlag, byte[] maskMem, byte maskAdr,
            byte[] data, byte maskLen, byte rfu0, byte rfu1, byte tidAdr, byte tidLen, byte tagDesc, byte timeOut,
            byte repeatTime, byte[] epcLenAndEpc, ref byte adrTid, ref int totalLen, ref int cardNum, int handle)
        {
            RFIDCallBack callback;
            lock (_callbacks)
            {
                if (!_open.Contains(handle)) return 0x37;
                _callbacks.TryGetValue(handle, out callback);
            }

            var roundAnt = (byte)(tagDesc - 0x7F);
            var tags = ReadTags();
            totalLen = 0;
            cardNum = 0;
            foreach (var (epc, port) in tags)
            {
                totalLen += 1 + epc.Length / 2;
                cardNum++;

                if (callback == null) continue;
                var tag = new RFIDTag { UID = epc, ANT = port ?? roundAnt };
                var p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RFIDTag)));
                try
                {
                    Marshal.StructureToPtr(tag, p, false);
                    callback(p, 0);
                }
                finally
                {
                    Marshal.FreeHGlobal(p);
                }
            }

            Thread.Sleep(RoundMs);
            return 0x01;
        }

        /// <summary>
        /// The lines of the READER_TAGS file: EPC hex, optionally an antenna port after whitespace;
        /// blank lines and # lines skipped; no file, no tags.
        /// </summary>
        private static List<(string Epc, byte? Port)> ReadTags()
        {
            var list = new List<(string, byte?)>();
            var path = Environment.GetEnvironmentVariable("READER_TAGS");
            if (string.IsNullOrEmpty(path)) path = "reader-tags.txt";
            if (!File.Exists(path)) return list;

            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;

                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                byte? port = parts.Length > 1 && byte.TryParse(parts[1], out var b) ? b : (byte?)null;
                list.Add((parts[0], port));
            }
            return list;
        }
    }
}
