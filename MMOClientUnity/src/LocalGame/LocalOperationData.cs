using System.Collections.Generic;

namespace MMO.Client.Unity.LocalGame
{
    /// <summary>
    /// Local Game Client data packet (opcode and parameters) for client to server comunication
    /// </summary>
    public struct LocalOperationData
    {
        public byte m_customOpCode;
        public Dictionary<byte, object> m_customOpParameters;
    }
}
