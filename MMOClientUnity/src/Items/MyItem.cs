/*
 * The local player's avatar, always counted as its own. Move, look and jump requests are sent to
 * the server through the operation helpers, and each returns true at once without waiting for a
 * reply. Attacks go to the weapon object in the chosen slot.
 */
using MMO.Client.Unity.Operations;
using MMO.Client.Unity.Weapon;
using MMO.Common;
using UnityEngine;

namespace MMO.Client.Unity.Items
{
    public class MyItem : AvatarItem
    {
        #region properties

        public override bool IsMine
        {
            get { return true; }
        }

        #endregion

        #region constructors

        public MyItem(int id, EItemType type, NetGame game)
            : base(id, type, game)
        {
        }

        #endregion

        #region Item implementation

        public override bool RequestLookToPoint(Vector3 vTargetPos)
        {
            LookToPoint.SendRequest(Game, this, vTargetPos);

            return true;
        }

        public override bool RequestMove(float movePower, float rotatePower, Vector3 pos)
        {
            Operations.Move.SendRequest(Game, movePower, rotatePower, pos);
            return true;
        }

        public override bool RequestJump()
        {
            Cl2Sv_Jump.SendRequest(Game);
            return true;
        }

        #endregion

        #region weapon

        public bool TryAttack(int iSlotId, Vector3 vSpawnPos, Vector3 vDir)
        {
            // The slot must hold a weapon; the result is whatever that weapon's TryAttack returns.
            return m_currWeapons[iSlotId].TryAttack(vSpawnPos, vDir, iSlotId, true);
        }

        #endregion Weapon

        #region Custom logic

        /// <summary>
        /// A target or weapon id of -1 is sent when the caller gives none.
        /// </summary>
        public bool TryCreateExplosion(Vector3 vPos, int bulletId, int targetItemId = -1,int weaponId = -1)
        {
            CreateExplosion.SendRequest(Game, this, vPos, bulletId, targetItemId, weaponId);
            return true;
        }

        #endregion
    }
}
