/*
 * Client-side weapon state built from a static weapon record: magazine and reserve ammo, attack
 * cooldown and reload timing, all measured against Time.time. TryAttack checks reload, cooldown
 * and ammo, then sends the request and starts the cooldown. The ammo counts are overwritten only
 * when the response reports success. ChangeState is driven from outside; switching from RELOAD to
 * IDLE moves rounds from the reserve into the magazine.
 */
using MMO.Client.Unity.Operations;
using MMO.Common;
using MMO.Common.Operations;
using MMO.DbProxy;
using UnityEngine;

namespace MMO.Client.Unity.Weapon
{
    public class BaseWeapon
    {
        public int MaxBulletsCount { get { return m_record.bullets_count.Value; } }

        public int CurrBulletsCount { get { return m_iCurrBulletsCount; } }

        public int StorageBulletsCount { get { return m_storageBulletsCount; } }

        public float Cooldown { get { return m_record.cooldown.Value; } }

        /// <summary>
        /// Scaled by the owner's attack speed per thousand. For example, reload_time 2 with
        /// AttackSpeed 1500 gives 2 × 1.5 = 3 seconds.
        /// </summary>
        public float ReloadTime { get { return m_record.reload_time.Value * (Owner.AttackSpeed / 1000f); } }

        public int Id { get { return m_record.id.Value; } }

        public int BulletId { get { return m_record.bullet_id.Value; } }

        /// <summary>
        /// Starts at 0 right after an attack and reaches 1 when the cooldown has passed. It is not
        /// clamped, so values above 1 simply mean ready.
        /// </summary>
        public float CooldownProgress { get { return (Time.time - m_fOldAttackTime) / Cooldown; } }

        public float ReloadProgress { get { return (Time.time - m_fStartReloadTime) / ReloadTime; } }

        public EWeaponState State { get; private set; }

        public Item Owner { get; private set; }

        /// <summary>
        /// Starting at -100 puts the last attack far in the past, so the first attack is not held
        /// back by the cooldown.
        /// </summary>
        private float m_fOldAttackTime = -100;
        private float m_fStartReloadTime = 0;

        private int m_iCurrBulletsCount;
        private int m_storageBulletsCount;

        private StaticData.weapon m_record = null;

        public BaseWeapon(int iId, Item owner, int armedBullets = -1, int storageBullets = -1)
        {
            m_record = StaticDb.Instance.weapon[iId];
            Owner = owner;
            
            // -1 means no saved counts: the magazine starts full and the reserve stays at 0.
            // Otherwise both counts are taken as given.
            if (-1 == armedBullets)
            {
                m_iCurrBulletsCount = MaxBulletsCount;
                m_fStartReloadTime = 0f;
            }
            else
            {
                m_iCurrBulletsCount = armedBullets;
                m_storageBulletsCount = storageBullets;
            }
        }

        public bool IsCanAttack()
        {
            // A record with a magazine size of 0 skips the ammo check. Unlike TryAttack, this
            // method does not look at the reload state.
            if (MaxBulletsCount > 0
                && m_record.bullets_per_attack.Value > m_iCurrBulletsCount)
            {
                return false;
            }
            return (Time.time - m_fOldAttackTime) >= Cooldown;
        }


        public virtual bool TryAttack(Vector3 vFrom, Vector3 vTo, int slotId, bool sendAttackToServer = true, int itemTargetId = -1, int chunkId=0)
        {
            // Reload blocks only until ReloadTime has elapsed, even if the state has not yet been
            // switched back to IDLE.
            if (State == EWeaponState.RELOAD
                && ((Time.time - m_fStartReloadTime) < ReloadTime))
            {
                return false;
            }

            if ((Time.time - m_fOldAttackTime) < Cooldown)
            {
                return false;
            }
            var bulletRecord = StaticDb.Instance.bullet[m_record.bullet_id.Value];
            if (null == bulletRecord)
            {
                return false;
            }

            if (MaxBulletsCount > 0
                && m_record.bullets_per_attack.Value > m_iCurrBulletsCount)
            {
                return false;
            }

            // Both paths start the cooldown, but neither changes the bullet counts; those change
            // only in TryAttack_Response. So true here means the attack was sent, not that it was
            // confirmed.
            if (sendAttackToServer)
            {
                Operations.TryAttack.SendRequest(
                    Owner.Game
                    , Owner
                    , Id
                    , slotId
                    , vFrom
                    , vTo
                    , itemTargetId
                    , chunkId
                    , TryAttack_Response);
                m_fOldAttackTime = Time.time;
            }
            else
            {
                m_fOldAttackTime = Time.time;
            }

            return true;
        }
        
        public void ChangeState(EWeaponState state)
        {
            var oldState = State;
            this.State = state;

            if (State == EWeaponState.RELOAD)
            {
                m_fStartReloadTime = Time.time;
            }

            // Reload finishes on the switch from RELOAD to IDLE. With a magazine of 10 and 3
            // loaded: a reserve of 25 gives 10 loaded and 18 left; a reserve of 9 gives 10 and 2
            // (3 + 9 − 10); a reserve of 4 gives 7 and 0.
            if (oldState == EWeaponState.RELOAD
                && state == EWeaponState.IDLE)
            {
                if (m_storageBulletsCount >= MaxBulletsCount)
                {
                    int toAdd = MaxBulletsCount - m_iCurrBulletsCount;
                    m_iCurrBulletsCount = MaxBulletsCount;
                    m_storageBulletsCount -= toAdd;
                }
                else if (m_iCurrBulletsCount + m_storageBulletsCount > MaxBulletsCount)
                {
                    m_storageBulletsCount = m_iCurrBulletsCount + m_storageBulletsCount - MaxBulletsCount;
                    m_iCurrBulletsCount = MaxBulletsCount;
                }
                else
                {
                    m_iCurrBulletsCount += m_storageBulletsCount;
                    m_storageBulletsCount = 0;
                }
            }

            // Handlers receive the previous state; the new one is read from State.
            if (onChangeState != null)
                onChangeState(oldState);
        }

        private void TryAttack_Response(IOperationHandler handler, EOpRet retCode)
        {
            MMO.Common.Operations.TryAttack.Response response = handler.GetResponse() as MMO.Common.Operations.TryAttack.Response;

            // On success, the server's magazine and reserve counts replace the local ones. A
            // failed response leaves them as they are and raises nothing.
            if (response.m_bSuccess)
            {
                m_iCurrBulletsCount = response.m_bulletsCount;
                m_storageBulletsCount = response.m_storateBulletsCount;

                if (onAttackSuccess != null)
                    onAttackSuccess();
            }
        }


        public System.Action onAttackSuccess;
        public System.Action<EWeaponState> onChangeState;
    }
}
