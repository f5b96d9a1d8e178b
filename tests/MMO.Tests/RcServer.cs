/*
 * Drives an Rc client through a scripted server conversation held on a Peer. RcServer builds the
 * Rc, queues a Connect status and, unless told not to, sends a login and answers it with a fixed
 * account. Tests read the client's newest request through Sent or Request, and push answers with
 * Answer or server events with Send. Both enqueue onto the Peer and then call Pump, which for
 * RcServer runs Rc.Update, so the message is handled before the call returns. Listener callbacks
 * append short strings to Heard, so tests can check their order.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Client.Unity;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using Xunit;

namespace MMO.Tests
{
    /// <summary>
    /// Plays a server for a client peer on the Photon stand-in: it reads what the client sent and
    /// queues the real answers of 002, then lets the client pump its peer.
    /// </summary>
    internal abstract class TestServer
    {
        /// <summary>
        /// Set by the subclass constructor before any Sent, Answer or Send call, since all three go
        /// through it.
        /// </summary>
        public Peer Peer;
        /// <summary>
        /// Grows in callback order; tests compare it whole or read only its last entry.
        /// </summary>
        public readonly List<string> Heard = new List<string>();

        /// <summary>
        /// Must make the client consume what was just enqueued, so callers can assert on client
        /// state as soon as Answer or Send returns.
        /// </summary>
        protected abstract void Pump();

        /// <summary>
        /// The newest operation the client put on the peer; with nothing sent yet the index is -1.
        /// </summary>
        public OperationRequest Sent
        {
            get { return Peer.SentOperations[Peer.SentOperations.Count - 1]; }
        }

        /// <summary>
        /// Fails the test if the newest request has another code, then rebuilds its typed data from
        /// the parameter table so a test can check the fields the client wrote.
        /// </summary>
        public T Request<T>(EType type) where T : OperationData, new()
        {
            Assert.Equal((byte)type, Sent.OperationCode);
            return (T)new T().From(Sent.Parameters);
        }

        public void Answer(EType type, OperationData response, ReturnCode code = ReturnCode.Ok)
        {
            // Read once so the code check, the copied OperationId and the response code all come
            // from the same request.
            var sent = Sent;
            Assert.Equal((byte)type, sent.OperationCode);
            var parameters = response.To();
            // Carries over the OperationId parameter the client put on the request, so the
            // response names the same operation the client sent.
            parameters[(byte)OperationEnvData.OperationId] = sent.Parameters[(byte)OperationEnvData.OperationId];
            // ReturnCode defaults to Ok; tests pass another code to drive the client's failure
            // path even when the response data says success.
            Peer.Enqueue(new OperationResponse { OperationCode = sent.OperationCode, ReturnCode = (short)code, Parameters = parameters });
            Pump();
        }

        public void Send(Data data)
        {
            // Server-pushed events go out under the data's own event id and are not paired with
            // any request.
            Peer.Enqueue(new EventData { Code = data.EventDataId, Parameters = data.To() });
            Pump();
        }
    }

    /// <summary>Plays the reception server for an Rc, connected and logged in.</summary>
    internal class RcServer : TestServer, IRcListener
    {
        public readonly Rc Rc;

        /// <summary>
        /// Connects first: the queued Connect status is handled by one Update, which puts "connect"
        /// in Heard. With login false the client is connected but not logged in, so a test can send
        /// and answer its own login. Otherwise the login is answered with account 5, token, gold
        /// 10, money 20, xp 30, clan -1, one vehicle item with id 100 and two friends with ids 8
        /// and 9, values the tests below rely on.
        /// </summary>
        public RcServer(bool login = true)
        {
            Rc = new Rc(this, new NetSettings { ServerAddress = "localhost" });
            Peer = new Peer(Rc, ConnectionProtocol.Udp, true);
            Rc.Init(Peer);
            Peer.Enqueue(StatusCode.Connect);
            Rc.Update();
            if (!login)
                return;
            MMO.Client.Unity.Operations.Login.SendRequest(Rc, "guid");
            Answer(EType.Login, new Login.Response
            {
                m_eLoginType = ELoginType.eNORMAL,
                m_iAccontId = 5,
                m_strConnectionToken = "token",
                m_iGolds = 10,
                m_iMoney = 20,
                m_xp = 30,
                m_strUserName = "me",
                m_clanId = -1,
                m_vehicles = new Dictionary<int, SItemInfo> { { 100, new SItemInfo { m_vehicleId = 7, m_upgradeGun = 2, m_weaponId = -1, m_customItemId = -1 } } },
                m_friends = new Dictionary<int, string> { { 8, "ann" }, { 9, "bob" } },
                m_friendsStates = new Dictionary<int, byte> { { 8, 1 }, { 9, 0 } },
            });
        }

        protected override void Pump()
        {
            Rc.Update();
        }

        public void OnConnect()
        {
            Heard.Add("connect");
        }

        public void OnLogining(int iAccountId, string strToken)
        {
            Heard.Add("login " + iAccountId + " " + strToken);
        }

        public void OnDisconnect(StatusCode returnCode)
        {
            Heard.Add("disconnect " + returnCode);
        }
    }

    /// <summary>Records what an operation's callback heard.</summary>
    internal class Callback
    {
        /// <summary>
        /// Stays null until the client calls Heard, so Response throws if no callback arrived.
        /// </summary>
        public IOperationHandler Handler;
        /// <summary>
        /// Nullable so a test can tell a callback that never came from any EOpRet value.
        /// </summary>
        public EOpRet? Result;

        /// <summary>
        /// Matches the callback the client operations take, so a test passes callback.Heard as the
        /// delegate.
        /// </summary>
        public void Heard(IOperationHandler handler, EOpRet ret)
        {
            Handler = handler;
            Result = ret;
        }

        public T Response<T>() where T : OperationData
        {
            return (T)Handler.GetResponse();
        }
    }
}
