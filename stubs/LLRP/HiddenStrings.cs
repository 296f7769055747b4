// Stand-in for an obfuscator's string tables that four of 002's Impinj parameter files call
// (PARAM_ImpinjAntennaPolarizationCapability, PARAM_ImpinjDisabledAntennas, PARAM_ImpinjDetailedVersion:
// StringTable.Get; PARAM_ImpinjPlacementConfiguration: btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA).
// Declared only so those files compile: nothing is decoded and no text is held, so their text and XML
// paths stay without their strings.

internal static class StringTable
{
    internal static string Get(int id)
    {
        return string.Empty;
    }
}

namespace btFy13pd5uf4WC4h18
{
    internal static class kgbOBx7BanbFa22Hp9
    {
        internal static string ol99ukmDA(int id)
        {
            return string.Empty;
        }
    }
}
