/*
 * State held while a connection attempt is pending. Events and operation responses are ignored
 * with false; only status changes act. Connect moves the game to the connected state, any of the
 * disconnect codes moves it to the disconnected one, and both count as handled.
 */
using UnityEngine;
using ExitGames.Client.Photon;

using MMO.Common;
using MMO.Common.NetData;

namespace MMO.Client.Unity.GameStates
{
	/// <summary>
	/// Игровое состояние: Ожидание установки соединения с сервером.
	/// </summary>
	public class WaitingForConnect : IGameState
	{
		/// <summary>
		/// Создает объект состояния.
		/// </summary>
		public static IGameState Create( NetGame game )
		{
			return new WaitingForConnect( game );
		}
		
		public GameState State { get { return GameState.WaitForConnect; } }
		
		// protected
		
		protected WaitingForConnect( NetGame game )
		{
			m_game = game;
		}
		
		public void OnActivate(){}
		
		public void OnDeactivate(){}
		
		public void OnUpdate(){}
		
		public bool OnEventReceive( EventData eventData )
		{
			return false;
		}
		
		public bool OnOperationResponse( OperationResponse operationResponse )
		{
			return false;
		}
		
		public bool OnStatusChanged( StatusCode statusCode )
		{
			// Every status is logged, including those that fall to the default case and return
			// false.
			Debug.Log("WaitingForConnect::OnStatusChanged - " + statusCode.ToString());
			switch( statusCode )
			{
			case StatusCode.Connect:
				m_game.SetConnected();
				break;
			case StatusCode.Disconnect:
			case StatusCode.TimeoutDisconnect:
			case StatusCode.DisconnectByServer:
			case StatusCode.DisconnectByServerUserLimit:
			case StatusCode.DisconnectByServerLogic:
				m_game.SetDisconnected( statusCode );
				break;

            default:
				return false;
			}
			return true;
		}
		
		// data
		
		private NetGame	m_game;
	}
}
