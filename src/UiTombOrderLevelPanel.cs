/*
 * Renders one level row of a tomb-order reward track: the level label, a normal reward slot, two
 * master reward slots, claim buttons and four background textures. Init keeps the level entry and
 * track type, which it needs before anything else runs, and stores the welfare logic. It wires the
 * two buttons and subscribes RefreshData to the refresh event for that track. It then draws once
 * before calling base.Init. Each refresh looks the level up again by id in the shared welfare
 * state, then derives slots, buttons and backgrounds from its unlock and claim flags plus the
 * track's isMaster flag. Either button notifies EventClickLevelPanel first, then sends a reward
 * request carrying this level's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;

public class UiTombOrderLevelPanel : NGUIPanelBase
{
    /// <summary>
    /// Only read at the end of RefreshData, where a UIWidget is fetched from it or added to it.
    /// </summary>
    [SerializeField, Tooltip("整体移动节点")]
    private GameObject m_aRoot;

    [SerializeField, Tooltip("普通奖励")]
    private UiTombOrderLevelItem normalItem;

    [SerializeField, Tooltip("大师奖励 1")]
    private UiTombOrderLevelItem masterItem1;

    [SerializeField, Tooltip("大师奖励 2")]
    private UiTombOrderLevelItem masterItem2;

    [SerializeField, Tooltip("等级文字")]
    private UILabel levelText;

    [SerializeField, Tooltip("普通领取按钮")]
    private GameObject normalBtn;

    [SerializeField, Tooltip("大师领取按钮")]
    private GameObject masterBtn;

    /// <summary>
    /// The four backgrounds are each optional (null-checked), and their active states together
    /// encode which half of the row is highlighted.
    /// </summary>
    [SerializeField, Tooltip("全亮背景")]
    private UITexture allHighLightBgTexture;

    [SerializeField, Tooltip("全暗背景")]
    private UITexture allLowLightBgTexture;

    [SerializeField, Tooltip("上亮背景")]
    private UITexture topHighLightBgTexture;

    [SerializeField, Tooltip("下亮背景")]
    private UITexture downHighLightBgTexture;

    /// <summary>
    /// Assigned from m_aRoot at the end of every RefreshData.
    /// </summary>
    private UIWidget m_aRootUIWidget;
    /// <summary>
    /// Cast from UiLogic in Init, so it is null until Init has run; RefreshData and both click
    /// handlers depend on it.
    /// </summary>
    UiWelfareLogic m_iLogic;

    /// <summary>
    /// Replaced on each refresh by the state entry with the same Data.iId, so the entry passed to
    /// Init must carry an id that exists in that track's list.
    /// </summary>
    public RENLABEX.Game.TombOrderInfo.TombOrderLevel levelInfo;
    /// <summary>
    /// With the default None, RefreshData skips the lookup and isMaster stays false.
    /// </summary>
    public RENLABEX.Game.TombOrderType type = RENLABEX.Game.TombOrderType.None;
    /// <summary>
    /// Invoked before the reward request is sent, by both buttons.
    /// </summary>
    public Action EventClickLevelPanel;

    public void Init(RENLABEX.Game.TombOrderInfo.TombOrderLevel info, RENLABEX.Game.TombOrderType _type = RENLABEX.Game.TombOrderType.TombOrder)
    {
        m_iLogic = (UiWelfareLogic)UiLogic;
        levelInfo = info;
        type = _type;

        ToolsForUI.AddClickEvent(normalBtn, OnClickNormalBtn);
        ToolsForUI.AddClickEvent(masterBtn, OnClickMasterBtn);

        // Types other than TombOrder and Super subscribe to nothing, so such a panel renders only
        // once, in Init.
        switch (_type)
        {
            case RENLABEX.Game.TombOrderType.TombOrder:
                // Removing before adding keeps a single subscription when Init runs again on the
                // same panel.
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshTombOrderData -= RefreshData;
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshTombOrderData += RefreshData;
                break;
            case RENLABEX.Game.TombOrderType.Super:
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData -= RefreshData;
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData += RefreshData;
                break;
        }
        RefreshData();
        base.Init();
    }

    void RefreshData()
    {
        if (type == RENLABEX.Game.TombOrderType.TombOrder)
        {
            // Linear search by id; if nothing matches, the previous levelInfo is kept and rendered
            // as is.
            for (int i = 0; i < m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.infos.Count; i++)
            {
                var levelInfo = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.infos[i];
                if (levelInfo.Data.iId == this.levelInfo.Data.iId)
                {
                    this.levelInfo = levelInfo;
                    break;
                }
            }
        }
        else if (type == RENLABEX.Game.TombOrderType.Super)
        {
            for (int i = 0; i < m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.infos.Count; i++)
            {
                var levelInfo = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.infos[i];
                if (levelInfo.Data.iId == this.levelInfo.Data.iId)
                {
                    this.levelInfo = levelInfo;
                    break;
                }
            }
        }

        if (levelText != null)
        {
            // The level number is passed as the argument of a text formatted by string id.
            levelText.text = CTools.GetTextByStrID(90177993, levelInfo.Data.Level);
        }

        if (normalItem != null)
        {
            // Only the first normal reward is shown; a null or empty list hides the slot.
            if (levelInfo.normalReward != null && levelInfo.normalReward.Count > 0)
            {
                ToolsForUI.FastSetActive(normalItem.gameObject, true);
                normalItem.UiLogic = m_iLogic;
                normalItem.SetData(levelInfo.normalReward[0].aItemData, levelInfo.normalReward[0].nNumber);
                normalItem.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);

                // The special marker is hidden for each non-matching id until a match shows it
                // with a quality effect and stops the loop. For example, with specialIds [3, 7]
                // and reward id 7, i=0 hides it and i=1 shows it. If specialIds is empty, the
                // marker keeps its previous state.
                for (int i = 0; i < levelInfo.specialIds.Count; i++)
                {
                    if (levelInfo.normalReward[0].nItemDataID == levelInfo.specialIds[i])
                    {
                        if (normalItem.special != null)
                        {
                            normalItem.special.UiLogic = m_iLogic;
                            normalItem.special.SetEffectIdAndParent(
                                GetQualityEffect(levelInfo.normalReward[0].aItemData.quality));
                            ToolsForUI.FastSetActive(normalItem.special.gameObject, true);
                        }
                        break;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(normalItem.special.gameObject, false);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(normalItem.gameObject, false);
            }
        }

        if (masterItem1 != null)
        {
            // The first master reward goes to masterItem1; the marker logic mirrors the normal
            // slot.
            if (levelInfo.masterReward != null && levelInfo.masterReward.Count > 0)
            {
                ToolsForUI.FastSetActive(masterItem1.gameObject, true);
                masterItem1.UiLogic = m_iLogic;
                masterItem1.SetData(levelInfo.masterReward[0].aItemData, levelInfo.masterReward[0].nNumber);
                masterItem1.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);

                for (int i = 0; i < levelInfo.specialIds.Count; i++)
                {
                    if (levelInfo.masterReward[0].nItemDataID == levelInfo.specialIds[i])
                    {
                        if (masterItem1.special != null)
                        {
                            masterItem1.special.UiLogic = m_iLogic;
                            masterItem1.special.SetEffectIdAndParent(
                                GetQualityEffect(levelInfo.masterReward[0].aItemData.quality));
                            ToolsForUI.FastSetActive(masterItem1.special.gameObject, true);
                        }
                        break;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(masterItem1.special.gameObject, false);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(masterItem1.gameObject, false);
            }
        }

        if (masterItem2 != null)
        {
            // The second slot needs at least two master rewards and shows entry [1].
            if (levelInfo.masterReward != null && levelInfo.masterReward.Count > 1)
            {
                ToolsForUI.FastSetActive(masterItem2.gameObject, true);
                masterItem2.UiLogic = m_iLogic;
                masterItem2.SetData(levelInfo.masterReward[1].aItemData, levelInfo.masterReward[1].nNumber);
                masterItem2.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);

                for (int i = 0; i < levelInfo.specialIds.Count; i++)
                {
                    if (levelInfo.masterReward[1].nItemDataID == levelInfo.specialIds[i])
                    {
                        if (masterItem2.special != null)
                        {
                            masterItem2.special.UiLogic = m_iLogic;
                            masterItem2.special.SetEffectIdAndParent(
                                GetQualityEffect(levelInfo.masterReward[1].aItemData.quality));
                            ToolsForUI.FastSetActive(masterItem2.special.gameObject, true);
                        }
                        break;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(masterItem2.special.gameObject, false);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(masterItem2.gameObject, false);
            }
        }

        // Buttons and claimed markers depend on the unlock flag first, then on whether the track
        // has master access.
        if (levelInfo.isUnLock)//已解锁
        {
            if (type == RENLABEX.Game.TombOrderType.TombOrder)
            {
                if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.isMaster)//高级解锁
                {
                    ToolsForUI.FastSetActive(normalBtn, false);
                    // With master access a single master button covers both claims and stays
                    // visible while either reward is unclaimed; the normal button is hidden.
                    ToolsForUI.FastSetActive(masterBtn, !levelInfo.masterStatus || !levelInfo.normalStatus);
                }
                else
                {
                    // Without master access, only the normal button can appear, and only until the
                    // normal reward is claimed.
                    ToolsForUI.FastSetActive(normalBtn, !levelInfo.normalStatus);
                    ToolsForUI.FastSetActive(masterBtn, false);
                }
            }
            else if (type == RENLABEX.Game.TombOrderType.Super)
            {
                if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.isMaster)//高级解锁
                {
                    ToolsForUI.FastSetActive(normalBtn, false);
                    ToolsForUI.FastSetActive(masterBtn, !levelInfo.masterStatus || !levelInfo.normalStatus);
                }
                else
                {
                    ToolsForUI.FastSetActive(normalBtn, !levelInfo.normalStatus);
                    ToolsForUI.FastSetActive(masterBtn, false);
                }
            }

            // Both master slots share one claimed flag, masterStatus.
            ToolsForUI.FastSetActive(normalItem.yiLingQu, levelInfo.normalStatus);
            ToolsForUI.FastSetActive(masterItem1.yiLingQu, levelInfo.masterStatus);
            ToolsForUI.FastSetActive(masterItem2.yiLingQu, levelInfo.masterStatus);
        }
        else//未解锁
        {
            // A locked level shows no buttons and no claimed markers.
            ToolsForUI.FastSetActive(normalBtn, false);
            ToolsForUI.FastSetActive(masterBtn, false);
            ToolsForUI.FastSetActive(normalItem.yiLingQu, false);
            ToolsForUI.FastSetActive(masterItem1.yiLingQu, false);
            ToolsForUI.FastSetActive(masterItem2.yiLingQu, false);
        }

        //背景
        var isMaster = false;
        // Recomputed here because the earlier branches do not keep it; for type None it stays
        // false.
        if (type == RENLABEX.Game.TombOrderType.TombOrder)
        {
            isMaster = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.isMaster;
        }
        else if (type == RENLABEX.Game.TombOrderType.Super)
        {
            isMaster = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.isMaster;
        }
        var normalStatus = levelInfo.normalStatus;
        var masterStatus = levelInfo.masterStatus;
        var isUnLock = levelInfo.isUnLock;

        // Example: master access, unlocked, normal claimed, master not. Here allHigh is false
        // (normal claimed), allLow is false (master unclaimed), top is false (master access) and
        // down is true, so only the lower half lights.
        if (allHighLightBgTexture != null)
        {
            // Fully lit for master tracks when the level is locked or when nothing has been
            // claimed yet.
            ToolsForUI.FastSetActive(allHighLightBgTexture.gameObject, isMaster && !isUnLock || (isMaster && isUnLock && !normalStatus && !masterStatus));
        }
        if (allLowLightBgTexture != null)
        {
            // Fully dim once everything this track can claim is claimed: the normal flag alone
            // without master access, both flags with it.
            if (!isMaster)
                ToolsForUI.FastSetActive(allLowLightBgTexture.gameObject, normalStatus);
            else
                ToolsForUI.FastSetActive(allLowLightBgTexture.gameObject, normalStatus && masterStatus);
        }
        if (topHighLightBgTexture != null)
        {
            // The top half lights for non-master tracks when the level is locked, or when it is
            // unlocked and the normal reward is unclaimed.
            ToolsForUI.FastSetActive(topHighLightBgTexture.gameObject, !isUnLock && !isMaster || (isUnLock && !isMaster && !normalStatus));
        }
        if (downHighLightBgTexture != null)
        {
            // The bottom half lights only with master access, on an unlocked level whose normal
            // reward is claimed and whose master reward is not.
            ToolsForUI.FastSetActive(downHighLightBgTexture.gameObject, isUnLock && isMaster && normalStatus && !masterStatus);
        }

        if (m_aRoot != null)
        {
            m_aRootUIWidget = ToolsForUI.GetComponentOrAdd<UIWidget>(m_aRoot);
        }
    }

    /// <summary>
    /// Sends request code 1 for this track type with a one-element list holding this level's id.
    /// </summary>
    void OnClickNormalBtn(GameObject go)
    {
        if (EventClickLevelPanel != null)
        {
            EventClickLevelPanel();
        }

        List<int> ids = new List<int>();
        ids.Add(levelInfo.Data.iId);
        m_iLogic.MoudlePlay.LogicWelfare.Send_CGetRewardMsg20063(1, type, ids);
    }

    /// <summary>
    /// Same flow as the normal button, but with request code 4.
    /// </summary>
    void OnClickMasterBtn(GameObject go)
    {
        if (EventClickLevelPanel != null)
        {
            EventClickLevelPanel();
        }

        List<int> ids = new List<int>();
        ids.Add(levelInfo.Data.iId);
        m_iLogic.MoudlePlay.LogicWelfare.Send_CGetRewardMsg20063(4, type, ids);
    }

    /// <summary>
    /// Maps quality values 5 through 8 to effect ids; any other value returns -1, which is still
    /// passed on to SetEffectIdAndParent.
    /// </summary>
    private int GetQualityEffect(int qualityEnum)
    {
        int effect = -1;
        switch (qualityEnum)
        {
            case 5:
                effect = 91102183;
                break;
            case 6:
                effect = 91102184;
                break;
            case 7:
                effect = 91102185;
                break;
            case 8:
                effect = 91102186;
                break;
            default:
                break;
        }
        return effect;
    }
}
