/*
 * Fills one kill notice entry in the side list from a CDragonVeinNoticeInfo. Init picks a single
 * portrait layout when the notice is for one person or the victim's career is not in the RoleBase
 * data, and otherwise a killer and victim layout. Portraits come from each career's head icon by
 * sex. The background sprites depend on whether the killer's camp matches the local player's camp.
 * Names are wrapped in color tags by GetNoticeInfo, and the table and anchors are refreshed at the
 * end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{ 
    /// <summary>
    /// 龙脉战 左侧侧面通知Ui
    /// </summary>
	[BomberUiPanelEditor]
    public class UiDragonVeinNoticePanel : NGUIPanelBase
    {
        [SerializeField]
        private UITable m_aTable;
        [SerializeField]
        private UISprite m_aKillerSprite;
        [SerializeField]
        private UISprite m_aKillerBgSprite;
        [SerializeField]
        private UISprite m_aBeKillerSprite;
        [SerializeField]
        private UISprite m_aBeKillerBgSprite;
        [SerializeField]
        private UILabel m_aKillLabel;
        [SerializeField, Tooltip("被击杀人物的开关")]
        private GameObject m_aKillSwitch;
        [SerializeField, Tooltip("刷新的锚点挂点")]
        private List<UIRect> m_uiRefresh;
        
        [SerializeField, Tooltip("击杀者的名字")]
        private UILabel m_aKillerName;
        [SerializeField, Tooltip("被击杀击杀者的名字")]
        private UILabel m_aBeKillerName;
        /// <summary>
        /// Gives access to World.Self, whose camp decides which background sprite each side gets.
        /// </summary>
        private UiDragonVeinNoticeLogic m_iUiLogic;
        private CDragonVeinNoticeInfo m_aNoticeInfo;


        /// <summary>
        /// 更新
        /// </summary>
        public void Init(UiDragonVeinNoticeLogic logic, CDragonVeinNoticeInfo noticeInfo)
        {
            base.Init();
            // Must be stored before any GetNoticeInfo call, because that method reads IsOwnKill
            // from this field.
            m_aNoticeInfo = noticeInfo;
            // The victim counts as known only when its career id is a key in the RoleBase
            // dictionary.
            bool hadBeKiller = AData<RoleBase>.Dict.ContainsKey(noticeInfo.BekillerCareer);
            m_iUiLogic = logic;
            // With no switch assigned, the victim name label's object serves as the switch.
            if (m_aKillSwitch == null && m_aBeKillerName != null)
            {
                m_aKillSwitch = m_aBeKillerName.gameObject;
            }
            // The victim part shows only for a known victim in a notice that is not for one
            // person.
            CommonDesigner.SetObjectVisable(m_aKillSwitch, hadBeKiller && !noticeInfo.IsOnePerson);
            if (noticeInfo.IsOnePerson || !hadBeKiller)
            {
                if (!AData<RoleBase>.Dict.ContainsKey(noticeInfo.KillerCareer))
                {
                    // An unknown killer career returns early, which also skips the table
                    // reposition and anchor reset below.
                    return;
                }
                SetIcon(m_aKillerSprite, AData<RoleBase>.Dict[noticeInfo.KillerCareer].GetHeadIconBySex(noticeInfo.KillerSex));
                if (m_aKillLabel != null)
                {
                    m_aKillLabel.text = CTools.GetTextByStrID(noticeInfo.TxtId, GetNoticeInfo(noticeInfo.KillerName));
                }
                if (m_aKillerName != null)
                {
                    CommonDesigner.SetObjectVisable(m_aKillerName.gameObject,false);
                }
                // A null World.Self falls to the else branch and gets the second background
                // sprite.
                if (m_iUiLogic.MoudlePlay.World.Self != null && noticeInfo.KillerCampId == m_iUiLogic.MoudlePlay.World.Self.Camp)
                {
                    SetIcon(m_aKillerBgSprite, 91201754);
                }
                else
                {
                    SetIcon(m_aKillerBgSprite, 91201755);
                }
            }
            else
            {
                if (!AData<RoleBase>.Dict.ContainsKey(noticeInfo.KillerCareer))
                {
                    return;
                }
                if (!hadBeKiller)
                {
                    return;
                }
                SetIcon(m_aKillerSprite, AData<RoleBase>.Dict[noticeInfo.KillerCareer].GetHeadIconBySex(noticeInfo.KillerSex));
                SetIcon(m_aBeKillerSprite, AData<RoleBase>.Dict[noticeInfo.BekillerCareer].GetHeadIconBySex(noticeInfo.BeKillerSexType));           
                if (m_aKillLabel != null)
                {
                    m_aKillLabel.text = CTools.GetTextByStrID(noticeInfo.TxtId, GetNoticeInfo(noticeInfo.KillerName), GetNoticeInfo(noticeInfo.BekillerName,true));
                }
                if (m_aKillerName != null)
                {
                    CommonDesigner.SetObjectVisable(m_aKillerName.gameObject,false);
                }
                // The victim name is not hidden when it is the switch object itself, so the
                // visibility set above is kept.
                if (m_aBeKillerName != null && m_aBeKillerName.gameObject != m_aKillSwitch)
                {
                    CommonDesigner.SetObjectVisable(m_aBeKillerName.gameObject,false);
                }
                // The two backgrounds are swapped between the sides, so the killer's depends on
                // whether their camp matches the local player's.
                if (m_iUiLogic.MoudlePlay.World.Self != null && noticeInfo.KillerCampId == m_iUiLogic.MoudlePlay.World.Self.Camp)
                {
                    SetIcon(m_aKillerBgSprite, 91201754);
                    SetIcon(m_aBeKillerBgSprite, 91201755);
                }
                else
                {
                    SetIcon(m_aKillerBgSprite, 91201755);
                    SetIcon(m_aBeKillerBgSprite, 91201754);
                }
            }

            if (null != m_aTable)
            {
                // Relayouts the table after the content has changed.
                m_aTable.Reposition();
            }

            if (m_uiRefresh != null)
            {
                for (int i = 0; i < m_uiRefresh.Count; i++ )
                {
                    if (m_uiRefresh[i] != null)
                    {
                        // Anchors are reset after the content changes, so the attached rects
                        // follow the new layout.
                        m_uiRefresh[i].ResetAnchors();
                    }
                }
            }
        }

        private string GetNoticeInfo(string strName,bool bBeKiller = false) 
        {
            // The first color tag goes to the killer's name in an own kill and to the victim's
            // name otherwise; for example, with IsOwnKill true the killer gets the first tag and
            // the victim the second. "[-]" closes the NGUI color tag.
            return ((m_aNoticeInfo.IsOwnKill && !bBeKiller) || (!m_aNoticeInfo.IsOwnKill && bBeKiller) ? "[99C9F4FF]" : "[E66456FF]") + strName +"[-]";
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
