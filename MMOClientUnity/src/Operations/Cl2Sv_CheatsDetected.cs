/*
 * Reports a detected cheat to the server. SendRequest records the item id, the ECheatType as a
 * byte and the Unity position split into three floats on a new Handler's Request. It then queues
 * the request through NetGame.RequestOperation with the optional callback and returns the handler.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_CheatsDetected : global::MMO.Common.Operations.Cl2Sv_CheatsDetected
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , int itemId, ECheatType eType, Vector3 vPos,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_itemId = itemId; 
			requestHandler.Request.m_cheatType = (byte)eType;
			requestHandler.Request.m_fPosX = vPos.x;
			requestHandler.Request.m_fPosY = vPos.y;
			requestHandler.Request.m_fPosZ = vPos.z;
			game.RequestOperation(EType.Cl2Sv_CheatsDetected, requestHandler, callback, true);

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
			/// OnStart has no client-side step for this operation and reports success at once.
			/// </summary>
			public override EOpRet OnStart()
			{
				return EOpRet.SUCCESS;
			}
		}
	}
}
