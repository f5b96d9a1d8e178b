/*
 * Asks the server to fire a weapon from an item, given the shot's origin and direction, the weapon
 * and slot ids, a target item id and a chunk id. SendRequest packs these into the handler's
 * Request and queues it through NetGame.RequestOperation. The handler's OnStart turns the
 * Response's success flag into the operation result.
 */
using MMO.Common.Operations;
using UnityEngine;
 
namespace MMO.Client.Unity.Operations
{
    public class TryAttack : MMO.Common.Operations.TryAttack
    {
        public static Handler SendRequest(NetGame game, Item item, int iWeaponId, int weaponSlotId, Vector3 vFrom, Vector3 vDir, int itemTargetId, int chunkId, System.Action<MMO.Common.IOperationHandler, MMO.Common.EOpRet> callback = null)
        {
            Handler h = new Handler(game);
            h.Request.m_itemId = item.Id;
            h.Request.m_itemType = (byte)item.Type;
            h.Request.m_fSpawnPosX = vFrom.x;
            h.Request.m_fSpawnPosY = vFrom.y;
            h.Request.m_fSpawnPosZ = vFrom.z;
            h.Request.m_fSpawnDirX = vDir.x;
            h.Request.m_fSpawnDirY = vDir.y;
            h.Request.m_fSpawnDirZ = vDir.z;
            // Both ids are narrowed to ushort with no range check, so values above 65535 wrap:
            // 70000 is sent as 4464.
            h.Request.m_iWeaponId = (ushort)iWeaponId;
            h.Request.m_iSlotId = (ushort)weaponSlotId;
            h.Request.m_itemTargetId = itemTargetId;
            // A byte holds only 0 to 255, so a chunk id of 300 is sent as 44.
            h.Request.m_chunkId = (byte)chunkId;
            game.RequestOperation(MMO.Common.Operations.EType.TryAttack, h, callback, true);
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
                // A false m_bSuccess maps to FAULED, and a true one maps to SUCCESS.
                if (!Response.m_bSuccess)
                {
                    return MMO.Common.EOpRet.FAULED;
                }
                return MMO.Common.EOpRet.SUCCESS;
            }
        }
    }
}
