/*
 * Sends a jump request that carries no fields. SendRequest creates a Handler around a default
 * Request, queues it through NetGame.RequestOperation with the optional callback, and returns it.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_Jump : global::MMO.Common.Operations.Cl2Sv_Jump
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , 
			Action<IOperationHandler, EOpRet> callback = null)
		{
			// Each call builds a new Handler, so every jump is a separate operation with its own
			// Request and Response pair.
			var requestHandler = new Handler(game);
			game.RequestOperation(EType.Cl2Sv_Jump, requestHandler, callback, true);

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
