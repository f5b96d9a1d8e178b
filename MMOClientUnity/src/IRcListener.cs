/*
 * Callbacks for connecting, logging in with account id and token, and disconnecting.
 */
using ExitGames.Client.Photon;

namespace MMO.Client.Unity
{
    public interface IRcListener
    {
        void OnConnect();
        void OnLogining(int iAccountId, string strToken);
        void OnDisconnect(StatusCode returnCode);
    }
}
