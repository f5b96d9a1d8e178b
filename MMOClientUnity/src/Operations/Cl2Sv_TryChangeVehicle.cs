/*
 * Asks the server to switch to a vehicle id with two colours. SendRequest converts each Unity
 * Color into a Vec4 and fills a new Handler's Request. It then queues the request through
 * NetGame.RequestOperation with the optional callback and returns the handler.
 */
using System;
using MMO.Common;
using MMO.Common.Mathv;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_TryChangeVehicle : global::MMO.Common.Operations.Cl2Sv_TryChangeVehicle
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , int vehicleId, Color primColor, Color secColor,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_vehicleId = vehicleId; 
			// Components are passed to the Vec4 constructor in r, g, b, a order. For example,
			// opaque red (1, 0, 0, 1) becomes Vec4(1, 0, 0, 1), and a fully transparent colour
			// keeps its 0 in the fourth slot.
			requestHandler.Request.m_primaryColor = new Vec4(primColor.r, primColor.g, primColor.b, primColor.a); 
			requestHandler.Request.m_secondaryColor = new Vec4(secColor.r, secColor.g, secColor.b, secColor.a); 
			game.RequestOperation(EType.Cl2Sv_TryChangeVehicle, requestHandler, callback, true);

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
