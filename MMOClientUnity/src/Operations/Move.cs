/*
 * Sends a movement update to the server with the move and rotation strengths and the current
 * position. SendRequest fills the handler's Request and hands it to NetGame.RequestOperation, and
 * the handler's OnStart always reports success.
 */
using MMO.Common.Operations;
using MMO.Common.Mathv;
using UnityEngine;
 
namespace MMO.Client.Unity.Operations
{
    public class Move : MMO.Common.Operations.Move
    {
        public static Handler SendRequest(NetGame game, float move, float rotation, Vector3 pos, System.Action<MMO.Common.IOperationHandler, MMO.Common.EOpRet> callback = null)
        {
            Handler h = new Handler(game);
            h.Request.MovePower = move;
            h.Request.RotationPower = rotation;
            // The request stores a Vec3 rather than a UnityEngine.Vector3, so the position is
            // copied component by component.
            h.Request.m_pos = new Vec3(pos.x, pos.y, pos.z);
            game.RequestOperation(MMO.Common.Operations.EType.Move, h, callback, true);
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
