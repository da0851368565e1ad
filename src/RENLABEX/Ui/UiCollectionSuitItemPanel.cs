/*
 * Shows one collection suit as a selectable entry in the equipment collection view, reporting
 * level state rather than collected counts. Init wires the click button and subscribes to the
 * equipment logic's selection-change event and the collection system's suit-upgrade and
 * suit-unlock events; it also hides the full-level icon and both effects. SetData caches the suit,
 * fills its name, red point, full-level icon and a state string, then syncs the selection frame.
 * Upgrade and unlock events restart an effect only on the entry whose cached suit has the same
 * SuitId. Release undoes all three subscriptions and releases both effects.
 */
using UnityEngine;
using RENLABEX.Game;
using System;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCollectionSuitItemPanel : NGUIPanelBase
    {

        //--点击按钮--
        [SerializeField]
        [Header("点击按钮")]
        public GameObject clickBtn;

        //--选中框--
        [SerializeField]
        [Header("选中框")]
        public GameObject selectObj;

        //--套装名称--
        [SerializeField]
        [Header("套装名称")]
        public UILabel suitName;

        //--套装数量Label--
        [SerializeField]
        [Header("套装数量Label")]
        public UILabel suitNum;

        //--红点--
        [SerializeField]
        [Header("红点")]
        public GameObject RedPoint;

        //--满级特效--
        [SerializeField]
        [Header("满级特效")]
        public Transform suitStateIcon;

        //--升级特效--
        [SerializeField]
        [Header("升级特效")]
        public Transform suitUpgradeEffect;

        //--解锁特效--
        [SerializeField]
        [Header("解锁特效")]
        public Transform suitUnlockEffect;



        //------------------    Event     ------------------
        public Action<CCollectionSystemSuitItem> EventClickSuitItem;



        //------------------  Data ------------------    
        CCollectionSystemSuitItem m_data;

        public override void Init()
        {
            ToolsForUI.AddClickEvent(clickBtn, ClickSuit);

            // Removing each handler before adding it keeps a single subscription when Init runs
            // again on a reused panel.
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionSystemLogic.EventChangeSelectSuit -= UpDataSelectedID;
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionSystemLogic.EventChangeSelectSuit += UpDataSelectedID;

            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUpgrade -= PlayUpGradeEffect;
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUpgrade += PlayUpGradeEffect;

            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUnLock -= PlaySuitUnLockEffect;
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUnLock += PlaySuitUnLockEffect;


            // Every indicator starts hidden; SetData and the event handlers decide what becomes
            // visible.
            CommonDesigner.SetObjectVisable(suitStateIcon, false);
            CommonDesigner.SetObjectVisable(suitUpgradeEffect, false);
            CommonDesigner.SetObjectVisable(suitUnlockEffect, false);

            base.Init();
        }


        public void SetData(CCollectionSystemSuitItem data)
        {
            if (data == null)
            {
                return;
            }

            m_data = data;

            if (suitName != null)
            {
                suitName.text = CTools.GetTextByStrID(data.SuitData.suit_name);
            }


            // The red point follows DevourSuitIsRed, not the CollectSuitIsRed used by the
            // field-guide entry.
            CommonDesigner.SetObjectVisable(RedPoint, data.DevourSuitIsRed);

            CommonDesigner.SetObjectVisable(suitNum, true);
            // The full-level icon tracks IsFullLevel whether or not the suit is unlocked.
            CommonDesigner.SetObjectVisable(suitStateIcon, data.IsFullLevel);
            // When the suit is locked or the label is missing, suitNum's text is not assigned here
            // and keeps its earlier value.
            if (suitNum != null && data.IsUnLock)
            {
                // Full level takes priority. For a starred suit, a CompleteLv or MaxLv state picks
                // one fixed string, and any other state formats string 90200537 with the star
                // count. An unlocked, zero-star suit that isn't at full level gets no text
                // assignment. Example: not full level, SuitStar 3, state neither CompleteLv nor
                // MaxLv gives string 90200537 formatted with 3.
                if (data.IsFullLevel)
                {

                    suitNum.text = CTools.GetTextByStrID(90200524);
                }
                else if (data.SuitStar > 0)
                {
                    if (data.SuitState == CollecionSuit_State.CompleteLv || data.SuitState == CollecionSuit_State.MaxLv)
                    {
                        suitNum.text = CTools.GetTextByStrID(90200412);
                    }
                    else
                    {
                        suitNum.text = CTools.GetTextByStrID(90200537, data.SuitStar);
                    }
                }
            }

            // The panel may now hold a different suit, so the selection frame is re-evaluated
            // here.
            UpDataSelectedID();
        }

        public void ClickSuit(GameObject go)
        {
            if (EventClickSuitItem != null)
            {
                EventClickSuitItem(m_data);
            }
        }

        void UpDataSelectedID()
        {
            if (selectObj == null)
            {
                return;
            }

            // The comparison is by reference, so only the exact instance held as CurSuitInfo
            // lights the frame.
            if (CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionSystemLogic.CurSuitInfo == m_data)
            {
                CommonDesigner.SetObjectVisable(selectObj, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(selectObj, false);
            }
        }

        public void PlayUpGradeEffect(CCollectionSystemSuitItem aSuitInfo, bool IsUpgrade)
        {
            // Each upgrade broadcast reaches every entry. The effect restarts only when IsUpgrade
            // is true and the SuitId matches this entry.
            if (IsUpgrade && aSuitInfo.SuitId == m_data.SuitId)
            {
                CommonDesigner.SetObjectVisable(suitUpgradeEffect, true);
                if (suitUpgradeEffect != null && suitUpgradeEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel eft = suitUpgradeEffect.GetComponent<UiEffectLoadPanel>();
                    // Switching the effect off and then on restarts it, even if it was still
                    // playing.
                    eft.SetActive(false);
                    eft.SetActive(true);
                }
            }
        }

        public void PlaySuitUnLockEffect(CCollectionSystemSuitItem aSuitInfo)
        {
            // Unlock broadcasts are filtered the same way, by SuitId only.
            if (aSuitInfo.SuitId == m_data.SuitId)
            {
                CommonDesigner.SetObjectVisable(suitUnlockEffect, true);
                if (suitUnlockEffect != null && suitUnlockEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel eft = suitUnlockEffect.GetComponent<UiEffectLoadPanel>();
                    eft.SetActive(false);
                    eft.SetActive(true);
                }
            }
        }

        public void ReleaseEffect()
        {
            // Releases both effects; the full-level icon is hidden only by Init or SetData, not
            // here.
            CommonDesigner.SetObjectVisable(suitUpgradeEffect, false);
            if (suitUpgradeEffect != null && suitUpgradeEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                suitUpgradeEffect.GetComponent<UiEffectLoadPanel>().Release();
            }

            CommonDesigner.SetObjectVisable(suitUnlockEffect, false);
            if (suitUnlockEffect != null && suitUnlockEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                suitUnlockEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
        }

        public override void Release()
        {
            m_data = null;

            // Dropping all three handlers keeps the collection system from calling into this
            // released panel, whose m_data is now null.
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionSystemLogic.EventChangeSelectSuit -= UpDataSelectedID;

            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUpgrade -= PlayUpGradeEffect;

            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUnLock -= PlaySuitUnLockEffect;

            ReleaseEffect();

            base.Release();
        }
    }
}
