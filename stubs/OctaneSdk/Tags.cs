// Stand-in for the Impinj Octane SDK's tag report types (no SDK here): Tag, TagData and TagReport as
// the stand-in ImpinjReader fills them from the READER_TAGS file.
using System.Collections.Generic;
using System.Text;

namespace Impinj.OctaneSdk
{
    /// <summary>
    /// One tag seen by the reader. ImpinjR420 turns a Tag into a dictionary by reflection and the
    /// screens read the keys "Epc" and "AntennaPortNumber", so these two are its only properties.
    /// </summary>
    public class Tag
    {
        public TagData Epc { get; set; }

        public ushort AntennaPortNumber { get; set; }
    }

    /// <summary>
    /// Tag memory as hex. Printed in 16-bit words separated by spaces ("E200 1234 ..."); the
    /// screens remove the spaces.
    /// </summary>
    public class TagData
    {
        // Upper-case hex digits without spaces.
        private string hex = "";

        public static TagData FromHexString(string hex)
        {
            return new TagData { hex = (hex ?? "").Replace(" ", "").ToUpperInvariant() };
        }

        public string ToHexString()
        {
            var text = new StringBuilder();
            for (int i = 0; i < hex.Length; i += 4)
            {
                if (i > 0)
                {
                    text.Append(' ');
                }
                text.Append(hex, i, System.Math.Min(4, hex.Length - i));
            }
            return text.ToString();
        }

        public override string ToString()
        {
            return ToHexString();
        }
    }

    /// <summary>
    /// What TagsReported hands over: the tags of one report.
    /// </summary>
    public class TagReport
    {
        public List<Tag> Tags { get; set; } = new List<Tag>();
    }
}
