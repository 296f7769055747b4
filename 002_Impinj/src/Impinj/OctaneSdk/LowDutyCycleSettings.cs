/*
 * Holds low duty cycle settings (an enable flag and two millisecond intervals) and raises
 * PropertyChanged through the same compare, store and notify path that KeepaliveConfig uses.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
    public class LowDutyCycleSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// With no constructor, an instance starts disabled with both intervals at 0.
        /// </summary>
        private bool isEnabled;
        private ushort emptyFieldTimeoutInMs;
        private ushort fieldPingIntervalInMs;

        public bool IsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref isEnabled, value); }
        }

        public ushort EmptyFieldTimeoutInMs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return emptyFieldTimeoutInMs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref emptyFieldTimeoutInMs, value); }
        }

        public ushort FieldPingIntervalInMs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fieldPingIntervalInMs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref fieldPingIntervalInMs, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // A value equal to the stored one, such as setting IsEnabled to false on a new
            // instance, returns false and raises nothing.
            if (object.Equals(storage, value)) return false;

            storage = value;
            // The setter's name (such as "FieldPingIntervalInMs") arrives through CallerMemberName
            // and is passed on, so handlers know which property changed.
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
