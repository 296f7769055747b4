/*
 * Keeps a set of report options as change-notifying properties. Every setter goes through
 * SetProperty, which stores the value and raises PropertyChanged only when it differs, so
 * listeners hear once per real change. The flags and the mode start at their type defaults, false
 * and the enum's zero value. Only the read op list gets an instance, in the constructor.
 */
using System;
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    /// <summary>
    ///     This class selects the fields that are included in the TagReport packets.
    ///     Property changes are signalled through PropertyChanged.
    /// </summary>
    public class ReportConfig : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Setters write these fields only through SetProperty; assigning a field directly skips
        /// the change notification.
        /// </summary>
        private bool includeAntennaPortNumber;
        private bool includeChannel;
        private bool includeCrc;
        private bool includeDopplerFrequency;
        private bool includeFastId;
        private bool includeFirstSeenTime;
        private bool includeGpsCoordinates;
        private bool includeLastSeenTime;
        private bool includePcBits;
        private bool includePeakRssi;
        private bool includePhaseAngle;
        private bool includeSeenCount;
        private bool includeSerializedTid;
        private List<TagReadOp> optimized_read_ops;
        private ReportMode mode;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call skips raising when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// CallerMemberName fills propertyName from the calling setter, so setting IncludeChannel
        /// raises the event with "IncludeChannel".
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Static object.Equals handles null on either side and compares bool and enum values,
            // so setting IncludeCrc to true twice raises the event once.
            if (Equals(storage, value))
            {
                return false;
            }

            // The field is updated before the event, so a handler reading the property sees the
            // new value.
            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        public bool IncludeAntennaPortNumber
        {
            get => includeAntennaPortNumber; set => this.SetProperty(ref includeAntennaPortNumber, value);
        }

        public bool IncludeChannel
        {
            get => includeChannel; set => this.SetProperty(ref includeChannel, value);
        }

        public bool IncludeFirstSeenTime
        {
            get => includeFirstSeenTime; set => this.SetProperty(ref includeFirstSeenTime, value);
        }

        public bool IncludeLastSeenTime
        {
            get => includeLastSeenTime; set => this.SetProperty(ref includeLastSeenTime, value);
        }

        public bool IncludePeakRssi
        {
            get => includePeakRssi; set => this.SetProperty(ref includePeakRssi, value);
        }

        public bool IncludeSeenCount
        {
            get => includeSeenCount; set => this.SetProperty(ref includeSeenCount, value);
        }

        /// <summary>
        /// Error set to true makes any source use of this property a compile error; its field is
        /// independent of IncludeFastId.
        /// </summary>
        [Obsolete("This property has been replaced with IncludeFastId", true)]
        public bool IncludeSerializedTid
        {
            get => includeSerializedTid; set => this.SetProperty(ref includeSerializedTid, value);
        }

        public bool IncludeFastId
        {
            get => includeFastId; set => this.SetProperty(ref includeFastId, value);
        }

        public bool IncludePhaseAngle
        {
            get => includePhaseAngle; set => this.SetProperty(ref includePhaseAngle, value);
        }

        public bool IncludeDopplerFrequency
        {
            get => includeDopplerFrequency; set => this.SetProperty(ref includeDopplerFrequency, value);
        }

        public bool IncludeGpsCoordinates
        {
            get => includeGpsCoordinates; set => this.SetProperty(ref includeGpsCoordinates, value);
        }

        public bool IncludePcBits
        {
            get => includePcBits; set => this.SetProperty(ref includePcBits, value);
        }

        public bool IncludeCrc
        {
            get => includeCrc; set => this.SetProperty(ref includeCrc, value);
        }

        public ReportMode Mode
        {
            get => mode; set => this.SetProperty(ref mode, value);
        }

        /// <summary>
        /// Only the reference is compared, so adding items to the returned list raises no
        /// PropertyChanged.
        /// </summary>
        public List<TagReadOp> OptimizedReadOps
        {
            get => optimized_read_ops;
            set => this.SetProperty(ref optimized_read_ops, value);
        }

        public ReportConfig()
        {
            // The field is set directly, so no event fires and OptimizedReadOps is non-null on a
            // new instance.
            this.optimized_read_ops = new List<TagReadOp>();
        }
    }
}
