/*
 * Holds placeholder types whose use is a compile error, an SDK exception type, a helper for the
 * EPC length field of a tag's PC word, an observable placement record, and parameter and result
 * classes for writing a tag's access password, EPC and kill password. PcBits is stateless, and
 * PlacementConfig raises PropertyChanged only through SetProperty. The parameter classes set their
 * defaults in their constructors and store what callers assign without checking it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Passing true to Obsolete makes any reference to this class a compile error rather than a
    /// warning, so callers are pointed at the type named in the message; the empty class only keeps
    /// the name resolvable.
    /// </summary>
    [Obsolete("This class has been renamed ProgramUserMemoryParams.", true)]
    public class ProgramUserBlockParams
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramUserBlockParams()
        {
        }
    }

    [Obsolete("This class has been renamed ProgramUserMemoryResult.", true)]
    public class ProgramUserBlockResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramUserBlockResult()
        {
        }
    }

    [Obsolete("This class has been renamed ImpinjReader.", true)]
    public class SpeedwayReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedwayReader()
        {
        }
    }

    [Obsolete("This class has been replaced by the class TagReport.", true)]
    public class TagsReportedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TagsReportedEventArgs()
        {
        }
    }

    [Obsolete("This class has been replaced by the class GpiEvent.", true)]
    public class GpiChangedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GpiChangedEventArgs()
        {
        }
    }

    [Obsolete("This class has been replaced by the class AntennaEvent.", true)]
    public class AntennaChangedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AntennaChangedEventArgs()
        {
        }
    }

    [Obsolete("This class has been replaced by the class ReportBufferWarning.", true)]
    public class ReportBufferWarnedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportBufferWarnedEventArgs()
        {
        }
    }

    [Obsolete("This class has been replaced by the class ReportBufferOverflow.", true)]
    public class ReportBufferOverflowedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportBufferOverflowedEventArgs()
        {
        }
    }

    /// <summary>
    /// This group of event-argument classes is likewise unusable at compile time, and its message
    /// gives no replacement type.
    /// </summary>
    [Obsolete("Not implemented yet in 2.0", true)]
    public class StoppedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StoppedEventArgs()
        {
        }
    }

    [Obsolete("Not implemented yet in 2.0", true)]
    public class StartedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartedEventArgs()
        {
        }
    }

    [Obsolete("Not implemented yet in 2.0", true)]
    public class ConnectionChangedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionChangedEventArgs()
        {
        }
    }

    [Obsolete("Not implemented yet in 2.0", true)]
    public class ConnectedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectedEventArgs()
        {
        }
    }

    [Obsolete("Not implemented yet in 2.0", true)]
    public class DisconnectedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisconnectedEventArgs()
        {
        }
    }

    [Obsolete("Not implemented yet in 2.0", true)]
    public class ConnectionLostEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionLostEventArgs()
        {
        }
    }

    [Obsolete("Not implemented yet in 2.0", true)]
    public class ConnectionAttemptedEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionAttemptedEventArgs()
        {
        }
    }

    [Obsolete("This class has been removed.", true)]
    public class LoggingEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoggingEventArgs()
        {
        }
    }

    /// <summary>
    /// Two constructors are declared, with and without a message; neither takes an inner exception.
    /// </summary>
    public class OctaneSdkException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OctaneSdkException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OctaneSdkException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Works on a 16-bit PC word whose top 5 bits hold the EPC length in 16-bit words and whose low
    /// 11 bits hold other flags.
    /// </summary>
    public static class PcBits
    {
        /// <summary>
        /// Keeps the low 11 bits (mask 2047) and puts the new length into bits 11 to 15. Shift
        /// binds tighter than AND, which binds tighter than OR, so this is (current &amp; 2047) |
        /// (length &lt;&lt; 11). Example: current 0x3000 (6 words) with length 8 gives 0 | 0x4000 =
        /// 0x4000. A length above 31 loses its high bits in the ushort cast; 32 yields a length
        /// field of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort AdjustPcBits(ushort currentPcBits, ushort newEpcLengthInWords)
        {
            return (ushort)(currentPcBits & 2047 | newEpcLengthInWords << 11);
        }

        /// <summary>
        /// Returns the top 5 bits, so the result is 0 to 31; for example 0x3000 &gt;&gt; 11 is 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort EpcLengthInWords(ushort pcBits)
        {
            return (ushort)(pcBits >> 11);
        }
    }

    /// <summary>
    /// The constructor is internal, so only code in this assembly creates instances; callers
    /// elsewhere change one through its setters and observe it through PropertyChanged.
    /// </summary>
    public class PlacementConfig : INotifyPropertyChanged
    {
        private ushort heightCm;

        private int facilityXLocationCm;

        private int facilityYLocationCm;

        private short orientationDegrees;

        #region Public Instance Properties

        /// <summary>
        /// Each setter goes through SetProperty, so assigning the value already stored raises no
        /// event.
        /// </summary>
        public ushort HeightCm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return heightCm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(ref heightCm, value);
            }
        }

        public int FacilityXLocationCm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return facilityXLocationCm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(ref facilityXLocationCm, value);
            }
        }

        public int FacilityYLocationCm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return facilityYLocationCm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(ref facilityYLocationCm, value);
            }
        }

        public short OrientationDegrees
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return orientationDegrees;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(ref orientationDegrees, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PlacementConfig()
        {
        }

        #endregion Public Instance Properties

        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Null until a handler subscribes; OnPropertyChanged allows for that.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call makes raising the event with no subscribers a no-op.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Compares with object.Equals, which boxes value-type fields such as the ushort height.
        /// When the value is unchanged it returns false and leaves storage and subscribers alone;
        /// otherwise it assigns first and then notifies, so handlers reading the property see the
        /// new value. CallerMemberName fills in the calling setter's name, for example "HeightCm",
        /// so setters pass no string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName]string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion INotifyPropertyChanged Implementation
    }

    /// <summary>
    /// Adds only the new password on top of the shared tag-memory parameters from its base class.
    /// </summary>
    public class ProgramAccessPasswordParams : ProgramTagMemoryParams
    {
        private string newAccessPassword;

        #region Public Instance Properties

        /// <summary>
        /// The setter stores any string, including null, without checking length or format.
        /// </summary>
        public string NewAccessPassword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return newAccessPassword;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                newAccessPassword = value;
            }
        }

        #endregion Public Instance Properties

        #region Public Instance Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramAccessPasswordParams()
        {
            // The default comes from the constructor, so each instance starts with this value
            // until a caller replaces it.
            NewAccessPassword = "00000000";
        }

        #endregion Public Instance Constructors
    }

    public class ProgramAccessPasswordResult : ProgramTagMemoryResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramAccessPasswordResult()
        {
        }
    }

    /// <summary>
    /// Carries the EPC to write; nothing here changes the PC word, which callers can adjust with
    /// PcBits when the EPC length changes.
    /// </summary>
    public class ProgramEpcParams : ProgramTagMemoryParams
    {
        private string newEpc;

        #region Public Instance Properties

        public string NewEpc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return newEpc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                newEpc = value;
            }
        }

        #endregion Public Instance Properties

        #region Public Instance Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramEpcParams()
        {
            // Starting from an empty string means the getter returns a non-null value until a
            // caller assigns one.
            NewEpc = "";
        }

        #endregion Public Instance Constructors
    }

    /// <summary>
    /// Adds no members; the outcome fields come from its base class.
    /// </summary>
    public class ProgramEpcResult : ProgramTagMemoryResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramEpcResult()
        {
        }
    }

    /// <summary>
    /// Mirrors ProgramAccessPasswordParams, with the same unchecked setter and the same constructor
    /// default.
    /// </summary>
    public class ProgramKillPasswordParams : ProgramTagMemoryParams
    {
        private string newKillPassword;

        #region Public Instance Properties

        public string NewKillPassword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return newKillPassword;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                newKillPassword = value;
            }
        }

        #endregion Public Instance Properties

        #region Public Instance Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramKillPasswordParams()
        {
            NewKillPassword = "00000000";
        }

        #endregion Public Instance Constructors
    }

    /// <summary>
    /// Like the other result classes here, it declares nothing beyond its base class and gives
    /// callers a distinct type per operation.
    /// </summary>
    public class ProgramKillPasswordResult : ProgramTagMemoryResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgramKillPasswordResult()
        {
        }
    }
}
