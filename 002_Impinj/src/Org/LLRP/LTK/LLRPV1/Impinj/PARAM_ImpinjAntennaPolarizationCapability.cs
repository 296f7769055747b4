/*
 * Converts one vendor custom LLRP parameter between an object, a bit stream and XML; the parameter
 * holds a polarization type, an antenna ID offset and any nested custom parameters. The
 * constructor fixes the vendor identifier, the subtype and the 8-bit width of Type. Both encoders
 * write the same layout from those values. FromBitArray accepts input only when the type, vendor
 * and subtype it reads match them. Both decoders add nested parameters to Custom only through
 * AddCustomParameter, so its filter decides what a decoded instance can hold.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Org.LLRP.LTK.LLRPV1.DataType;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
    public class PARAM_ImpinjAntennaPolarizationCapability : PARAM_Custom
    {
        #pragma warning disable
        /// <summary>
        /// These hide the base members and return the identifiers set in the constructor, so code
        /// that holds this type reads this parameter's own values.
        /// </summary>
        public new uint VENDOR_ID { get { return VendorIdentifier; } }
        public new uint SUB_TYPE { get { return ParameterSubtype; } }
        #pragma warning restore
        
        #region parameter fields


        /// <summary>
        /// Decoding reads 8 bits and casts them through int to the enum, so a code with no matching
        /// member still yields an enum value rather than an error.
        /// </summary>
        public ENUM_ImpinjAntennaPolarizationType                              Type;// base: Enumeration
        /// <summary>
        /// Bit width passed to both encoders for Type; the constructor sets it to 8, the same width
        /// FromBitArray reads.
        /// </summary>
        private short                                                          Type_len;
        public ushort                                                          AntennaIDOffset;// base: Unsigned Short Integer
        private short                                                          AntennaIDOffset_len;
        /// <summary>
        /// Readonly and created in the constructor, so an instance always has a list, which starts
        /// empty.
        /// </summary>
        public readonly CustomParameterArrayList                               Custom;
        #endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PARAM_ImpinjAntennaPolarizationCapability()
        {
            Type_len = 8;
            Custom = new CustomParameterArrayList();
            // Both encoders write these two values after the type field, and FromBitArray compares
            // its input against them before it decodes any field.
            VendorIdentifier = 25882;
            ParameterSubtype = 1564;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddCustomParameter(ICustom_Parameter param)
        {
            // A parameter marked for this container is accepted, and so is a plain PARAM_Custom;
            // the second test compares exact types, so a PARAM_Custom subclass without the marker
            // interface is refused with false.
            if (param is IImpinjAntennaPolarizationCapability_Custom_Param)
            {
                Custom.Add(param);
                return true;
            }
            if (param.GetType() == typeof(PARAM_Custom))
            {
                Custom.Add(param);
                return true;
            }
            return false;
        }
		
        /// <summary>
        /// /// <Summary>PARAM_ImpinjAntennaPolarizationCapability: 
	/// encode PARAM_ImpinjAntennaPolarizationCapability to a bit array.</Summary> 
        /// </summary>
        /// <param name="bArr">bit array to which the encoding will be appended</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AppendToBitArray(AutoGrowingBitArray bArr)
        {
            // The start position is kept so the byte length can be computed at the end and written
            // into the field that begins 16 bits after it.
            int temppos = bArr.Length;
            // TV form is a 1 bit and a 7-bit type with no length field; TLV form is 6 reserved
            // bits, a 10-bit type and 16 bits kept for the length.
            if (tvCoding)
            {
                int append_tmp = bArr.Length;
                bArr.Length+=1;
                bArr[append_tmp] = true;
                Util.AppendIntToBitArray(typeID, 7, bArr);
            }
            else
            {
                bArr.Length+=6;
                Util.AppendIntToBitArray(typeID, 10, bArr);
                bArr.Length+=16;
            }
            Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);
            Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);

            try
            {
                // Type takes Type_len bits, which is 8 for an instance built by the constructor.
                Util.AppendObjToBitArray(Type, Type_len, bArr);
            }
            catch { }
            try
            {
                Util.AppendObjToBitArray(AntennaIDOffset, AntennaIDOffset_len, bArr);
            }
            catch { }


            // Nested parameters follow the fixed fields in list order, and each appends its own
            // encoding to the same array.
            if (Custom != null)
            {
                int arrayLen = Custom.Length;
                for (int i = 0; i < arrayLen; i++)
                {
                    Custom[i].AppendToBitArray(bArr);
                }
            }

            // The length is written last so that it includes the nested parameters; for example,
            // 104 bits from temppos gives 13 bytes, written as 16 bits at temppos+16.
            if (tvCoding == false) //for TV encoding there is no length field
            {
                BitArray temp_array = Util.ConvertIntToBitArray((uint)(bArr.Length - temppos) / 8, 16);
                for (int i = 0; i < temp_array.Length; i++)
                {
                    bArr[temppos + 16 + i] = temp_array[i];
                }
            }
        }

        /// <summary>
        /// /// <Summary>PARAM_ImpinjAntennaPolarizationCapability: 
	/// encode PARAM_ImpinjAntennaPolarizationCapability to a bit array given with ref for performance. This function doesn't make sure the passed bit_array has the sufficient length </Summary>
        /// </summary>
        /// <param name="bit_array">if bit_array is bigger than the produced bit array, the extra bit will leave unchanged</param>
        /// <param name="cursor">the position in the bit_array where the produced bit array is filled in</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            // The layout matches AppendToBitArray, but the caller sizes the array; bits that are
            // only skipped, such as the 6 reserved bits, keep whatever bit_array already held.
            int temppos = cursor;
            if (tvCoding)
            {
                bit_array[cursor] = true;
                cursor += 1;
                Util.ConvertIntToBitArray(typeID, 7).CopyTo(bit_array, cursor);
                cursor += 7;
            }
            else
            {
                cursor += 6;
                Util.ConvertIntToBitArray(typeID, 10).CopyTo(bit_array, cursor);
                cursor += 10;
                // This skips the length field, which is filled in at temppos+16 once the nested
                // parameters have moved cursor to the end.
                cursor += 16;
            }
            Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
            cursor += 32;

            try
            {
                BitArray temp_array = Util.ConvertObjToBitArray(Type, Type_len);
                temp_array.CopyTo(bit_array, cursor);
                cursor += temp_array.Length;
            }
            catch { }
            try
            {
                BitArray temp_array = Util.ConvertObjToBitArray(AntennaIDOffset, AntennaIDOffset_len);
                temp_array.CopyTo(bit_array, cursor);
                cursor += temp_array.Length;
            }
            catch { }


            if (Custom != null)
            {
                int arrayLen = Custom.Length;
                for (int i = 0; i < arrayLen; i++)
                {
                    // Each nested parameter advances the shared cursor past its own bits, so the
                    // next one starts after it and the final length covers them all.
                    Custom[i].ToBitArray(ref bit_array, ref cursor);
                }
            }

            if (tvCoding == false) // TV do not have length field
            {
                // The length in bytes is the cursor advance divided by 8; for example, an advance
                // of 112 bits is written as 14.
                Util.ConvertIntToBitArray((uint)(cursor-temppos) / 8, 16).CopyTo(bit_array, temppos + 16);
            }
        }


        // Decoding function 




		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PARAM_ImpinjAntennaPolarizationCapability FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
        	// Null comes back before cursor moves when no bits remain or when the first bit marks
        	// TV form, which this parameter is never decoded from.
        	if(cursor>=length) return null;
            int field_len = 0;
            int temppos = cursor;
            Object val;
            PARAM_ImpinjAntennaPolarizationCapability instance = new PARAM_ImpinjAntennaPolarizationCapability();

            instance.tvCoding=bit_array[cursor];
            if(instance.tvCoding)
            {
                return null;
            }
            // This skips the 6 reserved bits; on a type mismatch cursor returns to temppos, so
            // another decoder can try the same position.
            cursor += 6;
            if ((int)(ulong)Util.CalculateVal(ref bit_array, ref cursor, 10) != instance.TypeID)
            {
                cursor = temppos;
                return null;
            }
            instance.length = (ushort)Util.DetermineFieldLength(ref bit_array, ref cursor);
            // The end of this parameter in bits; for example, a length of 14 bytes gives temppos +
            // 112, and nested decoding does not read past it.
            int msg_end = temppos+ instance.length*8;
            uint vid = (uint)(ulong)Util.CalculateVal(ref bit_array, ref cursor, 32);
            uint subtype = (uint)(ulong)Util.CalculateVal(ref bit_array, ref cursor, 32);
            
            // Vendor and subtype must both equal the constructor's values; otherwise cursor is
            // restored and null is returned, leaving the bits for another class.
            if (instance.VendorIdentifier != vid || instance.ParameterSubtype != subtype)
            {
                cursor = temppos;
                return null;
            }

            // The header alone must not run past the input or past this parameter's own end; if it
            // does, decoding fails with an exception instead of returning null.
            if (cursor > length || cursor > msg_end)
            {
                throw new Exception(StringTable.Get(12310));
            }

			// Type is read as an 8-bit unsigned value, matching Type_len in the encoders.
			field_len= 8;
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(uint), field_len);
            instance.Type = (ENUM_ImpinjAntennaPolarizationType)(int)((uint)val);
            if (cursor > length || cursor > msg_end)
			{
				 throw new Exception(StringTable.Get(12310));
			}

			// AntennaIDOffset is read as a 16-bit unsigned value directly after Type.
			field_len= 16;
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(ushort), field_len);
            instance.AntennaIDOffset = (ushort)val;

            while (cursor < msg_end)
            {
                int beforeDecodeCursor=cursor;
                ICustom_Parameter custom = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);

                // A decoded parameter this container refuses restores cursor and ends the loop, so
                // the caller sees the unread bytes; so does one that is not decoded or runs past msg_end.
                if (custom != null && cursor <= msg_end) {
                    if(!instance.AddCustomParameter(custom))
                    {
                        cursor = beforeDecodeCursor;
                        break;
                    }
                }
                else {
                    cursor = beforeDecodeCursor;
                    break;
                }
            }
            return instance;
        }
        /// <summary>
        /// /// <Summary>PARAM_ImpinjAntennaPolarizationCapability: 
	/// return the content of the decoded PARAM_ImpinjAntennaPolarizationCapability as a string.</Summary> 
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override String ToString() {
            int i;
            // The text is built from StringTable fragments around each field value, with each
            // nested parameter's text indented below them before the closing fragment.
            string result = StringTable.Get(77238);
            result += "\n";
            result += String.Format(StringTable.Get(49860), StringTable.Get(49904), StringTable.Get(49920));
            result += StringTable.Get(50036);
			result += String.Format(StringTable.Get(50156), StringTable.Get(49920), StringTable.Get(50224)) + StringTable.Get(50362);
            result += "\n";
            if (Type != null) {
			    result += StringTable.Get(72080) + Type.ToString() + StringTable.Get(72114);
                result += "\n";}
            if (AntennaIDOffset != null) {
			    result += StringTable.Get(77328) + Util.ConvertValueTypeToString(AntennaIDOffset, StringTable.Get(13418), "") + StringTable.Get(77384);
                result += "\n";}

            if (Custom != null)
            {
                int arrayLen = Custom.Length;
                for (i = 0; i < arrayLen; i++)
                    result += Util.Indent(Custom[i].ToString());
             }
             result += StringTable.Get(77438);
             result += "\n";
            return result;
        }


        /// <summary> 
        /// /// <Summary>PARAM_ImpinjAntennaPolarizationCapability: 
	/// Convert a XML node(<PARAM_ImpinjAntennaPolarizationCapability>)to a PARAM_ImpinjAntennaPolarizationCapability instance.</Summary> 
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PARAM_ImpinjAntennaPolarizationCapability FromXmlNode(XmlNode node)
        {
            // This list holds the nodes already added as nested parameters, so a node that appears
            // again in the list is not added twice.
            ArrayList processedNodes = new ArrayList();
            string nodeValue;
            // The default namespace and two prefixes are registered so the custom-children lookup
            // can resolve qualified element names.
            XmlNamespaceManager manager = new XmlNamespaceManager(node.OwnerDocument.NameTable);
            manager.AddNamespace("", StringTable.Get(11384));
            manager.AddNamespace(StringTable.Get(13212), StringTable.Get(11384));
            manager.AddNamespace(StringTable.Get(49904), StringTable.Get(49920));


            PARAM_ImpinjAntennaPolarizationCapability instance = new PARAM_ImpinjAntennaPolarizationCapability();
            nodeValue = XmlUtil.GetNodeValue(node, StringTable.Get(72286));
            // Enum.Parse accepts a member name or a number and throws if the text matches neither,
            // which ends the whole conversion.
            instance.Type = (ENUM_ImpinjAntennaPolarizationType)Enum.Parse(typeof(ENUM_ImpinjAntennaPolarizationType), nodeValue);
            nodeValue = XmlUtil.GetNodeValue(node, StringTable.Get(77532));
            instance.AntennaIDOffset = (ushort)Util.ParseValueTypeFromString(nodeValue, StringTable.Get(13418), "");
            //<Custom>
            string[] customParamTypes = new string[] {};
            ArrayList customNodes = XmlUtil.GetXmlNodeCustomChildren(node, customParamTypes, manager);
            if (customNodes != null)
            {
                for(int i =0; i< customNodes.Count; i++)
                {
                    if(!processedNodes.Contains(customNodes[i]))
                    {
                        // The factory decodes each child node, and the node is kept only if
                        // AddCustomParameter accepts it; an undecoded or refused node is passed
                        // over without error.
                        ICustom_Parameter c = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)customNodes[i]);
						if(c!=null&&instance.AddCustomParameter(c))
	                    processedNodes.Add(customNodes[i]);
                    }
                }
            }
            return instance;
        }


    }
}
