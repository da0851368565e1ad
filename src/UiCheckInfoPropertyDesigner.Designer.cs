using RENLABEX.Ui;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

public class UiCheckInfoPropertyDesigner : NGUIDesignerBase
{
    public UnityEngine.GameObject m_PeakLevelSelfPlayerObj;
    public UILabel m_LableSelfPlayerName;
    public UILabel m_LableSelfPlayerLevel;
    public UILabel m_LableSelfPlayerPeakLevel;
    public UISprite m_SprSelfExp;
    public UILabel m_LabelSelfExp;

    public UIScrollView m_uiSelfScrollViewAttr;
    public UITable m_uiSelfTableAttr;

    public UnityEngine.GameObject m_PeakLevelOtherPlayerObj;
    public UILabel m_LableOtherPlayerName;
    public UILabel m_LableOtherPlayerLevel;
    public UILabel m_LableOtherPlayerPeakLevel;
    public UISprite m_SprOtherExp;
    public UILabel m_LabelOtherExp;

    public UIScrollView m_uiOtherScrollViewAttr;
    public UITable m_uiOtherTableAttr;

    //自身角色属性GameObject
    private RENLABEX.Ui.UiRoleAttrPanel[] m_arrSelfRoleAttrPanel = null;

    //别人角色属性GameObject
    private RENLABEX.Ui.UiRoleAttrPanel[] m_arrOtherRoleAttrPanel = null;

    private UiCheckInfoPropertyLogic m_uiLogic = null;
    public override void Init()
    {
        base.Init();
        
        m_uiLogic = (UiCheckInfoPropertyLogic)UiLogic;
        
        //更新属性面板数据
        ReturnGetPropertyInfo();
    }

    private void LateUpdate()
    {
        if (null != m_uiSelfScrollViewAttr && m_uiOtherScrollViewAttr != null)
        {
            if (m_uiSelfScrollViewAttr.isDragging)
            {
                m_uiOtherScrollViewAttr.verticalScrollBar.value = m_uiSelfScrollViewAttr.verticalScrollBar.value;

            }
            else if (m_uiOtherScrollViewAttr.isDragging)
            {
                m_uiSelfScrollViewAttr.verticalScrollBar.value = m_uiOtherScrollViewAttr.verticalScrollBar.value;

            }
        }

    }
    public override void Release()
    {
        if (null != m_arrSelfRoleAttrPanel)
        {
            for (int ipanel = 0; ipanel < m_arrSelfRoleAttrPanel.Length; ipanel++)
            {
                if (null != m_arrSelfRoleAttrPanel[ipanel])
                {
                    m_arrSelfRoleAttrPanel[ipanel].Release();

                    m_uiLogic.RemovePanel(m_arrSelfRoleAttrPanel[ipanel].gameObject);
                }
            }
            m_arrSelfRoleAttrPanel = null;
        }
        if (null != m_arrOtherRoleAttrPanel)
        {
            for (int ipanel = 0; ipanel < m_arrOtherRoleAttrPanel.Length; ipanel++)
            {
                if (null != m_arrOtherRoleAttrPanel[ipanel])
                {
                    m_arrOtherRoleAttrPanel[ipanel].Release();

                    m_uiLogic.RemovePanel(m_arrOtherRoleAttrPanel[ipanel].gameObject);
                }
            }
            m_arrOtherRoleAttrPanel = null;
        }

        m_uiLogic = null;
        base.Release();
    }

    private void ReturnGetPropertyInfo()
    {
        UpdateSelfInfo();
        UpdateOtherInfo();
        UpdateSelfPropertyList();
        UpdateOtherPropertyList();
        UpdateScrollView();
    }
    private void UpdateScrollView()
    {
        if (null != m_uiSelfScrollViewAttr && null != m_uiOtherScrollViewAttr)
        {
            m_uiOtherScrollViewAttr.dragEffect = UIScrollView.DragEffect.None;
            m_uiSelfScrollViewAttr.dragEffect = UIScrollView.DragEffect.None;

            var pos = m_uiOtherScrollViewAttr.transform.position;
            pos.y = 0;
            m_uiOtherScrollViewAttr.transform.position = pos;

            var pos2 = m_uiSelfScrollViewAttr.transform.position;
            pos2.y = 0;
            m_uiSelfScrollViewAttr.transform.position = pos2;
        }
    }

    //更新自身角色信息
    private void UpdateSelfInfo()
    {
        int exp = m_uiLogic.MoudlePlay.RoleInfo.GetCurExpByLevelType();
        int maxExp = m_uiLogic.MoudlePlay.RoleInfo.GetCurMaxExpByLevelType();
        if (null != m_LableSelfPlayerName)
            m_LableSelfPlayerName.text = m_uiLogic.MoudlePlay.World.Self.Name;
        if (null != m_LableSelfPlayerLevel)
            m_LableSelfPlayerLevel.text = m_uiLogic.MoudlePlay.World.Self.Level.ToString();

        if (null != m_LableSelfPlayerPeakLevel && null != m_PeakLevelSelfPlayerObj)
        {
            if (m_uiLogic.MoudlePlay.World.Self.PeakLevel > 0)
            {
                m_PeakLevelSelfPlayerObj.SetActive(true);
                m_LableSelfPlayerPeakLevel.text = m_uiLogic.MoudlePlay.World.Self.PeakLevel.ToString();
            }
            else
            {
                m_PeakLevelSelfPlayerObj.SetActive(false);
            }
        }

        if (null != m_SprSelfExp)
            m_SprSelfExp.fillAmount = (float)exp / (float)maxExp;
        if (null != m_LabelSelfExp)
            m_LabelSelfExp.text = exp.ToString() + "/" + maxExp.ToString();
    }

    //更新对方角色信息
    private void UpdateOtherInfo()
    {
        int exp = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Exp;
        int level = (m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel <= 0) ? m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Level : m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel;
        int maxExp = (m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel <= 0) ? PlayerLevelData.GetExpByLevel(level) : PlayerPeakLevelData.GetExpByLevel(level);
        if (null != m_LableOtherPlayerName)
            m_LableOtherPlayerName.text = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Name;
        if (null != m_LableOtherPlayerLevel)
            m_LableOtherPlayerLevel.text = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Level.ToString();

        if (null != m_LableOtherPlayerPeakLevel && null != m_PeakLevelOtherPlayerObj)
        {
            if (m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel > 0)
            {
                m_PeakLevelOtherPlayerObj.SetActive(true);
                m_LableOtherPlayerPeakLevel.text = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel.ToString();
            }
            else
            {
                m_PeakLevelOtherPlayerObj.SetActive(false);
            }
        }

        if (null != m_SprOtherExp)
            m_SprOtherExp.fillAmount = (float)exp / (float)maxExp;
        if (null != m_LabelOtherExp)
            m_LabelOtherExp.text = exp.ToString() + "/" + maxExp.ToString();
    }


    //更新自身角色属性列表
    private void UpdateSelfPropertyList()
    {
        if (null == m_arrSelfRoleAttrPanel)
        {
            if (null != m_uiLogic && null != m_uiLogic.MoudlePlay)
            {
                m_arrSelfRoleAttrPanel = new RENLABEX.Ui.UiRoleAttrPanel[m_uiLogic.PropGroup.Count];

                for (int i = 0; i < m_uiLogic.PropGroup.Count; i++)
                {
                    if (null != m_uiLogic.PropGroup[i])
                    {
                        if (i != 4)
                        {
                            GameObject attrPanelGameObject = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.StrAttrPanelPath, m_uiSelfTableAttr.transform);
                            if (null != attrPanelGameObject)
                            {
                                RENLABEX.Ui.UiRoleAttrPanel selfRoleAttrPanel = attrPanelGameObject.GetComponent<RENLABEX.Ui.UiRoleAttrPanel>();
                                selfRoleAttrPanel.UiLogic = UiLogic;
                                m_arrSelfRoleAttrPanel[i] = selfRoleAttrPanel;
                            }
                        }
                        else
                        {
                            GameObject attrPanelGameObject = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.StrSkillPanelPath, m_uiSelfTableAttr.transform);
                            if (null != attrPanelGameObject)
                            {
                                RENLABEX.Ui.UiRoleAttrPanel selfRoleAttrPanel = attrPanelGameObject.GetComponent<RENLABEX.Ui.UiRoleAttrPanel>();
                                selfRoleAttrPanel.UiLogic = UiLogic;
                                m_arrSelfRoleAttrPanel[i] = selfRoleAttrPanel;
                            }
                        }

                    }

                }
            }
        }

        if (null != m_arrSelfRoleAttrPanel)
        {
            RENLABEX.Game.RoleAttrPanelInfo selfRoleAttrPanelInfo = new RENLABEX.Game.RoleAttrPanelInfo(m_uiLogic, m_uiLogic.MoudlePlay,
                m_uiLogic.MoudlePlay.World.Self.MechPropertyFight, m_uiLogic.StrSkillItem, m_uiLogic.StrAttrItem);

            for (int i = 0; i < m_uiLogic.PropGroup.Count; i++)
            {
                if (i < m_arrSelfRoleAttrPanel.Length && null != m_arrSelfRoleAttrPanel[i])
                {
                    m_arrSelfRoleAttrPanel[i].Init(selfRoleAttrPanelInfo, i + 1, m_uiLogic.PropGroup[i]);
                }

            }
        }

        if (null != m_uiSelfTableAttr)
        {
            m_uiSelfTableAttr.Reposition();
        }

        if (null != m_uiSelfScrollViewAttr)
        {
            m_uiSelfScrollViewAttr.ResetPosition();
        }
    }

    //更新他人角色属性列表
    private void UpdateOtherPropertyList()
    {
        if (null == m_arrOtherRoleAttrPanel)
        {
            if (null != m_uiLogic && null != m_uiLogic.MoudlePlay)
            {
                List<List<PropertyData>> propGroupData = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltPropGroup;
                m_arrOtherRoleAttrPanel = new RENLABEX.Ui.UiRoleAttrPanel[propGroupData.Count];

                for (int i = 0; i < propGroupData.Count; i++)
                {
                    if (null != propGroupData[i])
                    {

                        if (i != 4)
                        {
                            GameObject attrPanelGameObject = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.StrAttrPanelPath, m_uiOtherTableAttr.transform);
                            if (null != attrPanelGameObject)
                            {
                                RENLABEX.Ui.UiRoleAttrPanel otherRoleAttrPanel = attrPanelGameObject.GetComponent<RENLABEX.Ui.UiRoleAttrPanel>();
                                otherRoleAttrPanel.UiLogic = UiLogic;
                                m_arrOtherRoleAttrPanel[i] = otherRoleAttrPanel;
                            }
                        }
                        else
                        {
                            GameObject attrPanelGameObject = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.StrSkillPanelPath, m_uiOtherTableAttr.transform);
                            if (null != attrPanelGameObject)
                            {
                                RENLABEX.Ui.UiRoleAttrPanel otherRoleAttrPanel = attrPanelGameObject.GetComponent<RENLABEX.Ui.UiRoleAttrPanel>();
                                otherRoleAttrPanel.UiLogic = UiLogic;
                                m_arrOtherRoleAttrPanel[i] = otherRoleAttrPanel;
                            }

                        }

                    }

                }

                if (null != m_arrOtherRoleAttrPanel)
                {
                    RENLABEX.Game.RoleAttrPanelInfo otherRoleAttrPanelInfo = new RENLABEX.Game.RoleAttrPanelInfo(m_uiLogic, m_uiLogic.MoudlePlay, m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.MechPropertyFight, m_uiLogic.StrSkillItem, m_uiLogic.StrAttrItem);

                    for (int i = 0; i < propGroupData.Count; i++)
                    {
                        if (i < m_arrOtherRoleAttrPanel.Length && null != m_arrOtherRoleAttrPanel[i])
                        {
                            m_arrOtherRoleAttrPanel[i].Init(otherRoleAttrPanelInfo, i + 1, propGroupData[i]);
                        }

                    }
                }
            }
        }

        if (null != m_uiOtherTableAttr)
        {
            m_uiOtherTableAttr.Reposition();
        }

        if (null != m_uiOtherScrollViewAttr)
        {
            m_uiOtherScrollViewAttr.ResetPosition();
        }
    }
}
