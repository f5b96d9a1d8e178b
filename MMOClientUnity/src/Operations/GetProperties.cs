/*
 * Asks the server for an item's properties. SendRequest copies the item's id, its type narrowed to
 * a byte and its PropertyRevision into a new Handler's Request. It then queues the request through
 * NetGame.RequestOperation with the optional callback and returns the handler.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class GetProperties : global::MMO.Common.Operations.GetProperties
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="game">The client instance</param>
		public static Handler SendRequest(NetGame game , Item item,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			// All three values are read from item, so a null item throws here before any request
			// is queued.
			requestHandler.Request.m_itemId = item.Id; 
			requestHandler.Request.m_itemType = (byte)item.Type;
			requestHandler.Request.m_revision = item.PropertyRevision; 
			game.RequestOperation(EType.GetProperties, requestHandler, callback, true);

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
