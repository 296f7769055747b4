namespace Impinj.OctaneSdk
{
    /// <summary>
    /// This event is raised when the buffer of accumulated TagReports is filling up.
    /// </summary>
    public class ReportBufferWarningEvent
    {
        /// <summary>
        /// This value is the percentage of report buffer slots that are filled.
        /// </summary>
        public byte PercentFull;
    }
}
