/*
 * Shows one consumable choice for one-key runs: an icon greyed when unusable, a selection mark, a
 * count or a plus sign, and a quality frame. Three SetData overloads take a held item
 * (CItemBaseInfo), a template (ItemBaseData) or a template id. They differ in which of
 * m_aInfoModel and m_aInfoData they fill and whether a count or a plus sign shows. All of them
 * route clicks on m_objBtn to a callback that receives this panel.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTreasureOneKeyConsumeItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("图标")]
        private RenlabexUISprite m_aSprite;
        [SerializeField]
        [Tooltip("单选框")]
        private UISprite m_sprSelect;
        [SerializeField]
        [Tooltip("点击按钮")]
        private GameObject m_objBtn;
        [SerializeField]
        [Tooltip("数量")]
        private UILabel m_aNumberLabel;

        [SerializeField]
        [Tooltip("品质框")]
        private UISprite m_Quality;
        [SerializeField]
        [Tooltip("+号")]
        private GameObject m_uiAdd;
        /// <summary>
        /// After a SetData that succeeds, exactly one of m_aInfoModel and m_aInfoData is non-null.
        /// That tells the callback's receiver whether the choice is a held item or only a template.
        /// </summary>
        public CItemBaseInfo m_aInfoModel;
        public ItemBaseData m_aInfoData;
        public override void Init()
        {
            base.Init();
        }
        public void SetSelect(bool bSelect)
        {
            ToolsForUI.FastSetActive(m_sprSelect, bSelect);
        }
        public void SetData(CItemBaseInfo aInfo, bool bCanUse, bool bChoose, System.Action<UiTreasureOneKeyConsumeItemPanel> callBack)
        {
            this.m_aInfoData = null;
            this.m_aInfoModel = aInfo;
            // Unity's object truth test also treats a destroyed sprite as absent.
            if (this.m_aSprite)
            {
                this.SetIcon(this.m_aSprite, aInfo.aModelData.icon);
                this.m_aSprite.gray = !bCanUse;
            }
            // A held item hides the plus sign and shows its count.
            CommonDesigner.SetObjectVisable(m_uiAdd, false);
            this.SetSelect(bChoose);
            if (this.m_objBtn)
            {
                UIEventListener.VoidDelegate aCallBack = delegate (GameObject aGo)
                {
                    if (callBack != null)
                    {
                        callBack(this);
                    }
                };
                // Assigning onClick replaces any earlier handler, so a reused panel calls only the
                // newest callback.
                UIEventListener.Get(m_objBtn).onClick = aCallBack;
            }
            if (this.m_aNumberLabel)
            {
                m_aNumberLabel.text = aInfo.nCount.ToString();
            }

            if(m_Quality != null)
            {
                SetQualityIcon(m_Quality, aInfo.aModelData.quality);  
            }
        }

        public void SetData(ItemBaseData aInfo, bool bCanUse, bool bChoose, Action<UiTreasureOneKeyConsumeItemPanel> callBack)
        {
            this.m_aInfoModel = null;
            this.m_aInfoData = aInfo;
            if (this.m_aSprite)
            {
                this.SetIcon(this.m_aSprite, aInfo.icon);
                this.m_aSprite.gray = !bCanUse;
            }
            // A template choice shows the plus sign and an empty count.
            CommonDesigner.SetObjectVisable(m_uiAdd, true);
            this.SetSelect(bChoose);
            if (this.m_objBtn)
            {
                UIEventListener.VoidDelegate aCallBack = delegate (GameObject aGo)
                {
                    if (callBack != null)
                    {
                        callBack(this);
                    }
                };
                UIEventListener.Get(m_objBtn).onClick = aCallBack;
            }
            if (this.m_aNumberLabel)
            {
                m_aNumberLabel.text = string.Empty;
            }
            if (m_Quality != null)
            {
                SetQualityIcon(m_Quality,  aInfo.quality);
            }
        }
        // 显示物品道具
        public void SetData(int aItemID, bool bCanUse, bool bChoose, Action<UiTreasureOneKeyConsumeItemPanel> callBack)
        {
            ItemBaseData aInfo = null;
            // An unknown id only logs an error. The panel keeps its previous content, data fields
            // and click handler.
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(aItemID, out aInfo) &&  aInfo != null)
            {
                SetData(aInfo, bCanUse, bChoose, callBack);
            }
            else
            {
                LiteCommon.BLog.E("物品"+ aItemID + "没有找到");
            }
        }
    }
}
