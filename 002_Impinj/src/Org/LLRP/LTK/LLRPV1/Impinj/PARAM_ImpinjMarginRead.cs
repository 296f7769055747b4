/*
 * Holds one custom LLRP parameter with an op spec ID, access password, two-bit memory bank, bit
 * pointer, bit length, a mask of 16-bit words and any nested custom parameters, and converts it
 * between object, binary and XML forms. Two encoders write the same layout: AppendToBitArray
 * appends to a growing bit array, and ToBitArray writes into a caller-sized Boolean array at a
 * shared cursor. Both reserve the 16-bit length field in the header, write the body, then go back
 * and fill in the byte length. FromBitArray reads that layout back, rewinding the cursor and
 * returning null when the type, vendor or subtype does not match, so a caller can try other
 * decoders. Nested parameters pass through AddCustomParameter, which decides which kinds this
 * parameter accepts.
 */
using System;
using System.Collections;
using System.Xml;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
    public class PARAM_ImpinjMarginRead
        : PARAM_Custom
        , IAccessCommandOpSpec_Custom_Param
        , ICustom_Parameter, DataType.IParameter
    {
        /// <summary>
        /// Exposes the inherited vendor identifier and subtype that the constructor sets and
        /// FromBitArray checks.
        /// </summary>
        public uint VENDOR_ID { get { return VendorIdentifier; } }
        public uint SUB_TYPE { get { return ParameterSubtype; } }

        /* ALL MY VARIABLE */
#pragma warning disable
        public UInt16 OpSpecID;
        short OpSpecID_len;
        public UInt32 AccessPassword;
        short AccessPassword_len;
        /// <summary>
        /// Memory bank selector, encoded in two bits and followed by six padding bits in the binary
        /// form.
        /// </summary>
        public DataType.TwoBits MB;
        short MB_len;
        public UInt16 BitPointer;
        short BitPointer_len;
        public Byte BitLength;
        short BitLength_len;
        /// <summary>
        /// Mask words, encoded as a 16-bit element count followed by the elements, and written as a
        /// hex string in XML and ToString.
        /// </summary>
        public DataType.UInt16Array Mask;
        short Mask_len;
        /// <summary>
        /// Readonly only fixes the list reference. Entries are still added, normally through
        /// AddCustomParameter.
        /// </summary>
        public readonly DataType.CustomParameterArrayList Custom;
#pragma warning restore

        /*
        * Constructor of PARAM_ImpinjMarginRead
        *   Initializes all the data to the default values
        */
        public PARAM_ImpinjMarginRead()
            : base()
        {
            MB = new DataType.TwoBits(0);
            Mask = new DataType.UInt16Array();
            Custom = new DataType.CustomParameterArrayList();
            // FromBitArray compares the decoded vendor and subtype against these two values to
            // recognize this parameter.
            VendorIdentifier = 25882;
            ParameterSubtype = 1578;
        }

        /*
         * AddCustomParameter
         *   return false if the specified subparameter does not
         *       comply with the definition on the specification
         *   else return true, and add the param use the param name
         */
        public bool AddCustomParameter(ICustom_Parameter param)
        {
            // Accepts any parameter that carries the marker interface for extensions of this
            // parameter.
            if (param is IImpinjMarginRead_Custom_Param)
            {
                Custom.Add(param);
                return (true);
            }

            // Exact type comparison, so a subclass of PARAM_Custom that lacks the marker interface
            // is rejected here.
            if (param.GetType() == typeof(PARAM_Custom))
            {
                Custom.Add(param);
                return (true);
            }

            // A false result makes FromBitArray rewind and stop, and makes FromXmlNode skip the
            // node.
            return (false);
        }

        /*
         * AppendToBitArray
         *   Convert the data in this class into BitArray Type
         */
        public override void AppendToBitArray(DataType.AutoGrowingBitArray bArr)
        {

            // Start position of this parameter, used at the end to work out its byte length and
            // where the length field sits.
            int length_cursor = bArr.Length;
            int len;

            // the length field is 6 bits from MSB
            if (tvCoding)
            {
                // extension point - E
                int pos = bArr.Length;
                // TV form: one set extension bit followed by a 7-bit type, with no length field.
                bArr.Length += 1;
                bArr[pos] = true;

                //additional the type filed
                DataType.Util.AppendIntToBitArray(typeID, 7, bArr);

            }
            else
            {
                // TLV form: six reserved bits, left false by growing the array, then the 10-bit
                // type, then 16 bits reserved for the length that is filled in at the end.
                bArr.Length += 6;
                DataType.Util.AppendIntToBitArray(typeID, 10, bArr);

                // the length of this optional param
                bArr.Length += 16;
            }
            // Vendor identifier and subtype take 32 bits each, right after the header.
            DataType.Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);
            DataType.Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);

            if (!OpSpecID.Equals(null))
            {
                try
                {
                    DataType.Util.AppendObjToBitArray(OpSpecID, OpSpecID_len, bArr);
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (!AccessPassword.Equals(null))
            {
                try
                {
                    DataType.Util.AppendObjToBitArray(AccessPassword, AccessPassword_len, bArr);
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (MB != null)
            {
                try
                {
                    DataType.Util.AppendObjToBitArray(MB, MB_len, bArr);
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }

            // placeholder for padding 6'b0
            bArr.Length += 6;
            if (!BitPointer.Equals(null))
            {
                try
                {
                    DataType.Util.AppendObjToBitArray(BitPointer, BitPointer_len, bArr);
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (!BitLength.Equals(null))
            {
                try
                {
                    DataType.Util.AppendObjToBitArray(BitLength, BitLength_len, bArr);
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (Mask != null)
            {
                try
                {
                    // The element count comes before the words. For example, a three-word mask
                    // writes the value 3 in 16 bits, then the three words.
                    DataType.Util.AppendIntToBitArray(Convert.ToUInt32(Mask.Count), 16, bArr);

                    DataType.Util.AppendObjToBitArray(Mask, Mask_len, bArr);
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (Custom != null)
            {
                len = Custom.Length;
                for (int i = 0; i < len; ++i)
                {
                    // Each nested parameter appends its own complete encoding, so its bytes count
                    // toward this parameter's length.
                    Custom[i].AppendToBitArray(bArr);
                }
            }

            if (tvCoding == false)
            {
                // Byte length is the number of bits since the start divided by 8. With the field
                // widths FromBitArray reads and a two-word mask, the total is 32 + 64 + 16 + 32 +
                // 2 + 6 + 16 + 8 + 16 + 32 = 224 bits, which gives 28.
                BitArray length_bits = DataType.Util.ConvertIntToBitArray(Convert.ToUInt32(bArr.Length - length_cursor) / 8, 16);
                for (int index = 0; index < length_bits.Length; ++index)
                {
                    // The length field starts 16 bits in, after the six reserved bits and the
                    // 10-bit type.
                    bArr[length_cursor + 16 + index] = length_bits[index];
                }
            }
        }

        /*
         * ToBitArray
         *   Another method to convert data to byte array
         */
        public override void ToBitArray(ref Boolean[] bit_array, ref int cursor)
        {
            var len = 0;
            // Start position, kept so the length can be written back after the body.
            int paddle_cursor = cursor;

            if (tvCoding)
            {
                // The array must already be large enough. Bits that the cursor skips are never
                // written, so they keep whatever values the caller left there.
                bit_array[cursor] = true; // extension bit - E
                cursor += 1;
                DataType.Util.ConvertIntToBitArray(typeID, 7).CopyTo(bit_array, cursor);
                cursor += 7;
            }
            else
            {
                // Skips the six reserved bits before the type, then skips the 16-bit length slot,
                // which is filled at the end.
                cursor += 6;
                DataType.Util.ConvertIntToBitArray(typeID, 10).CopyTo(bit_array, cursor);
                cursor += 10;

                // the length of this optional param
                cursor += 16;
            }
            DataType.Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            DataType.Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            if (!OpSpecID.Equals(null))
            {
                try
                {
                    BitArray bits = DataType.Util.ConvertObjToBitArray(OpSpecID, OpSpecID_len);
                    bits.CopyTo(bit_array, cursor);
                    cursor += bits.Length;
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (!AccessPassword.Equals(null))
            {
                try
                {
                    BitArray bits = DataType.Util.ConvertObjToBitArray(AccessPassword, AccessPassword_len);
                    bits.CopyTo(bit_array, cursor);
                    cursor += bits.Length;
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (MB != null)
            {
                try
                {
                    BitArray bits = DataType.Util.ConvertObjToBitArray(MB, MB_len);
                    bits.CopyTo(bit_array, cursor);
                    cursor += bits.Length;
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }

            // placeholder for padding 6'b0
            cursor += 6;
            if (!BitPointer.Equals(null))
            {
                try
                {
                    BitArray bits = DataType.Util.ConvertObjToBitArray(BitPointer, BitPointer_len);
                    bits.CopyTo(bit_array, cursor);
                    cursor += bits.Length;
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (!BitLength.Equals(null))
            {
                try
                {
                    BitArray bits = DataType.Util.ConvertObjToBitArray(BitLength, BitLength_len);
                    bits.CopyTo(bit_array, cursor);
                    cursor += bits.Length;
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (Mask != null)
            {
                try
                {
                    // Writes the count as a fixed 16 bits, then the mask words, in the same order
                    // AppendToBitArray uses.
                    BitArray bits = DataType.Util.ConvertIntToBitArray(Convert.ToUInt32(Mask.Count), 16);
                    bits.CopyTo(bit_array, cursor);
                    cursor += 16;
                    bits = DataType.Util.ConvertObjToBitArray(Mask, Mask_len);
                    bits.CopyTo(bit_array, cursor);
                    cursor += bits.Length;
                }
                catch (Exception)
                {
                    //pass;
                }
                finally
                {
                    //pass
                }
            }
            if (Custom != null)
            {
                len = Custom.Length;
                for (int i = 0; i < len; ++i)
                {
                    // Nested parameters write at the shared cursor and advance it, which places
                    // them inside this parameter's length.
                    Custom[i].ToBitArray(ref bit_array, ref cursor);
                }
            }

            if (tvCoding == false)
            {
                // Writes the byte length (bits since start divided by 8) into the slot 16 bits
                // after the start.
                DataType.Util.ConvertIntToBitArray(Convert.ToUInt32(cursor - paddle_cursor) / 8, 16).CopyTo(bit_array, paddle_cursor + 16);
            }
        }

        /* FromBitArray
         *   Call this function to convert data of byte array type
         *   to PARAM_ImpinjMarginRead
         */
        public static PARAM_ImpinjMarginRead FromBitArray(ref System.Collections.BitArray bit_array,
        ref int cursor, int length)
        {
#pragma warning disable
            // Returns null when no bits are left to read.
            if (cursor >= length)
            {
                return null;
            }

            var field_length = 0;
            var old_cursor = cursor;
            Object val;

            var param = new PARAM_ImpinjMarginRead();

            // The first bit flags the TV form. This parameter is decoded only from TLV, so a set
            // bit returns null before the cursor moves.
            param.tvCoding = bit_array[cursor];
            if (param.tvCoding)
            {
                return null;
            }
            // Skips the six reserved bits, including the flag bit just inspected, to reach the
            // 10-bit type.
            cursor += 6;
            // A different type means some other parameter. The cursor is restored so the caller
            // can try another decoder.
            if (((UInt32)DataType.Util.CalculateVal(ref bit_array, ref cursor, 10)) != (UInt32)param.TypeID)
            {
                cursor = old_cursor;
                return null;
            }

            // Reads the byte length that the encoders fill in after writing the body.
            param.length = (UInt16)DataType.Util.DetermineFieldLength(ref bit_array, ref cursor);

            // Bit position where this parameter ends. For example, a length of 28 that starts at
            // bit 0 ends at bit 224.
            var en_pos = old_cursor + param.length * 8;
            var vendor_id = (UInt32)DataType.Util.CalculateVal(ref bit_array, ref cursor, 32);
            var sub_type = (UInt32)DataType.Util.CalculateVal(ref bit_array, ref cursor, 32);
            // Matching type alone is not enough for a custom parameter. The vendor and subtype
            // must also match, or the cursor is rewound.
            if (param.VendorIdentifier != vendor_id || param.ParameterSubtype != sub_type)
            {
                cursor = old_cursor;
                return null;
            }
            // Once the parameter is recognized, reading past the array or past en_pos throws
            // instead of returning null.
            if (cursor > length || cursor > en_pos) throw new Exception("bit_array out of range.");
            field_length = 16;
            DataType.Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt16), field_length);
            param.OpSpecID = (UInt16)val;
            if (cursor > length || cursor > en_pos) throw new Exception("bit_array out of range.");
            field_length = 32;
            DataType.Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt32), field_length);
            param.AccessPassword = (UInt32)val;
            if (cursor > length || cursor > en_pos) throw new Exception("bit_array out of range.");
            field_length = 2;
            DataType.Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(DataType.TwoBits), field_length);
            param.MB = (DataType.TwoBits)val;
            // Skips the six padding bits after the memory bank, matching the placeholder in both
            // encoders.
            cursor += 6;
            if (cursor > length || cursor > en_pos) throw new Exception("bit_array out of range.");
            field_length = 16;
            DataType.Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt16), field_length);
            param.BitPointer = (UInt16)val;
            if (cursor > length || cursor > en_pos) throw new Exception("bit_array out of range.");
            field_length = 8;
            DataType.Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(Byte), field_length);
            param.BitLength = (Byte)val;
            if (cursor > length || cursor > en_pos) throw new Exception("bit_array out of range.");
            // Reads the element count prefix that comes before the mask words.
            field_length = DataType.Util.DetermineFieldLength(ref bit_array, ref cursor);
            DataType.Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(DataType.UInt16Array), field_length);
            param.Mask = (DataType.UInt16Array)val;

            // Any bits left before en_pos are taken to be nested custom parameters.
            while (cursor < en_pos)
            {
                var pos = cursor;
                var par = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
                // An extension this parameter refuses, cannot decode or that runs past en_pos
                // rewinds the cursor and stops the loop, leaving those bits for the caller.
                if (par == null || cursor > en_pos || !param.AddCustomParameter(par))
                {
                    cursor = pos;
                    break;
                }
            }
            // The cursor ends after the last accepted extension, which is not necessarily at
            // en_pos.
            return param;
        }

        /*
         * ToString function
         *   return the data in this class into a string
         */
        public override String ToString()
        {
            int len;
            // Builds a multi-line text dump with each field on its own line, separated by blank
            // lines.
            String s = "PARAM_ImpinjMarginRead: (\n";
            string fmt = "   ({0}:{1}";
            string rfmt = "   {0}:{1}";
            s += "\n";
            s += string.Format(fmt, "impinj", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
            s += ")";
            s = s + string.Format(rfmt, "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0", "ImpinjMarginRead") + "\n";
            s += "\n";
            if (!OpSpecID.Equals(null))
            {
                s += (string.Format(rfmt, "OpSpecID", DataType.Util.ConvertValueTypeToString(OpSpecID, "U16", "")) + "\n");
            }
            s += "\n";
            if (!AccessPassword.Equals(null))
            {
                s += (string.Format(rfmt, "AccessPassword", DataType.Util.ConvertValueTypeToString(AccessPassword, "U32", "")) + "\n");
            }
            s += "\n";
            if ((MB != null))
            {
                s += (string.Format(rfmt, "MB", MB.ToString()) + "\n");
                s += "\n";
            }
            if (!BitPointer.Equals(null))
            {
                s += (string.Format(rfmt, "BitPointer", DataType.Util.ConvertValueTypeToString(BitPointer, "U16", "")) + "\n");
            }
            s += "\n";
            if (!BitLength.Equals(null))
            {
                s += (string.Format(rfmt, "BitLength", DataType.Util.ConvertValueTypeToString(BitLength, "U8", "")) + "\n");
            }
            s += "\n";
            if ((Mask != null))
            {
                s += (string.Format(rfmt, "Mask", DataType.Util.ConvertArrayTypeToString(Mask, "UINT", "HEXSTRING")) + "\n");
                s += "\n";
            }
            if ((Custom != null))
            {
                len = Custom.Length;
                for (int i = 0; i < len; ++i)
                {

                    // Nested parameters render themselves, and their text is indented under this
                    // one.
                    s += DataType.Util.Indent(Custom[i].ToString());
                }
            }
            s += ")\n";

            s += "\n";
            return s;
        }
        /*
         * FromXmlNode function
         *   Call this function to convert data of xmlNode type
         *   to PARAM_ImpinjMarginRead
         */
        public static PARAM_ImpinjMarginRead
        FromXmlNode(XmlNode node)
        {
            ArrayList usedElements = new ArrayList();
            String val;
            XmlNamespaceManager manager =
                        new XmlNamespaceManager(node.OwnerDocument.NameTable);
            // The default, ltkxml and impinj prefixes are all bound to the same core LLRP
            // namespace.
            manager.AddNamespace("", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
            manager.AddNamespace("ltkxml", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
            manager.AddNamespace("impinj", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
            PARAM_ImpinjMarginRead param = new PARAM_ImpinjMarginRead();
            // Each field is read from the child element with the same name and parsed with the
            // matching type code. Mask is parsed from a hex string.
            val = DataType.XmlUtil.GetNodeValue(node, "OpSpecID");
            param.OpSpecID = (UInt16)DataType.Util.ParseValueTypeFromString(val, "U16", "");
            val = DataType.XmlUtil.GetNodeValue(node, "AccessPassword");
            param.AccessPassword = (UInt32)DataType.Util.ParseValueTypeFromString(val, "U32", "");
            val = DataType.XmlUtil.GetNodeValue(node, "MB");
            param.MB = (DataType.TwoBits.FromString(val));
            val = DataType.XmlUtil.GetNodeValue(node, "BitPointer");
            param.BitPointer = (UInt16)DataType.Util.ParseValueTypeFromString(val, "U16", "");
            val = DataType.XmlUtil.GetNodeValue(node, "BitLength");
            param.BitLength = (Byte)DataType.Util.ParseValueTypeFromString(val, "U8", "");
            val = DataType.XmlUtil.GetNodeValue(node, "Mask");
            param.Mask = (DataType.UInt16Array)DataType.Util.ParseArrayTypeFromString(val, "UINT", "HEXSTRING");
            // An empty list of handled names is passed on when the custom child nodes are
            // collected.
            String[] handledElements = new String[0];

            ArrayList custom_nodes = DataType.XmlUtil.GetXmlNodeCustomChildren(node, handledElements, manager);
            if (custom_nodes != null)
            {
                for (int i = 0; i < custom_nodes.Count; ++i)
                {
                    // usedElements stops the same node from being added twice.
                    if (!usedElements.Contains(custom_nodes[i]))
                    {
                        ICustom_Parameter par = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)custom_nodes[i]);
                        // Nodes that fail to decode or that AddCustomParameter refuses are
                        // skipped. Unlike the binary decoder, this loop carries on with the
                        // remaining nodes.
                        if (par != null && param.AddCustomParameter(par))
                        {
                            usedElements.Add(custom_nodes[i]);
                        }
                    }
                }
            }
            return param;
        }
    }

}
