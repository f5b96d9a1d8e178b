/*
 * Peer that keeps the whole exchange inside the client. OpCustom only queues operations; each
 * Service call runs them against a LocalServer, feeds the responses to the operation manager, and
 * then delivers to the listener the events that server code queued through SendEvent2Client.
 * Connect only raises a flag, so the Connect status reaches the listener on the next Service call.
 * Money and gold are loaded from PlayerPrefs at construction and written back only by WriteToDb.
 */
using ExitGames.Client.Photon;
using MMO.Client.Unity.LocalGame.SV;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO.Client.Unity.LocalGame
{
	/// <summary>
	/// Сетевой клиент, работает с объектом сервера, в отдельном потоке.
	/// </summary>
	public class PeerLocalServer : Peer
	{
		public string Token { get; private set; }
		
		public PeerLocalServer( IPhotonPeerListener listener, ConnectionProtocol protocolType, bool bToRc )
			: base( listener, protocolType , bToRc)
		{
            // The server gets this peer so that the operations it registers keep a reference to
            // it.
            m_server = new LocalServer(this, bToRc);
			
			m_queue2Server   = new List<LocalOperationData>();
			m_incommingEvents = new List<EventData>();
			
			Debug.Log("Instance Local Game");
			
			// Missing keys give 0; the same keys are written back by WriteToDb.
			m_money = PlayerPrefs.GetInt("sv_m_money", 0);
			m_gold  = PlayerPrefs.GetInt("sv_m_gold",  0);
			
			Token = "LOCAL_GAME";
		}
		
		public override bool Connect( String serverAddress, String applicationName )
		{
			Debug.Log( "LG - connect" );
			// No connection is made; the flag makes the next Service call raise
			// StatusCode.Connect, which WaitingForConnect turns into the connected state.
			m_connetRequest = true;
			return true;
		}
		
		public override void Disconnect()
		{
			Debug.Log( "LG - disconnect" );
        }
		
		public override bool DispatchIncomingCommands()
		{
			return true;
		}
		
		public override void FetchServerTimestamp() { }

		/// <summary>
		/// The event is built from the data's id and parameters and only queued, so the listener
		/// sees it on the next Service call, after that call's responses.
		/// </summary>
		public void SendEvent2Client( Common.NetData.Data data )
		{
			EventData evd = new EventData();
			
			evd.Code       = data.EventDataId;
			evd.Parameters = data.To();
			
			m_incommingEvents.Add( evd );
		}

        public override bool OpCustom(byte customOpCode, System.Collections.Generic.Dictionary<Byte, System.Object> customOpParameters, bool sendReliable)
        {
			// The reliability flag is ignored; the request is queued and the call always returns
			// true.
			LocalOperationData lod = default(LocalOperationData);
			lod.m_customOpCode       = customOpCode;
			lod.m_customOpParameters = customOpParameters;
			
			m_queue2Server.Add( lod );
			
			return true;
		}
		
		public override bool SendAcksOnly()
		{
			return false;
		}
		
		public override bool SendOutgoingCommands()
		{
			return true;
		}
		
		public override void Service()
		{
			// The connect status is raised first, so the game switches state before any response
			// or event in the same call.
			if ( m_connetRequest )
			{
				base.Listener.OnStatusChanged( StatusCode.Connect );
				m_connetRequest = false;
			}
			
			// request op; a response handler may send a new request, which waits for the next call
			LocalOperationData[] arRequests = m_queue2Server.ToArray();
			m_queue2Server.Clear();
			foreach ( LocalOperationData od in arRequests )
			{
				Common.ReturnCode rc;
                // Each response goes to the inherited operation manager under the request's own
                // code, as a network response would.
                var res =  m_server.InvokeOp( od, out rc );
				
				OpManager.OnOperationResponsed( (Common.Operations.EType)od.m_customOpCode
				                               , res
				                               , rc
				                              );
			}
			
			// events
			foreach ( EventData evd in m_incommingEvents )
			{
				// Events are delivered from the live list, which is cleared only after all of them
				// have run.
				base.Listener.OnEvent( evd );
			} 
			
			m_incommingEvents.Clear();
		}
		
		public override void StopThread( ) { }
		
		/// <summary>
		/// Money and gold change only in memory until WriteToDb saves them.
		/// </summary>
		public void AddMoney( int add )
		{
			m_money += add;
		}
		
		public void AddGold( int add )
		{
			m_gold += add;
		}
		
		public void WriteToDb()
		{
			PlayerPrefs.SetInt("sv_m_money", m_money );
			PlayerPrefs.SetInt("sv_m_gold",  m_gold);
			
			PlayerPrefs.Save();
		}
		
		// private
		
		public int NextItemId { get { return ++s_itemId; } }
		
		private LocalServer					m_server;
		
		private List<LocalOperationData>	m_queue2Server;
		
		private List<EventData>				m_incommingEvents;
		
		private bool						m_connetRequest;
		
		/// <summary>
		/// The counter is static, so ids keep rising across every peer in the process; the first
		/// NextItemId is ++9999, which is 10000.
		/// </summary>
		private static int					s_itemId = 9999;
		
		/// <summary>
		/// These fields are public, so code outside AddMoney and AddGold can change them too.
		/// </summary>
		public int m_money;
		public int m_gold;
	}
}
