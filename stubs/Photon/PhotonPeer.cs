// Stand-in for the Photon client library (ExitGames.Client.Photon): there is no network. What the
// peer sends is kept in SentOperations; whoever plays the server queues its answers (a
// StatusCode, an OperationResponse or an EventData) with Enqueue, and Service() hands them to the
// listener in order.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
        Tcp = 1
    }

    public enum DebugLevel : byte
    {
        OFF = 0,
        ERROR = 1,
        WARNING = 2,
        INFO = 3,
        ALL = 5
    }

    public enum PeerStateValue : byte
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 3,
        Disconnecting = 4
    }

    public enum StatusCode
    {
        Connect = 1024,
        Disconnect = 1025,
        TimeoutDisconnect = 1040,
        DisconnectByServer = 1041,
        DisconnectByServerUserLimit = 1042,
        DisconnectByServerLogic = 1043
    }

    public class OperationRequest
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public Dictionary<byte, object> Parameters;

        public override string ToString()
        {
            return "OperationResponse " + OperationCode + ": ReturnCode: " + ReturnCode;
        }
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;

        public override string ToString()
        {
            return "Event " + Code;
        }
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    public class PhotonPeer
    {
        private static readonly Dictionary<Type, byte> s_customTypes = new Dictionary<Type, byte>();

        private readonly Queue<object> m_incoming = new Queue<object>();

        public IPhotonPeerListener Listener { get; private set; }
        public byte ChannelCount { get; set; }
        public int DisconnectTimeout { get; set; }
        public PeerStateValue PeerState { get; private set; }
        public int RoundTripTime { get; set; }
        /// <summary>
        /// This stub returns the local tick count. The library's value approximates the server's
        /// clock and is kept up by FetchServerTimestamp, which does nothing here.
        /// </summary>
        public int ServerTimeInMilliSeconds { get { return Environment.TickCount; } }
        public int QueuedIncomingCommands { get { return m_incoming.Count; } }
        public int QueuedOutgoingCommands { get { return 0; } }

        /// <summary>What this peer sent, in order, for the server side to read.</summary>
        public List<OperationRequest> SentOperations { get; private set; }

        /// <summary>
        /// protocolType is ignored here, while the library uses it to choose a UDP or TCP
        /// transport.
        /// </summary>
        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            Listener = listener;
            ChannelCount = 2;
            SentOperations = new List<OperationRequest>();
        }

        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            if (s_customTypes.ContainsKey(customType) && s_customTypes[customType] != code)
                return false;
            s_customTypes[customType] = code;
            return true;
        }

        /// <summary>Queues what the server answers: a StatusCode, an OperationResponse or an EventData.</summary>
        public void Enqueue(object message)
        {
            m_incoming.Enqueue(message);
        }

        public virtual bool Connect(string serverAddress, string applicationName)
        {
            if (string.IsNullOrEmpty(serverAddress) || PeerState != PeerStateValue.Disconnected)
                return false;
            PeerState = PeerStateValue.Connecting;
            return true;
        }

        public virtual void Disconnect()
        {
            if (PeerState == PeerStateValue.Disconnected || PeerState == PeerStateValue.Disconnecting)
                return;
            PeerState = PeerStateValue.Disconnecting;
            Enqueue(StatusCode.Disconnect);
        }

        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (PeerState != PeerStateValue.Connected)
                return false;
            SentOperations.Add(new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters });
            return true;
        }

        /// <summary>
        /// Only dispatches queued messages until none are left. The library's Service also sends
        /// outgoing commands, which this stub never has.
        /// </summary>
        public virtual void Service()
        {
            while (DispatchIncomingCommands())
            {
            }
        }

        public virtual bool DispatchIncomingCommands()
        {
            if (m_incoming.Count == 0)
                return false;
            var message = m_incoming.Dequeue();
            if (message is StatusCode)
            {
                var status = (StatusCode)message;
                PeerState = status == StatusCode.Connect ? PeerStateValue.Connected : PeerStateValue.Disconnected;
                Listener.OnStatusChanged(status);
            }
            else if (message is OperationResponse)
                Listener.OnOperationResponse((OperationResponse)message);
            else
                Listener.OnEvent((EventData)message);
            return true;
        }

        public virtual void FetchServerTimestamp()
        {
        }

        public virtual bool SendAcksOnly()
        {
            return false;
        }

        /// <summary>
        /// Always false here, since nothing is ever queued to send. The library transmits its
        /// queued commands in this call.
        /// </summary>
        public virtual bool SendOutgoingCommands()
        {
            return false;
        }

        public virtual void StopThread()
        {
        }
    }
}
