using System;
using System.Xml;
using System.Collections;
using Org.LLRP.LTK.LLRPV1.DataType;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
	/// <summary>
	/// Impinj Custom Parameter PARAM_ImpinjRFDopplerFrequency
	/// </summary>
    public class PARAM_ImpinjRFDopplerFrequency : PARAM_Custom, ITagReportData_Custom_Param
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PARAM_ImpinjRFDopplerFrequency()
        {
            Custom = new CustomParameterArrayList();
            VendorIdentifier = 25882;
            ParameterSubtype = 68;
        }
        /// <summary>
        /// Add A ICustom_Parameter to Custom Parameters of the Message
        /// </summary>
        /// <param name="param">Parameter to Add</param>
        /// <returns>Added or not</returns>
        public bool AddCustomParameter(ICustom_Parameter param)
        {
            // Only parameters marked for this parameter or the plain PARAM_Custom type are
            // accepted; anything else is refused so decoders can rewind past it.
            if (param is IImpinjRFDopplerFrequency_Custom_Param)
            {
                Custom.Add(param);
                return true;
            }
            // This is an exact type check, so subclasses of PARAM_Custom are accepted only through
            // the interface above.
            if (param.GetType() == typeof(PARAM_Custom))
            {
                Custom.Add(param);
                return true;
            }
            return false;
        }


        public uint VENDOR_ID { get { return VendorIdentifier; } }
        public uint SUB_TYPE { get { return ParameterSubtype; } }

        public readonly CustomParameterArrayList Custom;

        public short DopplerFrequency;
        private short DopplerFrequencyLen;

        
        /// <summary>
        /// Encode this parameter and append it to AutoGrowingBitArray
        /// </summary>
        /// <param name="bArr">AutoGrowingBitArray to Append To</param>
        public override void AppendToBitArray(AutoGrowingBitArray bArr)
        {
            int spot = bArr.Length;

            //Reserve Room for TV + Type (1 + 7)
            //Or Leave Room (6) For Type (10 bits); Reserved; and Length (16)
            if (tvCoding)
            {
                int idx = bArr.Length;
                bArr.Length++;
                bArr[idx] = true;
                Util.AppendIntToBitArray(typeID, 7, bArr);
            }
            else
            {
                bArr.Length += 6;
                Util.AppendIntToBitArray(typeID, 10, bArr);

                bArr.Length += 16; //Leave Room For Length
            }

            Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);
            Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);

            try
            {
                // DopplerFrequencyLen is never assigned in this class, so the field is written
                // with its default length; any failure here is swallowed and the field is left
                // out.
                Util.AppendObjToBitArray(DopplerFrequency,
                    DopplerFrequencyLen, bArr);
            }
            catch
            {
                //no optional param field (begins with Type)
            }

            // bit-encode all custom parameter fields  
            if (Custom != null)
            {
                int count = Custom.Length;
                for (int i = 0; i < count; i++)
                {
                    Custom[i].AppendToBitArray(bArr);
                }      
            }


            if(!tvCoding)
            {
                //After reserved field in TLV -- Write Length Now At Reserved Space
                BitArray temparr = Util.ConvertIntToBitArray(((uint)(bArr.Length - spot) / 8), 16);
                for (int i = 0; i < temparr.Length; i++)
                {
                    bArr[spot + 16 + i] = temparr[i];
                }
            }
        }
        /// <summary>
        /// Encode this parameter into a Bit Array
        /// </summary>
        /// <param name="bit_array">Array of Boolean Representing a Bit Array</param>
        /// <param name="cursor">Pointer To Position on Bit Array</param>
        public override void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            int spot = cursor;
            //Reserve Room for TV + Type (1 + 7)
            //Or Leave Room (6) For Type (10 bits); Reserved; and Length (16)
            if (tvCoding)
            {
                bit_array[cursor] = true;
                cursor++;
                Util.ConvertIntToBitArray(typeID, 7).CopyTo(bit_array, cursor);
                cursor += 7;
            }
            else
            {
                cursor += 6;
                Util.ConvertIntToBitArray(typeID, 10).CopyTo(bit_array, cursor);
                cursor += 10;

                cursor += 16; //Leave Room For Length
            }

            Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
            cursor += 32;

            Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            

            try
            {
                BitArray tempArray = Util.ConvertObjToBitArray(DopplerFrequency,
                    DopplerFrequencyLen);
                tempArray.CopyTo(bit_array, cursor);
                cursor += tempArray.Length;
            }
            catch
            {
                //no optional param field (begins with Type)
            }

            // bit-encode all custom parameter fields  
            if (Custom != null)
            {
                int count = Custom.Length;
                for (int i = 0; i < count; i++)
                {
                    Custom[i].ToBitArray(ref bit_array, ref cursor);
                }      
            }

            if (!tvCoding)
            {
                //After reserved field in TLV -- Write Length Now At Reserved Space
                Util.ConvertIntToBitArray((uint)((cursor - spot) / 8), 16).CopyTo(bit_array,spot + 16);
            }
        }


		/// <summary>
		/// Return instance of PARAM_ImpinjRFDopplerFrequency instance from a BitArray 
		/// </summary>
		/// <param name="bit_array">BitArray to decode from</param>
		/// <param name="cursor">point to start decoding from. Will be modified to point to the end of this field decoding</param>
		/// <param name="length">Total length of BitArray</param>
		/// <returns>instance with the decoded values assigned to corresponding fields</returns> 
		/// <remarks> Return NULL if no valid param in this BitArray (need to be so because this is a contained optional param)</remarks> 
		static public new PARAM_ImpinjRFDopplerFrequency FromBitArray(ref BitArray bit_array, ref int cursor, int length)
		{
			if (cursor >= length) return null;

			// Now is Paramter. is at least has a valid parameter type?
			int len = cursor;
			int end_of_param;
			object objValue;

			/// result instance
			PARAM_ImpinjRFDopplerFrequency result = new PARAM_ImpinjRFDopplerFrequency();
			
			// first bit to determine TV encoding
			result.tvCoding = bit_array[cursor]; 
			// TV encoding is rejected outright; custom parameters are read only in TLV form.
			if (result.tvCoding) return null; //TV Encoding Not Supported For Custom

			cursor += 6;	// Move Pointer from Reserved Zone to Type Value 
			
			// The type sits in the 10 bits after the 6 reserved bits; on a mismatch the cursor is
			// rewound so the caller can try another parameter at the same spot.
			if ((int)(uint)Util.CalculateVal(ref bit_array, ref cursor, 10) != result.TypeID) 
			{ // Not match => restore to beginning and return null. 
				cursor = len; 
				return null; 
			}

			/// get param length field
			result.length = (ushort) Util.DetermineFieldLength(ref bit_array, ref cursor);//current cursor is at the beginning of the length field		
			/// mark the end of possible minimum length message
			end_of_param = len + result.length * 8;			
			
			/// parse next 32 bit value of parameter contained in vendor field
			uint VendorID = (uint) Util.CalculateVal(ref bit_array, ref cursor, 32); //current cursor is at the beginning of the vendor value
			uint VendorSubtype = (uint) Util.CalculateVal(ref bit_array, ref cursor, 32); //current cursor is at the beginning of the vendor subtype value
			
			// Both the vendor identifier and subtype must match this class; any other custom
			// parameter rewinds the cursor and yields null rather than throwing.
			if (result.VendorIdentifier != VendorID || result.ParameterSubtype != VendorSubtype)
			{ // Not match => restore to beginning of Parameter and return null. 
				cursor = len;
				return null;
			}	

			/// parse all field parameter in order				
			if (cursor > length || cursor > end_of_param) throw new Exception(LLRP_Constants.MSG);
			{				
				// The Doppler frequency is always read as a signed 16-bit value, matching the
				// short field.
				int field_len = 16;
				Util.ConvertBitArrayToObj(ref bit_array,ref cursor, out objValue, typeof(System.Int16), field_len);			
			
				result.DopplerFrequency = (System.Int16)objValue;
			} 
			
				
			/// Try Decoding All Remaining Parameters As Custom Parameters
			while (cursor < end_of_param)
			{
				int cursor_backup = cursor;
				ICustom_Parameter custOptional;
				custOptional = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
				if (custOptional != null)
				{
					// bad decoding
					if (cursor > end_of_param)
					{
						cursor = cursor_backup;
						break;
					}
					// A refused child is rewound so the caller sees the cursor at its start.
					if (!result.AddCustomParameter(custOptional))
					{
						cursor = cursor_backup;
						break; // Can't Add the parameter
			}
				}
				else
				{
					// too far
					cursor = cursor_backup;
					break;
				}
			}
			// return instance
			return result;
		}
        /// <summary>
        /// Produces a single string describing this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString() 
        {
            string strResult = LLRP_Constants.LTKCS_PRETTY_ImpinjRFDopplerFrequency_START;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
            strResult += String.Format(LLRP_Constants.LTKCS_PRETTY_XMLNS_INFO,
                LLRP_Constants.ImpinjExtNSPrefix, LLRP_Constants.ImpinjExtNamespace);
            strResult += LLRP_Constants.LTKCS_PRETTY_XSI_INFO;
            strResult += String.Format(LLRP_Constants.LTKCS_PRETTY_XSISL_INFO,
                LLRP_Constants.ImpinjExtNamespace, LLRP_Constants.ImpinjExtSchema);
            strResult += LLRP_Constants.LTKCS_PRETTY_VERSION_INFO;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
    

            strResult += LLRP_Constants.LTKCS_PRETTY_DopplerFrequency_START + Util.ConvertValueTypeToString(DopplerFrequency, LLRP_Constants.LTKCS_FORMAT_SHORT, "") + LLRP_Constants.LTKCS_PRETTY_DopplerFrequency_END;

            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
            if (Custom != null)
            {
                int count = Custom.Length;
                for (int i = 0; i < count; i++)
                {
                    strResult += Util.Indent(Custom[i].ToString());
                }
            }
            strResult += LLRP_Constants.LTKCS_PRETTY_ImpinjRFDopplerFrequency_END;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
            // return this instance
            return strResult;
        }
        static public PARAM_ImpinjRFDopplerFrequency FromXmlNode(XmlNode node)
        {
            // used to keep track of what node has been parsed
            ArrayList parsedNodes;
            parsedNodes = new ArrayList();

            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(node.OwnerDocument.NameTable);
            xmlnsManager.AddNamespace("", LLRP_Constants.LLRPNamespace);
            xmlnsManager.AddNamespace(LLRP_Constants.LLRPNSPrefix, LLRP_Constants.LLRPNamespace);
            xmlnsManager.AddNamespace(LLRP_Constants.ImpinjExtNSPrefix, LLRP_Constants.ImpinjExtNamespace);

            string strObjDopplerFrequency;
            //create instance
            PARAM_ImpinjRFDopplerFrequency instance = new PARAM_ImpinjRFDopplerFrequency();

            // parse fields
            strObjDopplerFrequency = XmlUtil.GetNodeValue(node, LLRP_Constants.LTKCS_XML_dopplerFrequency);
            // A missing or unparsable value is handled by ParseValueTypeFromString; the cast
            // assumes it returns an Int16.
            instance.DopplerFrequency = (System.Int16)Util.ParseValueTypeFromString(strObjDopplerFrequency, LLRP_Constants.LTKCS_FORMAT_SHORT, "");
            

            String[] customSiblings = { };
            ArrayList cust = XmlUtil.GetXmlNodeCustomChildren(node, customSiblings, xmlnsManager);
            if (cust != null)
            {
                for (int i = 0; i < cust.Count; i++)
                {
                    // Nodes already added are tracked so the same XML child is never decoded
                    // twice.
                    if (!parsedNodes.Contains(cust[i]))
                    {
                        ICustom_Parameter tempCustomParam = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)cust[i]);
                        if (tempCustomParam != null)
                        {
                            if (instance.AddCustomParameter(tempCustomParam))
                            {
                                parsedNodes.Add(cust[i]);
                             }
                        }
                    }
                }
            }

    
            return instance;
        }


    }
        /// <summary>
	/// Impinj Custom Parameter PARAM_ImpinjInventoryConfiguration
	/// </summary>
    public class PARAM_ImpinjInventoryConfiguration : PARAM_Custom, IC1G2InventoryCommand_Custom_Param
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PARAM_ImpinjInventoryConfiguration()
        {
            Custom = new CustomParameterArrayList();
            VendorIdentifier = 25882;
            ParameterSubtype = 69;
        }
        /// <summary>
        /// Add A ICustom_Parameter to Custom Parameters of the Message
        /// </summary>
        /// <param name="param">Parameter to Add</param>
        /// <returns>Added or not</returns>
        public bool AddCustomParameter(ICustom_Parameter param)
        {
            if (param is IImpinjInventoryConfiguration_Custom_Param)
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


        public uint VENDOR_ID { get { return VendorIdentifier; } }
        public uint SUB_TYPE { get { return ParameterSubtype; } }

        public readonly CustomParameterArrayList Custom;

        public bool EnableAntDwellTimeLimit;
        private short EnableAntDwellTimeLimitLen;
        public bool EnableSelectGapClose;
        private short EnableSelectGapCloseLen;

        
        /// <summary>
        /// Encode this parameter and append it to AutoGrowingBitArray
        /// </summary>
        /// <param name="bArr">AutoGrowingBitArray to Append To</param>
        public override void AppendToBitArray(AutoGrowingBitArray bArr)
        {
            int spot = bArr.Length;

            //Reserve Room for TV + Type (1 + 7)
            //Or Leave Room (6) For Type (10 bits); Reserved; and Length (16)
            if (tvCoding)
            {
                int idx = bArr.Length;
                bArr.Length++;
                bArr[idx] = true;
                Util.AppendIntToBitArray(typeID, 7, bArr);
            }
            else
            {
                bArr.Length += 6;
                Util.AppendIntToBitArray(typeID, 10, bArr);

                bArr.Length += 16; //Leave Room For Length
            }

            Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);
            Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);

            try
            {
                Util.AppendObjToBitArray(EnableAntDwellTimeLimit,
                    EnableAntDwellTimeLimitLen, bArr);
            }
            catch
            {
                //no optional param field (begins with Type)
            }
            try
            {
                Util.AppendObjToBitArray(EnableSelectGapClose,
                    EnableSelectGapCloseLen, bArr);
            }
            catch
            {
                //no optional param field (begins with Type)
            }
            // Six reserved bits pad the two one-bit flags to a whole byte; without them the byte
            // length written below would truncate.
            bArr.Length += 6; // Reserved Field

            // bit-encode all custom parameter fields  
            if (Custom != null)
            {
                int count = Custom.Length;
                for (int i = 0; i < count; i++)
                {
                    Custom[i].AppendToBitArray(bArr);
                }      
            }


            if(!tvCoding)
            {
                //After reserved field in TLV -- Write Length Now At Reserved Space
                BitArray temparr = Util.ConvertIntToBitArray(((uint)(bArr.Length - spot) / 8), 16);
                for (int i = 0; i < temparr.Length; i++)
                {
                    bArr[spot + 16 + i] = temparr[i];
                }
            }
        }
        /// <summary>
        /// Encode this parameter into a Bit Array
        /// </summary>
        /// <param name="bit_array">Array of Boolean Representing a Bit Array</param>
        /// <param name="cursor">Pointer To Position on Bit Array</param>
        public override void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            int spot = cursor;
            //Reserve Room for TV + Type (1 + 7)
            //Or Leave Room (6) For Type (10 bits); Reserved; and Length (16)
            if (tvCoding)
            {
                bit_array[cursor] = true;
                cursor++;
                Util.ConvertIntToBitArray(typeID, 7).CopyTo(bit_array, cursor);
                cursor += 7;
            }
            else
            {
                cursor += 6;
                Util.ConvertIntToBitArray(typeID, 10).CopyTo(bit_array, cursor);
                cursor += 10;

                cursor += 16; //Leave Room For Length
            }

            Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
            cursor += 32;

            Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
            cursor += 32;
            

            try
            {
                BitArray tempArray = Util.ConvertObjToBitArray(EnableAntDwellTimeLimit,
                    EnableAntDwellTimeLimitLen);
                tempArray.CopyTo(bit_array, cursor);
                cursor += tempArray.Length;
            }
            catch
            {
                //no optional param field (begins with Type)
            }
            try
            {
                BitArray tempArray = Util.ConvertObjToBitArray(EnableSelectGapClose,
                    EnableSelectGapCloseLen);
                tempArray.CopyTo(bit_array, cursor);
                cursor += tempArray.Length;
            }
            catch
            {
                //no optional param field (begins with Type)
            }
            // Same 6-bit padding as AppendToBitArray; both encoders must stay in step with
            // FromBitArray, which skips these bits.
            cursor += 6; // Reserved Field

            // bit-encode all custom parameter fields  
            if (Custom != null)
            {
                int count = Custom.Length;
                for (int i = 0; i < count; i++)
                {
                    Custom[i].ToBitArray(ref bit_array, ref cursor);
                }      
            }

            if (!tvCoding)
            {
                //After reserved field in TLV -- Write Length Now At Reserved Space
                Util.ConvertIntToBitArray((uint)((cursor - spot) / 8), 16).CopyTo(bit_array,spot + 16);
            }
        }


		/// <summary>
		/// Return instance of PARAM_ImpinjInventoryConfiguration instance from a BitArray 
		/// </summary>
		/// <param name="bit_array">BitArray to decode from</param>
		/// <param name="cursor">point to start decoding from. Will be modified to point to the end of this field decoding</param>
		/// <param name="length">Total length of BitArray</param>
		/// <returns>instance with the decoded values assigned to corresponding fields</returns> 
		/// <remarks> Return NULL if no valid param in this BitArray (need to be so because this is a contained optional param)</remarks> 
		static public new PARAM_ImpinjInventoryConfiguration FromBitArray(ref BitArray bit_array, ref int cursor, int length)
		{
			if (cursor >= length) return null;

			// Now is Paramter. is at least has a valid parameter type?
			int len = cursor;
			int end_of_param;
			object objValue;

			/// result instance
			PARAM_ImpinjInventoryConfiguration result = new PARAM_ImpinjInventoryConfiguration();
			
			// first bit to determine TV encoding
			result.tvCoding = bit_array[cursor]; 
			if (result.tvCoding) return null; //TV Encoding Not Supported For Custom

			cursor += 6;	// Move Pointer from Reserved Zone to Type Value 
			
			// On a type mismatch the cursor is rewound to where decoding started, and null is
			// returned.
			if ((int)(uint)Util.CalculateVal(ref bit_array, ref cursor, 10) != result.TypeID) 
			{ // Not match => restore to beginning and return null. 
				cursor = len; 
				return null; 
			}

			/// get param length field
			result.length = (ushort) Util.DetermineFieldLength(ref bit_array, ref cursor);//current cursor is at the beginning of the length field		
			/// mark the end of possible minimum length message
			end_of_param = len + result.length * 8;			
			
			/// parse next 32 bit value of parameter contained in vendor field
			uint VendorID = (uint) Util.CalculateVal(ref bit_array, ref cursor, 32); //current cursor is at the beginning of the vendor value
			uint VendorSubtype = (uint) Util.CalculateVal(ref bit_array, ref cursor, 32); //current cursor is at the beginning of the vendor subtype value
			
			// A different vendor or subtype means the bits belong to another parameter, so the
			// cursor is restored instead of throwing.
			if (result.VendorIdentifier != VendorID || result.ParameterSubtype != VendorSubtype)
			{ // Not match => restore to beginning of Parameter and return null. 
				cursor = len;
				return null;
			}	

			/// parse all field parameter in order				
			if (cursor > length || cursor > end_of_param) throw new Exception(LLRP_Constants.MSG);
			{				
				int field_len = 1;
				Util.ConvertBitArrayToObj(ref bit_array,ref cursor, out objValue, typeof(System.Boolean), field_len);			
			
				result.EnableAntDwellTimeLimit = (System.Boolean)objValue;
			} 
			
			// The bounds check repeats before each flag because each one advances the cursor by
			// one bit.
			if (cursor > length || cursor > end_of_param) throw new Exception(LLRP_Constants.MSG);
			{				
				int field_len = 1;
				Util.ConvertBitArrayToObj(ref bit_array,ref cursor, out objValue, typeof(System.Boolean), field_len);			
			
				result.EnableSelectGapClose = (System.Boolean)objValue;
			} 
			
			// Skips the reserved padding written by the encoders; dropping this would misread
			// nested custom parameters.
			cursor += 6; // Skip Reserved 
				
			/// Try Decoding All Remaining Parameters As Custom Parameters
			while (cursor < end_of_param)
			{
				int cursor_backup = cursor;
				ICustom_Parameter custOptional;
				custOptional = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
				if (custOptional != null)
				{
					// bad decoding
					if (cursor > end_of_param)
					{
						cursor = cursor_backup;
						break;
					}
					if (!result.AddCustomParameter(custOptional))
					{
						cursor = cursor_backup;
						break; // Can't Add the parameter
			}
				}
				else
				{
					// too far
					cursor = cursor_backup;
					break;
				}
			}
			// return instance
			return result;
		}
        /// <summary>
        /// Produces a single string describing this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString() 
        {
            string strResult = LLRP_Constants.LTKCS_PRETTY_ImpinjInventoryConfiguration_START;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
            strResult += String.Format(LLRP_Constants.LTKCS_PRETTY_XMLNS_INFO,
                LLRP_Constants.ImpinjExtNSPrefix, LLRP_Constants.ImpinjExtNamespace);
            strResult += LLRP_Constants.LTKCS_PRETTY_XSI_INFO;
            strResult += String.Format(LLRP_Constants.LTKCS_PRETTY_XSISL_INFO,
                LLRP_Constants.ImpinjExtNamespace, LLRP_Constants.ImpinjExtSchema);
            strResult += LLRP_Constants.LTKCS_PRETTY_VERSION_INFO;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
    

            strResult += LLRP_Constants.LTKCS_PRETTY_EnableAntDwellTimeLimit_START + Util.ConvertValueTypeToString(EnableAntDwellTimeLimit, LLRP_Constants.LTKCS_FORMAT_BOOL, "") + LLRP_Constants.LTKCS_PRETTY_EnableAntDwellTimeLimit_END;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;

            strResult += LLRP_Constants.LTKCS_PRETTY_EnableSelectGapClose_START + Util.ConvertValueTypeToString(EnableSelectGapClose, LLRP_Constants.LTKCS_FORMAT_BOOL, "") + LLRP_Constants.LTKCS_PRETTY_EnableSelectGapClose_END;

            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
            if (Custom != null)
            {
                int count = Custom.Length;
                for (int i = 0; i < count; i++)
                {
                    strResult += Util.Indent(Custom[i].ToString());
                }
            }
            strResult += LLRP_Constants.LTKCS_PRETTY_ImpinjInventoryConfiguration_END;
            strResult += LLRP_Constants.LTKCS_PRETTY_TABS;
            // return this instance
            return strResult;
        }
        static public PARAM_ImpinjInventoryConfiguration FromXmlNode(XmlNode node)
        {
            // used to keep track of what node has been parsed
            ArrayList parsedNodes;
            parsedNodes = new ArrayList();

            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(node.OwnerDocument.NameTable);
            xmlnsManager.AddNamespace("", LLRP_Constants.LLRPNamespace);
            xmlnsManager.AddNamespace(LLRP_Constants.LLRPNSPrefix, LLRP_Constants.LLRPNamespace);
            xmlnsManager.AddNamespace(LLRP_Constants.ImpinjExtNSPrefix, LLRP_Constants.ImpinjExtNamespace);

            string strObjEnableAntDwellTimeLimit;
            string strObjEnableSelectGapClose;
            //create instance
            PARAM_ImpinjInventoryConfiguration instance = new PARAM_ImpinjInventoryConfiguration();

            // parse fields
            strObjEnableAntDwellTimeLimit = XmlUtil.GetNodeValue(node, LLRP_Constants.LTKCS_XML_enableAntennaDwellTimeLimit);
            // Both flags are read from their own XML elements; the order they are parsed in does
            // not matter, unlike the binary form.
            instance.EnableAntDwellTimeLimit = (System.Boolean)Util.ParseValueTypeFromString(strObjEnableAntDwellTimeLimit, LLRP_Constants.LTKCS_FORMAT_BOOL, "");

            strObjEnableSelectGapClose = XmlUtil.GetNodeValue(node, LLRP_Constants.LTKCS_XML_enableSelectGapClose);
            instance.EnableSelectGapClose = (System.Boolean)Util.ParseValueTypeFromString(strObjEnableSelectGapClose, LLRP_Constants.LTKCS_FORMAT_BOOL, "");
            

            String[] customSiblings = { };
            ArrayList cust = XmlUtil.GetXmlNodeCustomChildren(node, customSiblings, xmlnsManager);
            if (cust != null)
            {
                for (int i = 0; i < cust.Count; i++)
                {
                    // Already-decoded nodes are skipped so a child matched twice is added once.
                    if (!parsedNodes.Contains(cust[i]))
                    {
                        ICustom_Parameter tempCustomParam = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)cust[i]);
                        if (tempCustomParam != null)
                        {
                            if (instance.AddCustomParameter(tempCustomParam))
                            {
                                parsedNodes.Add(cust[i]);
                             }
                        }
                    }
                }
            }

    
            return instance;
        }


    }
}
