/*
 * Asks the server to make a weapon id the active one. SendRequest writes the id into a new
 * Handler's Request, hands the handler and the optional callback to NetGame.RequestOperation, and
 * returns that same handler to the caller.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_ChangeActiveWeapon : global::MMO.Common.Operations.Cl2Sv_ChangeActiveWeapon
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , int weaponId,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_weaponId = weaponId; 
			game.RequestOperation(EType.Cl2Sv_ChangeActiveWeapon, requestHandler, callback, true);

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

			/// <summary>
			/// OnStart returns SUCCESS without reading the request, so no check of the weapon id
			/// happens at this step.
			/// </summary>
			public override EOpRet OnStart()
			{
				return EOpRet.SUCCESS;
			}
		}
	}
}
