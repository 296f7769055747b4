using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Direction settings. Each setter goes through SetProperty, so PropertyChanged is raised only
    /// when a value really changes. The class declares INotifyPropertyChanged, so binding code
    /// that looks for that interface finds it here.
    /// </summary>
    public class DirectionConfig : INotifyPropertyChanged
    {
        private static readonly ushort DefaultTagAgeIntervalSeconds = 2;

        private static readonly ushort DefaultUpdateIntervalSeconds = 2;

        private static readonly DirectionFieldOfView DefaultFieldOfView = DirectionFieldOfView.ReaderSelected;

        private static readonly double DefaultTxPowerInDbm = 30.0;

        private List<ushort> enabledSectorIDs;
        private ushort tagAgeIntervalSeconds;
        private ushort updateIntervalSeconds;
        private bool updateReportEnabled;
        private bool entryReportEnabled;
        private bool exitReportEnabled;
        private DirectionFieldOfView fieldOfView;
        private DirectionMode mode;
        /// <summary>
        /// The constructor never sets this, so it keeps the ushort default of zero until a caller
        /// assigns it.
        /// </summary>
        private ushort tagPopulationLimit;
        private bool diagnosticReportEnabled;
        private bool maxTxPower;
        private double txPowerInDbm;

        internal DirectionConfig()
        {
            // Each instance gets its own empty list. The setter compares list references, so
            // adding or removing IDs in place raises no notification; only assigning a different
            // list does.
            EnabledSectorIDs = new List<ushort>();
            // Each setter runs during construction, but no handler can be attached yet, so no
            // events fire here.
            TagAgeIntervalSeconds = DefaultTagAgeIntervalSeconds;
            UpdateIntervalSeconds = DefaultUpdateIntervalSeconds;
            UpdateReportEnabled = true;
            EntryReportEnabled = true;
            ExitReportEnabled = true;
            FieldOfView = DefaultFieldOfView;
            Mode = DirectionMode.HighPerformance;
            DiagnosticReportEnabled = false;
            // Full power is on by default. TxPowerInDbm still gets 30.0, so switching MaxTxPower
            // off later leaves a defined value in place.
            MaxTxPower = true;
            TxPowerInDbm = DefaultTxPowerInDbm;
        }

        /// <summary>
        /// A list of enabled sector ID's that all antennas will be
        /// attached to.
        /// </summary>
        public List<ushort> EnabledSectorIDs
        {
            get { return enabledSectorIDs; }
            set { SetProperty(ref enabledSectorIDs, value); }
        }

        /// <summary>
        /// Time in seconds between updates of tag update reports for all
        /// tags in the mobility field of view.
        /// </summary>
        public ushort TagAgeIntervalSeconds
        {
            get { return tagAgeIntervalSeconds; }
            set { SetProperty(ref tagAgeIntervalSeconds, value); }
        }

        /// <summary>
        /// Time in seconds between updates of tag update reports for tags
        /// inside the zone.
        /// </summary>
        public ushort UpdateIntervalSeconds
        {
            get { return updateIntervalSeconds; }
            set { SetProperty(ref updateIntervalSeconds, value); }
        }

        /// <summary>
        /// Attempt to provide periodic update reports indicating the
        /// location for all tags already in the field.
        /// </summary>
        public bool UpdateReportEnabled
        {
            get { return updateReportEnabled; }
            set { SetProperty(ref updateReportEnabled, value); }
        }

        /// <summary>
        /// Provide reports indicating when new tags enter the zone.
        /// </summary>
        public bool EntryReportEnabled
        {
            get { return entryReportEnabled; }
            set { SetProperty(ref entryReportEnabled, value); }
        }

        /// <summary>
        /// Provide reports indicating when existing tags leave the zone.
        /// </summary>
        public bool ExitReportEnabled
        {
            get { return exitReportEnabled; }
            set { SetProperty(ref exitReportEnabled, value); }
        }

        /// <summary>
        /// Field of view.
        /// </summary>
        public DirectionFieldOfView FieldOfView
        {
            get { return fieldOfView; }
            set { SetProperty(ref fieldOfView, value); }
        }

        /// <summary>
        /// Mode.
        /// </summary>
        public DirectionMode Mode
        {
            get { return mode; }
            set { SetProperty(ref mode, value); }
        }

        /// <summary>
        /// Maximum number of tags that can be simultaneously tracked.
        /// </summary>
        public ushort TagPopulationLimit
        {
            get { return tagPopulationLimit; }
            set { SetProperty(ref tagPopulationLimit, value); }
        }

        /// <summary>
        /// Diagnostic report enabled.
        /// </summary>
        public bool DiagnosticReportEnabled
        {
            get { return diagnosticReportEnabled; }
            set { SetProperty(ref diagnosticReportEnabled, value); }
        }

        /// <summary>
        /// Use maximum transmit power.
        /// </summary>
        public bool MaxTxPower
        {
            get { return maxTxPower; }
            set { SetProperty(ref maxTxPower, value); }
        }

        /// <summary>
        /// Use specific transmit power in dBm.
        /// </summary>
        public double TxPowerInDbm
        {
            get { return txPowerInDbm; }
            set { SetProperty(ref txPowerInDbm, value); }
        }

        #region INotifyPropertyChanged Support

        /// <summary>
        /// Raised once per property whose value actually changed, carrying that property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // The default comparer is used, so an equal value causes no write and no event.
            // Reference types such as the sector list compare by reference.
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            // The field is written before handlers run, so handlers that read the property see the
            // new value.
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion INotifyPropertyChanged Support
    }
}
