using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Only code in this assembly can create this class, and the constructor sets its defaults:
    /// maximum power on, 30 dBm as a fallback level, and empty lists.
    /// </summary>
    public class LocationConfig : INotifyPropertyChanged
    {
        private ushort mComputeWindowSeconds;
        private ushort mTagAgeIntervalSeconds;
        private ushort mUpdateIntervalSeconds;
        private bool mUpdateReportEnabled;
        private bool mEntryReportEnabled;
        private bool mExitReportEnabled;
        private bool mDiagnosticReportEnabled;
        private bool mMaxTxPower;
        private double mTxPowerInDbm;
        private List<ushort> mDisabledAntennaList;
        private List<uint> mLocationAlgorithmControl;

        /// <summary>
        /// Used only as the constructor default for TxPowerInDbm.
        /// </summary>
        private static readonly double DEFAULT_LOC_TX_POWER_IN_DBM = 30.0;

        /// <summary>
        /// Creates an instance of LocationConfig
        /// </summary>
        internal LocationConfig()
        {
            // MaxTxPower starts true, so TxPowerInDbm has no effect until a caller turns it off.
            MaxTxPower = true;
            // Assigned through the property so the default also passes through SetProperty; no
            // handler can be attached yet, so no event fires.
            TxPowerInDbm = DEFAULT_LOC_TX_POWER_IN_DBM;
            // Starting with empty lists rather than null lets callers Add without a null check.
            DisabledAntennaList = new List<ushort>();
            LocationAlgorithmControl = new List<uint>();
        }

        /// <summary>
        /// Location process read data sliding window size. 
        /// </summary>
        public ushort ComputeWindowSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mComputeWindowSeconds; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mComputeWindowSeconds, value); }
        }

        /// <summary>
        /// Only perform location processing on tags that have been received within this time interval.
        /// </summary>
        public ushort TagAgeIntervalSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mTagAgeIntervalSeconds; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mTagAgeIntervalSeconds, value); }
        }

        /// <summary>
        /// Interval between location reports to client. This is done for tags that are in the field-of-view. 
        /// A value of zero disables updates.
        /// </summary>
        public ushort UpdateIntervalSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mUpdateIntervalSeconds; }
            // Zero is a valid value and disables update reports.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mUpdateIntervalSeconds, value); }
        }

        /// <summary>
        /// Enables location tag update report.
        /// </summary>
        public bool UpdateReportEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mUpdateReportEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mUpdateReportEnabled, value); }
        }

        /// <summary>
        /// Enables location tag entry report.
        /// </summary>
        public bool EntryReportEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mEntryReportEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mEntryReportEnabled, value); }
        }

        /// <summary>
        /// Enables location tag exit report.
        /// </summary>
        public bool ExitReportEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mExitReportEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mExitReportEnabled, value); }
        }

        /// <summary>
        /// Enables location tag diagnostic report. Used with Impinj support during debug.
        /// </summary>
        public bool DiagnosticReportEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mDiagnosticReportEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mDiagnosticReportEnabled, value); }
        }

        /// <summary>
        /// When `true` transmit power is set to the maximum for the region and geography 
        /// the reader is used in. Recommended setting is set to `true`.
        /// If this is enabled then `txPowerInDbm` is ignored.
        /// </summary>
        public bool MaxTxPower
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mMaxTxPower; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mMaxTxPower, value); }
        }

        /// <summary>
        /// The transmit power in dBm. If 'maxTxPower' is enabled, then this is ignored.
        /// Default is 30.0 dBm. 
        /// </summary>
        public double TxPowerInDbm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mTxPowerInDbm; }
            // Any double is accepted, including NaN or values above the region limit; no clamping
            // is done here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mTxPowerInDbm, value); }
        }

        /// <summary>
        /// List of disabled antenna ports, in octaneAntennas. 
        /// Location will disable any antenna not in the ‘enabledAntennas’ setting of OctaneSdk. 
        /// New in 6.2.
        /// </summary>
        public List<ushort> DisabledAntennaList
        {
            // Returns the live list, so Add or Remove on it changes this object without raising
            // PropertyChanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mDisabledAntennaList; }
            // Lists are compared by reference, so assigning a different list with the same items
            // still raises PropertyChanged, while reassigning the same instance does not.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mDisabledAntennaList, value); }
        }

        /// <summary>
        /// List of location algorithm control settings. These are experimental settings that should only be 
        /// modified according to instructions from Impinj support.
        /// New in 6.2.
        /// </summary>
        public List<uint> LocationAlgorithmControl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mLocationAlgorithmControl; }
            // Same reference-equality rule as DisabledAntennaList: edits made in place raise no
            // event.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mLocationAlgorithmControl, value); }
        }

        #region INotifyPropertyChanged boilerplate

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Convenience method for PropertyChanged event invocation. 
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the property and notifies the UI if the applied value differ from the stored one.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // With two NaN values, double.Equals returns true, so setting NaN twice raises the
            // event only once.
            if (object.Equals(storage, value)) return false;

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
        #endregion INotifyPropertyChanged boilerplate
    }
}
