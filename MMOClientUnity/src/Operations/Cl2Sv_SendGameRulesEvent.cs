/*
 * Sends a game-rules event id with a string-to-string parameter map. SendRequest places both on a
 * new Handler's Request, queues it through NetGame.RequestOperation with the optional callback,
 * and returns the handler.
 */
using System;
using System.Collections.Generic;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_SendGameRulesEvent : global::MMO.Common.Operations.Cl2Sv_SendGameRulesEvent
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , int eventId, Dictionary<System.String, System.String> param,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_eventId = eventId; 
			// The request stores the dictionary reference itself, not a copy. Changes the caller
			// makes to the map after this call are visible through the request object.
			requestHandler.Request.m_params = param; 
			game.RequestOperation(EType.Cl2Sv_SendGameRulesEvent, requestHandler, callback, true);

			return requestHandler;
		}

		/// <inheritdoc />
		public class Handler : ClBaseOperationHandler<Request, Response>
		{
			private NetGame m_game;
			public Handler(NetGame game) : base(new Request(), new Response())
			{
				this.m_game = game;
			}

			public override EOpRet OnStart()
			{
				return EOpRet.SUCCESS;
			}
		}
	}
}
