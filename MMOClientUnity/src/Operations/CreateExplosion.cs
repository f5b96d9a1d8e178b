/*
 * Reports an explosion to the server. SendRequest takes the source item's id, the Unity position
 * split into three floats, the bullet and target item ids, and a weapon database id. It fills a
 * new Handler's Request with them, queues it through NetGame.RequestOperation with the optional
 * callback, and returns the handler.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class CreateExplosion : global::MMO.Common.Operations.CreateExplosion
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , Item item, Vector3 vPos, int bulletId, int targetId, int weaponId = -1,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			// item is dereferenced here, so a null item throws before anything is queued.
			requestHandler.Request.m_itemId = item.Id;
			requestHandler.Request.m_fPosX = vPos.x; 
			requestHandler.Request.m_fPosY = vPos.y; 
			requestHandler.Request.m_fPosZ = vPos.z; 
			requestHandler.Request.m_bulletItemId = bulletId; 
			requestHandler.Request.m_targetItemId = targetId; 
			requestHandler.Request.m_weaponDbId = weaponId; 
			game.RequestOperation(EType.CreateExplosion, requestHandler, callback, true);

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
