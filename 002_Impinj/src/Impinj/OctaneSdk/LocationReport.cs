using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Plain data holder with no change notification; the constructor leaves Data as an empty list,
    /// never null.
    /// </summary>
    public class LocationConfidenceFactors
    {
        private ushort mReadCount;
        private List<uint> mData;

        /// <summary>
        /// Create an instance of LocationConfidenceFactors class.
        /// </summary>
        internal LocationConfidenceFactors()
        {
            // Data starts empty so readers can enumerate it at once; the setter can still assign
            // null later.
            Data = new List<uint>();
        }

        public ushort ReadCount
        {
            get { return mReadCount; }
            set { mReadCount = value; }
        }

        public List<uint> Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }

    /// <summary>
    /// Result object filled in by code in this assembly; only ConfidenceFactors gets a value at
    /// construction, and every other field keeps its default until assigned.
    /// </summary>
    public class LocationReport
    {
        private TagData mTag;
        private ImpinjTimestamp mTimestamp;
        /// <summary>
        /// Coordinates are signed, so negative centimetre values can be stored.
        /// </summary>
        private int mLocationXCm;
        private int mLocationYCm;
        private LocationConfidenceFactors mConfidenceFactors;
        private LocationReportType mReportType;

        /// <summary>
        /// Create an instance of LocationReport.
        /// </summary>
        internal LocationReport()
        {
            // Created up front so ConfidenceFactors.Data can be read without null checks on a new
            // report.
            ConfidenceFactors = new LocationConfidenceFactors();
        }

        /// <summary>
        /// EPC of the tag associated with this redport.
        /// </summary>
        public TagData Epc
        {
            // The property is named Epc but stores the whole TagData in mTag.
            get { return mTag; }
            set { mTag = value; }
        }

        /// <summary>
        /// Time at which this report was generated.
        /// </summary>
        public ImpinjTimestamp Timestamp
        {
            get { return mTimestamp; }
            set { mTimestamp = value; }
        }

        /// <summary>
        /// X location estimate in the region of coverage.
        /// </summary>
        public int LocationXCm
        {
            get { return mLocationXCm; }
            set { mLocationXCm = value; }
        }

        /// <summary>
        /// Y location estimate in the region of coverage.
        /// </summary>
        public int LocationYCm
        {
            get { return mLocationYCm; }
            set { mLocationYCm = value; }
        }

        /// <summary>
        /// A set of data that describes how much information went into this estimate.
        /// </summary>
        public LocationConfidenceFactors ConfidenceFactors
        {
            get { return mConfidenceFactors; }
            set { mConfidenceFactors = value; }
        }

        /// <summary>
        /// The reader event type that resulted in this report, sent to the client, 
        /// whether it be a location update, entry, exit, or other. 
        /// </summary>
        public LocationReportType ReportType
        {
            get { return mReportType; }
            set { mReportType = value; }
        }
    }
}
