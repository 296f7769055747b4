/*
 * Builds, encodes and decodes a vendor-specific LLRP custom parameter that carries one
 * antenna-management mode and any nested custom parameters. AppendToBitArray and ToBitArray write
 * the same layout. That layout is a header, the fixed vendor identifier and subtype, a one-bit
 * mode, seven reserved bits and then each nested parameter; outside TV coding, the byte length is
 * patched back into the header at the end. FromBitArray reads this layout back and returns null
 * with the cursor rewound when the type, vendor or subtype differ. FromXmlNode builds the same
 * object from XML, and both decoders pass nested parameters through AddCustomParameter, which
 * decides which ones are kept.
 */
namespace Org.LLRP.LTK.LLRPV1.Impinj
{
  using System;
  using System.Xml;
  using System.Collections;
  using System.Collections.Generic;
  using Org.LLRP.LTK.LLRPV1;
  using Org.LLRP.LTK.LLRPV1.Impinj;
  using Org.LLRP.LTK.LLRPV1.DataType;
  
  public class PARAM_ImpinjIntelligentAntennaManagement : PARAM_Custom, 
          IC1G2InventoryCommand_Custom_Param , ICustom_Parameter, IParameter
  {
    
    // Parameter Orig: ENUM_ImpinjIntelligentAntennaMode Type: ENUM  
    public ENUM_ImpinjIntelligentAntennaMode ManagementEnabled;
    /// <summary>
    /// Bit width handed to the encoders for ManagementEnabled; the constructor sets it to 1,
    /// matching the single bit FromBitArray reads.
    /// </summary>
    private short ManagementEnabled_len;
    // the list for all the custom parameters
    public readonly CustomParameterArrayList Custom;
            
    // constructor
    public PARAM_ImpinjIntelligentAntennaManagement()
    {
      ManagementEnabled =  ENUM_ImpinjIntelligentAntennaMode.Disabled ;
      ManagementEnabled_len =  1 ; 
      Custom = new CustomParameterArrayList();
      // These two constants are the identity FromBitArray checks; a decoded vendor identifier or
      // subtype that differs from them makes it rewind and return null.
      VendorIdentifier = 25882;
      ParameterSubtype = 1554;
    }
    public uint VENDOR_ID
    {
            get {return VendorIdentifier;}
    }
    public uint SUB_TYPE
    {
            get {return ParameterSubtype;}
    }
    /// <summary>
    /// Keeps a parameter that implements this parameter's nested-parameter interface, or whose
    /// exact runtime type is PARAM_Custom; a subclass of PARAM_Custom without the interface is
    /// refused with false, which stops the FromBitArray loop and makes FromXmlNode skip the node. A
    /// null argument reaches GetType and throws.
    /// </summary>
    public bool AddCustomParameter(ICustom_Parameter param)
    {
        if (param is IImpinjIntelligentAntennaManagement_Custom_Param)
        {
            this.Custom.Add(param);
            return true;
        }
        else if (param.GetType() == typeof(PARAM_Custom))
        {
            this.Custom.Add(param);
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void AppendToBitArray(AutoGrowingBitArray bArr)
    {
      int array_len;
      // Start bit of this parameter; the length patch at the end counts from here and writes at
      // this offset plus 16, just after the 6 reserved and 10 type bits.
      int this_length = bArr.Length;
      if (tvCoding)
        {
            int oldlen = bArr.Length;
            int newLen = oldlen + 1;
            bArr.Length = newLen;
            bArr[oldlen] = true;
            Util.AppendIntToBitArray((uint) this.typeID, 7, bArr);
        }
        else
        {
            // Res
            bArr.Length = bArr.Length + 6;
            // Type
            Util.AppendIntToBitArray((uint) this.typeID, 10, bArr);
            // Length
            bArr.Length = bArr.Length + 16;
        }
      
      // VendorID
      Util.AppendIntToBitArray(VendorIdentifier, 32, bArr);
    
      // Subtype
      Util.AppendIntToBitArray(ParameterSubtype, 32, bArr);
      
      // ManagementEnabled
      try
      {
        // Any exception from encoding the mode is caught and ignored, and encoding goes on with
        // the reserved bits.
        Util.AppendObjToBitArray(this.ManagementEnabled, this.ManagementEnabled_len, bArr);
      }
      catch
      {
      }      
      // Reserved1
      bArr.Length = bArr.Length + 7;
    
      // RepeatedType: Custom Type: PARAM_Custom Orig:PARAM_Custom
      if (Custom != null) 
      {
        // Each nested parameter appends its own header and length, in list order, after the
        // reserved bits.
        array_len = Custom.Length;
        for (int i=0; i < array_len; i++)
        {
            this.Custom[i].AppendToBitArray(bArr);
        }
      }// end of if (this.Custom ...
      
      
      if (!tvCoding)
      {
        // The length covers the whole parameter, header included. For example, with no nested
        // parameters it is 32 header bits, 32 vendor bits, 32 subtype bits, 1 mode bit and 7
        // reserved bits, which makes 104 bits or 13 bytes. Integer division drops any partial
        // byte.
        uint len = (uint) (bArr.Length - this_length)/8;
        BitArray len_array = Util.ConvertIntToBitArray(len, 16);
        for (int j=0; j < len_array.Length; j++)
        {
          // Overwrites the 16 placeholder bits left after the type field; TV coding reserves none,
          // so it is skipped there.
          bArr[this_length+16 + j] = len_array[j];
        }
      }
    }// end of Append(()
    
    public override void ToBitArray(ref bool[]  bit_array, ref int cursor)
    {
      int array_len;
      // Same layout as AppendToBitArray, but into a bool array the caller has already sized; the
      // array is not grown here, so too small an array throws.
      int this_start = cursor;
      if (tvCoding)
        {
            bit_array[cursor] = true;
            cursor += 1;
            Util.ConvertIntToBitArray((uint) this.typeID, 7).CopyTo(bit_array, cursor);
            cursor += 7;
        }
        else
        {
            cursor += 6;
            Util.ConvertIntToBitArray((uint) this.typeID, 10).CopyTo(bit_array, cursor);
            cursor += 10;
            // reserve the length space
            cursor += 16;
        }
      
      // VendorID
      Util.ConvertIntToBitArray(VendorIdentifier, 32).CopyTo(bit_array, cursor);
      cursor += 32;
    
      // Subtype
      Util.ConvertIntToBitArray(ParameterSubtype, 32).CopyTo(bit_array, cursor);
      cursor += 32;
      
      // ManagementEnabled
      try 
      {
        BitArray enc = Util.ConvertObjToBitArray(this.ManagementEnabled, this.ManagementEnabled_len);   
        enc.CopyTo(bit_array, cursor);
        // The cursor advances by the width the encoder actually returned, so the reserved bits
        // follow directly after it.
        cursor += enc.Length;   
      }
      catch
      {
      }
      // Reserved1
      cursor += 7;
    
      // RepeatedType: Custom Type: PARAM_Custom Orig:PARAM_Custom
      if (Custom != null) 
      {
        array_len = Custom.Length;
        for (int i=0; i < array_len; i++)
        {
            this.Custom[i].ToBitArray(ref bit_array, ref cursor);
        }
      }
      
      
      if (!tvCoding)
      {
        // Measured from this_start in bits and stored in bytes at this_start+16, as in
        // AppendToBitArray.
        uint len = (uint) (cursor - this_start)/8;
        BitArray len_array = Util.ConvertIntToBitArray(len, 16);
        len_array.CopyTo(bit_array, this_start+16);
      }
            
    }// end of ToBitArray
    
    public static new PARAM_ImpinjIntelligentAntennaManagement FromBitArray (ref System.Collections.BitArray bit_array, ref int cursor, int length)
    {
      // Returns null without moving the cursor when no bits remain, or when the first bit flags TV
      // coding, which this decoder does not accept.
      if (cursor >= length) return null;
      int value_type_len;
      int this_start = cursor;
      object result;
      PARAM_ImpinjIntelligentAntennaManagement decodedObj = new PARAM_ImpinjIntelligentAntennaManagement();
      // decode if it is a TV type encoding
      decodedObj.tvCoding = bit_array[cursor];
      if (decodedObj.tvCoding) return null;
      // Skips the 6 leading bits, the TV flag among them, to reach the 10-bit type.
      cursor += 6;
      
      // Decode 'Type'
      if ( (int) Util.CalculateVal (ref bit_array, ref cursor, 10) != decodedObj.TypeID)
      {
        // A type mismatch rewinds the cursor so that another decoder can try the same bits.
        cursor = this_start;
        return null;
      }
      // get the parameter length
      decodedObj.length = (ushort) Util.DetermineFieldLength(ref bit_array, ref cursor);
      // The decoded length is in bytes; param_end is an absolute bit position, so a length of 13
      // starting at bit 0 ends at bit 104.
      int param_end = this_start + (decodedObj.length * 8);
      
      // VendorID
      uint vendorID = (uint) Util.CalculateVal (ref bit_array, ref cursor, 32 );
      // Subtype
      uint subtype = (uint) Util.CalculateVal (ref bit_array, ref cursor, 32 );
  
      // The type matched but the vendor or subtype differs, so the bits belong to another custom
      // parameter; the cursor is rewound and null is returned.
      if (decodedObj.VendorIdentifier != vendorID || decodedObj.ParameterSubtype != subtype)
      {
        cursor = this_start;
        return null;
      }
    
      //decode the inner TV parameters here if any
      if (cursor > length || cursor > param_end) throw new Exception("Length mismatch.");
      
      // ManagementEnabled
      value_type_len = 1;
      // Reads a single bit as uint, so only 0 or 1 reaches the enum cast.
      Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out result, typeof(uint), value_type_len);
      decodedObj.ManagementEnabled = (ENUM_ImpinjIntelligentAntennaMode) (uint) result;
      // Reserved1
      cursor += 7;
    
      
      // decode RepeatedType: Custom Type: PARAM_Custom Optional:false isList:true isTVEncode:true byVal:
      //  Len:0 List:Org.LLRP.LTK.LLRPV1.DataType.CustomParameterArrayList
      // now parse into the element
      while (cursor < param_end)
      {
        // Saved so that a nested decode that fails, overruns param_end or is refused can be
        // undone, leaving the cursor on the first unconsumed bit.
        int last_cursor = cursor;
        ICustom_Parameter p = CustomParamDecodeFactory.DecodeCustomParameter(ref bit_array, ref cursor, length);
        // got an LLRP parameter
        if (p != null && cursor <= param_end)
        { // now add the parameterencode
          if (!decodedObj.AddCustomParameter(p)) 
          { // unknown type, stop now
            cursor = last_cursor;
            break;
          }
        }
        else
        { // nothing decoded, or past param_end: rewind and stop
          cursor = last_cursor;
          break;
        }
      }
      // The cursor may stop short of param_end when a nested parameter was refused; no error is
      // raised in that case.
      return decodedObj;
    }
    
    /// <summary>
    /// Builds a multi-line text dump with header lines, the mode's enum name and each nested
    /// parameter indented, closed by a brace line.
    /// </summary>
    public override string ToString()
    {
      string result;
      int array_len;
      result = "Parameter: PARAM_ImpinjIntelligentAntennaManagement:\r\n";
      result += "\r\n";
      result += String.Format(" {0, 27} : {1}\r\n", "Impinj", "http://www.impinj.com/ltk/schema/encoding/xml/1.0");
      result += "[Reserved:6]\r\n";
      result = result + String.Format(" {0, 27} : {1}\r\n", "http://www.impinj.com/ltk/schema/encoding/xml/1.0", "Subtype") + "\r\n";
      result += "\r\n";
      // ManagementEnabled
      result += " ManagementEnabled: " + this.ManagementEnabled.ToString() + "\r\n";
      result += "\r\n";
      if (this.Custom != null) 
      {
        array_len = this.Custom.Length;
        for (int i = 0; i < array_len; i++)
        {
          result += Util.Indent(this.Custom[i].ToString());
        }
      }
      result += "}\r\n";
      result += "\r\n";
      return result;
    }// end of ToString

    /// <summary>
    /// Reads the required ManagementEnabled child under the vendor namespace prefix; Enum.Parse
    /// throws if the text is null or names no enum member.
    /// </summary>
    public static new PARAM_ImpinjIntelligentAntennaManagement FromXmlNode(XmlNode node)
    {
      ArrayList seen = new ArrayList();
      string text;
      XmlNamespaceManager nsmgr = new XmlNamespaceManager(node.OwnerDocument.NameTable);
      nsmgr.AddNamespace("", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
      nsmgr.AddNamespace("llrp", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
      nsmgr.AddNamespace("Impinj", "http://www.impinj.com/ltk/schema/encoding/xml/1.0");
      PARAM_ImpinjIntelligentAntennaManagement newParam = new PARAM_ImpinjIntelligentAntennaManagement();
      text = XmlUtil.GetNodeValue(node, "Impinj:ManagementEnabled");
      newParam.ManagementEnabled = (ENUM_ImpinjIntelligentAntennaMode) System.Enum.Parse(typeof(ENUM_ImpinjIntelligentAntennaMode), text);      
      //Decode any custom parameters
      string[] ignore = {};
      // Every child returned here is offered to the factory; nodes it cannot decode, or that
      // AddCustomParameter refuses, are skipped without error.
      ArrayList custom_params = XmlUtil.GetXmlNodeCustomChildren(node, ignore, nsmgr);
      if (custom_params != null)
      {
        for (int i = 0; i < custom_params.Count; i++)
        {
          // seen holds only accepted nodes, so a node listed twice is decoded once.
          if (!seen.Contains(custom_params[i])) 
          {
            ICustom_Parameter param;
            param = CustomParamDecodeFactory.DecodeXmlNodeToCustomParameter((XmlNode) custom_params[i]);
            if (param != null) 
            {
              if (newParam.AddCustomParameter(param))
              {
                seen.Add(custom_params[i]);    
              }   
            }
          }
        }
      }
      return newParam;
    }// end of FromXmlNode
  }// end of Class
}
