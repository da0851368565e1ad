/*
 * Builds the dungeon result screen and shows either the victory panel or the defeat panel,
 * depending on the result model's success flag. Init casts the generic UI logic to the settle
 * logic and then calls InitUi, which fills the chosen panel and binds its buttons. Each panel
 * keeps its own reference to that logic and uses it to spawn and clear reward item panels. Button
 * clicks go back through the designer to the logic: leave, show reward details, or challenge
 * again. Release frees both panels' item lists and effects before the base release runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
//胜利或者失败的结算界面

namespace RENLABEX.Ui
{
    /// <summary>
    /// Serializable group of references for the character info block. In the shown code, only
    /// SetPersonBaseInfo writes to it, and it writes just the three labels.
    /// </summary>
    [Serializable]
    public class UiPersonalBaseInfoPanel
    {
        [Header("角色基础信息")]
        [Tooltip("寻龙团icon")]
        public RenlabexUISprite m_uiSpriteDungeonIcon;
        [Tooltip("角色名称")]
        public UILabel m_uiLabelName;
        [Tooltip("当前等级")]
        public UILabel m_uiLabelLevel;
        [Tooltip("战力")]
        public UILabel m_uiLabeFightValue;
        [Tooltip("胜负icon")]
        public RenlabexUISprite m_uiSpriteRealOrFailIcon;
        [Tooltip("角色模型挂点")]
        public Transform m_traPersonModelRoot;
        [UnityEngine.SerializeField]
        [Tooltip("模型手动旋转")]
        public UITouchSpinNew m_uiTouchSpinNew;

        /// <summary>
        /// Each label is written only if it is assigned, so unassigned references are skipped. The
        /// fight value is written as a plain integer string, for example 12345 becomes "12345".
        /// </summary>
        public void SetPersonBaseInfo(string strName, string strLevel, int nFightValue)
        {
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = strName;
            }
            if (m_uiLabelLevel != null)
            {
                m_uiLabelLevel.text = strLevel;
            }
            if (m_uiLabeFightValue != null)
            {
                m_uiLabeFightValue.text = nFightValue.ToString();
            }

        }
    }


    /// <summary>
    /// Holds one victory panel and one defeat panel, both assigned in the inspector. InitUi makes
    /// exactly one of them visible for each result.
    /// </summary>
    public class UiPersonalDungeonSettleDesigner : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [Header("胜利相关Ui")]
        PersonalDungeonSettleWin m_uiResultWin;
        /////////////失败操作面板
        [UnityEngine.SerializeField]
        [Header("失败相关Ui")]
        PersonalDungeomSettleLose m_uiResultLose;

        /// <summary>
        /// Set in Init and used by every click handler. It must be set before InitUi runs.
        /// </summary>
        UiPersonalDungeonSettleLogic m_uiLogic;
        /// <summary>
        /// Owner token passed to TimeCallBack.StopAllSelf in Release.
        /// </summary>
        object aTime = new object();

        /// <summary>
        /// base.Init must run first because it supplies UiLogic, which is cast on the next line.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // A direct cast, so a logic object of any other type throws InvalidCastException here.
            m_uiLogic = (UiPersonalDungeonSettleLogic)UiLogic;

            InitUi();
        }

        /// <summary>
        /// Each panel is released before the timers are stopped and before base.Release, while the
        /// logic they use to remove item panels still exists.
        /// </summary>
        public override void Release()
        {
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release();
            }
            if (m_uiResultLose != null)
            {
                m_uiResultLose.Release();
            }
            TimeCallBack.StopAllSelf(aTime);
            base.Release();
        }

        /// <summary>
        /// Does nothing when ResultModel is null, so neither panel is shown or hidden. m_uiLogic
        /// itself is not null-checked here.
        /// </summary>
        void InitUi()
        {
            if(m_uiLogic.ResultModel!=null)
            {
                bool bsucecss= m_uiLogic.ResultModel.BSuccess;
                if(m_uiResultWin!=null)
                {
                    // SetActive is called for both outcomes, so a panel left visible from earlier
                    // is hidden. Only the visible panel is filled and given click handlers.
                    m_uiResultWin.SetActive(bsucecss);
                    if(bsucecss)
                    {
                        m_uiResultWin.SetUp(m_uiLogic.ResultModel, m_uiLogic);
                        m_uiResultWin.AddEvent(OnClickQuitInstanceBtnClise, OnClickLookAwardDetailsClick);
                    }

                }
                if (m_uiResultLose != null)
                {
                    m_uiResultLose.SetActive(!bsucecss);
                    if (!bsucecss)
                    {
                        m_uiResultLose.SetUp(m_uiLogic.ResultModel, m_uiLogic);
                        m_uiResultLose.AddEvent(OnClickQuitInstanceBtnClise, OnClickLookAwardDetailsClick, OnChallengeAgainBtnClick);
                    }
                }
            }

        }

        /// <summary>
        /// Forwards the details button click from either panel to the logic.
        /// </summary>
        void OnClickLookAwardDetailsClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OnClickLookAwardDetails();
            }
        }

        /// <summary>
        /// Forwards the leave button click from either panel to the logic's ClickBackCity.
        /// </summary>
        void OnClickQuitInstanceBtnClise(GameObject go)
        {

            if (m_uiLogic != null)
            {
                m_uiLogic.ClickBackCity();
            }
        }

        /// <summary>
        /// Challenge again works in two steps: first an owned-count check, then a confirmation box.
        /// The request is sent only if the player confirms.
        /// </summary>
        void OnChallengeAgainBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // The item count decides the path. Zero or fewer shows notice 90175303 instead of
                // the box.
                int nUseCount = m_uiLogic.MoudlePlay.ItemLogic.GetItemCount(50002149);
                if (nUseCount > 0)
                {

                    UiMessageBoxLogic.DelegateBtnCallBack CallBack = () => { m_uiLogic.MoudlePlay.LogicPersonalDungeon.SendChallengeAgainMsg(); };
                    UiMessageBoxLogic MessageBox = new UiMessageBoxLogic();
                    ItemBaseData itemMaterialBase = null;
                    // Looks up the same item id in the item table. If the id is missing, the
                    // method returns without opening any box.
                    AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(50002149, out itemMaterialBase);
                    if (itemMaterialBase == null)
                    {
                        return;
                    }
                    // Text 90175307 is formatted with two arguments: the item's name and the
                    // localized name of the current grade.
                    string content = CTools.GetTextByStrID(90175307, new object[] { itemMaterialBase.name, CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicPersonalDungeon.CurDungeonGradeData.name) });
                    string title = CTools.GetTextByStrID(90175308);
                    MessageBox.OpenAskBox(content, CallBack, title);
                }
                else
                {
                    m_uiLogic.MoudlePlay.ShowNotice(90175303);
                }
            }
        }


        /// <summary>
        /// Victory panel. SetUp must run before AddEvent and Release do useful work, because it
        /// stores the logic used to spawn and clear item panels.
        /// </summary>
        [Serializable]
        public class PersonalDungeonSettleWin
        {
            [UnityEngine.SerializeField]
            [Header("胜利界面开关")]
            GameObject m_uiShowSwitch;
            [UnityEngine.SerializeField]
            [Header("通过提示")]
            UILabel m_uiPassTips;
            [UnityEngine.SerializeField]
            [Header("当前进度")]
            UILabel m_uiCurProgress;
            [UnityEngine.SerializeField]
            [Header("奖励物品的挂点")]
            UITable m_uiAwardItem;
            [UnityEngine.SerializeField]
            [Header("离开的按钮")]
            GameObject m_uiBtnLeave;

            [UnityEngine.SerializeField]
            [Header("查看详情的按钮")]
            GameObject m_uiBtnExamineDetails;

            [UnityEngine.SerializeField]
            [Header("胜利特效挂点")]
            UiEffectLoadPanel m_uiVictoryEffect;

            UiPersonalDungeonSettleLogic m_uiLogic;
            int effectID = 91101983;
            /// <summary>
            /// Item panels spawned by the last InitAward call. They are cleared at the start of
            /// each InitAward and again in Release.
            /// </summary>
            List<UiCommonSmallItemPanel> m_arrItemPanel;
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }

            /// <summary>
            /// aModel and the current grade data are dereferenced without checks, so both must be
            /// non-null.
            /// </summary>
            public void SetUp(PersonalDungeonSettleModel aModel, UiPersonalDungeonSettleLogic UiLogic)
            {
                m_uiLogic = UiLogic;

                if (m_uiPassTips != null)
                {
                    // With a next grade, text 90175300 names both the current and the next grade.
                    // Without one, text 90175301 names only the current grade.
                    if (aModel.nextGradeData != null)
                    {
                        m_uiPassTips.text = CTools.GetTextByStrID(90175300, new object[] { CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicPersonalDungeon.CurDungeonGradeData.name), CTools.GetTextByStrID(aModel.nextGradeData.name) });
                    }
                    else
                    {
                        m_uiPassTips.text = CTools.GetTextByStrID(90175301, new object[] { CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicPersonalDungeon.CurDungeonGradeData.name) });
                    }
                }
                if (m_uiCurProgress != null)
                {
                    // Progress is always shown as 100% on victory.
                    m_uiCurProgress.text ="100%";
                }
                if (m_uiVictoryEffect != null)
                {
                    m_uiVictoryEffect.SetEffectIdAndParent(effectID);
                }
                InitAward(aModel);
                
            }
            /// <summary>
            /// Shows at most five rewards and uses the details button when there are more. For
            /// example, 8 rewards shows 5 items plus the button, 6 rewards shows 5 items plus the
            /// button, and 5 rewards shows all 5 with the button hidden.
            /// </summary>
            private void InitAward(PersonalDungeonSettleModel aModel)
            {
                ToolsForUI.ClearPanelList(ref m_arrItemPanel, m_uiLogic);

                // The old list is cleared before this early return. With no table or no rewards,
                // the panel therefore shows no items.
                if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
                {
                    return;
                }
                m_arrItemPanel = new List<UiCommonSmallItemPanel>();
                GameObject go = null;
                UiCommonSmallItemPanel uiItem = null;
                int Count = aModel.ArrAwardItems.Count;
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, Count >= 6);
                if (m_uiBtnExamineDetails != null)
                {
                    // Takes the button out of the table while items are added. Without this, the
                    // new items would be placed after it among the table's children.
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
                }
                if (Count >= 6)
                {
                    Count = 5;
                }
                for (int i = 0; i < Count; i++)
                {
   
                    go = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);


                    // A failed spawn stops the whole loop, so any later rewards are not shown.
                    if (go == null)
                    {
                        break;
                    }
                    uiItem = go.GetComponent<UiCommonSmallItemPanel>();
                    // A prefab without the item component is removed and skipped, which leaves
                    // fewer panels than Count.
                    if (uiItem == null)
                    {
                        m_uiLogic.RemovePanel(go);
                        continue;
                    }
                    uiItem.SetData(aModel.ArrAwardItems[i].aItemData, aModel.ArrAwardItems[i].nNumber, false, false);
                    m_arrItemPanel.Add(uiItem);

                }
                if (m_uiBtnExamineDetails != null)
                {
                    // Reparenting makes the button the table's last child, after the new items.
                    // Reposition then lays out items and button together.
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
                }
                if (m_uiAwardItem != null)
                {
                    m_uiAwardItem.Reposition();
                }
            }

            /// <summary>
            /// Binds leave and details. Both buttons call the designer handlers, which forward to
            /// the logic.
            /// </summary>
            public void AddEvent(UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate Examine)
            {
                ToolsForUI.AddClickEvent(m_uiBtnLeave, _callLeave);
                ToolsForUI.AddClickEvent(m_uiBtnExamineDetails, Examine);
            }

            public void Release()
            {
                // Item panels are cleared only if SetUp stored the logic. Otherwise there is
                // nothing to remove them through.
                if (m_uiLogic != null)
                {
                    ToolsForUI.ClearPanelList(ref m_arrItemPanel, m_uiLogic);
                }
                if (m_uiVictoryEffect != null)
                {
                    m_uiVictoryEffect.Release();
                }

            }
        }

        /// <summary>
        /// Defeat panel. It follows the victory panel's flow, and also has a challenge again
        /// button, a key cost label and a progress value taken from the model.
        /// </summary>
        [Serializable]
        public class PersonalDungeomSettleLose
        {
            [UnityEngine.SerializeField]
            [Header("失败界面开关")]
            GameObject m_uiShowSwitch;
            [UnityEngine.SerializeField]
            [Header("通过提示")]
            UILabel m_uiPassTips;
            [UnityEngine.SerializeField]
            [Header("当前进度")]
            UILabel m_uiCurProgress;
            [UnityEngine.SerializeField]
            [Header("奖励物品的挂点")]
            UITable m_uiAwardItem;
            [UnityEngine.SerializeField]
            [Header("离开的按钮")]
            GameObject m_uiBtnLeave;
            [UnityEngine.SerializeField]
            [Header("再次挑战按纽")]
            GameObject m_uiBtnChallengeAgain;
            [UnityEngine.SerializeField]
            [Header("查看详情的按钮")]
            GameObject m_uiBtnExamineDetails;

            [UnityEngine.SerializeField]
            [Header("胜利特效挂点")]
            UiEffectLoadPanel m_uiLoseEffect;
            [UnityEngine.SerializeField]
            [Header("挑战钥匙消耗")]
            UILabel m_uiKeyConsume;

            UiPersonalDungeonSettleLogic m_uiLogic;
            List<UiCommonSmallItemPanel> m_arrItemPanel;
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }

            /// <summary>
            /// The pass tip always uses text 90175302 with the current grade's localized name,
            /// whatever the model holds.
            /// </summary>
            public void SetUp(PersonalDungeonSettleModel aModel, UiPersonalDungeonSettleLogic UiLogic)
            {
                m_uiLogic = UiLogic;

                if (m_uiPassTips != null)
                {
                    m_uiPassTips.text = CTools.GetTextByStrID(90175302, new object[] { CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicPersonalDungeon.CurDungeonGradeData.name) });
                }
                if (m_uiCurProgress != null)
                {
                    // Appends a percent sign to the model's progress, for example 73 becomes
                    // "73%".
                    m_uiCurProgress.text = aModel.Progress.ToString()+"%";
                }
                if (m_uiKeyConsume != null)
                {

                    // Shows a fixed cost of one against the current owned count of item 50002149,
                    // for example "1/4" when four are owned.
                    m_uiKeyConsume.text = "1/" + m_uiLogic.MoudlePlay.ItemLogic.GetItemCount(50002149);
                }
                if (m_uiLoseEffect != null)
                {
                    m_uiLoseEffect.SetEffectIdAndParent(91101984);
                }
                InitAward(aModel);
            }
            /// <summary>
            /// Same limit of five rewards, same details button placement and same failure handling
            /// as the victory panel's InitAward.
            /// </summary>
            private void InitAward(PersonalDungeonSettleModel aModel)
            {
                ToolsForUI.ClearPanelList(ref m_arrItemPanel, m_uiLogic);

                if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
                {
                    return;
                }
                m_arrItemPanel = new List<UiCommonSmallItemPanel>();
                GameObject go = null;
                UiCommonSmallItemPanel uiItem = null;
                int Count = aModel.ArrAwardItems.Count;
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, Count >= 6);
                if (m_uiBtnExamineDetails != null)
                {
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
                }
                if (Count >= 6)
                {
                    Count = 5;
                }
                for (int i = 0; i < Count; i++)
                {
                    go = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);
                    if (go == null)
                    {
                        break;
                    }
                    uiItem = go.GetComponent<UiCommonSmallItemPanel>();
                    if (uiItem == null)
                    {
                        m_uiLogic.RemovePanel(go);
                        continue;
                    }
                    uiItem.SetData(aModel.ArrAwardItems[i].aItemData, aModel.ArrAwardItems[i].nNumber, false, false);
                    m_arrItemPanel.Add(uiItem);

                }

                if (m_uiBtnExamineDetails != null)
                {
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
                }

                if (m_uiAwardItem != null)
                {
                    m_uiAwardItem.Reposition();
                }
            }

            /// <summary>
            /// Binds three buttons. Challenge again goes to the designer handler, which checks the
            /// item count before asking for confirmation.
            /// </summary>
            public void AddEvent(UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate Examine, UIEventListener.VoidDelegate challengeAgain)
            {
                ToolsForUI.AddClickEvent(m_uiBtnLeave, _callLeave);
                ToolsForUI.AddClickEvent(m_uiBtnExamineDetails, Examine);
                ToolsForUI.AddClickEvent(m_uiBtnChallengeAgain, challengeAgain);
            }
            /// <summary>
            /// As in the victory panel, item panels are cleared only when SetUp has run, and the
            /// defeat effect is then released.
            /// </summary>
            public void Release()
            {
                if (m_uiLogic != null)
                {
                    ToolsForUI.ClearPanelList(ref m_arrItemPanel, m_uiLogic);
                }
                if (m_uiLoseEffect != null)
                {
                    m_uiLoseEffect.Release();
                }
            }

        }

    }
}
