/*
 * Asks the server to turn an item toward a world point and returns the handler that tracks the
 * request. SendRequest copies the item's id, its type narrowed to a byte, and the target's three
 * coordinates into the handler's Request, then passes the handler to NetGame.RequestOperation.
 * OnStart reports success without reading the Response.
 */
using MMO.Common.Operations;
using UnityEngine;
 
namespace MMO.Client.Unity.Operations
{
    public class LookToPoint : MMO.Common.Operations.LookToPoint
    {
        public static Handler SendRequest(NetGame game, Item item, Vector3 vTarget, System.Action<MMO.Common.IOperationHandler, MMO.Common.EOpRet> callback = null)
        {
            Handler h = new Handler(game);
            h.Request.m_itemId = item.Id;
            h.Request.m_itemType = (byte)item.Type;
            h.Request.m_fTargetPosX = vTarget.x;
            h.Request.m_fTargetPosY = vTarget.y;
            h.Request.m_fTargetPosZ = vTarget.z;

            // Unlike the Move, TryAttack and TryPickUp requests, this one is queued with false as
            // the last argument.
            game.RequestOperation(MMO.Common.Operations.EType.LookToPoint, h, callback, false);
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
                return MMO.Common.EOpRet.SUCCESS;
            }
        }
    }
}
