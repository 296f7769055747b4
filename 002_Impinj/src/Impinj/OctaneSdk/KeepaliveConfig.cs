/*
 * Holds four keepalive settings as a mutable object that raises PropertyChanged whenever a setter
 * stores a different value. Each setter passes its backing field by reference to SetProperty,
 * which compares, assigns and then notifies through OnPropertyChanged, so listeners see one event
 * per real change and none for repeated assignments.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
    public class KeepaliveConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// No constructor sets these fields, so a new instance starts disabled, with a zero period,
        /// link monitor mode off and a zero threshold.
        /// </summary>
        private bool mEnabled;
        private uint mPeriodInMs;
        private bool mEnableLinkMonitorMode;
        private ushort mLinkDownThreshold;

        public bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mEnabled, value); }
        }

        /// <summary>
        /// Setters accept any value of their type, and no range check is made here.
        /// </summary>
        public uint PeriodInMs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mPeriodInMs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mPeriodInMs, value); }
        }

        public bool EnableLinkMonitorMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mEnableLinkMonitorMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mEnableLinkMonitorMode, value); }
        }

        public ushort LinkDownThreshold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mLinkDownThreshold; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref mLinkDownThreshold, value); }
        }

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Convenience method for PropertyChanged event invocation. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the property and notifies the UI if the applied value differ from the stored one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // object.Equals compares the boxed values, so assigning the current value (for example
            // 0 to PeriodInMs on a new instance) returns false and raises no event.
            if (object.Equals(storage, value)) return false;
            // The field is written before the event, so handlers that read the property get the
            // new value.
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
