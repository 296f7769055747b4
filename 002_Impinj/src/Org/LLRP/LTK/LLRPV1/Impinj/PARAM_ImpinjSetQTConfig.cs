/*
 * Represents one custom LLRP access-command parameter: an op spec ID, an access password, three
 * enumerated settings and a list of nested custom parameters. It converts between that object and
 * LLRP binary in two ways: AppendToBitArray writes into a growing bit array, and ToBitArray writes
 * into a preallocated bool array at a cursor. FromBitArray decodes binary and FromXmlNode builds
 * the object from XML. ToString renders it as XML text. The encoders and FromBitArray use the same
 * field order: header, vendor identifier, subtype, OpSpecID, AccessPassword, three 8-bit enum
 * fields, a 32-bit gap, then sub-parameters. Both decoders fill the Custom list only through
 * AddCustomParameter.
 */
using System;
using System.Xml;
using System.Collections;
using Org.LLRP.LTK.LLRPV1;
using Org.LLRP.LTK.LLRPV1.DataType;
namespace Org.LLRP.LTK.LLRPV1.Impinj
{
    /// <summary>
    /// PARAM_ImpinjSetQTConfig
    /// </summary>
    public class PARAM_ImpinjSetQTConfig : PARAM_Custom, IAccessCommandOpSpec_Custom_Param, ICustom_Parameter, Org.LLRP.LTK.LLRPV1.DataType.IParameter
    {
        /// <summary> OpSpecID with rules [None]</summary>
        public UInt16 OpSpecID;
        
        /// <summary>
        /// Bit width handed to the encoders for OpSpecID; FromBitArray does not read this field and
        /// uses its own fixed width of 16.
        /// </summary>
        private Int16 OpSpecIDLenInBits=0;
        /// <summary> AccessPassword with rules [None]</summary>
        public UInt32 AccessPassword;
        
        private Int16 AccessPasswordLenInBits=0;
        /// <summary> DataProfile with rules [None]</summary>
        public ENUM_ImpinjQTDataProfile DataProfile;
        
        /// <summary>
        /// Each of the three enum fields is encoded in 8 bits, the same width FromBitArray reads
        /// with len = 8.
        /// </summary>
        private Int16 DataProfileLenInBits=8;
        /// <summary> AccessRange with rules [None]</summary>
        public ENUM_ImpinjQTAccessRange AccessRange;
        
        private Int16 AccessRangeLenInBits=8;
        /// <summary> Persistence with rules [None]</summary>
        public ENUM_ImpinjQTPersistence Persistence;
        
        private Int16 PersistenceLenInBits=8;
        /// <summary> The Custom list</summary>
        public readonly Org.LLRP.LTK.LLRPV1.DataType.CustomParameterArrayList Custom = new Org.LLRP.LTK.LLRPV1.DataType.CustomParameterArrayList();
        

        /// <summary>
        /// The VENDOR_ID
        /// </summary>
        public UInt32 VENDOR_ID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.VendorIdentifier; }
        }
        /// <summary>
        /// The SUB_TYPE
        /// </summary>
        public UInt32 SUB_TYPE
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.ParameterSubtype; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PARAM_ImpinjSetQTConfig() { 
            
            // The vendor identifier and subtype set here are what VENDOR_ID and SUB_TYPE return,
            // and FromBitArray compares them with the decoded values to recognise this parameter.
            this.AccessRangeLenInBits=8;
            
            this.PersistenceLenInBits=8;
            
			this.VendorIdentifier = 25882;
			
            this.ParameterSubtype = 46;
        }



        /// <summary>
        /// Add a custom parameter
        /// </summary>
        /// <param name="param">the parameter</param>
        /// <returns>true if the parameter was added, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool AddCustomParameter(ICustom_Parameter param){
				// Accepts parameters marked with IImpinjSetQTConfig_Custom_Param, or an object
				// whose exact type is PARAM_Custom (a subclass fails the GetType test); anything
				// else is not stored and returns false, which makes both decoders stop or skip.
				if (param is IImpinjSetQTConfig_Custom_Param)
				{
					this.Custom.Add(param);
					return true;
				}
				
				if (param.GetType() == typeof(PARAM_Custom))
				{
					this.Custom.Add(param);
					return true;
				}
				
				return false;
		}
		
        /// <summary>Appends  bits for this parameter to the given bitarray</summary>
        /// <param name="bArr">the bit array</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AppendToBitArray(Org.LLRP.LTK.LLRPV1.DataType.AutoGrowingBitArray bArr)
        {
            // Start of this parameter in the array, kept so the byte length can later be computed
            // and written 16 bits after it.
            int curBitArrayPosition = bArr.Length;
            // TV coding writes a set bit and a 7-bit type with no length field; TLV coding writes
            // 6 reserved bits, a 10-bit type and a 16-bit placeholder that is filled in at the
            // end.
            if (this.tvCoding)
            {
                int pos=bArr.Length;
                bArr.Length++;
                bArr[pos]=true;
                Util.AppendIntToBitArray((uint)this.typeID, 7, bArr);
            }
            else
            {
                bArr.Length += 6;
                Util.AppendIntToBitArray((uint)this.typeID, 10, bArr);
                
                // reserve space for field length
                bArr.Length += 16;
            }
            // append VendorIdentifier to the array
            {    
                // Vendor identifier and subtype follow the header as two 32-bit values, before any
                // field data.
                Util.AppendIntToBitArray(this.VendorIdentifier,32,bArr);
            }
            // append ParameterSubtype to the array
            {    
                Util.AppendIntToBitArray(this.ParameterSubtype,32,bArr);
            }
            //  OpSpecID (<XML type:MSBitFirst></XML>)
			if (OpSpecID != null)
            {
                try
                {
                    Util.AppendObjToBitArray(OpSpecID,OpSpecIDLenInBits, bArr);
                }
                catch {}
            }
            //  AccessPassword (<XML type:MSBitFirst></XML>)
			if (AccessPassword != null)
            {
                try
                {
                    Util.AppendObjToBitArray(AccessPassword,AccessPasswordLenInBits, bArr);
                }
                catch {}
            }
            //  DataProfile (StandardDataType: <XML type:None></XML>)
			if(DataProfile != null)
				try
				{
				    Util.AppendObjToBitArray(DataProfile, DataProfileLenInBits, bArr);
				}
				catch{}
            //  AccessRange (StandardDataType: <XML type:None></XML>)
			if(AccessRange != null)
				try
				{
				    Util.AppendObjToBitArray(AccessRange, AccessRangeLenInBits, bArr);
				}
				catch{}
            //  Persistence (StandardDataType: <XML type:None></XML>)
			if(Persistence != null)
				try
				{
				    Util.AppendObjToBitArray(Persistence, PersistenceLenInBits, bArr);
				}
				catch{}


            // Extends the array by 32 bits without writing them, so sub-parameters start where
            // FromBitArray expects them after it skips the same 32 bits.
            bArr.Length+= 32;
            
			if (this.Custom != null)
			{
        		// Each nested parameter appends its own complete encoding, header included, and
        		// those bits count toward this parameter's length.
        		int max = this.Custom.Length;
        		for (int par=0; par < max; par++)
        		{
    				Custom[par].AppendToBitArray(bArr);
        		}
			}
			
            // calculate the parameter length and insert it in the array
            if(!this.tvCoding)
            {
                // Length counts whole bytes from this parameter's start to the current end, nested
                // parameters included. For example, 192 bits appended since the start gives 24.
                // The value is stored as 16 bits right after the reserved and type bits.
                UInt32 length = (uint)((bArr.Length - curBitArrayPosition)/8);
                BitArray length_ba = Util.ConvertIntToBitArray(length, 16);
                for(int i=0; i<length_ba.Length; i++)
                    bArr[curBitArrayPosition+16+i]=length_ba[i];
            }
        }

        /// <summary>
        /// Encodes this parameter to the given bit_array at a specific cursor
        /// </summary>
        /// <param name="bit_array">the Bit Array</param>
        /// <param name="cursor">the cursor</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ToBitArray(ref bool[] bit_array, ref int cursor)
        {
            // Same layout as AppendToBitArray, but the caller must supply an array large enough
            // for the whole parameter. lenField_pos records the start so the length can be
            // back-filled.
            int lenField_pos = cursor;
            if(tvCoding)
            {
                bit_array[cursor] = true;
                cursor++;
                Util.ConvertIntToBitArray((uint)this.typeID, 7).CopyTo(bit_array, cursor);
                cursor+=7;	
            }
            else
            {
                cursor+=6;
                Util.ConvertIntToBitArray((uint)this.typeID, 10).CopyTo(bit_array, cursor);
                cursor+=10;
            
                // reserve space for field length
                cursor+=16;
            }
            // encode VendorIdentifier and append it to the array
            {    
                Util.ConvertIntToBitArray(this.VendorIdentifier,32).CopyTo(bit_array,cursor);
                cursor+=32;
            }
            // encode ParameterSubtype and append it to the array
            {    
                Util.ConvertIntToBitArray(this.ParameterSubtype,32).CopyTo(bit_array,cursor);
                cursor+=32;
            }
            //  OpSpecID (<XML type:MSBitFirst></XML>)
			if (OpSpecID != null)
            {
                try
                {
                BitArray tmpBA = Util.ConvertObjToBitArray(OpSpecID, OpSpecIDLenInBits);
                tmpBA.CopyTo(bit_array, cursor);
                cursor+=tmpBA.Length;
                }
                catch {}
            }
            //  AccessPassword (<XML type:MSBitFirst></XML>)
			if (AccessPassword != null)
            {
                try
                {
                BitArray tmpBA = Util.ConvertObjToBitArray(AccessPassword, AccessPasswordLenInBits);
                tmpBA.CopyTo(bit_array, cursor);
                cursor+=tmpBA.Length;
                }
                catch {}
            }
            //  DataProfile (StandardDataType: <XML type:None></XML>)
			if(DataProfile != null)
				try
				{
				    BitArray tmpBA = Util.ConvertObjToBitArray(DataProfile, DataProfileLenInBits);
			        tmpBA.CopyTo(bit_array, cursor);
			        cursor += tmpBA.Length;
				}
				catch{}
            //  AccessRange (StandardDataType: <XML type:None></XML>)
			if(AccessRange != null)
				try
				{
				    BitArray tmpBA = Util.ConvertObjToBitArray(AccessRange, AccessRangeLenInBits);
			        tmpBA.CopyTo(bit_array, cursor);
			        cursor += tmpBA.Length;
				}
				catch{}
            //  Persistence (StandardDataType: <XML type:None></XML>)
			if(Persistence != null)
				try
				{
				    BitArray tmpBA = Util.ConvertObjToBitArray(Persistence, PersistenceLenInBits);
			        tmpBA.CopyTo(bit_array, cursor);
			        cursor += tmpBA.Length;
				}
				catch{}

			
			// Skips 32 bits to match the 32-bit gap in AppendToBitArray; whatever the array
			// already holds there is left unchanged.
			cursor+=32;
			if (this.Custom != null)
			{
        		int max = this.Custom.Length;
        		for (int par=0; par < max; par++)
        		{
    				Custom[par].ToBitArray(ref bit_array, ref cursor);
        		}
			}

			
            // calculate the parameter length and write it
            if(!this.tvCoding)
            {
                // The length is written at lenField_pos + 16, after the 6 reserved bits and the
                // 10-bit type, and is the number of bytes the cursor advanced.
                Util.ConvertIntToBitArray((uint)(cursor - lenField_pos) / 8, 16).CopyTo(bit_array, lenField_pos+16);
            }
        }

        /// <summary>
        /// Creates an instance of PARAM_ImpinjSetQTConfig using bits in bit_array at the cursor.
        /// If it cannot do so,returns null.
        /// </summary>
        /// <param name="bit_array">BitArray</param>
        /// <param name="cursor">int</param>
        /// <param name="length">int</param>
        /// <returns>PARAM_ImpinjSetQTConfig</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PARAM_ImpinjSetQTConfig FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
            // Returns null at or past the end of the data, for TV coding, for a different type, or
            // for a different vendor/subtype. In the last two cases the cursor is restored to the
            // start so a caller can try another decoder.
            if(cursor >= length)     
                return null;
            int len;
            int bitArrayPos = cursor;
            object val;
            PARAM_ImpinjSetQTConfig param = new PARAM_ImpinjSetQTConfig();
            param.tvCoding = bit_array[cursor];
            if(param.tvCoding)
                return null;
            cursor += 6;
            // The 10-bit type after the 6 reserved bits must equal this class's TypeID.
            if ((int)Util.CalculateVal(ref bit_array, ref cursor, 10) != param.TypeID)
            {
                cursor = bitArrayPos;
                return null;
            }
            // DetermineFieldLength reads the 16-bit byte length; innerPar_lim is the bit index
            // where this parameter ends. For example, a start of 0 and a length of 24 give a limit
            // of 192.
            param.length = (ushort)Org.LLRP.LTK.LLRPV1.DataType.Util.DetermineFieldLength(ref bit_array, ref cursor);
            int innerPar_lim = bitArrayPos + param.length*8;
			
			UInt32 vendorId= (UInt32) Util.CalculateVal(ref bit_array, ref cursor, 32);
			UInt32 subtype= (UInt32) Util.CalculateVal(ref bit_array, ref cursor, 32);
			
			if (param.VendorIdentifier != vendorId || param.ParameterSubtype != subtype)
			{
                cursor = bitArrayPos;
                return null;
			}
			
			// Before each field the cursor is checked against both the buffer end and the
			// parameter end. Overrunning throws instead of returning null, so the cursor is not
			// restored in that case.
			if (cursor > length || cursor>innerPar_lim)
				throw new Exception("Exception");
			len = 16;
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt16), len);
			param.OpSpecID = (UInt16)val;
			if (cursor > length || cursor>innerPar_lim)
				throw new Exception("Exception");
			len = 32;
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt32), len);
			param.AccessPassword = (UInt32)val;
			if (cursor > length || cursor>innerPar_lim)
				throw new Exception("Exception");
			len = 8;
			// Each enum is read as an 8-bit unsigned value and cast directly, so a number with no
			// named member still becomes an enum value.
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt32), len);
			param.DataProfile = (ENUM_ImpinjQTDataProfile)((UInt32)val);
			if (cursor > length || cursor>innerPar_lim)
				throw new Exception("Exception");
			len = 8;
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt32), len);
			param.AccessRange = (ENUM_ImpinjQTAccessRange)((UInt32)val);
			if (cursor > length || cursor>innerPar_lim)
				throw new Exception("Exception");
			len = 8;
			Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out val, typeof(UInt32), len);
			param.Persistence = (ENUM_ImpinjQTPersistence)((UInt32)val);

			
			// Skips the 32-bit gap the encoders leave before the sub-parameters.
			cursor+=32;
			// Decodes nested custom parameters until the parameter end. A null result or a
			// rejection by AddCustomParameter stops the loop with the cursor reset, so the
			// remaining bits are left to the caller.
			while (cursor < innerPar_lim)
			{
				int oldC = cursor;
				ICustom_Parameter p = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
				if (p != null) 
				{
					// A sub-parameter that runs past this parameter's end stops the loop with the
					// cursor back at its start, and the one just decoded is discarded.
					if (cursor>innerPar_lim) {cursor = oldC; break;}
					if (!param.AddCustomParameter(p)) {cursor = oldC; break;}
				}
				else {cursor = oldC; break;}
			}
            // The cursor now sits after the last accepted sub-parameter, which can be short of
            // innerPar_lim if the loop stopped early.
            return param;
        }

        /// <summary>
        /// This function returns a Indented String in XML format showing all localParameters and values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            
            // Builds indented XML: the root element declares the core namespace as default and
            // under the llrp prefix, plus the impinj prefix. Each field goes on its own line,
            // enums are written by member name, and nested parameters follow.
            String str = "<!-- PARAM_ImpinjSetQTConfig -->\n";
			str += "<"+ "PARAM_ImpinjSetQTConfig"
			 + " xmlns=\"" + "http://www.llrp.org/ltk/schema/core/encoding/binary/1.0"+ "\""
			 + " xmlns:"+ "impinj" + "=\"" + "http://developer.impinj.com/ltk/schema/encoding/binary/1.0" + "\""
			 + " xmlns:"+ "llrp" + "=\"" + "http://www.llrp.org/ltk/schema/core/encoding/binary/1.0" + "\""
			 + ">";
			
        
            //OpSpecID
            str += "\n";
			if (OpSpecID != null)
            {
                // The u16 and u32 formats used here are the same ones FromXmlNode parses, so these
                // values can round-trip through XML.
                str += "<OpSpecID>" + Util.ConvertValueTypeToString(OpSpecID, "u16", "")+"</OpSpecID>";
            }

            //AccessPassword
            str += "\n";
			if (AccessPassword != null)
            {
                str += "<AccessPassword>" + Util.ConvertValueTypeToString(AccessPassword, "u32", "")+"</AccessPassword>";
            }
            //DataProfile
            str += "\n<DataProfile>"+this.DataProfile.ToString()+"</DataProfile>";
            //AccessRange
            str += "\n<AccessRange>"+this.AccessRange.ToString()+"</AccessRange>";
            //Persistence
            str += "\n<Persistence>"+this.Persistence.ToString()+"</Persistence>";
			// Each nested parameter renders itself, and Util.Indent shifts that text one level
			// under this element.
			if (this.Custom != null)
			{
				int max= this.Custom.Length;
        		for (int par=0; par < max; par++)
				{
					str += Util.Indent(Custom[par].ToString());
				}
			}

			str += "\n</PARAM_ImpinjSetQTConfig>";
            
            return str;
        }

        /// <summary>
        /// Creates an instance of PARAM_ImpinjSetQTConfig using node. 
        /// If it cannot do so,returns null.
        /// </summary>
        /// <param name="node">XmlNode node</param>
        /// <returns>PARAM_ImpinjSetQTConfig</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PARAM_ImpinjSetQTConfig FromXmlNode(XmlNode node)
        {
			// processedNodes records the XML child nodes already turned into custom parameters, so each
			// node is added at most once.
			System.Collections.ArrayList processedNodes= new System.Collections.ArrayList();
			string str;
			// The default and llrp prefixes both map to the core LLRP namespace, and impinj maps
			// to the vendor namespace. GetXmlNodeCustomChildren uses these prefixes to locate the
			// custom child elements.
			XmlNamespaceManager nsmgr= new XmlNamespaceManager(node.OwnerDocument.NameTable);
			nsmgr.AddNamespace("", "http://www.llrp.org/ltk/schema/core/encoding/binary/1.0");
			nsmgr.AddNamespace("llrp", "http://www.llrp.org/ltk/schema/core/encoding/binary/1.0");
			nsmgr.AddNamespace("impinj", "http://developer.impinj.com/ltk/schema/encoding/binary/1.0");

            PARAM_ImpinjSetQTConfig param = new PARAM_ImpinjSetQTConfig();
            str = XmlUtil.GetNodeValue(node, ".//OpSpecID");
			param.OpSpecID = (UInt16)Util.ParseValueTypeFromString(str, "u16", "");
            str = XmlUtil.GetNodeValue(node, ".//AccessPassword");
			param.AccessPassword = (UInt32)Util.ParseValueTypeFromString(str, "u32", "");
            str = XmlUtil.GetNodeValue(node, ".//DataProfile");
                // Enum.Parse accepts a member name or a numeric string and throws otherwise, so
                // bad enum text aborts the whole conversion instead of returning null.
                param.DataProfile = (ENUM_ImpinjQTDataProfile)Enum.Parse(typeof(ENUM_ImpinjQTDataProfile), str);
            str = XmlUtil.GetNodeValue(node, ".//AccessRange");
                param.AccessRange = (ENUM_ImpinjQTAccessRange)Enum.Parse(typeof(ENUM_ImpinjQTAccessRange), str);
            str = XmlUtil.GetNodeValue(node, ".//Persistence");
                param.Persistence = (ENUM_ImpinjQTPersistence)Enum.Parse(typeof(ENUM_ImpinjQTPersistence), str);
			// An empty fixup_tag array is passed, so no extra tag names are added to the
			// custom-child lookup.
			string[]	fixup_tag = new string[0];
			ArrayList objs= XmlUtil.GetXmlNodeCustomChildren(node, fixup_tag, nsmgr);
			if (objs != null)
			{
        		int max= objs.Count;
        		for (int par=0; par < max; par++)
				{
					// A child node that does not decode, or that AddCustomParameter rejects, is
					// skipped without error and the loop moves on to the next node.
					if (!processedNodes.Contains(objs[par]))
					{
						ICustom_Parameter ccp= CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode)objs[par]);
						if (ccp != null && param.AddCustomParameter(ccp))
						{
							processedNodes.Add(objs[par]);
						}
					}
				}
			}

            return param;
        }
    // end of class PARAM_ImpinjSetQTConfig
    }
}
