using Org.LLRP.LTK.LLRPV1.Impinj;

namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Holds one direction report: tag identity, first and last sightings with their sectors, the
    /// report type and the population status. Only this assembly can create one, so callers receive
    /// filled instances and never build their own.
    /// </summary>
    public class DirectionReport
    {
        internal DirectionReport()
        {
        }

        /// <summary>
        /// The EPC from the tag.
        /// </summary>
        public TagData Epc { get; set; }

        /// <summary>
        /// The Timestamp from the last read.
        /// </summary>
        public ImpinjTimestamp LastReadTimestamp { get; set; }

        /// <summary>
        /// The last read sector.
        /// </summary>
        public short LastReadSector { get; set; }

        /// <summary>
        /// The type of report.
        /// </summary>
        public DirectionReportType ReportType { get; set; }

        /// <summary>
        /// The first seen Timestamp.
        /// </summary>
        public ImpinjTimestamp FirstSeenTimestamp { get; set; }

        /// <summary>
        /// The first seen sector.
        /// </summary>
        public byte FirstSeenSector { get; set; }

        /// <summary>
        /// The tag population status.
        /// </summary>
        public DirectionTagPopulationStatus TagPopulationStatus { get; set; }

        /// <summary>
        /// Direction diagnostic data (if enabled).
        /// </summary>
        public PARAM_ImpinjDirectionDiagnosticData DirectionDiagnosticData { get; set; }
    }
}
