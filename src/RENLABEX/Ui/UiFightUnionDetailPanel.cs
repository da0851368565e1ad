/*
 * Fills one union's detail card from a CUnionDragonVeinUnionInfo: the icon panel, name, level,
 * leader name and member count. It also shows a highlight frame only when the union is the
 * player's own. Every widget is optional and is skipped when it is not assigned.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiFightUnionDetailPanel : NGUIDesignerBase
    {
        #region 属性

        #region 界面挂点

        [SerializeField]
        [Tooltip("占领公会图标")]
        public UiUnionIconPanel m_uiUnionIconPanel;

        [SerializeField]
        [Tooltip("公会名字")]
        public UILabel m_uiUnionName;

        [SerializeField]
        [Tooltip("公会等级")]
        public UILabel m_uiUnionLevel;

        [SerializeField]
        [Tooltip("会长名字")]
        public UILabel m_uiPresidentName;

        [SerializeField]
        [Tooltip("人数")]
        public UILabel m_uiUnionPersonNum;

        [SerializeField]
        [Tooltip("自己公会特殊显示框")]
        public GameObject m_uiSelfUnionBackGroud;

        #endregion

        #endregion

        #region 方法

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetUp(CUnionDragonVeinUnionInfo info)
        {
            // A null argument is replaced by a default instance, so the fields still get formatted
            // text built from its default values.
            if (info == null)
                info = new CUnionDragonVeinUnionInfo();

            if (m_uiUnionIconPanel != null)
            {
                // The icon panel is given this panel's UiLogic and is initialised again on each
                // SetUp before it receives the new icon data.
                m_uiUnionIconPanel.UiLogic = UiLogic;
                m_uiUnionIconPanel.Init();

                CUnionIconInfo iconInfo = new CUnionIconInfo(info.iconMarkName, info.iconId, info.colorId);

                m_uiUnionIconPanel.SetUp(iconInfo);
            }

            if (m_uiUnionName != null)
            {
                m_uiUnionName.text = CTools.GetTextByStrID(90162209,info.unionName);
            }

            if (m_uiUnionLevel != null)
            {
                // Numeric fields are turned into strings before formatting, while the name fields
                // are passed as they are.
                m_uiUnionLevel.text = CTools.GetTextByStrID(90162210,info.unionLevel.ToString());
            }

            if (m_uiPresidentName != null)
            {
                m_uiPresidentName.text = CTools.GetTextByStrID(90162211,info.unionLeaderName);
            }

            if (m_uiUnionPersonNum != null)
            {
                m_uiUnionPersonNum.text = CTools.GetTextByStrID(90162212,info.unionNum.ToString());
            }

            if (m_uiSelfUnionBackGroud != null)
            {
                // The highlight shows when the union id equals the player's union id, read through
                // the CGameMaster singleton.
                CTools.SetActive(m_uiSelfUnionBackGroud, info.unionId == CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId);
            }

        }

        #endregion
    }
}
