/*
 * Tests the reader libraries directly. Custom LLRP parameters are built by Samples, pushed through
 * both bit encoders by Encode, read back through each type's static FromBitArray by Decode, and
 * compared as the text Fields renders, so equality means every public field, nested parameter and
 * list came back. The other tests check the xArray antenna tables, TagOp id wrap-around, PC word
 * arithmetic, change notification on settings objects, and a UhfReader fed by the tags file that
 * READER_TAGS names. The helpers share no state, and each test builds its own objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Impinj.OctaneSdk;
using Org.LLRP.LTK.LLRPV1;
using Org.LLRP.LTK.LLRPV1.DataType;
using Org.LLRP.LTK.LLRPV1.Impinj;
using UHFReaderDLL;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    /// <summary>Part 002 as a library: the Impinj custom parameters, antenna and tag helpers, UhfReader.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Adds the words in the given order, so masks and antenna lists can be written inline.
        /// </summary>
        private static UInt16Array Words(params ushort[] words)
        {
            var arr = new UInt16Array();
            foreach (var w in words) arr.Add(w);
            return arr;
        }

        /// <summary>Each of the eleven parameters with every field set away from its default.</summary>
        private static IEnumerable<PARAM_Custom> Samples()
        {
            // Samples is an iterator, so each enumeration yields fresh objects; the children one
            // test adds never reach another test.
            yield return new PARAM_ImpinjRFDopplerFrequency { DopplerFrequency = -1234 };
            yield return new PARAM_ImpinjInventoryConfiguration { EnableAntDwellTimeLimit = true, EnableSelectGapClose = true };
            yield return new PARAM_ImpinjTransmitPower { TransmitPower = 3150 };
            yield return new PARAM_ImpinjDisabledAntennas { AntennaIDs = Words(2, 5, 7) };
            yield return new PARAM_ImpinjAntennaPolarizationCapability { Type = ENUM_ImpinjAntennaPolarizationType.CircularLeft, AntennaIDOffset = 33 };
            // ArrayVersion is left empty, so an empty nested parameter is round-tripped beside two
            // that carry data.
            yield return new PARAM_ImpinjDetailedVersion
            {
                ModelName = "R420", SerialNumber = "SN-1", SoftwareVersion = "8.1", FirmwareVersion = "fw2", FPGAVersion = "f3", PCBAVersion = "p4",
                ImpinjHubVersions = new PARAM_ImpinjHubVersions { Data = new byte[] { 1, 2 } },
                ImpinjArrayVersion = new PARAM_ImpinjArrayVersion(),
                ImpinjBLEVersion = new PARAM_ImpinjBLEVersion { Data = new byte[] { 9 } },
            };
            yield return new PARAM_ImpinjGetQTConfigOpSpecResult
            {
                Result = ENUM_ImpinjGetQTConfigResultType.No_Response_From_Tag, OpSpecID = 4321,
                DataProfile = ENUM_ImpinjQTDataProfile.Public, AccessRange = ENUM_ImpinjQTAccessRange.Short_Range,
            };
            yield return new PARAM_ImpinjIntelligentAntennaManagement { ManagementEnabled = ENUM_ImpinjIntelligentAntennaMode.Enabled };
            // MB holds 3, the largest two-bit value, and Mask spans two words, so a sub-byte field
            // and a word list of more than one entry are both covered.
            yield return new PARAM_ImpinjMarginRead
            {
                OpSpecID = 77, AccessPassword = 0xDEADBEEF, MB = new TwoBits(3), BitPointer = 32, BitLength = 16, Mask = Words(0xE200, 0x1234),
            };
            // The negative coordinate and orientation check that signed fields keep their sign
            // through the bits.
            yield return new PARAM_ImpinjPlacementConfiguration { HeightCm = 250, FacilityXLocationCm = -1500, FacilityYLocationCm = 70000, OrientationDegrees = -90 };
            yield return new PARAM_ImpinjSetQTConfig
            {
                OpSpecID = 9, AccessPassword = 0x01020304, DataProfile = ENUM_ImpinjQTDataProfile.Private,
                AccessRange = ENUM_ImpinjQTAccessRange.Normal_Range, Persistence = ENUM_ImpinjQTPersistence.Permanent,
            };
        }

        private static bool AddCustom(PARAM_Custom param, ICustom_Parameter child)
        {
            // AddCustomParameter is looked up by name on the runtime type, and its bool answer
            // tells whether the parameter took the child.
            return (bool)param.GetType().GetMethod("AddCustomParameter").Invoke(param, new object[] { child });
        }

        /// <summary>Both encoders; they must give the same bits.</summary>
        private static BitArray Encode(PARAM_Custom param)
        {
            // The growing array sizes itself, and its final length then sizes the fixed array that
            // ToBitArray writes into, so the second encoder gets exactly the room the first one
            // used.
            var grown = new AutoGrowingBitArray();
            param.AppendToBitArray(grown);
            var arr = new bool[grown.Length];
            var cursor = 0;
            param.ToBitArray(ref arr, ref cursor);
            // The cursor must end where the growing encoder stopped and the bits must match, so a
            // field written by only one encoder fails here.
            Assert.Equal(grown.Length, cursor);
            Assert.Equal(Bits(grown.ToBitArray()), Bits(new BitArray(arr)));
            return new BitArray(arr);
        }

        private static string Bits(BitArray bits)
        {
            // Renders the bits as '0' and '1' characters, so a failed comparison shows where the
            // two encodings part.
            var sb = new StringBuilder(bits.Length);
            foreach (bool b in bits) sb.Append(b ? '1' : '0');
            return sb.ToString();
        }

        private static PARAM_Custom Decode(Type type, BitArray bits, ref int cursor)
        {
            // DeclaredOnly keeps a static FromBitArray on a base class from being chosen; the
            // type's own decoder takes the bits, the cursor by reference and the total bit length.
            var from = type.GetMethod("FromBitArray", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
            var args = new object[] { bits, cursor, bits.Length };
            var result = (PARAM_Custom)from.Invoke(null, args);
            // Reflection writes by-reference arguments back into the args array, so the advanced
            // cursor is read from slot 1.
            cursor = (int)args[1];
            return result;
        }

        /// <summary>Every public field, nested parameters and lists included (the decoder's length aside).</summary>
        private static string Fields(object value)
        {
            // The cases are tried in order, so word arrays, child lists and byte arrays render
            // element by element before the general parameter case; fields are sorted by name, so
            // two objects give the same text exactly when their data agree.
            switch (value)
            {
                case null: return "null";
                case UInt16Array words: return "[" + string.Join(",", Enumerable.Range(0, words.Count).Select(i => words[i].ToString())) + "]";
                case CustomParameterArrayList list: return "[" + string.Join(",", list.Cast<object>().Select(Fields)) + "]";
                case byte[] bytes: return BitConverter.ToString(bytes);
                case PARAM_Custom param:
                    return param.GetType().Name + "{" + string.Join(";", param.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                        .Where(f => f.Name != "length").OrderBy(f => f.Name).Select(f => f.Name + "=" + Fields(f.GetValue(param)))) + "}";
                default: return value.ToString();
            }
        }

        [Fact]
        public void Every_parameter_round_trips_through_bits_and_foreign_headers_are_refused()
        {
            foreach (var param in Samples())
            {
                // Each sample first takes a child with vendor 4242 and subtype 7, so the decoding
                // of nested custom parameters is checked along with the fields; afterwards the
                // cursor must sit at the last bit, which shows that nothing was left unread.
                Assert.True(AddCustom(param, new PARAM_Custom { VendorIdentifier = 4242, ParameterSubtype = 7, Data = new byte[] { 0xAB, 0xCD } }));
                var bits = Encode(param);

                var cursor = 0;
                var back = Decode(param.GetType(), bits, ref cursor);
                Assert.True(back != null, param.GetType().Name);
                Assert.Equal(Fields(param), Fields(back));
                Assert.Equal(bits.Length, cursor);
            }

            // refusals, once: a TV header, another type, another vendor, another subtype; a child it does not take
            var power = Encode(new PARAM_ImpinjTransmitPower { TransmitPower = 3150 });
            // In the LLRP custom parameter header, bit 0 marks TV coding, bit 15 is the last bit
            // of the 10-bit type, and bits 32 to 63 hold the vendor identifier and 64 to 95 the
            // subtype. Flipping one bit in each must make FromBitArray return null and leave the
            // cursor at 0.
            foreach (var bit in new[] { 0, 15, 63, 95 })
            {
                // A copy is taken, so each flip starts from the unchanged encoding.
                var changed = new BitArray(power);
                changed[bit] = !changed[bit];
                var cursor = 0;
                Assert.Null(PARAM_ImpinjTransmitPower.FromBitArray(ref changed, ref cursor, changed.Length));
                Assert.Equal(0, cursor);
            }
            // A MarginRead parameter refuses a TransmitPower child and answers false.
            Assert.False(new PARAM_ImpinjMarginRead().AddCustomParameter(new PARAM_ImpinjTransmitPower()));

            // a body item the factory cannot decode (a TV header) ends the decoder's loop instead of stalling it
            var odd = new PARAM_ImpinjTransmitPower { TransmitPower = 7 };
            // A child with tvCoding set is one the factory cannot decode. Decoding runs on a task
            // with a five-second wait, so a loop that never advances fails the test instead of
            // hanging it, and TransmitPower 7, read before the child, must still come back.
            odd.AddCustomParameter(new PARAM_Custom { tvCoding = true });
            var oddBits = Encode(odd);
            var decoding = System.Threading.Tasks.Task.Run(() =>
            {
                var oddCursor = 0;
                return PARAM_ImpinjTransmitPower.FromBitArray(ref oddBits, ref oddCursor, oddBits.Length);
            });
            Assert.True(decoding.Wait(5000), "the decoder's loop stalled");
            Assert.Equal(7, decoding.Result.TransmitPower);
        }

        [Fact]
        public void Every_parameter_stops_at_a_trailing_item_the_factory_cannot_decode()
        {
            foreach (var param in Samples())
            {
                // itemStart is the length before the undecodable child is added, which is where
                // that child's bits begin in the second encoding.
                var itemStart = Encode(param).Length;
                Assert.True(AddCustom(param, new PARAM_Custom { tvCoding = true }));
                var bits = Encode(param);
                var decoding = System.Threading.Tasks.Task.Run(() =>
                {
                    var cursor = 0;
                    var back = Decode(param.GetType(), bits, ref cursor);
                    return (back, cursor);
                });
                // The same five-second guard as above, applied to every sample type.
                Assert.True(decoding.Wait(5000), param.GetType().Name + ": the decoder's loop stalled");
                Assert.True(decoding.Result.back != null, param.GetType().Name);
                // the cursor goes back to the item it could not decode, inside the parameter
                Assert.True(itemStart == decoding.Result.cursor, param.GetType().Name + ": cursor " + decoding.Result.cursor + ", item at " + itemStart);
            }
        }

        [Fact]
        public void The_seven_parameters_with_their_strings_round_trip_through_text_and_xml()
        {
            // The four listed types are left out of this check; the count of seven also fails if
            // Samples stops yielding all eleven with these four among them.
            var hidden = new[] { typeof(PARAM_ImpinjAntennaPolarizationCapability), typeof(PARAM_ImpinjDisabledAntennas),
                typeof(PARAM_ImpinjDetailedVersion), typeof(PARAM_ImpinjPlacementConfiguration) };
            var seven = Samples().Where(p => !hidden.Contains(p.GetType())).ToList();
            Assert.Equal(7, seven.Count);
            foreach (var param in seven)
            {
                // ToString is first parsed as XML; when it is plain text, the catch below wraps it
                // in an element named after the type, so FromXmlNode gets a node either way.
                var text = param.ToString();
                var doc = new XmlDocument();
                XmlNode node;
                try
                {
                    doc.LoadXml(text);
                    node = doc.DocumentElement;
                }
                catch (XmlException)
                {
                    // a plain-text ToString: the text as the node's content
                    node = doc.AppendChild(doc.CreateElement(param.GetType().Name));
                    node.InnerText = text;
                }
                // FromXmlNode is looked up with DeclaredOnly on the concrete type, and its result
                // must render the same Fields text as the original.
                var back = param.GetType().GetMethod("FromXmlNode", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Invoke(null, new object[] { node });
                Assert.Equal(Fields(param), Fields(back));
            }
        }

        [Fact]
        public void Antenna_utilities_give_the_xarray_tables_and_throw_for_an_unknown_sector()
        {
            // For ReaderModel.XArray the sectors are 1 to 9; the optimized list starts 45, 16, 35
            // and, sorted, is exactly 1 to 52, so each antenna appears once.
            Assert.Equal(Enumerable.Range(1, 9).Select(i => (ushort)i), AntennaUtilities.GetAvailableSectors(ReaderModel.XArray));
            var optimized = AntennaUtilities.GetOptimizedAntennaList(ReaderModel.XArray);
            Assert.Equal(new ushort[] { 45, 16, 35 }, optimized.Take(3));
            Assert.Equal(Enumerable.Range(1, 52).Select(i => (ushort)i), optimized.OrderBy(i => i));
            // Sector 3 is every eighth antenna from 6 to 46. Asking for sectors 1 and 9 gives both
            // sets merged in ascending order, and rings 1 and 7 give 1 to 4 and 45 to 52.
            Assert.Equal(new ushort[] { 6, 14, 22, 30, 38, 46 }, AntennaUtilities.GetAntennaIdsBySector(3, ReaderModel.XArray));
            Assert.Equal(new ushort[] { 1, 2, 3, 4, 12, 20, 28, 36, 44, 52 }, AntennaUtilities.GetAntennaIdsBySector(new ushort[] { 1, 9 }, ReaderModel.XArray));
            Assert.Equal(new ushort[] { 1, 2, 3, 4, 45, 46, 47, 48, 49, 50, 51, 52 }, AntennaUtilities.GetAntennaIdsByRing(new ushort[] { 1, 7 }, ReaderModel.XArray));
            // Sector 10 is outside the table, so the lookup throws KeyNotFoundException instead of
            // returning an empty list.
            Assert.Throws<KeyNotFoundException>(() => AntennaUtilities.GetAntennaIdsBySector(10, ReaderModel.XArray));
        }

        [Fact]
        public void Tag_op_ids_wrap_from_65535_to_1()
        {
            var op = new TagOp();
            // The next id depends on the TagOps already made, so ops are created until one gets
            // 65535; 70000 tries exceed one full cycle. The next two ids are 1 and 2, so 0 is
            // skipped on wrap.
            for (var i = 0; i < 70000 && op.Id != 65535; i++) op = new TagOp();
            Assert.Equal(65535, op.Id);
            Assert.Equal(1, new TagOp().Id);
            Assert.Equal(2, new TagOp().Id);
        }

        [Fact]
        public void Pc_bits_take_the_new_epc_length_and_keep_the_low_bits()
        {
            // The top five bits of the PC word hold the EPC length in words, and the low eleven
            // are kept: 0x3123 >> 11 is 6, and a new length of 8 gives 8 << 11 = 0x4000 plus 0x123
            // = 0x4123. Length 0 on 0xFFFF leaves 0x07FF, and 0xFFFF reads back 31, the largest
            // five-bit length.
            Assert.Equal(0x4123, PcBits.AdjustPcBits(0x3123, 8));
            Assert.Equal(0x07FF, PcBits.AdjustPcBits(0xFFFF, 0));
            Assert.Equal(6, PcBits.EpcLengthInWords(0x3000));
            Assert.Equal(31, PcBits.EpcLengthInWords(0xFFFF));
        }

        [Fact]
        public void Settings_objects_raise_property_changed_once_per_real_change()
        {
            var report = new ReportConfig();
            var keepalive = new KeepaliveConfig();
            var lowDuty = new LowDutyCycleSettings();
            // Each case sets one property twice to the same value; exactly one PropertyChanged
            // with that name must arrive, so the second set, which changes nothing, must raise
            // nothing.
            var cases = new (INotifyPropertyChanged obj, string name, Action set)[]
            {
                (report, "IncludePeakRssi", () => report.IncludePeakRssi = true),
                (keepalive, "PeriodInMs", () => keepalive.PeriodInMs = 3000),
                (lowDuty, "EmptyFieldTimeoutInMs", () => lowDuty.EmptyFieldTimeoutInMs = 500),
            };
            foreach (var (obj, name, set) in cases)
            {
                var raised = new List<string>();
                obj.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
                set();
                set();
                Assert.Equal(new[] { name }, raised);
            }
        }

        [Fact]
        public void Uhf_reader_delivers_the_epcs_it_reads_and_refuses_to_open_without_antennas_then_opens_with_one_handler()
        {
            var tags = Path.GetTempFileName();
            var before = Environment.GetEnvironmentVariable("READER_TAGS");
            // RWDev.ReadTags skips the # line and the blank line, and each EPC carries an antenna
            // port, 1 and 2.
            File.WriteAllLines(tags, new[] { "# two tags", "E2001234567890ABCDEF0001 1", "", "E2001234567890ABCDEF0002 2" });
            // READER_TAGS points RWDev's inventory rounds at the temporary file; the old value is
            // restored in finally.
            Environment.SetEnvironmentVariable("READER_TAGS", tags);
            try
            {
                var reader = new UhfReader(uhfReadMode.AutoSet_Dense_Reader_Deep_Scan, uhfSerchMode.Dual_Target_Inventory, new Dictionary<ushort, double> { { 1, 30 }, { 2, 25.5 } });
                var seen = new List<string>();
                // Delivery can come from another thread, so the list is locked; spaces are
                // stripped, so the EPCs compare as plain hex.
                reader.delegateGetRfidEven += epc => { lock (seen) seen.Add(epc.Replace(" ", "")); };
                var error = "";
                Assert.True(reader.OpenIPJ("127.0.0.1", ref error), error);
                Assert.True(reader.StartRead());
                // Tags come in with inventory rounds rather than all at once, so the test polls
                // for up to five seconds until both EPCs are seen.
                var until = DateTime.Now.AddSeconds(5);
                while (DateTime.Now < until && !Has(seen, "E2001234567890ABCDEF0001", "E2001234567890ABCDEF0002")) Thread.Sleep(50);
                Assert.True(reader.StopRead());
                Assert.True(reader.CloseDevice());
                Assert.True(Has(seen, "E2001234567890ABCDEF0001", "E2001234567890ABCDEF0002"), string.Join(",", seen));

                error = "";
                var again = new UhfReader();
                var once = new List<string>();
                again.delegateGetRfidEven += epc => { lock (once) once.Add(epc.Replace(" ", "")); };
                // Built without antennas, the reader must refuse to open and put a message into
                // error.
                Assert.False(again.OpenIPJ("127.0.0.1", ref error));
                Assert.NotEqual("", error);

                // opened again once Antennas is set: each report fires the event once
                again.Antennas = new Dictionary<ushort, double> { { 1, 30 } };
                Assert.True(again.OpenIPJ("127.0.0.1", ref error), error);
                Assert.True(again.StartRead());
                until = DateTime.Now.AddSeconds(5);
                while (DateTime.Now < until && !Has(once, "E2001234567890ABCDEF0001", "E2001234567890ABCDEF0002")) Thread.Sleep(50);
                Assert.True(again.StopRead());
                Assert.True(again.CloseDevice());
                // Only the first two entries are compared: with the file's order 0001 then 0002,
                // an event raised twice per report would put a second 0001 before 0002.
                lock (once) Assert.Equal(new[] { "E2001234567890ABCDEF0001", "E2001234567890ABCDEF0002" }, once.Take(2));
            }
            finally
            {
                // Restoring the variable, and deleting the file, keeps later tests from reading
                // these tags.
                Environment.SetEnvironmentVariable("READER_TAGS", before);
                File.Delete(tags);
            }
        }

        private static bool Has(List<string> seen, params string[] epcs)
        {
            // The same list the event handler adds to is locked, so the check does not race a
            // delivery.
            lock (seen) return epcs.All(seen.Contains);
        }
    }
}
