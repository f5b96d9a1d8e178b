/*
 * State for when there is no connection: activation, update and deactivation do nothing, and every
 * event, operation response and status change is reported as unhandled by returning false.
 */
using UnityEngine;

using ExitGames.Client.Photon;

using MMO.Common;
using MMO.Common.NetData;

namespace MMO.Client.Unity.GameStates
{
	/// <summary>
	/// Игровое состояние: Соединение с сервером не установлено или потеряно.
	/// </summary>
	public class Disconnected : IGameState
	{
		/// <summary>
		/// Создает объект состояния.
		/// </summary>
		public static IGameState Create( NetGame game )
		{
			return new Disconnected( game );
		}
		
		public GameState State { get { return GameState.Disconnected; } }
		
		// protected
		
		protected Disconnected( NetGame game )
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
		
		/// <summary>
		/// Even a Connect status is ignored here; only WaitingForConnect turns Connect into the
		/// connected state.
		/// </summary>
		public bool OnStatusChanged( StatusCode statusCode )
		{
			return false;
		}
		
		// data
		
		private NetGame	m_game;
	}
}
