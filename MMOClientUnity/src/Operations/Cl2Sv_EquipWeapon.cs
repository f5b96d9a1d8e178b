using System;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class Cl2Sv_EquipWeapon : global::MMO.Common.Operations.Cl2Sv_EquipWeapon
	{
	    /// <summary>
	    /// Sends the request
	    /// <para>Send request to put your item to another slot</para>
	    /// </summary>
		/// <param name="game">The client instance</param>
		/// <param name="weaponId">The id of weapon, that will put to another slot</param>
		/// <param name="slotId">specifies a new slot for this item</param>
		public static Handler SendRequest(NetGame game , int weaponId, int slotId,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(game);
			requestHandler.Request.m_weaponId = weaponId; 
			requestHandler.Request.m_slotId = slotId; 
			game.RequestOperation(EType.Cl2Sv_EquipWeapon, requestHandler, callback, true);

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
