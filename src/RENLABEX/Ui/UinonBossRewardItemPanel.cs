/*
 * Shows one reward slot: an item icon and quality frame, an optional reward-type tag and an
 * optional count. Three SetData overloads take a union activity reward, a personal dungeon reward,
 * or an item with a numeric type. Each overload stores the item data that OnClickTheItem later
 * hands to the item tips view. The private SetUI helpers skip null widgets and null values, so
 * slots that are unassigned or values that are missing leave the display as it was.
 */
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UinonBossRewardItemPanel : UiItemCommonPanelBase
    {
        #region public

        /// <summary>
        /// 奖励的类型
        /// </summary>
        [SerializeField]
        [Header("奖励类型")]
        private UILabel theTypeOfReward;
        /// <summary>
        /// 奖励物品的图片
        /// </summary>
        [SerializeField]
        [Header("奖励物品图片")]
        private UISprite theRewardIcon;
        /// <summary>
        /// 奖励物品的数量
        /// </summary>
        [SerializeField]
        [Header("奖励物品数量")]
        private UILabel theReward_ItemNum;
        /// <summary>
        /// 奖励物品的品质
        /// </summary>
        [SerializeField]
        [Header("奖励物品品质")]
        private UISprite theReward_Qulity;
        /// <summary>
        /// 奖励物品的角标root
        /// </summary>
        [SerializeField]
        [Header("角标root点")]
        private GameObject theMarkRoot;
        #endregion
        /// <summary>
        /// Holds the item from the last SetData call; OnClickTheItem opens tips for it and does
        /// nothing while it is null.
        /// </summary>
        private ItemBaseData theItemBaseData;
        #region public methods
        /// <summary>
        /// The reward type picks the tag text, and any type outside the five listed hides the tag
        /// root. The item is looked up twice, once into the field and once for the icon and
        /// quality. When the id is not found, both stay null and the icon is left unchanged.
        /// </summary>
        public void SetData(UnionActivityReward _theInfo, bool isShowNum = false)
        {
            ItemBaseData.Dict.TryGetValue(_theInfo.ItemID, out theItemBaseData);
            CommonDesigner.SetObjectVisable(theMarkRoot, true);
            switch (_theInfo.theType)
            {
                case UnionActivityRewardType.UnionNormal:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095351));
                    break;
                case UnionActivityRewardType.UnionPart:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095352));
                    break;
                case UnionActivityRewardType.UnionManager:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095353));
                    break;
                case UnionActivityRewardType.UnionHarm:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095354));
                    break;
                case UnionActivityRewardType.UnionPersonalDamage:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095350));
                    break;
                default:
                    CommonDesigner.SetObjectVisable(theMarkRoot, false);
                    break;
            }
            ItemBaseData theData = null;
            if (ItemBaseData.Dict.TryGetValue(_theInfo.ItemID, out theData))
            {
                SetIcon(theRewardIcon, theData.icon);
                SetQualityIcon(theReward_Qulity, theData.quality);
            }
            // 这里如果是随机状态奖励的话 显示数量
            if (theReward_ItemNum != null)
            {
                // The count label is shown only when isShowNum is true and is hidden otherwise, so
                // an earlier count does not stay visible.
                ToolsForUI.FastSetActive(theReward_ItemNum, isShowNum);
            }
            if (isShowNum == true)
            {
                // A count of zero or less is replaced by 1 before display.
                if (_theInfo.itemNum <= 0)
                {
                    _theInfo.itemNum = 1;
                }
                // Counts above 99999 are divided by 10000 with integer division and passed to
                // format text 90095285, so 123456 becomes 12, while 99999 is still shown in full.
                if (_theInfo.itemNum > 99999)
                {
                    SetUIlabel(theReward_ItemNum, string.Format(CTools.GetTextByStrID(90095285), _theInfo.itemNum / 10000));
                }
                else
                {
                    SetUIlabel(theReward_ItemNum, _theInfo.itemNum.ToString());
                }
            }
        }
        /// <summary>
        /// Uses the same icon and count handling as the union overload, but the tag root is always
        /// hidden and no type text is set.
        /// </summary>
        public void SetData(PersonalDungeonReward _theInfo, bool isShowNum = false)
        {
            ItemBaseData.Dict.TryGetValue(_theInfo.ItemID, out theItemBaseData);
            CommonDesigner.SetObjectVisable(theMarkRoot, false);
            //物品
            ItemBaseData theData = null;
            if (ItemBaseData.Dict.TryGetValue(_theInfo.ItemID, out theData))
            {
                SetIcon(theRewardIcon, theData.icon);
                SetQualityIcon(theReward_Qulity, theData.quality);
            }
            // 这里如果是随机状态奖励的话 显示数量
            if (theReward_ItemNum != null)
            {
                ToolsForUI.FastSetActive(theReward_ItemNum, isShowNum);
            }
            if (isShowNum == true)
            {
                if (_theInfo.itemNum <= 0)
                {
                    _theInfo.itemNum = 1;
                }
                if (_theInfo.itemNum > 99999)
                {
                    SetUIlabel(theReward_ItemNum, string.Format(CTools.GetTextByStrID(90095285), _theInfo.itemNum / 10000));
                }
                else
                {
                    SetUIlabel(theReward_ItemNum, _theInfo.itemNum.ToString());
                }
            }
        }

        /// <summary>
        /// theType picks the tag text. Values 1 to 8 map to fixed texts, with 2 and 4 sharing one
        /// and 3 and 5 sharing another, and any other value hides the tag root. A null item returns
        /// before any widget changes, but it still replaces the stored item.
        /// </summary>
        public void SetData(ItemBaseData _theInfo, int theType, int isShowNum = 0)
        {
            theItemBaseData = _theInfo;
            if (theItemBaseData == null)
                return;

            CommonDesigner.SetObjectVisable(theMarkRoot, true);
            switch (theType)
            {
                case 1:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095352));
                    break;
                case 2:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095353));
                    break;
                case 3:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095350));
                    break;
                case 4:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095353));
                    break;
                case 5:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90095350));
                    break;
                case 6:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90171105));
                    break;
                case 7:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90171106));
                    break;
                case 8:
                    SetUIlabel(theTypeOfReward, CTools.GetTextByStrID(90171107));
                    break;
                default:
                    CommonDesigner.SetObjectVisable(theMarkRoot, false);
                    break;
            }

            SetIcon(theRewardIcon, theItemBaseData.icon);
            SetQualityIcon(theReward_Qulity, theItemBaseData.quality);
            // Here isShowNum is the count itself: its value is written to the label, and the label
            // is shown only when it is nonzero, so 0 hides the count.
            if (theReward_ItemNum != null)
            {
                theReward_ItemNum.text = isShowNum.ToString();

                ToolsForUI.FastSetActive(theReward_ItemNum, isShowNum != 0);
            }

        }
        #endregion

        #region private Methods
        //设置文字
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or a null message leaves the label unchanged, so a missing text keeps
            // whatever was shown before.
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        /// <summary>
        /// Resolves a SourceData id to its path and sets that path as the icon, skipping a null
        /// sprite, entry or path.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (SourceData.Dict[sourceID] != null)
                {
                    if (SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                    }
                }
            }
        }
        private void SetUISprite(UISprite m_sprite, string sourcePath)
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
        /// 贴图设置
        /// </summary>
        /// <param name="m_texture"></param>
        /// <param name="soureID"></param>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData sourceData;
            // Only an id present in SourceData.Dict sets the texture; an unknown id leaves the
            // texture as it was.
            if (SourceData.Dict.TryGetValue(soureID, out sourceData))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }
        }

        //点击事件
        [BomberUiMethodEditor]
        private void OnClickTheItem()
        {
            // Opens the shared item tips view for the stored item.
            if (theItemBaseData != null)
            {
                CGameMaster.Instance.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(theItemBaseData);
            }
        }


        #endregion
    }
}
