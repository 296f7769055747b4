/*
 * Plain data types that describe reader antennas: per-port connection status, per-port antenna
 * events, and the connection and fault status of antenna hubs. Hub statuses are kept in a group
 * backed by a list. Callers can enumerate the group or look up one hub by its ID. The group's
 * public Add(object) method, together with IEnumerable and the XmlInclude attribute, is the shape
 * XmlSerializer uses to rebuild such a collection from XML. The types hold no shared state beyond
 * their own fields, and no call order is required.
 */
namespace Impinj.OctaneSdk
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    public class AntennaEvent
    {
        public ushort PortNumber;
        public AntennaEventType State;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AntennaEvent()
        {
        }
    }

    public class AntennaHubStatus
    {
        private HubConnectedStatus _connected;
        private HubFaultStatus _fault;
        private ushort _hubId;

        public HubConnectedStatus Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._connected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._connected = value;
        }

        public HubFaultStatus Fault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._fault;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._fault = value;
        }

        public ushort HubId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._hubId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._hubId = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AntennaHubStatus()
        {
        }
    }

    /// <summary>
    /// XmlInclude registers AntennaHubStatus with XmlSerializer so items of that type can be
    /// written and read inside this collection.
    /// </summary>
    [XmlInclude(typeof(AntennaHubStatus))]
    public class AntennaHubStatusGroup : IEnumerable
    {
        private List<AntennaHubStatus> _antHubStatuses;
        /// <summary>
        /// Add checks this flag before appending; the constructor sets it to true.
        /// </summary>
        private bool _canAdd;

        /// <summary>
        /// Being internal, only code in this assembly can create a group; it starts empty with
        /// adding allowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AntennaHubStatusGroup()
        {
            this._canAdd = true;
            this.antHubStatuses = new List<AntennaHubStatus>();
        }

        /// <summary>
        /// Scans the list in insertion order and returns the first hub whose ID matches, so with
        /// duplicate IDs the earliest one added wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AntennaHubStatus GetAntennaHub(ushort hubId)
        {
            foreach (AntennaHubStatus hubStatus in this.antHubStatuses)
            {
                if (hubStatus.HubId == hubId)
                {
                    return hubStatus;
                }
            }
            // An empty group or an unknown ID throws instead of returning null; for example, hubs
            // 1 and 2 queried with 3 give a message ending in "3".
            throw new OctaneSdkException("Pairing status does not contain information for hub: " + hubId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(object status)
        {
            if (!this._canAdd)
            {
                throw new OctaneSdkException("Cannot add to this collection.");
            }
            // The cast throws InvalidCastException for any object that is not an AntennaHubStatus,
            // while a null reference passes the cast and is stored as a null entry.
            this.antHubStatuses.Add((AntennaHubStatus) status);
        }

        /// <summary>
        /// Enumerates the live list, so adding while a foreach is running makes the List enumerator
        /// throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator GetEnumerator() => 
            this.antHubStatuses.GetEnumerator();

        internal List<AntennaHubStatus> antHubStatuses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._antHubStatuses;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._antHubStatuses = value;
        }
    }

    public class AntennaStatus
    {
        private bool _state;
        private bool _isConnected;
        private ushort _portNumber;
        private bool _isEnabled;

        /// <summary>
        /// Because the Obsolete error flag is true, any use of this property is a compile error;
        /// callers must read IsConnected instead.
        /// </summary>
        [Obsolete("This property is no longer available. Use IsConnected to check antenna status. ", true)]
        public bool State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._state;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._state = value;
        }

        public bool IsConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._isConnected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._isConnected = value;
        }

        public ushort PortNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._portNumber;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._portNumber = value;
        }

        /// <summary>
        /// Any use of this property is also a compile error, so enabled state must be read from the
        /// reader settings.
        /// </summary>
        [Obsolete("This property is no longer part of the reader status. It is now part of the reader settings, which can be retrieved using QuerySettings().", true)]
        public bool IsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._isEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._isEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AntennaStatus()
        {
        }
    }
}
