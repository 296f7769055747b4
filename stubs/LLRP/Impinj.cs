// Stand-in for the parts of the LLRP toolkit's Impinj extension that 002 does not hold (extension not
// served here): the markers of what each Impinj parameter may contain, the enumerations its parameters
// use, the three version parameters PARAM_ImpinjDetailedVersion nests, and the text constants that
// Impinj_V1.cs names. Written from those callers; enum members and the version subtypes are this
// stand-in's own.
using System;
using System.Collections;
using System.Xml;
using Org.LLRP.LTK.LLRPV1.DataType;

namespace Org.LLRP.LTK.LLRPV1.Impinj
{
    // What each Impinj parameter accepts in its Custom list besides a plain PARAM_Custom (markers only).
    public interface IImpinjRFDopplerFrequency_Custom_Param { }
    public interface IImpinjInventoryConfiguration_Custom_Param { }
    public interface IImpinjTransmitPower_Custom_Param { }
    public interface IImpinjDisabledAntennas_Custom_Param { }
    public interface IImpinjAntennaPolarizationCapability_Custom_Param { }
    public interface IImpinjDetailedVersion_Custom_Param { }
    public interface IImpinjGetQTConfigOpSpecResult_Custom_Param { }
    public interface IImpinjIntelligentAntennaManagement_Custom_Param { }
    public interface IImpinjMarginRead_Custom_Param { }
    public interface IImpinjPlacementConfiguration_Custom_Param { }
    public interface IImpinjSetQTConfig_Custom_Param { }

    public enum ENUM_ImpinjAntennaPolarizationType
    {
        LinearHorizontal = 0,
        LinearVertical = 1,
        CircularRight = 2,
        CircularLeft = 3,
    }

    public enum ENUM_ImpinjGetQTConfigResultType
    {
        Success = 0,
        Nonspecific_Tag_Error = 1,
        No_Response_From_Tag = 2,
        Nonspecific_Reader_Error = 3,
        Incorrect_Password_Error = 4,
    }

    public enum ENUM_ImpinjQTDataProfile
    {
        Unknown = 0,
        Private = 1,
        Public = 2,
    }

    public enum ENUM_ImpinjQTAccessRange
    {
        Unknown = 0,
        Normal_Range = 1,
        Short_Range = 2,
    }

    public enum ENUM_ImpinjQTPersistence
    {
        Unknown = 0,
        Temporary = 1,
        Permanent = 2,
    }

    /// <summary>One bit on the wire.</summary>
    public enum ENUM_ImpinjIntelligentAntennaMode
    {
        Disabled = 0,
        Enabled = 1,
    }

    /// <summary>Named only as the type of DirectionReport.DirectionDiagnosticData.</summary>
    public class PARAM_ImpinjDirectionDiagnosticData : PARAM_Custom
    {
    }

    /// <summary>Hub versions nested in PARAM_ImpinjDetailedVersion (header only; any body is kept as Data).</summary>
    public class PARAM_ImpinjHubVersions : PARAM_Custom
    {
        public PARAM_ImpinjHubVersions()
        {
            VendorIdentifier = 25882;
            ParameterSubtype = 65001;
        }

        public static new PARAM_ImpinjHubVersions FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
            return NestedVersion.Decode(new PARAM_ImpinjHubVersions(), ref bit_array, ref cursor, length);
        }

        public static new PARAM_ImpinjHubVersions FromXmlNode(XmlNode node)
        {
            return new PARAM_ImpinjHubVersions();
        }

        public override string ToString()
        {
            return "<ImpinjHubVersions>" + lineSep + "</ImpinjHubVersions>" + lineSep;
        }
    }

    /// <summary>Antenna array version nested in PARAM_ImpinjDetailedVersion (header only; any body is kept as Data).</summary>
    public class PARAM_ImpinjArrayVersion : PARAM_Custom
    {
        public PARAM_ImpinjArrayVersion()
        {
            VendorIdentifier = 25882;
            ParameterSubtype = 65002;
        }

        public static new PARAM_ImpinjArrayVersion FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
            return NestedVersion.Decode(new PARAM_ImpinjArrayVersion(), ref bit_array, ref cursor, length);
        }

        public static new PARAM_ImpinjArrayVersion FromXmlNode(XmlNode node)
        {
            return new PARAM_ImpinjArrayVersion();
        }

        public override string ToString()
        {
            return "<ImpinjArrayVersion>" + lineSep + "</ImpinjArrayVersion>" + lineSep;
        }
    }

    /// <summary>Bluetooth LE version nested in PARAM_ImpinjDetailedVersion (header only; any body is kept as Data).</summary>
    public class PARAM_ImpinjBLEVersion : PARAM_Custom
    {
        public PARAM_ImpinjBLEVersion()
        {
            VendorIdentifier = 25882;
            ParameterSubtype = 65003;
        }

        public static new PARAM_ImpinjBLEVersion FromBitArray(ref BitArray bit_array, ref int cursor, int length)
        {
            return NestedVersion.Decode(new PARAM_ImpinjBLEVersion(), ref bit_array, ref cursor, length);
        }

        public static new PARAM_ImpinjBLEVersion FromXmlNode(XmlNode node)
        {
            return new PARAM_ImpinjBLEVersion();
        }

        public override string ToString()
        {
            return "<ImpinjBLEVersion>" + lineSep + "</ImpinjBLEVersion>" + lineSep;
        }
    }

    internal static class NestedVersion
    {
        /// <summary>Null with the cursor where it was unless the TLV at the cursor has p's vendor and subtype.</summary>
        internal static T Decode<T>(T p, ref BitArray bit_array, ref int cursor, int length) where T : PARAM_Custom
        {
            int start = cursor;
            PARAM_Custom any = PARAM_Custom.FromBitArray(ref bit_array, ref cursor, length);
            if (any == null) return null;
            if (any.VendorIdentifier != p.VendorIdentifier || any.ParameterSubtype != p.ParameterSubtype)
            {
                cursor = start;
                return null;
            }
            p.length = any.length;
            p.Data = any.Data;
            return p;
        }
    }

    /// <summary>
    /// Text pieces of Impinj_V1.cs. Its ToString writes XML with them and its FromXmlNode reads the
    /// same element names back.
    /// </summary>
    public static class LLRP_Constants
    {
        public const string MSG = "Parameter ends before its fields.";

        public const string LLRPNSPrefix = "llrp";
        public const string LLRPNamespace = "urn:llrp:ltk:core:xml:1.0";
        public const string ImpinjExtNSPrefix = "Impinj";
        public const string ImpinjExtNamespace = "urn:impinj:ltk:xml:1.0";
        public const string ImpinjExtSchema = "Impinj.xsd";

        public const string LTKCS_FORMAT_SHORT = "s16";
        public const string LTKCS_FORMAT_BOOL = "u1";

        public const string LTKCS_PRETTY_TABS = "\r\n";
        public const string LTKCS_PRETTY_XMLNS_INFO = " xmlns:{0}=\"{1}\"";
        /// <summary>No schema-instance reference: no schema ships here.</summary>
        public const string LTKCS_PRETTY_XSI_INFO = "";
        public const string LTKCS_PRETTY_XSISL_INFO = " schema=\"{0} {1}\"";
        /// <summary>Closes the parameter's start tag.</summary>
        public const string LTKCS_PRETTY_VERSION_INFO = ">";

        public const string LTKCS_PRETTY_ImpinjRFDopplerFrequency_START = "<Impinj:ImpinjRFDopplerFrequency";
        public const string LTKCS_PRETTY_ImpinjRFDopplerFrequency_END = "</Impinj:ImpinjRFDopplerFrequency>";
        public const string LTKCS_PRETTY_DopplerFrequency_START = "  <Impinj:DopplerFrequency>";
        public const string LTKCS_PRETTY_DopplerFrequency_END = "</Impinj:DopplerFrequency>";
        public const string LTKCS_XML_dopplerFrequency = "Impinj:DopplerFrequency";

        public const string LTKCS_PRETTY_ImpinjInventoryConfiguration_START = "<Impinj:ImpinjInventoryConfiguration";
        public const string LTKCS_PRETTY_ImpinjInventoryConfiguration_END = "</Impinj:ImpinjInventoryConfiguration>";
        public const string LTKCS_PRETTY_EnableAntDwellTimeLimit_START = "  <Impinj:EnableAntDwellTimeLimit>";
        public const string LTKCS_PRETTY_EnableAntDwellTimeLimit_END = "</Impinj:EnableAntDwellTimeLimit>";
        public const string LTKCS_XML_enableAntennaDwellTimeLimit = "Impinj:EnableAntDwellTimeLimit";
        public const string LTKCS_PRETTY_EnableSelectGapClose_START = "  <Impinj:EnableSelectGapClose>";
        public const string LTKCS_PRETTY_EnableSelectGapClose_END = "</Impinj:EnableSelectGapClose>";
        public const string LTKCS_XML_enableSelectGapClose = "Impinj:EnableSelectGapClose";
    }
}
