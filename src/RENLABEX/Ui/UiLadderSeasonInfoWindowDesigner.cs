/*
 * Runs the ladder season info window: it shows a 3D preview, either the player's avatar
 * (optionally dressed in the job's reward showcase items) or a reward mount when the season names
 * one, and switches between reward tab panels. ShowFinished builds the preview, wires every tab's
 * click to OnClickTag, sets up and hides every panel, then selects the first non-null tab.
 * nSelectIndex tracks the visible panel, and tabs and panels are paired by list index. Release
 * destroys the preview, releases the panels and resets the selection so the next show starts from
 * the first tab.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiLadderSeasonInfoWindowDesigner : NGUIDesignerBase
    {
        #region 事件
        #endregion

        #region 序列化变量
        [SerializeField,Tooltip("人物挂点")]
        private Transform m_uiPlayerPoint;

        [SerializeField, Tooltip("天梯奖励的页签")]
        private List<UIToggle> m_uiLadderSeasonTab;

        [SerializeField, Tooltip("天梯奖励的内容面板")]
        private List<UiLadderSeasonAwardParPanel> m_uiLadderSeasonAwardPanel;

        #endregion

        #region 成员属性
        private UiLadderSeasonInfoWindowLogic m_Logic;
        /// <summary>
        /// Preview model owned by this designer; destroyed before each rebuild and in Release.
        /// </summary>
        private CSpriteModel m_aSpriteModel = null;
        /// <summary>
        /// A value of -1 means no panel is selected; it is reset in Release so the repeat-click
        /// guard in OnClickTag does not skip the first tab on the next show.
        /// </summary>
        int nSelectIndex = -1;
        #endregion

        #region 方法
        public override void Init()
        {
            m_Logic = (UiLadderSeasonInfoWindowLogic)UiLogic;

            base.Init();
            
        }

        public override void ShowFinished()
        {
            if(null != m_Logic)
            {
                InitUi();
            }

            base.ShowFinished();
        }

        private void InitUi()
        {
            // Without a player anchor no preview is built, but tabs and panels are still set up.
            if (null != m_uiPlayerPoint)
            {
                if(null != m_aSpriteModel)
                {
                    m_aSpriteModel.Destroy();
                    m_aSpriteModel = null;
                }
                LadderConfigData aLadderConfig = m_Logic.iMoudlePlay.LogicLadder.LadderConfigTemplate;
                // The showcase model is looked up by the player's job ID and may be null.
                LadderConfigData.LadderRewardShowModel model =aLadderConfig.GetLadderRewardShowAvatar(m_Logic.iMoudlePlay.RoleInfo.JobID);
                LadderSeasonData aData = m_Logic.GetLadderSeasonData();

                if (null != aData)
                {
                    // A mount ID of 0 selects the player preview; any other value is looked up in
                    // the mount table.
                    if (aData.nRewardShowMount == 0)
                    {
                        CPlayerSelfSprite aSelfSprite = m_Logic.iMoudlePlay.World.Self;
                        CAvatar aAvatar = null;
                        // With a showcase model a new avatar is built from the player's current
                        // avatar combined with the listed items; otherwise the player's own avatar
                        // object is passed in directly.
                        if (null != model)
                        {
                            aAvatar = new CAvatar();
                            aAvatar.GetAvatarListByMessage(
                                aSelfSprite.ModelComponent.Avatar,
                                model.ltItem);
                        }
                        else
                        {
                            aAvatar = aSelfSprite.ModelComponent.Avatar;
                        }

                        m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common,
                                               aAvatar, null);
                    }
                    else
                    {
                        MountBaseData aMountData = null;
                        if (AData<MountBaseData>.Dict.TryGetValue(aData.nRewardShowMount, out aMountData) && null != aMountData)
                        {
                            // The mount model is created with no owner and auto persistence,
                            // loading the mount's modHD resource under the "mount" type.
                            m_aSpriteModel = new CSpriteModel(null);
                            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Auto;
                            m_aSpriteModel.Create("mount", aMountData.modHD, false);
                        }
                        else
                        {
                            // An unknown mount ID returns from InitUi at once, before tabs are
                            // wired and panels set up, so no tab panel is shown on this show.
                            return;
                        }
                    }


                }
                // When the season data is null no model is loaded, and the earlier one has already
                // been destroyed above.
                if (null != m_aSpriteModel)
                {
                    // The handler removes itself in OnModelFinish, so it runs once per loaded
                    // model.
                    m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_uiPlayerPoint);
                }
            }

            // objDef ends up as the first non-null tab, which becomes the default selection.
            GameObject objDef = null;
            for (int i = 0; i < m_uiLadderSeasonTab.Count; i++)
            {
                if (null == m_uiLadderSeasonTab[i])
                {
                    continue;
                }
                if (null == objDef)
                {
                    objDef = m_uiLadderSeasonTab[i].gameObject;
                }

                // Assigning onClick replaces any earlier handler, so repeated shows do not stack
                // clicks.
                UIEventListener.Get(m_uiLadderSeasonTab[i].gameObject).onClick = OnClickTag;
            }

            for (int i = 0; i < m_uiLadderSeasonAwardPanel.Count; i++)
            {
                if (null == m_uiLadderSeasonAwardPanel[i])
                {
                    continue;
                }
                m_uiLadderSeasonAwardPanel[i].SetUp(m_Logic);
                // Every panel is set up with the logic and hidden; only the panel chosen by
                // OnClickTag is made visible.
                CommonDesigner.SetObjectVisable(m_uiLadderSeasonAwardPanel[i].gameObject, false);
            }
            // If every tab is null, objDef stays null, no tab matches and no panel is shown.
            OnClickTag(objDef);
        }

        private void OnModelFinish()
        {
            if (null != m_aSpriteModel)
            {
                // Unsubscribes after the first completion so the handler fires only once.
                m_aSpriteModel.EventOnModelFinish -= OnModelFinish;
            }
        }

        private void OnClickTag(GameObject go)
        {
            int nIndex = -1;
            // Finds the index of the clicked tab and turns its toggle on; tab i selects panel i,
            // so clicking the second tab shows panel 1.
            for (int i = 0; i < m_uiLadderSeasonTab.Count; i++)
            {
                if (null != m_uiLadderSeasonTab[i] && m_uiLadderSeasonTab[i].gameObject == go)
                {
                    m_uiLadderSeasonTab[i].Set(true);
                    nIndex = i;
                    break;
                }
            }

            // Clicking the tab that is already selected does nothing, so its panel is not redrawn.
            if (nSelectIndex != -1 && nSelectIndex == nIndex)
            {
                return;
            }


            // The bounds check is needed because there can be more tabs than panels; the previous
            // panel is hidden before the selection changes.
            if (nSelectIndex >= 0 && nSelectIndex < m_uiLadderSeasonAwardPanel.Count && null != m_uiLadderSeasonAwardPanel[nSelectIndex])
            {
                CommonDesigner.SetObjectVisable(m_uiLadderSeasonAwardPanel[nSelectIndex].gameObject, false);
            }

            nSelectIndex = nIndex;

            // The newly selected panel is shown and redrawn through UpdateShow each time it
            // becomes the selection.
            if (nSelectIndex >= 0 && nSelectIndex < m_uiLadderSeasonAwardPanel.Count && null != m_uiLadderSeasonAwardPanel[nSelectIndex])
            {
                CommonDesigner.SetObjectVisable(m_uiLadderSeasonAwardPanel[nSelectIndex].gameObject, true);
                m_uiLadderSeasonAwardPanel[nSelectIndex].UpdateShow();
            }
        }

        public override void Release()
        {
            if(null != m_aSpriteModel)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            // Each tab panel releases its own rows before the base release runs.
            for (int i = 0; i < m_uiLadderSeasonAwardPanel.Count; i++)
            {
                if (null != m_uiLadderSeasonAwardPanel[i])
                {
                    m_uiLadderSeasonAwardPanel[i].Release();
                }
            }

            nSelectIndex = -1;
            base.Release();
        }

        #endregion

        #region 回调函数
        #endregion

        #region 消息处理
        #endregion
    }
} 
