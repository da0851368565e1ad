/*
 * Releases its object StayTime after it is enabled. OnEnable starts a timer owned by this
 * component, and disabling or despawning cancels it, so re-enabling restarts the full delay. When
 * the timer fires, an EventOnDestory handler, if one is set, takes over entirely. Otherwise the
 * object is despawned by the first pool, checked in a fixed order, that reports it as spawned; if
 * none does, nothing happens.
 */
using UnityEngine;

using static UnConfuse;

namespace LiteExtra
{
    [UnConfuseAll]
    public class DestroyByTime : DestroyByTimeBase
    {
        public float StayTime = 0.5f;

        void OnEnable()
        {
            TimeCallBack.BeginForNormalCallBack(this, StayTime, DoDesPawn);
        }

        public override float GetStayTime()
        {
            return StayTime;
        }

        void OnDespawned()
        {
            TimeCallBack.StopAllSelf(this);
        }

        void OnDestory()
        {
            TimeCallBack.StopAllSelf(this);
        }

        void OnDisable()
        {
            TimeCallBack.StopAllSelf(this);
        }

        void DoDesPawn(object iTarget)
        {
            // Unity's overloaded equality makes this true once the component has been destroyed,
            // so a late callback does nothing.
            if (this == null)
            {
                return;
            }

            // The handler receives the object and replaces the pool release.
            if (null != EventOnDestory)
            {
                EventOnDestory(this.gameObject);
                return;
            }

            if (LiteCommon.PoolFactory.PoolEffect.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolEffect.Despawn(transform);
                return;
            }
            else if (LiteCommon.PoolFactory.PoolPlayer.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolPlayer.Despawn(transform);
                return;
            }
            else if (LiteCommon.PoolFactory.PoolItem.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolItem.Despawn(transform);
                return;
            }
            else if (LiteCommon.PoolFactory.PoolGroundSprite.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolGroundSprite.Despawn(transform);
                return;
            }
            else if (LiteCommon.PoolFactory.PoolMonster.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolMonster.Despawn(transform);
                return;
            }
            else if (LiteCommon.PoolFactory.PoolTrap.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolTrap.Despawn(transform);
                return;
            }
            else if (LiteCommon.PoolFactory.PoolUi.IsSpawned(transform))
            {
                LiteCommon.PoolFactory.PoolUi.Despawn(transform);
                return;
            }
        }
    }
}
