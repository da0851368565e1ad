/*
 * Shows one mount skill-book item in the level-up window. SetData looks up the item's
 * configuration by id for icon, quality, name and experience text, and records today's use count
 * against the daily limit. Init reads how many the player owns and hooks a click on the whole
 * panel to ButtonDown. ButtonDown checks stock and the daily limit before using one item. SetData
 * must run before Init, because Init reads the item id and logic it stores.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑技能书
    /// </summary>
    public class UiMountSkillBookPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("图标")]
        public UISprite m_uiObjectIcon;
        [SerializeField]
        [Tooltip("图标品质")]
        public UISprite m_uiObjectIconBg;
        [SerializeField]
        [Tooltip("物品个数")]
        public UILabel m_uiCount;
        [SerializeField]
        [Tooltip("名字")]
        public UILabel m_uiName;
        [SerializeField]
        [Tooltip("用的次数")]
        public UILabel m_uiValue;
        [SerializeField]
        [Tooltip("加多少经验")]
        public UILabel m_uiExp;

        private int m_nItemID ;
        /// <summary>
        /// Owned count shown on the panel; Init reads it and ButtonDown decrements it.
        /// </summary>
        private int m_nCount;
        /// <summary>
        /// 这个id的物品今天吃了几个
        /// </summary>
        private int m_nHowMany;

        /// <summary>
        /// Daily limit compared with m_nHowMany in ButtonDown.
        /// </summary>
        private int m_nSeveralAday;

        private UiMountsLevelupWindowLogic m_UiLogic;

        private ItemBaseData aItemBaseData;

        /// <summary>
        /// 今天吃的的个数，一天的最大吃的个数
        /// </summary>
        /// <param name="HowMany"></param>
        /// <param name="SeveralAday"></param>
        public void SetData( int ID,int HowMany,int SeveralAday,UiMountsLevelupWindowLogic Logic =null )
        {
            m_nItemID = ID;
            UiLogic = Logic;
            m_UiLogic = Logic;
            // A null configuration entry skips icon, quality, name and experience, but the
            // use-count text is still set.
            aItemBaseData = AData<ItemBaseData>.Dict[ID];
            if (aItemBaseData != null)
            {
                if (m_uiObjectIcon != null)
                {
                   SetIcon(m_uiObjectIcon, aItemBaseData.icon);
                }

                if (m_uiObjectIconBg != null)
                {
                    SetQualityIcon(m_uiObjectIconBg, aItemBaseData.quality);
                }
                if (m_uiName != null)
                {
                    m_uiName.text = aItemBaseData.name;
                }
                if (m_uiExp != null)
                {
                    // para1 is split on ':' with empty parts dropped, and the second field fills
                    // text 90190135: for example "x:50" passes "50"; with fewer than two fields
                    // the label is left unchanged.
                    string[] star = aItemBaseData.para1.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (star.Length > 1)
                    {
                        m_uiExp.text = CTools.GetTextByStrID(90190135, star[1]);
                    }
                }
            }
            m_nHowMany = HowMany;
            m_nSeveralAday = SeveralAday;
            UiLogic = Logic;
            // Displayed as used over limit, e.g. "2/5".
            m_uiValue.text = m_nHowMany.ToString() + "/" + m_nSeveralAday.ToString();
        }

        public override void Init()
        {
            base.Init();

            // Uses the logic stored by SetData, so SetData must have received a non-null logic
            // before Init.
            int Count = m_UiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_nItemID, true);
            // A zero or negative count writes zero into m_nCount.
            if (Count<=0)
            {
                Count = 0;
                m_nCount = 0;
            }
            else
            {
                m_nCount = Count;
            }

            m_uiCount.text = m_nCount.ToString();
            m_uiValue.text = m_nHowMany.ToString() + "/" + m_nSeveralAday.ToString();
            UIEventListener.Get(gameObject).onClick = ButtonDown;
        }

        private void CallbackViewItem(bool key)
        {
        }
        /// <summary>
        /// Stock is checked before the daily limit: a cached count of zero is queried again, and
        /// only a fresh zero shows notice 90190105; then 3 uses against a limit of 3 shows notice
        /// 90190106.
        /// </summary>
        public void ButtonDown(GameObject go)
        {
            //使用数量
            if (m_nCount <= 0)
            {
                //再次确认
                m_nCount = m_UiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_nItemID, true);
                if(m_nCount <= 0)
                {
                    m_UiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190105), 0, true, false);      
                    return;
                }
            }

            if (m_nHowMany >= m_nSeveralAday)
            {
                m_UiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190106), 0, true, false);
                return;
            }

            m_UiLogic.MoudlePlay.ItemLogic.UseNormalItem(m_nItemID,1);
            // The count is decremented locally instead of being queried again; m_nHowMany is not
            // changed here, so the limit check keeps the value from SetData.
            m_nCount--;
            m_uiCount.text = m_nCount.ToString();

        }

        public override void Release()
        {
            base.Release();
        }
    }
}
