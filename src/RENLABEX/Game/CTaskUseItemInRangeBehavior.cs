/*
 * Either uses the item right away on Enter or first requests a path to a fixed point and uses it
 * only when the end event for that same request reports arrival. Enter always returns true, so
 * ChangeBehavior always keeps this behavior as current. Pause and Exit drop the path subscription
 * and stop the player, and Resume repaths with the same request object. Using the item aims task
 * items at the first organ sprite that accepts them and uses every other item with no target.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Game.Manager;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// Task behavior that uses an item, optionally after walking to a fixed point first.
    /// </summary>
    public class CTaskUseItemInRangeBehavior : CTaskDoBehavior
    {
        private int m_nItemId;
        private int m_nCount;
        private bool m_bCheckPos;
        private Vector3 m_vSp;
        /// <summary>
        /// Null until Enter runs with the position check on; the reference is what OnFindPathEnd
        /// compares, and Resume reuses it so the filter still matches.
        /// </summary>
        private CSPFindPath _sp;
        /// <summary>
        /// nCount is passed straight to UseNormalItem as the amount; vSP is only read when
        /// bCheckPos is true.
        /// </summary>
        public CTaskUseItemInRangeBehavior(int nItemId, int nCount, bool bCheckPos, Vector3 vSP)
        {
            m_nItemId = nItemId;
            m_nCount = nCount;
            m_bCheckPos = bCheckPos;
            m_vSp = vSP;
        }

        protected override bool Enter()
        {
            // With position check on, the item is used only after arriving; a failed path end does
            // nothing.
            if (m_bCheckPos)
            {
                // A fresh parameter object per Enter lets OnFindPathEnd filter by reference.
                _sp = new CSPFindPath(0, E_FindPathLevel.User, m_vSp);
                CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, _sp);
            }
            else
                _UseItem();
            return true;
        }

        protected override void Exit()
        {
            // Exit and Pause stop movement and drop the OnFindPathEnd subscription.
            CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
        }

        protected void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // The controller raises the end event for every path request, so ends of other
            // requests are ignored here.
            if (aFindPathPara != _sp)
            {
                return;
            }

            // Unsubscribed before the item is used, so one request leads to at most one use.
            CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;

            if (bArrive)
            {
                _UseItem();
            }
        }

        private void _UseItem()
        {
            RENLABEX.Data.ItemBaseData aItemimgData;
            // An item id missing from the table does nothing.
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(m_nItemId, out aItemimgData))
            {
                // Task items first look for an organ that this item can trigger passively.
                if (aItemimgData.type == (int)ItemType.TASK_ITEM)
                {
                    //分支1：生产物机关，要带上目标机关的参数
                    List<CSprite> lstOrgan = CGameMaster.Instance.MoudlePlay.World.GetSpritesByType(CSprite.ESpriteType.Organ);
                    if (lstOrgan != null)
                    {
                        for (int i = 0; i < lstOrgan.Count; i++)
                        {
                            COrganSpriteBase aOrgan = lstOrgan[i] as COrganSpriteBase;
                            if (aOrgan != null && aOrgan.CanPassivityTrigger(m_nItemId, true))
                            {
                                // The target is passed as the organ's sprite id followed by its
                                // sprite type as an int.
                                CGameMaster.Instance.MoudlePlay.ItemLogic.UseNormalItem(m_nItemId, m_nCount
                                  , new int[2] { aOrgan.SpriteId, (int)aOrgan.SpriteType });
                                return;
                            }
                        }
                    }
                    //分支2：非生产物机关，非机关的物品使用
                    CGameMaster.Instance.MoudlePlay.ItemLogic.UseNormalItem(m_nItemId, m_nCount, new int[0]);
                }
                else
                {
                    //非任务物品走原有方式
                    CGameMaster.Instance.MoudlePlay.ItemLogic.UseNormalItem(m_nItemId, m_nCount, new int[0]);
                }
            }
        }

        protected override void Pause()
        {
            CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
        }

        protected override void Resume()
        {
            // Resume resubscribes and repaths to the same target point.
            if (!m_bCheckPos)
                return;
            CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, _sp);
        }

        protected override void Update()
        {
        }
    }
}
