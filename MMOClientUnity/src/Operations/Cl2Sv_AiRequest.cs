/*
 * Builds an AI request for the server from an item id, a request type and two Unity positions,
 * then queues it on the NetGame. SendRequest fills a fresh Handler's Request and passes the
 * handler and the optional callback to RequestOperation. It returns the same handler. The
 * handler's OnStart does no client-side work and reports success.
 */
using System;
using MMO.Common;
using MMO.Common.Mathv;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_AiRequest : global::MMO.Common.Operations.Cl2Sv_AiRequest
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , System.Int32 itemId, Cl2Sv_AiRequest.EAiReqType type, Vector3 vFrom, Vector3 vPoint ,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_itemId = itemId; 
			requestHandler.Request.m_type = (byte)type; 
			// vPoint fills m_x, m_y and m_z, and vFrom fills the m_from fields. Swapping the two
			// Vector3 arguments swaps target and origin without any error.
			requestHandler.Request.m_x = vPoint.x; 
			requestHandler.Request.m_y = vPoint.y; 
			requestHandler.Request.m_z = vPoint.z;
			requestHandler.Request.m_fromX = vFrom.x; 
			requestHandler.Request.m_fromY = vFrom.y; 
			requestHandler.Request.m_fromZ = vFrom.z;
			game.RequestOperation(EType.Cl2Sv_AiRequest, requestHandler, callback, true);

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
