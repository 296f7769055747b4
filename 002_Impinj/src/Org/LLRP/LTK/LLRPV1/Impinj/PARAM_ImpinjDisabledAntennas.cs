/*
 * Converts a vendor custom LLRP parameter that lists antenna IDs, plus any nested custom
 * parameters, between an object, a bit stream and XML. The constructor fixes the vendor identifier
 * and subtype, which both encoders write and FromBitArray requires in its input. The ID list goes
 * on the wire as a 16-bit count followed by the IDs. Both decoders pass nested parameters through
 * AddCustomParameter, so its filter controls what Custom can hold.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Org.LLRP.LTK.LLRPV1.DataType;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
    public class PARAM_ImpinjDisabledAntennas : PARAM_Custom
    {
        #pragma warning disable
        /// <summary>
        /// These hide the base members and return the identifiers set in the constructor.
        /// </summary>
        public new uint VENDOR_ID { get { return VendorIdentifier; } }
        public new uint SUB_TYPE { get { return ParameterSubtype; } }
        #pragma warning restore
        
        #region parameter fields


        /// <summary>
        /// This field is public and can be replaced; both decoders assign a new list, and if it is
        /// set to null the encoders write neither the count nor the IDs.
        /// </summary>
        public UInt16Array                                                     AntennaIDs;// base: Unsigned Short Integer List
        private short                                                          AntennaIDs_len;
        public readonly CustomParameterArrayList                               Custom;
        #endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PARAM_ImpinjDisabledAntennas()
        {
            // The list starts empty, so a new instance encodes a count of zero unless IDs are
            // added.
            AntennaIDs = new UInt16Array();
            Custom = new CustomParameterArrayList();
            // These two values are written by both encoders and must match in FromBitArray's input
            // before it decodes the list.
            VendorIdentifier = 25882;
            ParameterSubtype = 1565;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddCustomParameter(ICustom_Parameter param)
        {
            // A parameter with the marker interface is accepted, and so is an object whose exact
            // type is PARAM_Custom; anything else returns false and leaves Custom unchanged.
            if (param is IImpinjDisabledAntennas_Custom_Param)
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
        /// /// <Summary>PARAM_ImpinjDisabledAntennas: 
	/// encode PARAM_ImpinjDisabledAntennas to a bit array.</Summary> 
        /// </summary>
        /// <param name="bArr">bit array to which the encoding will be appended</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AppendToBitArray(AutoGrowingBitArray bArr)
        {
            // The start position is kept so the byte length can be computed and written into the
            // field 16 bits after it.
            int temppos = bArr.Length;
            // TV form is a 1 bit and a 7-bit type with no length; TLV form is 6 reserved bits, a
            // 10-bit type and 16 bits kept for the length.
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

            if (AntennaIDs != null)
            {
                try
                {
                    // The count goes first so a decoder knows how many IDs follow; for example,
                    // three IDs write 3 in 16 bits, followed by the IDs themselves.
                    Util.AppendIntToBitArray((uint)AntennaIDs.Count, 16, bArr);
                    Util.AppendObjToBitArray(AntennaIDs, AntennaIDs_len, bArr);
                }
                catch { }
            }


            // Nested parameters are appended after the list, in list order.
            if (Custom != null)
            {
                int arrayLen = Custom.Length;
                for (int i = 0; i < arrayLen; i++)
                {
                    Custom[i].AppendToBitArray(bArr);
                }
            }

            // The length is backfilled after everything, including nested parameters, has been
            // written; for example, 144 bits from temppos gives 18 bytes at temppos+16.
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
        /// /// <Summary>PARAM_ImpinjDisabledAntennas: 
	/// encode PARAM_ImpinjDisabledAntennas to a bit array given with ref for performance. This function doesn't make sure the passed bit_array has the sufficient length </Summary>
        /// </summary>
        /// <param name="bit_array">if bit_array is bigger than the produced bit array, the extra bit will leave unchanged</param>
        /// <param name="cursor">the position in the bit_array where the produced bit array is filled in</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            // The layout matches AppendToBitArray, written into a caller-sized array; the reserved
            // and length bits are skipped first and keep their old contents until the length is
            // written.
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
                cursor += 16;
            }
            Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
            cursor += 32;

            if (AntennaIDs != null)
            {
                try
                {
                    BitArray temp_array = Util.ConvertIntToBitArray((uint)AntennaIDs.Count, 16);
                    temp_array.CopyTo(bit_array, cursor);
                    // Cursor moves 16 bits for the count, then by the actual width of the
                    // converted IDs.
                    cursor += 16;    
                    temp_array = Util.ConvertObjToBitArray(AntennaIDs, AntennaIDs_len);
                    temp_array.CopyTo(bit_array, cursor);
                    cursor += temp_array.Length;
                }
                catch { }
            }


            if (Custom != null)
            {
                int arrayLen = Custom.Length;
                for (int i = 0; i < arrayLen; i++)
                {
                    // Each nested parameter advances the shared cursor, so the length computed
                    // afterwards covers them.
                    Custom[i].ToBitArray(ref bit_array, ref cursor);
                }
            }

            if (tvCoding == false) // TV do not have length field
            {
                // The length in bytes is the cursor advance divided by 8, stored in the 16 bits
                // that were skipped at temppos+16.
                Util.ConvertIntToBitArray((uint)(cursor-temppos) / 8, 16).CopyTo(bit_array, temppos + 16);
            }
        }


        // Decoding function 




		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PARAM_ImpinjDisabledAntennas FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
        	// Null comes back before cursor moves when no bits remain or when the first bit marks
        	// TV form.
        	if(cursor>=length) return null;
            int field_len = 0;
            int temppos = cursor;
            Object val;
            PARAM_ImpinjDisabledAntennas instance = new PARAM_ImpinjDisabledAntennas();

            instance.tvCoding=bit_array[cursor];
            if(instance.tvCoding)
            {
                return null;
            }
            // This skips the 6 reserved bits; on a type mismatch cursor goes back to temppos so
            // another decoder can read the same bits.
            cursor += 6;
            if ((int)(ulong)Util.CalculateVal(ref bit_array, ref cursor, 10) != instance.TypeID)
            {
                cursor = temppos;
                return null;
            }
            instance.length = (ushort)Util.DetermineFieldLength(ref bit_array, ref cursor);
            // The end of this parameter in bits; for example, a length of 18 bytes gives temppos +
            // 144.
            int msg_end = temppos+ instance.length*8;
            uint vid = (uint)(ulong)Util.CalculateVal(ref bit_array, ref cursor, 32);
            uint subtype = (uint)(ulong)Util.CalculateVal(ref bit_array, ref cursor, 32);
            
            // Vendor and subtype must both match the constructor's values; on a mismatch cursor is
            // restored and null returned.
            if (instance.VendorIdentifier != vid || instance.ParameterSubtype != subtype)
            {
                cursor = temppos;
                return null;
            }

            // An exception is thrown when the header already reaches past the input or past this
            // parameter's end.
            if (cursor > length || cursor > msg_end)
            {
                throw new Exception(StringTable.Get(12310));
            }

			// field_len is the element count read from the 16-bit prefix, not a bit width. A zero count
			// gives an empty list.
			field_len = Util.DetermineFieldLength(ref bit_array, ref cursor);
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt16Array), field_len);
            // This replaces the empty list made by the constructor with the decoded one.
            instance.AntennaIDs= (UInt16Array)val;

            // The remaining bits before msg_end are decoded as custom parameters until one is
            // refused, is not decoded or runs past msg_end.
            while (cursor < msg_end)
            {
                int beforeDecodeCursor=cursor;
                ICustom_Parameter custom = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);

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
        /// /// <Summary>PARAM_ImpinjDisabledAntennas: 
	/// return the content of the decoded PARAM_ImpinjDisabledAntennas as a string.</Summary> 
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override String ToString() {
            int i;
            // The text is built from StringTable fragments around the ID list, then adds each
            // nested parameter's text indented, then a closing fragment.
            string result = StringTable.Get(77566);
            result += "\n";
            result += String.Format(StringTable.Get(49860), StringTable.Get(49904), StringTable.Get(49920));
            result += StringTable.Get(50036);
			result += String.Format(StringTable.Get(50156), StringTable.Get(49920), StringTable.Get(50224)) + StringTable.Get(50362);
            result += "\n";
            if (AntennaIDs != null) {
			    result += StringTable.Get(77630) + Util.ConvertArrayTypeToString(AntennaIDs, StringTable.Get(21492), "") + StringTable.Get(77676);
                result += "\n";}

            if (Custom != null)
            {
                int arrayLen = Custom.Length;
                for (i = 0; i < arrayLen; i++)
                    result += Util.Indent(Custom[i].ToString());
             }
             result += StringTable.Get(77720);
             result += "\n";
            return result;
        }


        /// <summary> 
        /// /// <Summary>PARAM_ImpinjDisabledAntennas: 
	/// Convert a XML node(<PARAM_ImpinjDisabledAntennas>)to a PARAM_ImpinjDisabledAntennas instance.</Summary> 
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PARAM_ImpinjDisabledAntennas FromXmlNode(XmlNode node)
        {
            // This list holds the nodes already added as nested parameters, so a repeated node is
            // not added twice.
            ArrayList processedNodes = new ArrayList();
            string nodeValue;
            // The default namespace and two prefixes are registered so the custom-children lookup
            // can resolve qualified names.
            XmlNamespaceManager manager = new XmlNamespaceManager(node.OwnerDocument.NameTable);
            manager.AddNamespace("", StringTable.Get(11384));
            manager.AddNamespace(StringTable.Get(13212), StringTable.Get(11384));
            manager.AddNamespace(StringTable.Get(49904), StringTable.Get(49920));


            PARAM_ImpinjDisabledAntennas instance = new PARAM_ImpinjDisabledAntennas();
            nodeValue = XmlUtil.GetNodeValue(node, StringTable.Get(21556));
            // The node's text is parsed into a new list that replaces the constructor's empty one.
            instance.AntennaIDs = (UInt16Array)Util.ParseArrayTypeFromString(nodeValue, StringTable.Get(21492), "");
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
                        // AddCustomParameter accepts it; others are passed over without error.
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
