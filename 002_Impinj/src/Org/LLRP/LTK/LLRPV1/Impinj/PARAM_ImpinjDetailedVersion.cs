/*
 * Represents one vendor-specific LLRP custom parameter that carries six version strings, up to
 * three optional nested version parameters and a list of further custom parameters. It converts
 * between this object and four other forms: a growing bit array, a preallocated bool array, a
 * BitArray being decoded, and an XML node. It can also render itself as a readable string. Both
 * encoders and the decoder use the same field order: header, vendor identifier, subtype, the six
 * length-prefixed strings, the Hub, Array and BLE parameters, then the custom list. In TLV form
 * the 16-bit length field is written as a placeholder and filled in once the whole body has been
 * written. The constructor fixes the vendor identifier and subtype, and the decoder rejects any
 * input whose values differ from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.CompilerServices;
using Org.LLRP.LTK.LLRPV1;
using Org.LLRP.LTK.LLRPV1.DataType;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
public class PARAM_ImpinjDetailedVersion : PARAM_Custom, IGET_READER_CAPABILITIES_RESPONSE_Custom_Param
{
    /// <summary>
    /// This is the Model number for the product.
    /// </summary>
    public string  ModelName ;
        private Int16 ModelName_len ;


    /// <summary>
    /// This is the serial number of the product.
    /// </summary>
    public string  SerialNumber ;
        private Int16 SerialNumber_len ;


    /// <summary>
    /// This is version number from application software.
    /// </summary>
    public string  SoftwareVersion ;
        private Int16 SoftwareVersion_len ;


    /// <summary>
    /// This is the versioning information of the device’s firmware.
    /// </summary>
    public string  FirmwareVersion ;
        private Int16 FirmwareVersion_len ;


    /// <summary>
    /// This is the versioning information of the FPGA only.
    /// </summary>
    public string  FPGAVersion ;
        private Int16 FPGAVersion_len ;


    /// <summary>
    /// This is the versioning information of the PCB Assembly.
    /// </summary>
    public string  PCBAVersion ;
        private Int16 PCBAVersion_len ;



    /// <summary>
    /// Optional nested parameters: each is encoded only when non-null, and always after the six
    /// strings in the order Hub, Array, BLE.
    /// </summary>
    public PARAM_ImpinjHubVersions  ImpinjHubVersions ;

    public PARAM_ImpinjArrayVersion  ImpinjArrayVersion ;

    public PARAM_ImpinjBLEVersion  ImpinjBLEVersion ;


    /// <summary>
    /// Holds the extra parameters accepted by AddCustomParameter; they are encoded after the three
    /// nested parameters and filled by both decoders.
    /// </summary>
    public readonly CustomParameterArrayList Custom ;

    /// <summary>
    /// Read-only view of the inherited vendor identifier that the constructor sets.
    /// </summary>
    public UInt32 VENDOR_ID
{
[MethodImpl( MethodImplOptions.NoInlining )]
get  { return this.VendorIdentifier ; }
}
    /// <summary>
    /// Read-only view of the inherited parameter subtype that the constructor sets.
    /// </summary>
    public UInt32 SUB_TYPE
{
[MethodImpl( MethodImplOptions.NoInlining )]
get  { return this.ParameterSubtype ; }
}
/// <summary>
/// Strings start empty rather than null, so a fresh instance still encodes every string with a zero
/// length prefix instead of skipping it. The vendor identifier and subtype set here are the values
/// FromBitArray compares the incoming header against.
/// </summary>
[MethodImpl( MethodImplOptions.NoInlining )]
    public PARAM_ImpinjDetailedVersion()
    {
                ModelName = String.Empty;
                SerialNumber = String.Empty;
                SoftwareVersion = String.Empty;
                FirmwareVersion = String.Empty;
                FPGAVersion = String.Empty;
                PCBAVersion = String.Empty;



        Custom = new CustomParameterArrayList();


        this.VendorIdentifier = 25882;
        this.ParameterSubtype = 29;
    }


/// <summary>
/// Accepts a parameter that implements the marker interface, or whose runtime type is exactly
/// PARAM_Custom; because of the GetType equality check, a subclass of PARAM_Custom is refused. A
/// false return is the signal both decoders use to stop adding or to rewind.
/// </summary>
[MethodImpl( MethodImplOptions.NoInlining )]
    public bool AddCustomParameter(ICustom_Parameter param)
    {
    if (param is IImpinjDetailedVersion_Custom_Param)
    {
        Custom.Add(param);  return true;
    }

    if (param.GetType() == typeof(PARAM_Custom))
    {
        Custom.Add(param); return true;
    }


    return false;
    }

[MethodImpl( MethodImplOptions.NoInlining )]
    public override void AppendToBitArray(AutoGrowingBitArray bArr)
    {
        // Remembers where this parameter begins, so the byte length can be computed from the bits
        // appended since then and the length field patched at a known offset.
        int cur_pos = bArr.Length;
        // TV form is a 1 flag bit plus a 7-bit type with no length field; TLV form is 6 reserved
        // bits, a 10-bit type and 16 bits left blank for the length.
        if (this.tvCoding)
        {
            int pos = bArr.Length; bArr.Length ++;
            bArr[pos] = true;
            Util.AppendIntToBitArray((uint)this.TypeID, 7, bArr);
        }
        else
        {
            bArr.Length += 6;
            Util.AppendIntToBitArray((uint)this.TypeID, 10, bArr);
            // reserve these bits for length
            bArr.Length += 16;
        }

	// Each of these two values is written as 32 bits, immediately after the header.
	Util.AppendIntToBitArray((uint)this.VendorIdentifier, 32, bArr);
	Util.AppendIntToBitArray((uint)this.ParameterSubtype, 32, bArr);
        // Each string is written as a 16-bit count of its characters followed by its contents; a
        // null string is skipped entirely. Any exception inside the try is discarded and encoding
        // continues with the next field.
        if ( ModelName != null)
        {
            try
            {
                {
					uint string_size = (uint) ModelName.Length;
                    Util.AppendIntToBitArray(string_size, 16, bArr);
                    Util.AppendObjToBitArray(ModelName, ModelName_len, bArr);
                }

            }
            catch {}
        }
        if ( SerialNumber != null)
        {
            try
            {
                {
					uint string_size = (uint) SerialNumber.Length;
                    Util.AppendIntToBitArray(string_size, 16, bArr);
                    Util.AppendObjToBitArray(SerialNumber, SerialNumber_len, bArr);
                }

            }
            catch {}
        }
        if ( SoftwareVersion != null)
        {
            try
            {
                {
					uint string_size = (uint) SoftwareVersion.Length;
                    Util.AppendIntToBitArray(string_size, 16, bArr);
                    Util.AppendObjToBitArray(SoftwareVersion, SoftwareVersion_len, bArr);
                }

            }
            catch {}
        }
        if ( FirmwareVersion != null)
        {
            try
            {
                {
					uint string_size = (uint) FirmwareVersion.Length;
                    Util.AppendIntToBitArray(string_size, 16, bArr);
                    Util.AppendObjToBitArray(FirmwareVersion, FirmwareVersion_len, bArr);
                }

            }
            catch {}
        }
        if ( FPGAVersion != null)
        {
            try
            {
                {
					uint string_size = (uint) FPGAVersion.Length;
                    Util.AppendIntToBitArray(string_size, 16, bArr);
                    Util.AppendObjToBitArray(FPGAVersion, FPGAVersion_len, bArr);
                }

            }
            catch {}
        }
        if ( PCBAVersion != null)
        {
            try
            {
                {
					uint string_size = (uint) PCBAVersion.Length;
                    Util.AppendIntToBitArray(string_size, 16, bArr);
                    Util.AppendObjToBitArray(PCBAVersion, PCBAVersion_len, bArr);
                }

            }
            catch {}
        }

        // Nested parameters append their own headers and lengths; the order must match the order
        // FromBitArray reads them in.
        if (ImpinjHubVersions != null)
        { ImpinjHubVersions.AppendToBitArray(bArr); }

        if (ImpinjArrayVersion != null)
        { ImpinjArrayVersion.AppendToBitArray(bArr); }

        if (ImpinjBLEVersion != null)
        { ImpinjBLEVersion.AppendToBitArray(bArr); }


        // Custom parameters go last, which lets the decoder read them in a loop until the declared
        // end of this parameter.
        if (Custom != null)
        {
            int count = Custom.Length;
            for (int i = 0; i < count; i++)
            {
                Custom[i].AppendToBitArray(bArr);
            }
        }

        // Only TLV form has a length field, so TV form needs no patching.
        if (!this.tvCoding)
        {
            // The length is the byte count of everything written from cur_pos, header included.
            // For example, 320 bits appended gives 40; any leftover bits short of a full byte are
            // dropped by the integer division.
            int tlv_length = (bArr.Length - cur_pos) / 8;
            BitArray length_bits_mask_tlv = Util.ConvertIntToBitArray((uint)tlv_length, 16);
            for (int i = 0; i < length_bits_mask_tlv.Length; i++)
            {
                // Offset 16 from the start skips the 6 reserved bits and the 10 type bits, landing
                // on the placeholder reserved earlier.
                bArr[cur_pos + 16 + i] = length_bits_mask_tlv[i];
            }
        }
    }

/// <summary>
/// Writes the same layout as AppendToBitArray, but into a preallocated array at cursor and
/// advancing cursor past it. The caller must have sized bit_array to hold the whole encoding.
/// </summary>
[MethodImpl( MethodImplOptions.NoInlining )]
    public override void ToBitArray(ref bool[] bit_array, ref int cursor)
    {
        // Start position kept for the length backfill at the end of the method.
        int cur_pos = cursor;
        if (this.tvCoding)
        {
            bit_array[cursor ++] = true;
            Util.ConvertIntToBitArray((uint)this.TypeID, 7).
                CopyTo(bit_array, cursor);
            cursor += 7;

        }
        else
        {
            // reserved bits
            cursor += 6;
            Util.ConvertIntToBitArray((uint)this.TypeID, 10).
                CopyTo(bit_array, cursor);
            cursor += 10;
            // reserve these bits for length
            cursor += 16;
        }

        Util.ConvertIntToBitArray((uint)this.VendorIdentifier, 32).
            CopyTo(bit_array, cursor);
        cursor += 32;

        Util.ConvertIntToBitArray((uint)this.ParameterSubtype, 32).
            CopyTo(bit_array, cursor);
        cursor += 32;
        // The string fields use the same scheme as above: a 16-bit character count, then the
        // converted bits, with the cursor advanced by the actual bit count returned.
        if ( ModelName != null)
        {
            try
            {
                {
                    uint length = (uint)ModelName.Length;
                    BitArray bn = Util.ConvertIntToBitArray(length, 16);
                    bn.CopyTo(bit_array, cursor);
                    cursor += 16;

                    bn = Util.ConvertObjToBitArray( ModelName, ModelName_len );
                    bn.CopyTo(bit_array, cursor);
                    cursor += bn.Length;
                }

            }
            catch {}
        }
        if ( SerialNumber != null)
        {
            try
            {
                {
                    uint length = (uint)SerialNumber.Length;
                    BitArray bn = Util.ConvertIntToBitArray(length, 16);
                    bn.CopyTo(bit_array, cursor);
                    cursor += 16;

                    bn = Util.ConvertObjToBitArray( SerialNumber, SerialNumber_len );
                    bn.CopyTo(bit_array, cursor);
                    cursor += bn.Length;
                }

            }
            catch {}
        }
        if ( SoftwareVersion != null)
        {
            try
            {
                {
                    uint length = (uint)SoftwareVersion.Length;
                    BitArray bn = Util.ConvertIntToBitArray(length, 16);
                    bn.CopyTo(bit_array, cursor);
                    cursor += 16;

                    bn = Util.ConvertObjToBitArray( SoftwareVersion, SoftwareVersion_len );
                    bn.CopyTo(bit_array, cursor);
                    cursor += bn.Length;
                }

            }
            catch {}
        }
        if ( FirmwareVersion != null)
        {
            try
            {
                {
                    uint length = (uint)FirmwareVersion.Length;
                    BitArray bn = Util.ConvertIntToBitArray(length, 16);
                    bn.CopyTo(bit_array, cursor);
                    cursor += 16;

                    bn = Util.ConvertObjToBitArray( FirmwareVersion, FirmwareVersion_len );
                    bn.CopyTo(bit_array, cursor);
                    cursor += bn.Length;
                }

            }
            catch {}
        }
        if ( FPGAVersion != null)
        {
            try
            {
                {
                    uint length = (uint)FPGAVersion.Length;
                    BitArray bn = Util.ConvertIntToBitArray(length, 16);
                    bn.CopyTo(bit_array, cursor);
                    cursor += 16;

                    bn = Util.ConvertObjToBitArray( FPGAVersion, FPGAVersion_len );
                    bn.CopyTo(bit_array, cursor);
                    cursor += bn.Length;
                }

            }
            catch {}
        }
        if ( PCBAVersion != null)
        {
            try
            {
                {
                    uint length = (uint)PCBAVersion.Length;
                    BitArray bn = Util.ConvertIntToBitArray(length, 16);
                    bn.CopyTo(bit_array, cursor);
                    cursor += 16;

                    bn = Util.ConvertObjToBitArray( PCBAVersion, PCBAVersion_len );
                    bn.CopyTo(bit_array, cursor);
                    cursor += bn.Length;
                }

            }
            catch {}
        }


        // Nested parameters advance the shared cursor themselves, so each one starts where the
        // previous field ended.
        if (ImpinjHubVersions != null)
        { ImpinjHubVersions.ToBitArray(ref bit_array, ref cursor); }

        if (ImpinjArrayVersion != null)
        { ImpinjArrayVersion.ToBitArray(ref bit_array, ref cursor); }

        if (ImpinjBLEVersion != null)
        { ImpinjBLEVersion.ToBitArray(ref bit_array, ref cursor); }



        // Custom parameters are written in list order after the nested ones.
        if (Custom != null)
        {
            int count = Custom.Length;
            for (int i = 0; i < count; i++)
            {
                Custom[i].ToBitArray(ref bit_array, ref cursor);
            }
        }

        // Length in bytes is measured from cur_pos to the final cursor, and is copied into the 16
        // bits after the type field.
        if (!this.tvCoding)
        {
            int tlv_length = (cursor - cur_pos) / 8 ;
            Util.ConvertIntToBitArray((uint)tlv_length, 16).
                CopyTo(bit_array, cur_pos+16);
        }

    }

/// <summary>
/// Decodes one instance starting at cursor, where length is the bit limit of the whole buffer. It
/// returns null without consuming input when the data is TV-coded, the type differs, or the
/// vendor/subtype differs. It throws when a field would start beyond either limit.
/// </summary>
[MethodImpl( MethodImplOptions.NoInlining )]
    static public PARAM_ImpinjDetailedVersion
    FromBitArray(ref System.Collections.BitArray  bit_array,
        ref int cursor, int length)
    {
        // Nothing left to read, so there is no parameter here.
        if (cursor >= length) { return null; }

        int cur_pos = cursor;



        PARAM_ImpinjDetailedVersion dst = new PARAM_ImpinjDetailedVersion();


        // The first bit distinguishes TV from TLV; it is read without moving the cursor, so
        // returning null here leaves cursor untouched.
        dst.tvCoding = bit_array[cursor];

        if (dst.tvCoding) { // this is not TLV
            return null;
        }


        // Skips the reserved bits, then compares the 10-bit type; on mismatch the cursor is
        // restored so a caller can try another parameter type at the same spot.
        cursor += 6;
        if ((uint)Util.CalculateVal(
                ref bit_array, ref cursor, 10) != dst.TypeID)
        {
            cursor = cur_pos;
            return null;
        }

        // tlv_length is the absolute bit position where this parameter ends. For example, cur_pos
        // 100 with a declared length of 40 bytes gives 100 + 320 = 420.
        dst.length = (ushort) Util.DetermineFieldLength(ref bit_array, ref cursor);
        int tlv_length = cur_pos + dst.length * 8;

        uint _VENDOR;
        uint _SUB_TYPE;
        _VENDOR = (uint)Util.CalculateVal(
            ref bit_array, ref cursor, 32);
        _SUB_TYPE = (uint)Util.CalculateVal(
            ref bit_array, ref cursor, 32);
        // Vendor and subtype share the same TLV type with other custom parameters, so both must
        // equal the constructor's values; otherwise the cursor rewinds and null is returned.
        if (dst.VendorIdentifier != _VENDOR || dst.ParameterSubtype != _SUB_TYPE) { // this is not the same PARAM as vendor and subtype do not match
            cursor = cur_pos;
            return null;
        }

        // Checked before each of the first six string fields: a cursor past the buffer limit or
        // past this parameter's end means the declared length and the contents disagree, and
        // decoding fails with an exception.
        if ((cursor > length) || (cursor > tlv_length))
        {
            throw new  Exception(StringTable.Get(12310));
        }

        int field_size;
        object _temp_storage;

        // Each string is read as a 16-bit count followed by that many characters, mirroring the
        // encoders.
        field_size = Util.DetermineFieldLength(
            ref bit_array, ref cursor);
        Util.ConvertBitArrayToObj(
            ref bit_array, ref cursor, out _temp_storage, typeof(string),
            field_size);
        dst.ModelName = (string)_temp_storage;

        if ((cursor > length) || (cursor > tlv_length)) 
        {
            throw new  Exception(StringTable.Get(12310));
        }

        field_size = Util.DetermineFieldLength(
            ref bit_array, ref cursor);
        Util.ConvertBitArrayToObj(
            ref bit_array, ref cursor, out _temp_storage, typeof(string),
            field_size);
        dst.SerialNumber = (string)_temp_storage;

        if ((cursor > length) || (cursor > tlv_length)) 
        {
            throw new  Exception(StringTable.Get(12310));
        }

        field_size = Util.DetermineFieldLength(
            ref bit_array, ref cursor);
        Util.ConvertBitArrayToObj(
            ref bit_array, ref cursor, out _temp_storage, typeof(string),
            field_size);
        dst.SoftwareVersion = (string)_temp_storage;

        if ((cursor > length) || (cursor > tlv_length)) 
        {
            throw new  Exception(StringTable.Get(12310));
        }

        field_size = Util.DetermineFieldLength(
            ref bit_array, ref cursor);
        Util.ConvertBitArrayToObj(
            ref bit_array, ref cursor, out _temp_storage, typeof(string),
            field_size);
        dst.FirmwareVersion = (string)_temp_storage;

        if ((cursor > length) || (cursor > tlv_length)) 
        {
            throw new  Exception(StringTable.Get(12310));
        }

        field_size = Util.DetermineFieldLength(
            ref bit_array, ref cursor);
        Util.ConvertBitArrayToObj(
            ref bit_array, ref cursor, out _temp_storage, typeof(string),
            field_size);
        dst.FPGAVersion = (string)_temp_storage;

        if ((cursor > length) || (cursor > tlv_length)) 
        {
            throw new  Exception(StringTable.Get(12310));
        }

        field_size = Util.DetermineFieldLength(
            ref bit_array, ref cursor);
        Util.ConvertBitArrayToObj(
            ref bit_array, ref cursor, out _temp_storage, typeof(string),
            field_size);
        dst.PCBAVersion = (string)_temp_storage;

        // Nested parameters are tried in the fixed encode order; a call returning null leaves that
        // field null and decoding continues with the next.
        dst.ImpinjHubVersions = PARAM_ImpinjHubVersions.FromBitArray(ref bit_array, ref cursor, length);

        dst.ImpinjArrayVersion = PARAM_ImpinjArrayVersion.FromBitArray(ref bit_array, ref cursor, length);

        dst.ImpinjBLEVersion = PARAM_ImpinjBLEVersion.FromBitArray(ref bit_array, ref cursor, length);


        int cur_bit_pos;
        // Remaining bits up to tlv_length are treated as custom parameters.
        while (cursor < tlv_length)
        {
            cur_bit_pos = cursor;
            ICustom_Parameter p = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
            // A null result, or one that runs past tlv_length, rewinds and stops the loop as well.
            if (p == null || cursor > tlv_length || !dst.AddCustomParameter(p))
            {
                // Rewinding to the start of the rejected parameter leaves it unconsumed and stops
                // decoding of this parameter's custom list.
                cursor = cur_bit_pos;
                break;
            }
        }


        // The cursor is not forced to tlv_length, so after an early break it sits before any
        // unconsumed custom data.
        return dst;


    }

/// <summary>
/// Builds the text from table strings: a fixed opening, then a line for each non-null string field,
/// then the indented text of each present nested and custom parameter, and a closing string.
/// </summary>
[MethodImpl( MethodImplOptions.NoInlining )]
    public override string ToString()
    {
        string str = StringTable.Get(52612);
        str += StringTable.Get(13070);

        str += String.Format(StringTable.Get(49860),
                             StringTable.Get(49904), StringTable.Get(49920) );
        str += StringTable.Get(50036);

        str += String.Format(StringTable.Get(50156),
            StringTable.Get(49920), StringTable.Get(50224));
         str += StringTable.Get(50362);

        str += StringTable.Get(13070);



        // Null string fields are omitted from the output, while empty strings still produce their
        // line.
        if ( ModelName != null)
        {
            

            str += StringTable.Get(52674) + Util.
                    ConvertArrayTypeToString(ModelName, StringTable.Get(13942), StringTable.Get(10390))
                    + StringTable.Get(52718);
            str += StringTable.Get(13070);
        }
        if ( SerialNumber != null)
        {
            

            str += StringTable.Get(52760) + Util.
                    ConvertArrayTypeToString(SerialNumber, StringTable.Get(13942), StringTable.Get(10390))
                    + StringTable.Get(52810);
            str += StringTable.Get(13070);
        }
        if ( SoftwareVersion != null)
        {
            

            str += StringTable.Get(52858) + Util.
                    ConvertArrayTypeToString(SoftwareVersion, StringTable.Get(13942), StringTable.Get(10390))
                    + StringTable.Get(52914);
            str += StringTable.Get(13070);
        }
        if ( FirmwareVersion != null)
        {
            

            str += StringTable.Get(52968) + Util.
                    ConvertArrayTypeToString(FirmwareVersion, StringTable.Get(13942), StringTable.Get(10390))
                    + StringTable.Get(53024);
            str += StringTable.Get(13070);
        }
        if ( FPGAVersion != null)
        {
            

            str += StringTable.Get(53078) + Util.
                    ConvertArrayTypeToString(FPGAVersion, StringTable.Get(13942), StringTable.Get(10390))
                    + StringTable.Get(53126);
            str += StringTable.Get(13070);
        }
        if ( PCBAVersion != null)
        {
            

            str += StringTable.Get(53172) + Util.
                    ConvertArrayTypeToString(PCBAVersion, StringTable.Get(13942), StringTable.Get(10390))
                    + StringTable.Get(53220);
            str += StringTable.Get(13070);
        }

        // Nested parameters are indented so their own multi-line output sits under this parameter.
        if (ImpinjHubVersions != null)
        {
            str += Util.Indent(ImpinjHubVersions.ToString());
        }

        if (ImpinjArrayVersion != null)
        {
            str += Util.Indent(ImpinjArrayVersion.ToString());
        }

        if (ImpinjBLEVersion != null)
        {
            str += Util.Indent(ImpinjBLEVersion.ToString());
        }


        if (Custom != null)
        {
            int count = Custom.Length;
            for (int i = 0; i < count; i++)
            {
                str += Util.Indent(Custom[i].ToString());
            }
        }


        str += StringTable.Get(53266);
        str += StringTable.Get(13070);
        return str;
    }

/// <summary>
/// Builds an instance from an XML element. node and its OwnerDocument must be non-null, since the
/// namespace manager is created from the document's name table.
/// </summary>
[MethodImpl( MethodImplOptions.NoInlining )]
static public PARAM_ImpinjDetailedVersion FromXmlNode
        (XmlNode node)
{
    ArrayList imported_nodes_list = new ArrayList();
    string val_str;


    // Prefixes are registered here so the child lookups below can resolve qualified element names
    // through ns.
    XmlNamespaceManager ns = new XmlNamespaceManager(node.OwnerDocument.NameTable);
    ns.AddNamespace(StringTable.Get(11384), StringTable.Get(11384));
    ns.AddNamespace(StringTable.Get(13212), StringTable.Get(11384));
    ns.AddNamespace(StringTable.Get(49904), StringTable.Get(49920));

    PARAM_ImpinjDetailedVersion dst = new PARAM_ImpinjDetailedVersion();



    // Each string field is read from its own child value and parsed with the same separators
    // ToString uses.
    val_str = XmlUtil.GetNodeValue(node, StringTable.Get(14282));
    dst.ModelName = (string)Util.
        ParseArrayTypeFromString(val_str, StringTable.Get(13942), StringTable.Get(10390));

    val_str = XmlUtil.GetNodeValue(node, StringTable.Get(53332));
    dst.SerialNumber = (string)Util.
        ParseArrayTypeFromString(val_str, StringTable.Get(13942), StringTable.Get(10390));

    val_str = XmlUtil.GetNodeValue(node, StringTable.Get(53360));
    dst.SoftwareVersion = (string)Util.
        ParseArrayTypeFromString(val_str, StringTable.Get(13942), StringTable.Get(10390));

    val_str = XmlUtil.GetNodeValue(node, StringTable.Get(53394));
    dst.FirmwareVersion = (string)Util.
        ParseArrayTypeFromString(val_str, StringTable.Get(13942), StringTable.Get(10390));

    val_str = XmlUtil.GetNodeValue(node, StringTable.Get(53428));
    dst.FPGAVersion = (string)Util.
        ParseArrayTypeFromString(val_str, StringTable.Get(13942), StringTable.Get(10390));

    val_str = XmlUtil.GetNodeValue(node, StringTable.Get(53454));
    dst.PCBAVersion = (string)Util.
        ParseArrayTypeFromString(val_str, StringTable.Get(13942), StringTable.Get(10390));



    // Only the first matching child of each nested type is used; any further matches are ignored.
    XmlNodeList nl_ImpinjHubVersions
                = XmlUtil.GetXmlNodes(node, StringTable.Get(53480), ns);
    if (nl_ImpinjHubVersions.Count > 0)
    { dst.ImpinjHubVersions
        = PARAM_ImpinjHubVersions.FromXmlNode(nl_ImpinjHubVersions[0]); }

    XmlNodeList nl_ImpinjArrayVersion
                = XmlUtil.GetXmlNodes(node, StringTable.Get(52572), ns);
    if (nl_ImpinjArrayVersion.Count > 0)
    { dst.ImpinjArrayVersion
        = PARAM_ImpinjArrayVersion.FromXmlNode(nl_ImpinjArrayVersion[0]); }

    XmlNodeList nl_ImpinjBLEVersion
                = XmlUtil.GetXmlNodes(node, StringTable.Get(53518), ns);
    if (nl_ImpinjBLEVersion.Count > 0)
    { dst.ImpinjBLEVersion
        = PARAM_ImpinjBLEVersion.FromXmlNode(nl_ImpinjBLEVersion[0]); }


    // Lists the names of the three nested parameter children so GetXmlNodeCustomChildren can
    // exclude them when collecting custom children.
    string[] ChildFilterString = 
    {
          StringTable.Get(53480) ,StringTable.Get(52572) ,StringTable.Get(53518)
    };

    ArrayList custom_child_list
        = XmlUtil.GetXmlNodeCustomChildren(node, ChildFilterString, ns);

    if (custom_child_list != null)
    {
        for (int i = 0; i < custom_child_list.Count; i++)
        {
            // Guards against the same node being decoded and added twice if it appears more than
            // once in the list.
            if (imported_nodes_list.Contains(custom_child_list[i]))
            { continue; }

            ICustom_Parameter p = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)custom_child_list[i]);

            // A node that fails to decode, or that AddCustomParameter refuses, is skipped without
            // stopping the loop, unlike the binary decoder which stops at the first refusal.
            if (p != null && dst.AddCustomParameter(p))
            {
                imported_nodes_list.Add(custom_child_list[i]);
            }
        }
    }


    // Fields with no matching child keep the constructor defaults, and nested parameters without a
    // matching child stay null.
    return dst;
}

} // end class
} // end namespace
