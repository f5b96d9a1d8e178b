using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using System;

namespace MMO.Client.Unity
{
    /// A connection and communication point with the game server.
    public class ConnectGameServerTest : ExitGames.Client.Photon.IPhotonPeerListener
    {
        // Data.

        /// The reliable connection to the game server.
        private Peer m_peer;

        // Getters.

        /// Returns the server ping time.
        public int PingTime
        {
            get
            {
                return m_peer.RoundTripTime;
            }
        }

        public ExitGames.Client.Photon.PeerStateValue State
        {
            get
            {
                return m_peer.PeerState;
            }
        }

        // Functions.

        /// Access to the operations manager of the connection.
        public OperationsManager OpManager { get { return m_peer.OpManager; } }

        public bool Connect(string address)
        {
            m_peer = new Peer(this, ExitGames.Client.Photon.ConnectionProtocol.Udp, false);
            return m_peer.Connect(address, "Robots.Sv");
        }

        /// Disconnects from the game server.
        public void Disconnect()
        {
            if (m_peer == null)
                return;

            m_peer.Disconnect();
            m_peer.Service();
            m_peer = null;
        }

        public bool RequestOperation(EType eType, IOperationHandler handler, Action<IOperationHandler, EOpRet> finishCallback, bool bReliable = false)
        {
            if (m_peer == null)
                return false;

            return m_peer.OpManager.RequestOperation(eType, handler, finishCallback, bReliable);
        }

        /// Dispatch networking events.
        public void OnUpdate()
        {
            if (m_peer != null)
                m_peer.Service();
        }

        public void DebugReturn(ExitGames.Client.Photon.DebugLevel level, string message)
        {
        }

        /// Handle a game server event.
        public void OnEvent(ExitGames.Client.Photon.EventData eventData)
        {
        }

        /// Handle a game server operation response.
        public void OnOperationResponse(ExitGames.Client.Photon.OperationResponse operationResponse)
        {
            m_peer.OpManager.OnOperationResponsed((EType)operationResponse.OperationCode, operationResponse.Parameters, (ReturnCode)operationResponse.ReturnCode);
        }

        /// Called when the connection changes to/from the 'disconnected' state.
        public void OnStatusChanged(ExitGames.Client.Photon.StatusCode statusCode)
        {
        }
    }
}
