using System;
using System.Xml;
using System.Collections;
using Org.LLRP.LTK.LLRPV1.DataType;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
    /// <summary>
    /// Result parameter carrying a tag's privacy configuration. It is a custom parameter, so every
    /// encoding is the common custom header (type, length, VendorIdentifier, ParameterSubtype)
    /// followed by the fixed fields, 32 reserved bits and any nested custom parameters.
    /// </summary>
    public class PARAM_ImpinjGetQTConfigOpSpecResult : PARAM_Custom, IAccessCommandOpSpecResult_Custom_Param
    {
        public uint VENDOR_ID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return VendorIdentifier;
            }
        }

        public uint SUB_TYPE
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ParameterSubtype;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PARAM_ImpinjGetQTConfigOpSpecResult()
        {
            // Result size in bits
            Result_length = 8;

            // Op Spec Id size in bits
            QtOpSpecId_length = 16;

            // Data Profile size in bits
            DataProfile_length = 8;

            // Access Range size in bits
            AccessRange_length = 8;

            // param member initializations
            Custom = new CustomParameterArrayList();
            // FromBitArray rejects any input whose vendor id or subtype differs from these two
            // values, so changing them changes which parameters this class will decode.
            VendorIdentifier = 25882;
            ParameterSubtype = 49;
        }

        // Member Definitions
        public ENUM_ImpinjGetQTConfigResultType Result;
        private short Result_length;

        public UInt16 OpSpecID;
        private short QtOpSpecId_length;

        public ENUM_ImpinjQTDataProfile DataProfile;
        private short DataProfile_length;

        public ENUM_ImpinjQTAccessRange AccessRange;
        private short AccessRange_length;

        /// <summary>
        /// Readonly and set in the constructor, so the null checks on Custom in the encoders never
        /// skip the loop for instances built here.
        /// </summary>
        public readonly CustomParameterArrayList Custom;

        /// adds a parameter to Custom as long as it is an IImpinjGetQTConfigOpSpecResult_Custom_Param or a generic custom parameter
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddCustomParameter(ICustom_Parameter param)
        {
            // Only parameters declared for this result, or a plain PARAM_Custom, are accepted. The
            // PARAM_Custom check is an exact type match, so subclasses of PARAM_Custom are refused
            // unless they implement the interface.
            if (param is IImpinjGetQTConfigOpSpecResult_Custom_Param)
            { // parameter allowed inside this result
                Custom.Add(param);
                return true;
            }
            else if (param.GetType() == typeof(PARAM_Custom))
            {  // generic custom parameter
                Custom.Add(param);
                return true;
            }

            // Returning false tells FromBitArray to stop consuming nested parameters and rewind to
            // the start of the refused one.
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AppendToBitArray(AutoGrowingBitArray bArr)
        {
            int i;
            // remember param start for later length calc.
            int paramLengthGlobalStart = bArr.Length;

            #region HEADER

            // append header common to all parameters
            if (tvCoding)
            { // TV Coding
                int originalLength = bArr.Length;
                bArr.Length = bArr.Length + 1;
                bArr[originalLength] = true;
                Util.AppendIntToBitArray(typeID, 7, bArr);
            }
            else
            { // TLV Coding
                // The 6 bits before the 10-bit type id are left as added. Together they fill the
                // first 16 bits, so the length field always starts at paramLengthGlobalStart + 16.
                bArr.Length = bArr.Length + 6;

                Util.AppendIntToBitArray(typeID, 10, bArr);
                // A placeholder, because the length is only known after the nested custom
                // parameters are written. The LENGTH region overwrites exactly these 16 bits.
                bArr.Length = bArr.Length + 16; // append 2 bytes of zeros to hold length for later
            }

            // Put in VendorIdentifier  for proprietary types 
            Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);

            // Put in ParameterSubType for proprietary types
            Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);
            #endregion

            {
                // Result
                try
                {
                    // An exception in any field conversion is swallowed and that field contributes
                    // no bits, so the following fields start earlier than the decoder expects.
                    Util.AppendObjToBitArray(Result, Result_length, bArr);
                }
                catch
                {
                }

                // Qt Op Spec Id
                try
                {
                    Util.AppendObjToBitArray(OpSpecID, QtOpSpecId_length, bArr);
                }
                catch
                {
                }

                // Data Profile
                try
                {
                    Util.AppendObjToBitArray(DataProfile, DataProfile_length, bArr);
                }
                catch
                {
                }

                // Access Range
                try
                {
                    Util.AppendObjToBitArray(AccessRange, AccessRange_length, bArr);
                }
                catch
                {
                }


                // Add in four bytes of reserved bits
                bArr.Length = bArr.Length + 32;

                // Any number of custom parameters
                if (Custom != null)
                {
                    for (i = 0; i < Custom.Length; i++)
                    {
                        Custom[i].AppendToBitArray(bArr);
                    }
                }
            }

            #region LENGTH

            // only do this for TLV messages
            if (!tvCoding)
            {
                // The length covers the whole parameter, header and nested parameters included, in
                // bytes. For example, the header alone is 6+10+16+32+32 = 96 bits, which is 12
                // bytes. The division truncates, so the total must be a whole number of bytes.
                int paramLength = bArr.Length - paramLengthGlobalStart;
                // convert the length to 2 bytes = 16 bits and update the length
                BitArray lengthBitArray = Util.ConvertIntToBitArray((uint)paramLength / 8, 16);
                for (int k = 0; k < lengthBitArray.Length; k++)
                {
                    // The written bits are overwritten in place, so bArr must not be shortened
                    // between writing the header and this point.
                    bArr[paramLengthGlobalStart + 16 + k] = lengthBitArray[k];
                }
            }
            #endregion
        }

        /// <summary>
        /// Same layout as AppendToBitArray, but it writes into a caller-sized array. bit_array must
        /// already be long enough, and cursor is left just past the parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            int i;
            // remember param start for later length calc.
            int paramLengthGlobalStart = cursor;

            #region HEADER

            // append header common to all parameters
            if (tvCoding)
            { // TV Coding
                bit_array[cursor] = true;
                cursor++;
                Util.ConvertIntToBitArray(typeID, 7).CopyTo(bit_array, cursor);
                cursor = cursor + 7;
            }
            else
            { // TLV Coding
                // Skipped bits, including the length placeholder and the reserved bytes, keep
                // whatever bit_array already held. Only the length is patched afterwards.
                cursor = cursor + 6;

                Util.ConvertIntToBitArray(typeID, 10).CopyTo(bit_array, cursor);
                cursor = cursor + 10;
                cursor = cursor + 16; // append 2 bytes of zeros to hold length for later
            }

            // Put in VendorIdentifier  for proprietary types 
            {
                Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
                cursor = cursor + 32;
            }

            // Put in ParameterSubType for proprietary types
            {
                Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
                cursor = cursor + 32;
            }
            #endregion
            {
                // Result
                try
                {
                    BitArray lcl = Util.ConvertObjToBitArray(Result, Result_length);
                    lcl.CopyTo(bit_array, cursor);
                    cursor = cursor + lcl.Length;
                }
                catch
                {
                }

                // Qt Op Spec Id
                try
                {
                    BitArray lcl = Util.ConvertObjToBitArray(OpSpecID, QtOpSpecId_length);
                    lcl.CopyTo(bit_array, cursor);
                    cursor = cursor + lcl.Length;
                }
                catch
                {
                }

                // Data Profile
                try
                {
                    BitArray lcl = Util.ConvertObjToBitArray(DataProfile, DataProfile_length);
                    lcl.CopyTo(bit_array, cursor);
                    cursor = cursor + lcl.Length;
                }
                catch
                {
                }

                // Access Range
                try
                {
                    BitArray lcl = Util.ConvertObjToBitArray(AccessRange, AccessRange_length);
                    lcl.CopyTo(bit_array, cursor);
                    cursor = cursor + lcl.Length;
                }
                catch
                {
                }


                // Add in four bytes of reserved bits
                cursor = cursor + 32;


                // Any number of custom parameters
                if (Custom != null)
                {
                    for (i = 0; i < Custom.Length; i++)
                    {
                        Custom[i].ToBitArray(ref bit_array, ref cursor);
                    }
                }
            }

            #region LENGTH

            // only do this for TLV messages
            if (!tvCoding)
            {
                int paramLength = cursor - paramLengthGlobalStart;
                // convert the length to 2 bytes = 16 bits and update the length
                BitArray lengthBitArray = Util.ConvertIntToBitArray((uint)paramLength / 8, 16);
                // Patches the placeholder 16 bits after the start, matching the header layout
                // above.
                lengthBitArray.CopyTo(bit_array, paramLengthGlobalStart + 16);
            }
            #endregion
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PARAM_ImpinjGetQTConfigOpSpecResult FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
            #region HEADER
            // A cursor at or past the end means nothing is left to decode. Null here lets the
            // caller treat this optional parameter as absent.
            if (cursor >= length) // no param to decode
            {
                return null;
            }

            int val_len; // var for converting fixed length value type
            int par_cursor = cursor;
            object containerObj;
            PARAM_ImpinjGetQTConfigOpSpecResult tmp = new PARAM_ImpinjGetQTConfigOpSpecResult();

            // determine if param is tv encoded
            tmp.tvCoding = bit_array[cursor];
            // Only TLV encoding is decoded. A TV-coded parameter returns null without rewinding,
            // so the cursor has moved past nothing.
            if (tmp.tvCoding)
            {
                // tv encoded objects are not decoded
                return null;
            }

            // skip the reserved bits
            cursor = cursor + 6;

            // Next bits MUST be of expected type
            if (((long)Util.CalculateVal(ref bit_array, ref cursor, 10)) != tmp.TypeID)
            {  // Wrong type go back to before the type was read
                // Rewinding lets the caller try another parameter type at the same position.
                cursor = par_cursor;
                return null;
            }

            // The length is in bytes and counts from par_cursor, the start of the header. For
            // example, a length of 21 gives par_length = par_cursor + 168 bits.
            tmp.length = (UInt16)Util.DetermineFieldLength(ref bit_array, ref cursor);
            // save the param length for later use
            int par_length = par_cursor + (tmp.length << 3);

            // test vendor id of this extension
            uint vend_id_recv = (uint)Util.CalculateVal(ref bit_array, ref cursor, 32);
            // test sub type of this extension
            uint subtype_recv = (uint)Util.CalculateVal(ref bit_array, ref cursor, 32);
            if (tmp.VendorIdentifier != vend_id_recv || tmp.ParameterSubtype != subtype_recv)
            {
                // Another vendor's or subtype's custom parameter shares the same type id, so a
                // mismatch is not an error. The caller gets null and the cursor is rewound.
                cursor = par_cursor;
                return null;
            }

            #endregion
            #region FIELD_DECODE
            //check if the cursor already reached the given parameter length
            if (cursor > length || cursor > par_length)
            {
                // Each check runs before its field is read, so a field that overruns the last
                // boundary is caught only by the next check, or not at all for the last field.
                throw new Exception("unexpected end of message while decoding field Result_length");
            }

            // Extract the Result from the given bit_array - returned as an object
            val_len = 8;
            // The 8-bit enum values are read as uint and then cast. Values not defined in the enum
            // are kept as raw numbers rather than rejected.
            Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out containerObj, typeof(uint), val_len);
            tmp.Result = (ENUM_ImpinjGetQTConfigResultType)(uint)containerObj;

            //check if the cursor already reached the given parameter length
            if (cursor > length || cursor > par_length)
            {
                throw new Exception("unexpected end of message while decoding field QtOpSpecId_length");
            }

            // Extract the OpSpecID from the given bit_array - returned as an object
            val_len = 16;
            Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out containerObj, typeof(UInt16), val_len);
            tmp.OpSpecID = (UInt16)containerObj;

            //check if the cursor already reached the given parameter length
            if (cursor > length || cursor > par_length)
            {
                throw new Exception("unexpected end of message while decoding field DataProfile_length");
            }

            // Extract the DataProfile from the given bit_array - returned as an object
            val_len = 8;
            Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out containerObj, typeof(uint), val_len);
            tmp.DataProfile = (ENUM_ImpinjQTDataProfile)(uint)containerObj;

            //check if the cursor already reached the given parameter length
            if (cursor > length || cursor > par_length)
            {
                throw new Exception("unexpected end of message while decoding field AccessRange_length");
            }

            // Extract the AccessRange from the given bit_array - returned as an object
            val_len = 8;
            Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out containerObj, typeof(uint), val_len);
            tmp.AccessRange = (ENUM_ImpinjQTAccessRange)(uint)containerObj;


            // skip the four reserved bytes
            cursor = cursor + 32;
            #endregion
            // Decode remaining optional items incrementing cursor as needed
            while (cursor < par_length)
            {
                int fixCursor = cursor;
                ICustom_Parameter rec_param;
                rec_param = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
                // decode single entry and add it to the list
                if (rec_param != null)
                {
                    // A nested parameter that runs past this parameter's end is dropped without
                    // being added, and the cursor goes back to its start.
                    if (cursor <= par_length)
                    {
                        if (!tmp.AddCustomParameter(rec_param))
                        {
                            // A refused parameter is left for the caller to decode, and any
                            // remaining bytes of this parameter are not consumed here.
                            cursor = fixCursor;
                            break;
                        }
                    }
                    else
                    {
                        cursor = fixCursor;
                        break;
                    }
                }
                else
                {
                    cursor = fixCursor;
                    break;
                }


            }

            return tmp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            int i;
            string outStr = "PARAM_ImpinjGetQTConfigOpSpecResult";
            outStr = outStr + lineSep;
            // The output format is fixed text, with each field tagged by its width in bits. Nested
            // parameters are indented between the header line and the closing "/PARAM_..." line.
            outStr = outStr + string.Format("({0:D2}) {1}", "Impinj", "Impinj");
            outStr = outStr + " ";
            outStr = outStr + string.Format("{0} {1}", "Impinj", "VendorIdentifier") + ":";
            outStr = outStr + lineSep;

            outStr = outStr + "Result: (8 bits):"
                + Result.ToString() + ";";
            outStr = outStr + lineSep;

            outStr = outStr + "QtOpSpecId: (16 bits):"
                + Util.ConvertValueTypeToString(OpSpecID, "{0:f0}", "") + ";";
            outStr = outStr + lineSep;

            outStr = outStr + "DataProfile: (8 bits):"
                + DataProfile.ToString() + ";";
            outStr = outStr + lineSep;

            outStr = outStr + "AccessRange: (8 bits):"
                + AccessRange.ToString() + ";";
            outStr = outStr + lineSep;

            // Any number of custom parameters
            if (Custom != null)
            {
                for (i = 0; i < Custom.Length; i++)
                {
                    outStr = outStr + Util.Indent(Custom[i].ToString());
                }
            }

            outStr = outStr + "/PARAM_ImpinjGetQTConfigOpSpecResult";
            outStr = outStr + lineSep;

            return outStr;
        }

        /// <summary>
        /// Reads the fixed fields as child elements. Result, DataProfile and AccessRange must be
        /// enum member names, because Enum.Parse throws on unknown or missing text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PARAM_ImpinjGetQTConfigOpSpecResult FromXmlNode(XmlNode node)
        {
            ArrayList lst = new ArrayList();
            string nodeV;

            // prepare the XML namespace manager
            XmlNamespaceManager theNsMgr = new XmlNamespaceManager(node.OwnerDocument.NameTable);
            // The default and "llrp" prefixes map to the same core namespace, so unprefixed and
            // llrp-prefixed names resolve alike.
            theNsMgr.AddNamespace("", "http://www.llrp.org/ltk/schema/core/encoding/binary/1.0");
            theNsMgr.AddNamespace("llrp", "http://www.llrp.org/ltk/schema/core/encoding/binary/1.0");
            theNsMgr.AddNamespace("Impinj", "Impinj");
            PARAM_ImpinjGetQTConfigOpSpecResult par = new PARAM_ImpinjGetQTConfigOpSpecResult();

            // Extract the parameter value for Result from XML
            nodeV = XmlUtil.GetNodeValue(node, "Impinj:Result");

            par.Result = (ENUM_ImpinjGetQTConfigResultType)Enum.Parse(typeof(ENUM_ImpinjGetQTConfigResultType), nodeV);

            // Extract the parameter value for OpSpecID from XML
            nodeV = XmlUtil.GetNodeValue(node, "OpSpecID");

            par.OpSpecID = (UInt16)Util.ParseValueTypeFromString(nodeV, "{0:f0}", "");

            // Extract the parameter value for DataProfile from XML
            nodeV = XmlUtil.GetNodeValue(node, "Impinj:DataProfile");

            par.DataProfile = (ENUM_ImpinjQTDataProfile)Enum.Parse(typeof(ENUM_ImpinjQTDataProfile), nodeV);

            // Extract the parameter value for AccessRange from XML
            nodeV = XmlUtil.GetNodeValue(node, "Impinj:AccessRange");

            par.AccessRange = (ENUM_ImpinjQTAccessRange)Enum.Parse(typeof(ENUM_ImpinjQTAccessRange), nodeV);

            // array entries MUST NOT match
            var excludeList = new string[] { };

            var custom_lst = XmlUtil.GetXmlNodeCustomChildren(node, excludeList, theNsMgr);
            // child can occur any number of times
            if (custom_lst != null)
            {
                for (int i = 0; i < custom_lst.Count; i++)
                {
                    // lst records the nodes already accepted, so a node listed twice is added to
                    // Custom only once. Refused nodes are not recorded and are dropped without
                    // error.
                    if (!lst.Contains(custom_lst[i]))
                    {
                        ICustom_Parameter rec_param;
                        rec_param = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)custom_lst[i]);
                        if (rec_param != null)
                        {   // new entry found
                            if (par.AddCustomParameter(rec_param))
                            {
                                lst.Add(custom_lst[i]);
                            }
                        }
                    }
                }
            }

            return par;
        }
    }
}
