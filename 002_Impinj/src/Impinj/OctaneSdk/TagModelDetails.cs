/*
 * Derives a tag's model name, EPC and user memory sizes in bits, and QT support from its TID hex
 * string. The string constructor reads two four-character fields, resets every property to its
 * default, then fills them in only for recognised codes. The parameterless constructor gives the
 * same defaults with no lookup. Properties have private setters, so values are fixed once
 * construction ends.
 */
namespace Impinj.OctaneSdk
{
    public class TagModelDetails
    {
        public TagModelName ModelName { get; private set; }
        public ushort UserMemorySizeBits { get; private set; }
        public ushort EpcSizeBits { get; private set; }
        public bool SupportsQt { get; private set; }

        /// <summary>
        /// Defaults are Other, zero sizes and no QT; any TID the switch does not match keeps
        /// exactly these values.
        /// </summary>
        private void Reset()
        {
            ModelName = TagModelName.Other;
            EpcSizeBits = 0;
            UserMemorySizeBits = 0;
            SupportsQt = false;
        }

        internal TagModelDetails()
        {
            Reset();
        }

        /// <summary>
        /// The tid must be at least eight characters: Substring throws for shorter input, and a
        /// null tid throws before any property is set.
        /// </summary>
        internal TagModelDetails(string tid)
        {
            // ToUpper makes the match case-insensitive, so "e200200f..." and "E200200F..." both
            // give Monza4D.
            string tidLocationCodeHex = tid.Substring(0, 4).ToUpper();
            string xtidHex = tid.Substring(4, 4).ToUpper();

            // Reset runs before the prefix check so that an early return still leaves every
            // property set to its default.
            Reset();

            // For any other first four characters the method returns at once, even when the next
            // four would match a case below.
            if (tidLocationCodeHex != "E200")
            {
                return;
            }

            // Example: "E2002012..." passes the prefix check and matches "2012", giving Monza4E
            // with a 496-bit EPC, 128 bits of user memory and no QT.
            switch (xtidHex)
            {
                case "2001":
                    ModelName = TagModelName.Monza4QT;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 512;
                    SupportsQt = true;
                    break;
                case "2011":
                    ModelName = TagModelName.Monza4U;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 512;
                    SupportsQt = false;
                    break;
                case "2012":
                    ModelName = TagModelName.Monza4E;
                    EpcSizeBits = 496;
                    UserMemorySizeBits = 128;
                    SupportsQt = false;
                    break;
                case "200F":
                    ModelName = TagModelName.Monza4D;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 32;
                    SupportsQt = false;
                    break;
                case "2105":
                    ModelName = TagModelName.Monza5;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 0;
                    SupportsQt = false;
                    break;
                case "205D":
                    ModelName = TagModelName.Monza5U;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 32;
                    SupportsQt = false;
                    break;
                case "204F":
                    ModelName = TagModelName.MonzaX_2K_Dura;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 2176;
                    SupportsQt = true;
                    break;
                case "200D":
                    ModelName = TagModelName.MonzaX_8K_Dura;
                    EpcSizeBits = 128;
                    UserMemorySizeBits = 8192;
                    SupportsQt = true;
                    break;
                case "200A":
                    ModelName = TagModelName.MonzaR6;
                    EpcSizeBits = 96;
                    UserMemorySizeBits = 0;
                    SupportsQt = false;
                    break;
                // This case sets both sizes to zero, so callers can't tell it from an unknown
                // model by the sizes alone; only ModelName differs.
                case "200B":
                    ModelName = TagModelName.MonzaR6_P;
                    EpcSizeBits = 0;
                    UserMemorySizeBits = 0;
                    SupportsQt = false;
                    break;
                case "2080":
                    ModelName = TagModelName.MonzaR6_A;
                    EpcSizeBits = 96;
                    UserMemorySizeBits = 0;
                    SupportsQt = false;
                    break;
                case "2069":
                    ModelName = TagModelName.MonzaS6_C;
                    EpcSizeBits = 96;
                    UserMemorySizeBits = 32;
                    SupportsQt = false;
                    break;
            }
        }
    }
}
