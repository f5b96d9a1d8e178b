/*
 * Three connection states: disconnected, waiting to connect, connected.
 */
using MMO.Common.Operations;

namespace MMO.Client.Unity.Reseption
{
    public enum ERcConnectState
    {
        DISCONNECT,
        WAITING_FOR_CONNECT,
        CONNECT
    }
}
