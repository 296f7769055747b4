/*
 * Runs the reader end to end, then checks one parameter's encoding round trip. The read phase goes
 * open, start, sleep, stop, close. The encode phase packs the bit array into hex bytes, then
 * decodes the same bits back. Exit code 1 means the reader did not open; 0 means both phases ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Org.LLRP.LTK.LLRPV1.DataType;
using Org.LLRP.LTK.LLRPV1.Impinj;
using UHFReaderDLL;

namespace UhfReaderExample
{
    /// <summary>
    /// Opens a UhfReader on 127.0.0.1 (antennas 1 and 2), prints the EPCs it reads for a few seconds,
    /// then encodes and decodes one PARAM_ImpinjTransmitPower.
    /// Usage: UhfReaderExample [seconds]   (the tags come from the file named by READER_TAGS)
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Without an argument the read lasts 3 s. A non-numeric argument throws from
            // int.Parse.
            int seconds = args.Length > 0 ? int.Parse(args[0]) : 3;

            var reader = new UhfReader(uhfReadMode.AutoSet_Dense_Reader_Deep_Scan, uhfSerchMode.Dual_Target_Inventory,
                new Dictionary<ushort, double> { { 1, 30.0 }, { 2, 30.0 } });
            reader.delegateGetRfidEven += epc => Console.WriteLine("EPC " + epc);

            // OpenIPJ fills this by ref with its failure text.
            string error = "";
            if (!reader.OpenIPJ("127.0.0.1", ref error))
            {
                Console.WriteLine("OpenIPJ failed: " + error);
                return 1;
            }
            Console.WriteLine("Reader open on 127.0.0.1, reading for " + seconds + " s");
            reader.StartRead();
            // Tags arrive through the handler while the main thread sleeps here.
            Thread.Sleep(seconds * 1000);
            reader.StopRead();
            reader.CloseDevice();

            var power = new PARAM_ImpinjTransmitPower { TransmitPower = 3150 };
            var bits = new AutoGrowingBitArray();
            power.AppendToBitArray(bits);
            BitArray encoded = bits.ToBitArray();
            var hex = new System.Text.StringBuilder();
            // Packs each group of 8 bits into one byte, first bit highest. For example, bits
            // 0,0,0,0,1,1,0,0 give 0C.
            for (int i = 0; i < encoded.Length; i += 8)
            {
                int b = 0;
                for (int j = 0; j < 8; j++) b = (b << 1) | (encoded[i + j] ? 1 : 0);
                hex.Append(b.ToString("X2"));
            }
            // Integer division of the bit length by 8 gives the byte count.
            Console.WriteLine("TransmitPower 3150 encoded (" + encoded.Length / 8 + " bytes): " + hex);

            // The cursor starts at bit 0 and is passed by ref, so the decoder can report where it
            // stopped.
            int cursor = 0;
            PARAM_ImpinjTransmitPower decoded = PARAM_ImpinjTransmitPower.FromBitArray(ref encoded, ref cursor, encoded.Length);
            Console.WriteLine("decoded: TransmitPower = " + decoded.TransmitPower + ", vendor " + decoded.VENDOR_ID + ", subtype " + decoded.SUB_TYPE);
            return 0;
        }
    }
}
