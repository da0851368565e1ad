/*
 * One demon tower row in the union details flag table. SetData stores the tower and a click
 * callback, then fills the tower name, the organ data name and a flag icon chosen by tower level,
 * and clears the open-level text. Clicking the row opens an ask box built from the tower name and
 * world level. DoEnterAction is the ask box callback and passes the stored tower on to the click
 * callback. SetNoTowerState instead fills the row as a placeholder with one of two open-level
 * texts.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionRelationshipDetailFlagPanel : NGUIPanelBase
    {
        [Header("整条点击区域")]
        public GameObject m_uiObjClick;

        [Header("塔名字")]
        public UILabel m_uiTowerName;

        [Header("旗帜等级")]
        public UILabel m_uiTowerLevel;

        [Header("图")]
        public UISprite m_uiFlagIcon;

        [Header("开启等级")]
        public UILabel m_uiOpenLevel;

        /// <summary>
        /// The tower last given to SetData; when it is null, clicks do nothing.
        /// </summary>
        private CUnionDemonTowerInfo m_nDemonTowerInfo;

        /// <summary>
        /// Set by SetData and called with the stored tower from DoEnterAction.
        /// </summary>
        private System.Action<CUnionDemonTowerInfo> OnClickCallback;

        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_uiObjClick, OnClickObj);
            base.Init();
        }

        /// <summary>
        /// A null tower is still stored along with the callback, but every label is left as it was.
        /// </summary>
        public void SetData(CUnionDemonTowerInfo towerInfo, System.Action<CUnionDemonTowerInfo> action)
        {
            m_nDemonTowerInfo = towerInfo;
            OnClickCallback = action;
            if (m_nDemonTowerInfo != null)
            {
                if (m_uiTowerName != null)
                {
                    m_uiTowerName.text = m_nDemonTowerInfo.TowerWorldData.name;
                }

                if (m_uiTowerLevel != null)
                {
                    m_uiTowerLevel.text = m_nDemonTowerInfo.TowerOrganData.name;
                }

                if (m_uiFlagIcon != null)
                {
                    // Levels 1, 2 and 3 each select their own sprite ID; any other level leaves 0,
                    // and SetIcon is still called with it.
                    int itemShowId = 0;
                    switch (m_nDemonTowerInfo.m_nTowerLevel)
                    {
                        //低级
                        case 1:
                            {
                                itemShowId = 91203325;
                                break;
                            }
                        //中级
                        case 2:
                            {
                                itemShowId = 91203326;
                                break;
                            }
                        //高级
                        case 3:
                            {
                                itemShowId = 91203327;
                                break;
                            }
                    }
                    SetIcon(m_uiFlagIcon, itemShowId);
                }
                if (m_uiOpenLevel != null)
                {
                    // The open-level text is used only by the placeholder state, so a real tower
                    // clears it.
                    m_uiOpenLevel.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Shows "???", a fixed icon and no level text. True picks one fixed open text; false
        /// formats another text with openLevel. The stored tower is not touched, so a tower set
        /// earlier still answers clicks.
        /// </summary>
        public void SetNoTowerState(bool state, int openLevel = 0)
        {
            if (m_uiTowerName != null)
            {
                m_uiTowerName.text = "???";
            }

            if (m_uiTowerLevel != null)
            {
                m_uiTowerLevel.text = string.Empty;
            }

            if (m_uiFlagIcon != null)
            {
                SetIcon(m_uiFlagIcon, 91203340);
            }

            if (state)
            {
                if (m_uiOpenLevel != null)
                {
                    m_uiOpenLevel.text = CTools.GetTextByStrID(90098149);
                }
            }
            else
            {
                if (m_uiOpenLevel != null)
                {
                    m_uiOpenLevel.text = CTools.GetTextByStrID(90098163, openLevel);
                }
            }
        }

        /// <summary>
        /// The message text is formatted from the tower name and the world level in its tower data.
        /// </summary>
        private void OnClickObj(GameObject go)
        {
            if (m_nDemonTowerInfo == null)
            {
                return;
            }
            string des = CTools.GetTextByStrID(90098126, m_nDemonTowerInfo.TowerWorldData.name, m_nDemonTowerInfo.TowerData.world_level);
            string title = CTools.GetTextByStrID(90098146);

            // DoEnterAction is handed to the ask box as its callback, so the click callback is not
            // called from the click itself.
            CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(title, des, DoEnterAction);
        }

        /// <summary>
        /// The tower is checked again here because the ask box calls this later, after the click.
        /// </summary>
        private void DoEnterAction()
        {
            if (m_nDemonTowerInfo == null)
            {
                return;
            }
            //把当前UiUnionRelationshipDetailFlagPanel类的事件调出去             
            if (OnClickCallback != null)
            {
                OnClickCallback(m_nDemonTowerInfo);
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
