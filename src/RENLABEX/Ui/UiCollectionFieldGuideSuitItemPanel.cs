/*
 * Shows one collection suit as a selectable entry in the field-guide list. Init wires the click
 * button and subscribes to the field-guide logic's selection-change event and the collection
 * system's suit-unlock event. SetData caches the suit, fills its name, red point, count text and
 * lock icon, and then syncs the selection frame. Clicks hand the cached suit to
 * EventClickSuitItem, and unlock events replay the unlock effect only on the entry whose suit id
 * matches. Release drops both subscriptions, clears the cached suit and frees the effect, so a
 * reused panel needs Init again before it reacts to events.
 */
using UnityEngine;
using RENLABEX.Game;
using System;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCollectionFieldGuideSuitItemPanel : NGUIPanelBase
    {
        //--点击按钮--
        [SerializeField]
        [Header("点击按钮")]
        public GameObject clickBtn;

        //--选中框--
        [SerializeField]
        [Header("选中框")]
        public GameObject selectObj;

        //--套装品质框--
        [SerializeField]
        [Header("套装品质框")]
        public UISprite suitQualityBox;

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
        public GameObject redPoint;

        //--套装锁--
        [SerializeField]
        [Header("套装锁")]
        public UISprite suitLock;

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

            // Removing the handler before adding it keeps one subscription even if Init runs more
            // than once on a recycled panel.
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionFieldGuideLogic.EventChangeSelectSuit -= UpDataSelectedID;
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionFieldGuideLogic.EventChangeSelectSuit += UpDataSelectedID;

            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUnLock -= PlaySuitUnLockEffect;
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUnLock += PlaySuitUnLockEffect;


            // The unlock effect starts hidden, and only PlaySuitUnLockEffect makes it visible.
            CommonDesigner.SetObjectVisable(suitUnlockEffect, false);

            base.Init();
        }


        public void SetData(CCollectionSystemSuitItem data)
        {
            // A null suit returns at once, so the previously cached suit and every label keep
            // their old values.
            if (data == null)
            {
                return;
            }

            m_data = data;

            if (suitName != null)
            {
                suitName.text = CTools.GetTextByStrID(data.SuitData.suit_name);
            }

            // This field-guide entry keys its red point on CollectSuitIsRed, while
            // UiCollectionSuitItemPanel uses DevourSuitIsRed.
            CommonDesigner.SetObjectVisable(redPoint, data.CollectSuitIsRed);


            CommonDesigner.SetObjectVisable(suitNum, true);
            if (suitNum != null)
            {
                // A locked suit shows the lock and an empty count. An unlocked suit with no stars
                // shows collected/total, e.g. 3/8. An unlocked starred suit shows a fixed
                // localized string once ActivatePropProgress reaches the number of suit_reward
                // entries. Example: SuitStar 2 with 3 rewards gives the fixed string at progress 3
                // and "5/8" at progress 2.
                if (data.IsUnLock)
                {
                    CommonDesigner.SetObjectVisable(suitLock, false);
                    if (data.SuitStar > 0)
                    {
                        if (data.ActivatePropProgress >= data.SuitData.suit_reward.Count)
                        {
                            suitNum.text = CTools.GetTextByStrID(90200525);
                        }
                        else
                        {
                            suitNum.text = data.CollectedCount.ToString() + "/" + data.TotalCount.ToString();
                        }
                    }
                    else
                    {
                        suitNum.text = data.CollectedCount.ToString() + "/" + data.TotalCount.ToString();
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(suitLock, true);
                    suitNum.text = string.Empty;
                }
            }



            // The same panel may now hold a different suit, so the selection frame is re-evaluated
            // here.
            UpDataSelectedID();
        }

        /// <summary>
        /// Passes the suit cached by the last accepted SetData, which is null before any SetData
        /// and after Release.
        /// </summary>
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

            // The comparison is by reference, so the frame shows only when the logic holds the
            // very instance passed to SetData, not just one with the same id.
            if (CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionFieldGuideLogic.CurSuitInfo == m_data)
            {
                CommonDesigner.SetObjectVisable(selectObj, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(selectObj, false);
            }
        }

        public void PlaySuitUnLockEffect(CCollectionSystemSuitItem aSuitInfo)
        {
            // Every unlock broadcast reaches every subscribed entry, and this SuitId check limits
            // the effect to the matching one.
            if (aSuitInfo.SuitId == m_data.SuitId)
            {
                CommonDesigner.SetObjectVisable(suitUnlockEffect, true);
                if (suitUnlockEffect != null && suitUnlockEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel eft = suitUnlockEffect.GetComponent<UiEffectLoadPanel>();
                    // Switching the effect off and then on restarts it, even if it was already
                    // playing.
                    eft.SetActive(false);
                    eft.SetActive(true);
                }
            }
        }

        public void ReleaseEffect()
        {
            // Hides the unlock effect and lets its UiEffectLoadPanel release whatever it loaded.
            CommonDesigner.SetObjectVisable(suitUnlockEffect, false);
            if (suitUnlockEffect != null && suitUnlockEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                suitUnlockEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
        }

        public override void Release()
        {
            m_data = null;
            // Unsubscribing mirrors Init; without it the logic objects would keep calling into
            // this released panel, whose m_data is now null.
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.UiEquipCollectionFieldGuideLogic.EventChangeSelectSuit -= UpDataSelectedID;
            CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.EventSuitUnLock -= PlaySuitUnLockEffect;
            ReleaseEffect();
            base.Release();
        }
    }
}
