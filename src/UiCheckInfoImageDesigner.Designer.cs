using RENLABEX.Ui;
using UnityEngine;
using System.Collections.Generic;

public class UiCheckInfoImageDesigner : NGUIDesignerBase
{
    public UILabel m_LabelSelfPlayerName;
    public UILabel m_LabelSelfPower;
    public UnityEngine.Transform m_TransSelfModelPoint;
    public UITouchSpinNew m_uiTouchSpinNewSelf;

    public UILabel m_LabelOtherPlayerName;
    public UILabel m_LabelOtherPower;
    public UnityEngine.Transform m_TransOtherModelPoint;
    public UITouchSpinNew m_uiTouchSpinNewOther;

    public List<UIButton> m_ltButtonSelf = new List<UIButton>();
    public List<UISprite> m_ltSelfEquipIcon = new List<UISprite>();

    public List<UIButton> m_ltButtonOther = new List<UIButton>();
    public List<UISprite> m_ltOtherEquipIcon = new List<UISprite>();

    private UiCheckInfoImageLogic m_uiLogic = null;

    //本角色的模仿试图
    private RENLABEX.Engine.CSpriteModel m_SelfSpriteModel = null;

    //对方的模仿试图
    private RENLABEX.Engine.CSpriteModel m_OtherSpriteModel = null;

    private RENLABEX.Game.CItemBaseInfo[]  m_ltSelfItemBaseData = null;
    private RENLABEX.Game.CItemBaseInfo[] m_ltOtherItemBaseData = null;
    public override void Init()
    {
        base.Init();
        m_uiLogic = (UiCheckInfoImageLogic)UiLogic;
		if(null != m_ltSelfEquipIcon)
        {
			for(int i=0;i<m_ltSelfEquipIcon.Count; ++i)
			{
				m_ltSelfEquipIcon[i].spriteName = string.Empty;
			}
		}
		if(null != m_ltOtherEquipIcon)
        {
			for(int i=0;i<m_ltOtherEquipIcon.Count; ++i)
			{
				m_ltOtherEquipIcon[i].spriteName = string.Empty;
			}
		}
        if (null != m_ltButtonSelf)
        {
            for (int i = 0; i < m_ltButtonSelf.Count; ++i)
            {
                UIEventListener.Get(m_ltButtonSelf[i].gameObject).onClick += OnEquipClick;
            }
            m_ltSelfItemBaseData = new RENLABEX.Game.CItemBaseInfo[m_ltButtonSelf.Count];
        }
        if (null != m_ltButtonOther)
        {
            for (int i = 0; i < m_ltButtonOther.Count; ++i)
            {
                UIEventListener.Get(m_ltButtonOther[i].gameObject).onClick += OnEquipClick;
            }
            m_ltOtherItemBaseData = new RENLABEX.Game.CItemBaseInfo[m_ltButtonOther.Count];
        }
        ReturnGetImageInfo();
    }

    public override void Release()
    {
        if (null != m_SelfSpriteModel)
        {
            m_SelfSpriteModel.Destroy();
            m_SelfSpriteModel = null;
        }
        if (null != m_OtherSpriteModel)
        {
            m_OtherSpriteModel.Destroy();
            m_OtherSpriteModel = null;
        }
        if (m_uiTouchSpinNewSelf != null)
        {
            m_uiTouchSpinNewSelf.target = null;
        }
        if (m_uiTouchSpinNewOther != null)
        {
            m_uiTouchSpinNewOther.target = null;
        }
        if (null != m_ltButtonSelf)
        {
            for (int i = 0; i < m_ltButtonSelf.Count; ++i)
            {
                UIEventListener.Get(m_ltButtonSelf[i].gameObject).onClick -= OnEquipClick;
            }
        }
        if (null != m_ltButtonOther)
        {
            for (int i = 0; i < m_ltButtonOther.Count; ++i)
            {
                UIEventListener.Get(m_ltButtonOther[i].gameObject).onClick -= OnEquipClick;
            }
        }
        m_ltSelfItemBaseData = null;
        m_ltOtherItemBaseData = null;
        m_uiLogic = null;
        base.Release();
    }

    private void OnEquipClick(GameObject go)
    {
        UIButton clickButton = go.GetComponent<UIButton>();
        int index = -1;
        bool isSelfItemInfo = true;
        if (null != clickButton)
        {
           index = m_ltButtonSelf.IndexOf(clickButton);
        }
        if (index < 0)
        {
            isSelfItemInfo = false;
            index = m_ltButtonOther.IndexOf(clickButton);
        }
        if (index >= 0)
        {
            RENLABEX.Game.CItemBaseInfo selfItemInfo = null;
            RENLABEX.Game.CItemBaseInfo otherItemInfo = null;
            selfItemInfo = m_ltSelfItemBaseData[index];
            otherItemInfo = m_ltOtherItemBaseData[index];
            UiItemCompareDiffBackgroundLogic uiLogic = null;
            if (null != selfItemInfo && null != otherItemInfo )
            {
                 uiLogic = new UiItemCompareDiffBackgroundLogic(m_uiLogic.MoudlePlay);
                 uiLogic.OpenWithItemInfo(otherItemInfo, true, true, false, false, true, true, false);
            }
            else
            {
                if (isSelfItemInfo && null != selfItemInfo)
                {
                    uiLogic = new UiItemCompareDiffBackgroundLogic(m_uiLogic.MoudlePlay);
                    uiLogic.OpenWithItemInfo(selfItemInfo, false, true, false, false, true, true, false);
                }
                if (!isSelfItemInfo && null != otherItemInfo)
                {
                     uiLogic = new UiItemCompareDiffBackgroundLogic(m_uiLogic.MoudlePlay);
                    uiLogic.OpenWithItemInfo(otherItemInfo, false, true, false, false, true, true, false);
                }
            }
        }
    }
    private void ReturnGetImageInfo()
    {

        RENLABEX.Game.OtherPlayerBasicInfo otherPlayerBasicInfo = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
        RENLABEX.Data.EquipBaseData equip = null;
        RENLABEX.Data.ItemBaseData itemBaseData = null;
        if (null != otherPlayerBasicInfo)
        {
            m_LabelOtherPlayerName.text = otherPlayerBasicInfo.Name;
            m_LabelOtherPower.text = otherPlayerBasicInfo.GsValue.ToString();
            for (int i = 0; i < otherPlayerBasicInfo.ltEquipIteminfos.Count; i++)
            {
                if (null != otherPlayerBasicInfo.ltEquipIteminfos[i])
                {
                    itemBaseData = otherPlayerBasicInfo.ltEquipIteminfos[i].aModelData;
                }
                if (null != itemBaseData)
                {
                    equip = itemBaseData.equip;
                }
                if (null != itemBaseData && null != equip)
                {
                    if (equip.type == E_EquipType.Clothes)
                    {
                        SetIcon(m_ltOtherEquipIcon[1],itemBaseData.icon);
                        m_ltOtherItemBaseData[1] = otherPlayerBasicInfo.ltEquipIteminfos[i];
                    }
                    else if (equip.type == E_EquipType.Weapon)
                    {
                        SetIcon(m_ltOtherEquipIcon[2],itemBaseData.icon);
                        m_ltOtherItemBaseData[2] = otherPlayerBasicInfo.ltEquipIteminfos[i];
                    }
                }
            }
            m_OtherSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI, otherPlayerBasicInfo.cAvatar);
            if (null != m_OtherSpriteModel && null != m_TransOtherModelPoint)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_OtherSpriteModel, m_TransOtherModelPoint);
            }
            
            if (m_uiTouchSpinNewOther != null&&null!=m_OtherSpriteModel)
            {
                m_uiTouchSpinNewOther.target = m_OtherSpriteModel.TransRoot;
            }
        }

        equip = null;
        itemBaseData = null;
        m_LabelSelfPlayerName.text = m_uiLogic.MoudlePlay.World.Self.Name;
        m_LabelSelfPower.text = m_uiLogic.MoudlePlay.RoleInfo.GsValue.ToString();
        RENLABEX.Game.CItemBaseCell[] equipeds = m_uiLogic.MoudlePlay.ItemLogic.Equipeds;
        if (null != equipeds)
        {
            for (int i = 0; i < equipeds.Length; ++i)
            {
                var cell = equipeds[i];
                if (null != cell && null != cell.Meta)
                {
                    itemBaseData = cell.Meta.aModelData;
                    if (null != itemBaseData)
                    {
                        equip = itemBaseData.equip;
                    }
                    if (null != itemBaseData && null != equip)
                    {
                        if (equip.type == E_EquipType.Clothes)
                        {
                            SetIcon(m_ltSelfEquipIcon[1],itemBaseData.icon);
                            m_ltSelfItemBaseData[1] = cell.Meta;
                        }
                        else if (equip.type == E_EquipType.Weapon)
                        {
                            SetIcon(m_ltSelfEquipIcon[2],itemBaseData.icon);
                            m_ltSelfItemBaseData[2] = cell.Meta;
                        }
                    }
                }
            }
            LoadSelfModel();
        }
    }
    /// <summary>
    /// 读取自身模型信息
    /// </summary>
    private void LoadSelfModel()
    {
        if (m_uiLogic.MoudlePlay.World.Self != null && m_uiLogic.MoudlePlay.World.Self.DataRoleBase != null && m_uiLogic.MoudlePlay.World.Self.ModelComponent != null && m_uiLogic.MoudlePlay.World.Self.ModelComponent.Avatar != null)
        {
            m_SelfSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI, m_uiLogic.MoudlePlay.World.Self.ModelComponent.Avatar);

            if (null != m_SelfSpriteModel && null != m_TransSelfModelPoint)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_SelfSpriteModel, m_TransSelfModelPoint);
            }
           

			if (m_uiTouchSpinNewSelf != null && null != m_SelfSpriteModel)
            { 
                m_uiTouchSpinNewSelf.target = m_SelfSpriteModel.TransRoot;
            }
        }
    }
}
