// Stand-in for the LLRP toolkit's data types (toolkit not served here): the bit array, list and value
// helpers that 002's Impinj custom parameters call, written from those callers. Bits are kept in LLRP
// order, most significant bit first; a value of a fixed-size type is always written at that type's width.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Org.LLRP.LTK.LLRPV1.DataType
{
    /// <summary>Marker for an LLRP parameter.</summary>
    public interface IParameter
    {
    }

    /// <summary>A bit array that grows when its Length is raised; new bits are 0.</summary>
    public class AutoGrowingBitArray
    {
        private bool[] bits = new bool[256];
        private int length;

        public int Length
        {
            get { return length; }
            set
            {
                if (value > bits.Length)
                {
                    bool[] grown = new bool[Math.Max(value, bits.Length * 2)];
                    Array.Copy(bits, grown, length);
                    bits = grown;
                }
                else if (value < length)
                {
                    Array.Clear(bits, value, length - value);
                }
                length = value;
            }
        }

        public bool this[int index]
        {
            get
            {
                if (index < 0 || index >= length) throw new ArgumentOutOfRangeException("index");
                return bits[index];
            }
            set
            {
                if (index < 0 || index >= length) throw new ArgumentOutOfRangeException("index");
                bits[index] = value;
            }
        }

        /// <summary>The bits written so far, for the decoders.</summary>
        public BitArray ToBitArray()
        {
            BitArray result = new BitArray(length);
            for (int i = 0; i < length; i++) result[i] = bits[i];
            return result;
        }
    }

    /// <summary>The custom parameters a parameter holds.</summary>
    public class CustomParameterArrayList : IEnumerable
    {
        private readonly List<ICustom_Parameter> items = new List<ICustom_Parameter>();

        public void Add(ICustom_Parameter param)
        {
            items.Add(param);
        }

        public int Length
        {
            get { return items.Count; }
        }

        public ICustom_Parameter this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>A list of 16-bit words (LLRP u16v).</summary>
    public class UInt16Array
    {
        private readonly List<ushort> items = new List<ushort>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(ushort value)
        {
            items.Add(value);
        }

        public ushort this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }
    }

    /// <summary>A two-bit field (LLRP u2).</summary>
    public class TwoBits
    {
        internal readonly int Value;

        public TwoBits(int value)
        {
            Value = value & 3;
        }

        public static TwoBits FromString(string str)
        {
            return new TwoBits(string.IsNullOrEmpty(str) ? 0 : int.Parse(str.Trim(), CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Bit and text conversions used by the parameter classes.</summary>
    public class Util
    {
        // ---- encoding ----

        public static void AppendIntToBitArray(uint val, int bits, AutoGrowingBitArray bArr)
        {
            AppendBits(val, bits, bArr);
        }

        public static BitArray ConvertIntToBitArray(uint val, int bits)
        {
            BitArray result = new BitArray(bits);
            for (int i = 0; i < bits; i++) result[i] = ((val >> (bits - 1 - i)) & 1) != 0;
            return result;
        }

        public static void AppendObjToBitArray(object obj, int len, AutoGrowingBitArray bArr)
        {
            BitArray enc = ConvertObjToBitArray(obj, len);
            int pos = bArr.Length;
            bArr.Length += enc.Length;
            for (int i = 0; i < enc.Length; i++) bArr[pos + i] = enc[i];
        }

        /// <summary>
        /// Encodes a value: fixed-size types at their own width (len is ignored), an enum at len bits
        /// (8 when len is 0), a TwoBits at 2 bits, a UInt16Array 16 bits a word and a string 8 bits a
        /// character. Counts of arrays and strings are written by the callers, not here.
        /// </summary>
        public static BitArray ConvertObjToBitArray(object obj, int len)
        {
            AutoGrowingBitArray bArr = new AutoGrowingBitArray();
            if (obj is Enum)
            {
                AppendBits(Convert.ToUInt64(obj, CultureInfo.InvariantCulture), len > 0 ? len : 8, bArr);
            }
            else if (obj is bool) AppendBits((bool)obj ? 1UL : 0UL, 1, bArr);
            else if (obj is byte) AppendBits((byte)obj, 8, bArr);
            else if (obj is sbyte) AppendBits(unchecked((byte)(sbyte)obj), 8, bArr);
            else if (obj is ushort) AppendBits((ushort)obj, 16, bArr);
            else if (obj is short) AppendBits(unchecked((ushort)(short)obj), 16, bArr);
            else if (obj is uint) AppendBits((uint)obj, 32, bArr);
            else if (obj is int) AppendBits(unchecked((uint)(int)obj), 32, bArr);
            else if (obj is ulong) AppendBits((ulong)obj, 64, bArr);
            else if (obj is long) AppendBits(unchecked((ulong)(long)obj), 64, bArr);
            else if (obj is TwoBits) AppendBits((ulong)((TwoBits)obj).Value, 2, bArr);
            else if (obj is UInt16Array)
            {
                UInt16Array arr = (UInt16Array)obj;
                for (int i = 0; i < arr.Count; i++) AppendBits(arr[i], 16, bArr);
            }
            else if (obj is string)
            {
                foreach (char ch in (string)obj) AppendBits((byte)ch, 8, bArr);
            }
            else
            {
                throw new ArgumentException("cannot encode " + (obj == null ? "null" : obj.GetType().Name));
            }
            return bArr.ToBitArray();
        }

        private static void AppendBits(ulong val, int bits, AutoGrowingBitArray bArr)
        {
            int pos = bArr.Length;
            bArr.Length += bits;
            for (int i = 0; i < bits; i++) bArr[pos + i] = ((val >> (bits - 1 - i)) & 1) != 0;
        }

        // ---- decoding ----

        /// <summary>Reads bits (most significant first) at the cursor and moves the cursor past them.</summary>
        public static ulong CalculateVal(ref BitArray bit_array, ref int cursor, int bits)
        {
            ulong val = 0;
            for (int i = 0; i < bits; i++)
            {
                val = (val << 1) | (bit_array[cursor] ? 1UL : 0UL);
                cursor++;
            }
            return val;
        }

        /// <summary>Reads a 16-bit length or count.</summary>
        public static int DetermineFieldLength(ref BitArray bit_array, ref int cursor)
        {
            return (int)CalculateVal(ref bit_array, ref cursor, 16);
        }

        /// <summary>
        /// Decodes a value of the given type. field_len is the width in bits for value types, the
        /// number of words for a UInt16Array and the number of characters for a string.
        /// </summary>
        public static void ConvertBitArrayToObj(ref BitArray bit_array, ref int cursor, out object obj, Type type, int field_len)
        {
            if (type == typeof(bool)) obj = CalculateVal(ref bit_array, ref cursor, 1) != 0;
            else if (type == typeof(byte)) obj = (byte)CalculateVal(ref bit_array, ref cursor, Width(field_len, 8));
            else if (type == typeof(sbyte)) obj = unchecked((sbyte)CalculateVal(ref bit_array, ref cursor, Width(field_len, 8)));
            else if (type == typeof(ushort)) obj = (ushort)CalculateVal(ref bit_array, ref cursor, Width(field_len, 16));
            else if (type == typeof(short)) obj = unchecked((short)CalculateVal(ref bit_array, ref cursor, Width(field_len, 16)));
            else if (type == typeof(uint)) obj = (uint)CalculateVal(ref bit_array, ref cursor, Width(field_len, 32));
            else if (type == typeof(int)) obj = unchecked((int)CalculateVal(ref bit_array, ref cursor, Width(field_len, 32)));
            else if (type == typeof(ulong)) obj = CalculateVal(ref bit_array, ref cursor, Width(field_len, 64));
            else if (type == typeof(long)) obj = unchecked((long)CalculateVal(ref bit_array, ref cursor, Width(field_len, 64)));
            else if (type == typeof(TwoBits)) obj = new TwoBits((int)CalculateVal(ref bit_array, ref cursor, 2));
            else if (type == typeof(UInt16Array))
            {
                UInt16Array arr = new UInt16Array();
                for (int i = 0; i < field_len; i++) arr.Add((ushort)CalculateVal(ref bit_array, ref cursor, 16));
                obj = arr;
            }
            else if (type == typeof(string))
            {
                StringBuilder sb = new StringBuilder(field_len);
                for (int i = 0; i < field_len; i++) sb.Append((char)CalculateVal(ref bit_array, ref cursor, 8));
                obj = sb.ToString();
            }
            else
            {
                throw new ArgumentException("cannot decode " + type.Name);
            }
        }

        private static int Width(int field_len, int typeWidth)
        {
            return field_len > 0 && field_len <= typeWidth ? field_len : typeWidth;
        }

        // ---- text ----

        /// <summary>
        /// Text of a value. A format holding "{0" is a .NET format; otherwise the format names the LLRP
        /// type (u1, u8, s16, u16, u32, ...) and the value is written in invariant decimal.
        /// </summary>
        public static string ConvertValueTypeToString(object obj, string format, string enc)
        {
            if (format != null && format.Contains("{0")) return string.Format(CultureInfo.InvariantCulture, format, obj);
            if (obj is bool) return (bool)obj ? "true" : "false";
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses a value by its LLRP type name. A missing text gives the type's default. A .NET
        /// display format ("{0:f0}") names no type: its only caller holds a u16.
        /// </summary>
        public static object ParseValueTypeFromString(string val, string format, string enc)
        {
            string f = (format ?? string.Empty).ToLowerInvariant();
            string s = val == null ? string.Empty : val.Trim();
            bool empty = s.Length == 0;
            switch (f)
            {
                case "u1":
                case "bool":
                    return !empty && s != "0" && (s == "1" || bool.Parse(s));
                case "u8":
                    return empty ? (byte)0 : byte.Parse(s, CultureInfo.InvariantCulture);
                case "s8":
                    return empty ? (sbyte)0 : sbyte.Parse(s, CultureInfo.InvariantCulture);
                case "s16":
                    return empty ? (short)0 : short.Parse(s, CultureInfo.InvariantCulture);
                case "u32":
                    return empty ? 0u : uint.Parse(s, CultureInfo.InvariantCulture);
                case "s32":
                    return empty ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
                case "u64":
                    return empty ? 0UL : ulong.Parse(s, CultureInfo.InvariantCulture);
                case "s64":
                    return empty ? 0L : long.Parse(s, CultureInfo.InvariantCulture);
                default: // u16 and the display format
                    return empty ? (ushort)0 : ushort.Parse(s, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Text of an array: a UInt16Array as hex words ("HEXSTRING") or decimal words separated by
        /// spaces; a string as itself.
        /// </summary>
        public static string ConvertArrayTypeToString(object obj, string format, string enc)
        {
            UInt16Array arr = obj as UInt16Array;
            if (arr != null)
            {
                bool hex = string.Equals(enc, "HEXSTRING", StringComparison.OrdinalIgnoreCase);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < arr.Count; i++)
                {
                    if (!hex && i > 0) sb.Append(' ');
                    sb.Append(hex ? arr[i].ToString("X4") : arr[i].ToString(CultureInfo.InvariantCulture));
                }
                return sb.ToString();
            }
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// Parses what ConvertArrayTypeToString wrote: a word list when the format is UINT/u16v or the
        /// encoding HEXSTRING, else a string.
        /// </summary>
        public static object ParseArrayTypeFromString(string val, string format, string enc)
        {
            string s = val ?? string.Empty;
            bool hex = string.Equals(enc, "HEXSTRING", StringComparison.OrdinalIgnoreCase);
            if (hex || string.Equals(format, "UINT", StringComparison.OrdinalIgnoreCase) || string.Equals(format, "u16v", StringComparison.OrdinalIgnoreCase))
            {
                UInt16Array arr = new UInt16Array();
                if (hex)
                {
                    string digits = Regex.Replace(s, @"\s", "");
                    for (int i = 0; i + 4 <= digits.Length; i += 4)
                        arr.Add(ushort.Parse(digits.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                }
                else
                {
                    foreach (string part in s.Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        arr.Add(ushort.Parse(part, CultureInfo.InvariantCulture));
                }
                return arr;
            }
            return s;
        }

        /// <summary>Indents every line of a nested parameter's text by two spaces.</summary>
        public static string Indent(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (string line in str.Split('\n'))
            {
                if (line.Length > 0 && line != "\r") sb.Append("  ");
                sb.Append(line).Append('\n');
            }
            sb.Length--; // the split added one line break too many
            return sb.ToString();
        }
    }

    /// <summary>
    /// XML look-ups of the parameter classes. Names are matched by their local part (prefix and XPath
    /// steps dropped). A parameter's text that is not XML (several ToString forms print "Name: value"
    /// lines) can be given as the text of a node: GetNodeValue then reads the value from that text.
    /// </summary>
    public class XmlUtil
    {
        public static string GetNodeValue(XmlNode node, string name)
        {
            string local = LocalName(name);
            XmlNode found = FindElement(node, local);
            if (found != null) return found.InnerText;
            return FindInText(node.InnerText, local);
        }

        /// <summary>
        /// The child elements that are parameters (Custom, Impinj*, PARAM_*), less those named in
        /// filter.
        /// </summary>
        public static ArrayList GetXmlNodeCustomChildren(XmlNode node, string[] filter, XmlNamespaceManager nsmgr)
        {
            ArrayList result = new ArrayList();
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element) continue;
                string local = child.LocalName;
                if (local != "Custom" && !local.StartsWith("Impinj", StringComparison.Ordinal) && !local.StartsWith("PARAM_", StringComparison.Ordinal))
                    continue;
                bool skip = false;
                if (filter != null)
                    foreach (string f in filter)
                        if (!string.IsNullOrEmpty(f) && LocalName(f) == local) skip = true;
                if (!skip) result.Add(child);
            }
            return result;
        }

        public static XmlNodeList GetXmlNodes(XmlNode node, string name, XmlNamespaceManager nsmgr)
        {
            return node.SelectNodes("*[local-name()='" + LocalName(name) + "']");
        }

        private static string LocalName(string name)
        {
            if (name == null) return string.Empty;
            string s = name;
            int slash = s.LastIndexOf('/');
            if (slash >= 0) s = s.Substring(slash + 1);
            int colon = s.LastIndexOf(':');
            if (colon >= 0) s = s.Substring(colon + 1);
            return s.Trim();
        }

        private static XmlNode FindElement(XmlNode node, string local)
        {
            if (local.Length == 0) return null;
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Element && child.LocalName == local) return child;
            XmlNodeList all = node.SelectNodes(".//*[local-name()='" + local + "']");
            return all != null && all.Count > 0 ? all[0] : null;
        }

        private static string FindInText(string text, string local)
        {
            if (string.IsNullOrEmpty(text) || local.Length == 0) return null;

            // element markup inside the text: <Name>value</Name> or <prefix:Name>value</prefix:Name>
            Match m = Regex.Match(text, @"<(?:[\w.\-]+:)?" + Regex.Escape(local) + @"(?:\s[^>]*)?>([^<]*)</");
            if (m.Success) return m.Groups[1].Value.Trim();

            // "Name: value" or "Name: (n bits):value;" lines; the exact name first, then a name ending in it
            string[] lines = text.Split('\n');
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    int colon = line.IndexOf(':');
                    if (colon <= 0) continue;
                    string key = line.Substring(0, colon).Trim();
                    bool hit = pass == 0
                        ? key == local
                        : key.EndsWith(local, StringComparison.OrdinalIgnoreCase);
                    if (hit) return line.Substring(line.LastIndexOf(':') + 1).Trim().TrimEnd(';').Trim();
                }
            }
            return null;
        }
    }
}
