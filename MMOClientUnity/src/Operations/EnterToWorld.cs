/*
 * Client side of entering the world. SendRequest fills in the account, token, parachute and hat
 * ids and sends them reliably through the NetGame. Handler.OnStart stores the world name, tile
 * size and corners in WorldData, then passes the spawn item id and position to OnEnterToWorld.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class EnterToWorld : global::MMO.Common.Operations.EnterToWorld
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , int iAccountId, string strToken, int parachuteId, int hatId,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_iAccountId = iAccountId; 
			requestHandler.Request.m_strToken = strToken; 
			requestHandler.Request.m_parachuteId = parachuteId;
			requestHandler.Request.m_hatId = hatId;
			game.RequestOperation(EType.EnterToWorld, requestHandler, callback, true);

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
                m_game.WorldData.Name = Response.m_strWorldName;
                // Each array is laid out X, Y, Z, matching the response's per-axis fields.
                m_game.WorldData.TileDimensions = new float[] { Response.m_fTileDimensionsX, Response.m_fTileDimensionsY, Response.m_fTileDimensionsZ };
                m_game.WorldData.TopLeftCorner = new float[] { Response.m_fTopLeftX, Response.m_fTopLeftY, Response.m_fTopLeftZ };
                m_game.WorldData.BottomRightCorner = new float[] { Response.m_fBottomRightX, Response.m_fBottomRightY, Response.m_fBottomRightZ };

                Vector3 vPos = new Vector3(Response.m_fPositionX, Response.m_fPositionY, Response.m_fPositionZ);
                m_game.OnEnterToWorld(Response.m_itemId, vPos);

                return EOpRet.SUCCESS;
			}
		}
	}
}
