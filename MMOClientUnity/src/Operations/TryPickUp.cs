/*
 * Asks the server to let one item pick up another into a given weapon slot. SendRequest stores the
 * picker's id and its byte-narrowed type, the picked item's id as the weapon item id, and the
 * slot. It then queues the handler with NetGame.RequestOperation. OnStart returns FAULED when the
 * Response's m_bSuccess is false and SUCCESS otherwise.
 */
using MMO.Common.Operations;
using UnityEngine;
 
namespace MMO.Client.Unity.Operations
{
    public class TryPickUp : MMO.Common.Operations.TryPickUp
    {
        public static Handler SendRequest(NetGame game, Item who, Item what, ushort slotId, System.Action<MMO.Common.IOperationHandler, MMO.Common.EOpRet> callback = null)
        {
            Handler h = new Handler(game);
            h.Request.m_itemId = who.Id;
            h.Request.m_itemType = (byte)who.Type;
            h.Request.m_weaponItemId = what.Id;
            h.Request.m_weaponSlotId = slotId;
            game.RequestOperation(MMO.Common.Operations.EType.TryPickUp, h, callback, true);
            return h;
        }
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Request, Response>
        {
            private NetGame m_game;

            public Handler(NetGame game) : base(new Request(), new Response())
            {
                m_game = game;
            }

            public override MMO.Common.EOpRet OnStart()
            {   
                if (!Response.m_bSuccess)
                {
                    return MMO.Common.EOpRet.FAULED;
                }
                return MMO.Common.EOpRet.SUCCESS;
            }
        }
    }
}
