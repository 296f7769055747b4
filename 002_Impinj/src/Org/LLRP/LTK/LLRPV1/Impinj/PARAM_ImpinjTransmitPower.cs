/*
 * Builds, encodes and decodes a vendor-specific LLRP custom parameter holding an unsigned 16-bit
 * transmit power and any nested custom parameters. AppendToBitArray and ToBitArray write a header,
 * the fixed vendor identifier and subtype, the power value and each nested parameter; outside TV
 * coding, they then patch the byte length into the header. FromBitArray reads that layout back and
 * rewinds the cursor and returns null when the type, vendor or subtype differ. FromXmlNode fills
 * the same fields from XML, and both decoders hand nested parameters to AddCustomParameter for
 * acceptance.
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
  
  public class PARAM_ImpinjTransmitPower : PARAM_Custom
  {
    
    // Parameter Orig:  Type: u16  
    public ushort TransmitPower;
    /// <summary>
    /// Bit width handed to the encoders for TransmitPower; FromBitArray reads the value as 16 bits.
    /// </summary>
    private short TransmitPower_len;
    // the list for all the custom parameters
    public readonly CustomParameterArrayList Custom;
            
    // constructor
    public PARAM_ImpinjTransmitPower()
    {
      TransmitPower = 0;
      Custom = new CustomParameterArrayList();
      // The pair FromBitArray compares against after the type check; a mismatch means the bits are
      // some other custom parameter.
      VendorIdentifier = 25882;
      ParameterSubtype = 1561;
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
    /// Accepts parameters that implement this parameter's nested-parameter interface, or whose
    /// exact runtime type is PARAM_Custom, and returns false otherwise; false stops the binary
    /// decode loop and makes the XML loop skip the node.
    /// </summary>
    public bool AddCustomParameter(ICustom_Parameter param)
    {
        if (param is IImpinjTransmitPower_Custom_Param)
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
      // Start bit of this parameter, kept so the final length can be measured from it and written
      // 16 bits past it.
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
      
      // TransmitPower
      try
      {
        // Exceptions from encoding the power are caught and ignored, and encoding goes on with the
        // nested parameters.
        Util.AppendObjToBitArray(this.TransmitPower, this.TransmitPower_len, bArr);
      }
      catch
      {
      }      
      // RepeatedType: Custom Type: PARAM_Custom Orig:PARAM_Custom
      if (Custom != null) 
      {
        // Nested parameters follow the power field directly, since this parameter has no reserved
        // bits after it.
        array_len = Custom.Length;
        for (int i=0; i < array_len; i++)
        {
            this.Custom[i].AppendToBitArray(bArr);
        }
      }// end of if (this.Custom ...
      
      
      if (!tvCoding)
      {
        // The length counts bytes from the start bit. For example, with a 16-bit power field and
        // no nested parameters, 32, 32, 32 and 16 bits make 112 bits, or 14 bytes.
        uint len = (uint) (bArr.Length - this_length)/8;
        BitArray len_array = Util.ConvertIntToBitArray(len, 16);
        for (int j=0; j < len_array.Length; j++)
        {
          // Fills the 16 placeholder bits reserved after the 10-bit type.
          bArr[this_length+16 + j] = len_array[j];
        }
      }
    }// end of Append(()
    
    public override void ToBitArray(ref bool[]  bit_array, ref int cursor)
    {
      int array_len;
      // Writes the same layout into a preallocated bool array; nothing here grows the array, so it
      // must be large enough.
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
      
      // TransmitPower
      try 
      {
        BitArray enc = Util.ConvertObjToBitArray(this.TransmitPower, this.TransmitPower_len);   
        enc.CopyTo(bit_array, cursor);
        // The cursor moves by the width actually encoded.
        cursor += enc.Length;   
      }
      catch
      {
      }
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
        uint len = (uint) (cursor - this_start)/8;
        BitArray len_array = Util.ConvertIntToBitArray(len, 16);
        // Back-patched only for non-TV coding, matching AppendToBitArray.
        len_array.CopyTo(bit_array, this_start+16);
      }
            
    }// end of ToBitArray
    
    public static new PARAM_ImpinjTransmitPower FromBitArray (ref System.Collections.BitArray bit_array, ref int cursor, int length)
    {
      // No bits left, or a set TV flag, gives null with the cursor unchanged.
      if (cursor >= length) return null;
      int value_type_len;
      int this_start = cursor;
      object result;
      PARAM_ImpinjTransmitPower decodedObj = new PARAM_ImpinjTransmitPower();
      // decode if it is a TV type encoding
      decodedObj.tvCoding = bit_array[cursor];
      if (decodedObj.tvCoding) return null;
      cursor += 6;
      
      // Decode 'Type'
      if ( (int) Util.CalculateVal (ref bit_array, ref cursor, 10) != decodedObj.TypeID)
      {
        // Rewinds so that another decoder can try these bits.
        cursor = this_start;
        return null;
      }
      // get the parameter length
      decodedObj.length = (ushort) Util.DetermineFieldLength(ref bit_array, ref cursor);
      // Converts the byte length to an end bit; a length of 14 starting at bit 0 gives 112, so the
      // nested loop below does not run.
      int param_end = this_start + (decodedObj.length * 8);
      
      // VendorID
      uint vendorID = (uint) Util.CalculateVal (ref bit_array, ref cursor, 32 );
      // Subtype
      uint subtype = (uint) Util.CalculateVal (ref bit_array, ref cursor, 32 );
  
      // A matching type but a different vendor or subtype is treated as not this parameter.
      if (decodedObj.VendorIdentifier != vendorID || decodedObj.ParameterSubtype != subtype)
      {
        cursor = this_start;
        return null;
      }
    
      //decode the inner TV parameters here if any
      if (cursor > length || cursor > param_end) throw new Exception("Length mismatch.");
      
      // TransmitPower
      value_type_len = 16;
      // Reads 16 bits as ushort, giving values from 0 to 65535.
      Util.ConvertBitArrayToObj(ref bit_array, ref cursor, out result, typeof(ushort), value_type_len);
      decodedObj.TransmitPower = (ushort) result;
      
      // decode RepeatedType: Custom Type: PARAM_Custom Optional:false isList:true isTVEncode:true byVal:
      //  Len:0 List:Org.LLRP.LTK.LLRPV1.DataType.CustomParameterArrayList
      // now parse into the element
      while (cursor < param_end)
      {
        // Restore point for a nested decode that fails, passes param_end or is refused.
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
      // The cursor may end before param_end if a nested parameter was refused.
      return decodedObj;
    }
    
    public override string ToString()
    {
      string result;
      int array_len;
      result = "Parameter: PARAM_ImpinjTransmitPower:\r\n";
      result += "\r\n";
      result += String.Format(" {0, 27} : {1}\r\n", "Impinj", "http://www.impinj.com/ltk/schema/encoding/xml/1.0");
      result += "[Reserved:6]\r\n";
      result = result + String.Format(" {0, 27} : {1}\r\n", "http://www.impinj.com/ltk/schema/encoding/xml/1.0", "Subtype") + "\r\n";
      result += "\r\n";
      // TransmitPower
      result += " TransmitPower: " + Util.ConvertValueTypeToString(this.TransmitPower, "u16", "") + "\r\n";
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

    public static new PARAM_ImpinjTransmitPower FromXmlNode(XmlNode node)
    {
      ArrayList seen = new ArrayList();
      string text;
      XmlNamespaceManager nsmgr = new XmlNamespaceManager(node.OwnerDocument.NameTable);
      nsmgr.AddNamespace("", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
      nsmgr.AddNamespace("llrp", "http://www.llrp.org/ltk/schema/core/encoding/xml/1.0");
      nsmgr.AddNamespace("Impinj", "http://www.impinj.com/ltk/schema/encoding/xml/1.0");
      PARAM_ImpinjTransmitPower newParam = new PARAM_ImpinjTransmitPower();
      text = XmlUtil.GetNodeValue(node, "Impinj:TransmitPower");
      // TransmitPower is a required child under the vendor prefix, parsed as u16 and then cast to
      // ushort.
      newParam.TransmitPower = (ushort) Util.ParseValueTypeFromString(text, "u16", "");      
      //Decode any custom parameters
      string[] ignore = {};
      ArrayList custom_params = XmlUtil.GetXmlNodeCustomChildren(node, ignore, nsmgr);
      if (custom_params != null)
      {
        for (int i = 0; i < custom_params.Count; i++)
        {
          // Only accepted nodes are recorded in seen, so a repeated node is decoded once.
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
