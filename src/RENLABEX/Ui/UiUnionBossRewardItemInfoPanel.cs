/*
 * Fills a union boss reward detail panel from a UnionActivityReward. SetData picks the title text
 * by reward type, loads the item icon from the item table, and sets the name and description from
 * the text table. The reward passed to SetData is kept in theInfo so that OnClickTheItem can later
 * look up the same item and open its tips, so SetData must run before any click. The tips logic is
 * created on the first click and reused after that. The label and sprite helpers skip null targets
 * and null values, leaving whatever the prefab already shows.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui

{
    [BomberUiPanelEditor(Class = "工会Boss奖励详情窗口")]
    public class UiUnionBossRewardItemInfoPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("奖励类型")]
        UILabel theTypeOfReward = null;
        [SerializeField]
        [Header("奖励物品图片")]
        UISprite theRewardIcon = null;
        [SerializeField]
        [Header("奖励说明")]
        UILabel theReward_Info = null;
        [SerializeField]
        [Header("奖励标题")]
        UILabel theReward_title = null;

        /// <summary>
        /// Last reward given to SetData and read by OnClickTheItem, so it stays null until SetData
        /// runs.
        /// </summary>
        UnionActivityReward theInfo;
        /// <summary>
        /// Created on the first item click and kept for later clicks on this panel.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic;

        public void SetData(UnionActivityReward _theInfo)
        {
            theInfo = _theInfo;
            // Only the five listed reward types set a title, each with its own text ID; any other
            // type leaves theReward_title with its previous text.
            switch (_theInfo.theType)
            {
                case UnionActivityRewardType.PVE再次挑战:
                    SetUIlabel(theReward_title, CTools.GetTextByStrID(90095351));
                    break;
                case UnionActivityRewardType.分数1:
                    SetUIlabel(theReward_title, CTools.GetTextByStrID(90095352));
                    break;
                case UnionActivityRewardType.分数2:
                    SetUIlabel(theReward_title, CTools.GetTextByStrID(90095353));
                    break;
                case UnionActivityRewardType.分数3:
                    SetUIlabel(theReward_title, CTools.GetTextByStrID(90095354));
                    break;
                case UnionActivityRewardType.参与奖励:
                    SetUIlabel(theReward_title, CTools.GetTextByStrID(90095350));
                    break;
                default:
                    break;
            }

            ItemBaseData _theReward_Info;


            // If the item ID is not in the item table, the icon is left unchanged rather than
            // cleared.
            if (AData<ItemBaseData>.Dict.TryGetValue(_theInfo.ItemID, out _theReward_Info))
            {
                SetUISprite(theRewardIcon, _theReward_Info.icon.SourcePath);
            }

            TxtData theReward_TypeTxt;
            // The name text works the same way: a missing text ID keeps the label's current text.
            if (AData<TxtData>.Dict.TryGetValue(_theInfo.theNameTxtID, out theReward_TypeTxt))
            {
                SetUIlabel(theTypeOfReward, theReward_TypeTxt.Txt);
            }
            // The description is read by direct index with no existence check, so theDesID is
            // expected to be present in the text table.
            SetUIlabel(theReward_Info, AData<TxtData>.Dict[_theInfo.theDesID].Txt);

        }

        #region UGUI赋值

        /// <summary>
        /// Writes text only when both the label and the message are non-null, so a null message
        /// keeps the old text instead of blanking it.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }

        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_sprite">目标UGUI</param>
        /// <param name="sourceID">图片ID</param>
        void SetUISprite(UISprite m_sprite, int sourceID)
        {

            if (m_sprite != null)
            {
                // The icon is set only when the source entry and its path are both non-null; the
                // entry is read by index each time.
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }

        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_sprite">目标UGUI</param>
        /// <param name="sourcePath">图片路径</param>
        void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_texture">目标UGUI</param>
        /// <param name="soureID">图片ID</param>
        void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData data;
            // The texture is applied only when the source ID is found; otherwise the texture is
            // left as it is.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out data))
            {
                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }


        #endregion

        #region 按钮事件

        [BomberUiMethodEditor]
        void OnClickTheItem ()
        {
            ItemBaseData m_aBaseData = null;
            // Tips open only if the stored reward's item exists in the item table; otherwise the
            // click does nothing.
            if (AData<ItemBaseData>.Dict.TryGetValue(theInfo.ItemID, out m_aBaseData))
            {
                if (null == m_aItemTipsLogic)
                {
                    m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                }

                m_aItemTipsLogic.OpenWithItemData(m_aBaseData);
            }
        }

        #endregion
    }
}
