// Stand-in for the LLRP toolkit's custom-parameter base (toolkit not served here): PARAM_Custom, the
// custom-parameter interfaces and the decode factory that 002's Impinj parameters call, written from
// those callers. A custom parameter is a TLV of type 1023: 6 reserved bits, 10-bit type, 16-bit length
// in bytes (whole parameter), 32-bit vendor, 32-bit subtype, then its body; most significant bit first.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml;
using Org.LLRP.LTK.LLRPV1.DataType;
using Org.LLRP.LTK.LLRPV1.Impinj;

namespace Org.LLRP.LTK.LLRPV1
{
    /// <summary>A parameter that can sit in a Custom list.</summary>
    public interface ICustom_Parameter
    {
        void AppendToBitArray(AutoGrowingBitArray bArr);
        void ToBitArray(ref bool[] bit_array, ref int cursor);
    }

    // Where a custom parameter may appear (markers only).
    public interface IAccessCommandOpSpec_Custom_Param { }
    public interface IAccessCommandOpSpecResult_Custom_Param { }
    public interface IC1G2InventoryCommand_Custom_Param { }
    public interface ITagReportData_Custom_Param { }
    public interface IGET_READER_CAPABILITIES_RESPONSE_Custom_Param { }
    public interface IGET_READER_CONFIG_RESPONSE_Custom_Param { }
    public interface ISET_READER_CONFIG_Custom_Param { }

    /// <summary>
    /// A custom parameter. As itself it stands for one no class here knows: its body is kept as bytes
    /// in Data. The Impinj parameters derive from it and write their own bodies.
    /// </summary>
    public class PARAM_Custom : ICustom_Parameter, IParameter
    {
        /// <summary>LLRP type number of every custom parameter.</summary>
        protected ushort typeID = 1023;

        public bool tvCoding;
        public ushort length;
        public uint VendorIdentifier;
        public uint ParameterSubtype;

        /// <summary>Body of a custom parameter no class here knows.</summary>
        public byte[] Data = new byte[0];

        protected static string lineSep = "\r\n";

        public ushort TypeID
        {
            get { return typeID; }
        }

        public virtual void AppendToBitArray(AutoGrowingBitArray bArr)
        {
            int start = bArr.Length;
            if (tvCoding)
            {
                bArr.Length++;
                bArr[start] = true;
                Util.AppendIntToBitArray(typeID, 7, bArr);
            }
            else
            {
                bArr.Length += 6;
                Util.AppendIntToBitArray(typeID, 10, bArr);
                bArr.Length += 16;
            }
            Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);
            Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);
            foreach (byte b in Data) Util.AppendIntToBitArray(b, 8, bArr);
            if (!tvCoding)
            {
                BitArray len = Util.ConvertIntToBitArray((uint)(bArr.Length - start) / 8, 16);
                for (int i = 0; i < len.Length; i++) bArr[start + 16 + i] = len[i];
            }
        }

        public virtual void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            int start = cursor;
            if (tvCoding)
            {
                bit_array[cursor++] = true;
                Util.ConvertIntToBitArray(typeID, 7).CopyTo(bit_array, cursor);
                cursor += 7;
            }
            else
            {
                cursor += 6;
                Util.ConvertIntToBitArray(typeID, 10).CopyTo(bit_array, cursor);
                cursor += 10;
                cursor += 16;
            }
            Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            foreach (byte b in Data)
            {
                Util.ConvertIntToBitArray(b, 8).CopyTo(bit_array, cursor);
                cursor += 8;
            }
            if (!tvCoding)
                Util.ConvertIntToBitArray((uint)(cursor - start) / 8, 16).CopyTo(bit_array, start + 16);
        }

        /// <summary>
        /// Decodes any TLV custom parameter, keeping its body as Data. Null (cursor where it was) for a
        /// TV header, another type or a length shorter than the custom header.
        /// </summary>
        public static PARAM_Custom FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
            if (cursor >= length) return null;
            int start = cursor;
            PARAM_Custom param = new PARAM_Custom();
            param.tvCoding = bit_array[cursor];
            if (param.tvCoding) return null;
            cursor += 6;
            if ((int)Util.CalculateVal(ref bit_array, ref cursor, 10) != param.TypeID)
            {
                cursor = start;
                return null;
            }
            param.length = (ushort)Util.DetermineFieldLength(ref bit_array, ref cursor);
            int end = start + param.length * 8;
            if (param.length < 12 || end > length)
            {
                cursor = start;
                return null;
            }
            param.VendorIdentifier = (uint)Util.CalculateVal(ref bit_array, ref cursor, 32);
            param.ParameterSubtype = (uint)Util.CalculateVal(ref bit_array, ref cursor, 32);
            param.Data = new byte[(end - cursor) / 8];
            for (int i = 0; i < param.Data.Length; i++) param.Data[i] = (byte)Util.CalculateVal(ref bit_array, ref cursor, 8);
            cursor = end;
            return param;
        }

        /// <summary>XML text: a Custom element with VendorIdentifier, ParameterSubtype and Data (hex).</summary>
        public override string ToString()
        {
            StringBuilder hex = new StringBuilder();
            foreach (byte b in Data) hex.Append(b.ToString("X2"));
            return "<Custom>" + lineSep
                + "  <VendorIdentifier>" + VendorIdentifier.ToString(CultureInfo.InvariantCulture) + "</VendorIdentifier>" + lineSep
                + "  <ParameterSubtype>" + ParameterSubtype.ToString(CultureInfo.InvariantCulture) + "</ParameterSubtype>" + lineSep
                + "  <Data>" + hex + "</Data>" + lineSep
                + "</Custom>" + lineSep;
        }

        public static PARAM_Custom FromXmlNode(XmlNode node)
        {
            PARAM_Custom param = new PARAM_Custom();
            param.VendorIdentifier = (uint)Util.ParseValueTypeFromString(XmlUtil.GetNodeValue(node, "VendorIdentifier"), "u32", "");
            param.ParameterSubtype = (uint)Util.ParseValueTypeFromString(XmlUtil.GetNodeValue(node, "ParameterSubtype"), "u32", "");
            string hex = (XmlUtil.GetNodeValue(node, "Data") ?? string.Empty).Trim();
            param.Data = new byte[hex.Length / 2];
            for (int i = 0; i < param.Data.Length; i++)
                param.Data[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return param;
        }
    }

    /// <summary>Turns a custom parameter found in a parameter's body into the class that knows it.</summary>
    public class CustomParamDecodeFactory
    {
        private delegate ICustom_Parameter Decoder(ref BitArray bit_array, ref int cursor, int length);

        private static readonly Decoder[] ImpinjDecoders =
        {
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjRFDopplerFrequency.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjInventoryConfiguration.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjTransmitPower.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjDisabledAntennas.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjAntennaPolarizationCapability.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjDetailedVersion.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjGetQTConfigOpSpecResult.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjIntelligentAntennaManagement.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjMarginRead.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjPlacementConfiguration.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjSetQTConfig.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjHubVersions.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjArrayVersion.FromBitArray(ref b, ref c, l),
            (ref BitArray b, ref int c, int l) => PARAM_ImpinjBLEVersion.FromBitArray(ref b, ref c, l),
        };

        /// <summary>
        /// Decodes the custom parameter at the cursor: the Impinj class that knows it, else a plain
        /// PARAM_Custom. Another LLRP parameter (a TLV that is not custom) is stepped over and gives null.
        /// When nothing can be decoded or stepped over (a TV header, a broken length, the end of the
        /// bits) it gives null with the cursor moved to the end of the bits: the callers loop until the
        /// cursor reaches their end, so a null never leaves the cursor where it was.
        /// </summary>
        public static ICustom_Parameter DecodeCustomParameter(ref BitArray bit_array, ref int cursor, int length)
        {
            int start = cursor;
            if (cursor >= 0 && cursor + 32 <= length && !bit_array[cursor])
            {
                int c = cursor + 6;
                int type = (int)Util.CalculateVal(ref bit_array, ref c, 10);
                int len = Util.DetermineFieldLength(ref bit_array, ref c);
                int end = start + len * 8;
                if (len >= 4 && end <= length)
                {
                    if (type == 1023 && len >= 12)
                    {
                        foreach (Decoder decode in ImpinjDecoders)
                        {
                            ICustom_Parameter known = decode(ref bit_array, ref cursor, length);
                            if (known != null) return known;
                            cursor = start;
                        }
                        return PARAM_Custom.FromBitArray(ref bit_array, ref cursor, length);
                    }
                    cursor = end;
                    return null;
                }
            }
            cursor = Math.Max(start + 1, length);
            return null;
        }

        /// <summary>
        /// Decodes an XML element of a custom parameter by its name: Custom, or an Impinj parameter
        /// (with or without the PARAM_ prefix). Null for any other element.
        /// </summary>
        public static ICustom_Parameter DecodeXmlNodeToCustomParameter(XmlNode node)
        {
            string name = node.LocalName;
            if (name.StartsWith("PARAM_", StringComparison.Ordinal)) name = name.Substring(6);
            switch (name)
            {
                case "Custom": return PARAM_Custom.FromXmlNode(node);
                case "ImpinjRFDopplerFrequency": return PARAM_ImpinjRFDopplerFrequency.FromXmlNode(node);
                case "ImpinjInventoryConfiguration": return PARAM_ImpinjInventoryConfiguration.FromXmlNode(node);
                case "ImpinjTransmitPower": return PARAM_ImpinjTransmitPower.FromXmlNode(node);
                case "ImpinjDisabledAntennas": return PARAM_ImpinjDisabledAntennas.FromXmlNode(node);
                case "ImpinjAntennaPolarizationCapability": return PARAM_ImpinjAntennaPolarizationCapability.FromXmlNode(node);
                case "ImpinjDetailedVersion": return PARAM_ImpinjDetailedVersion.FromXmlNode(node);
                case "ImpinjGetQTConfigOpSpecResult": return PARAM_ImpinjGetQTConfigOpSpecResult.FromXmlNode(node);
                case "ImpinjIntelligentAntennaManagement": return PARAM_ImpinjIntelligentAntennaManagement.FromXmlNode(node);
                case "ImpinjMarginRead": return PARAM_ImpinjMarginRead.FromXmlNode(node);
                case "ImpinjPlacementConfiguration": return PARAM_ImpinjPlacementConfiguration.FromXmlNode(node);
                case "ImpinjSetQTConfig": return PARAM_ImpinjSetQTConfig.FromXmlNode(node);
                case "ImpinjHubVersions": return PARAM_ImpinjHubVersions.FromXmlNode(node);
                case "ImpinjArrayVersion": return PARAM_ImpinjArrayVersion.FromXmlNode(node);
                case "ImpinjBLEVersion": return PARAM_ImpinjBLEVersion.FromXmlNode(node);
                default: return null;
            }
        }
    }
}
