using UnityEngine;
using LiteExtra;
using LiteCommon.Package;
using RENLABEX.Data;
using RENLABEX.Ui;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Assets.Scripts.UI.UiRoleInfo
{
        [BomberUiPanelEditor]
        public class UIDoubleExpDesigner : NGUIDesignerBase
        {
            [SerializeField]
            [Header("加号Icon")]
            private GameObject m_ItemAddIcon;
            [SerializeField]
            [Header("显示Tips按钮")]
            private GameObject m_ShowTipsBtn;
            [SerializeField]
            [Header("经验条Slider")]
            private UISlider m_ExpSlider;
            [SerializeField]
            [Header("双倍经验药数量")]
            private UILabel m_DoubleExpItemNum;
            [SerializeField]
            [Header("经验显示的文本")]
            private UILabel m_DoubleExpValue;
            [SerializeField]
            [Header("使用按钮")]
            private GameObject m_UseBtn;
            [SerializeField]
            [Header("使用全部按钮")]
            private GameObject m_UseAllBtn;
            [SerializeField]
            [Header("关闭按钮")]
            private GameObject m_CloseBtn;

            [SerializeField][Tooltip("物品TAG标识")] private UISprite m_uiSpriteTag;

            UIDoubleExpLogic DoubleExpLogic;

            /// <summary>
            /// 设置标识
            /// </summary>
            public void SetTag(ItemBaseData item)
            {
                if (m_uiSpriteTag == null) return;

                if (item == null|| item.corner_icon_id <= 0)
                {
                    CTools.SetActive(m_uiSpriteTag.gameObject,false);
                }else
                {
                    CTools.SetActive(m_uiSpriteTag.gameObject, true);

                    SetIcon(m_uiSpriteTag, item.corner_icon_id, null);
                }
            }

            public override void Init()
            {
                DoubleExpLogic = UiLogic as UIDoubleExpLogic;

                base.Init();
            }

            public override void ShowFinished()
            {
                DoubleExpLogic.RefreshUseResult += InitUI;
                InitUI();

                base.ShowFinished();
            }

            public override void Release()
            {
                DoubleExpLogic.RefreshUseResult -= InitUI;

                base.Release();
            }

            private void InitUI()
            {
                if(DoubleExpLogic.DoubleExpItemNum > 0)
                {
                    CommonDesigner.SetObjectVisable(m_ItemAddIcon, false);
                    CommonDesigner.SetObjectVisable(m_DoubleExpItemNum.gameObject, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_ItemAddIcon, true);
                    CommonDesigner.SetObjectVisable(m_DoubleExpItemNum.gameObject, false);
                }

                if(m_ExpSlider != null)
                {
                    m_ExpSlider.value = (float)DoubleExpLogic.CurDoubleExp / (float)DoubleExpLogic.DoubleExpLimit;
                }

                if(m_DoubleExpValue != null)
                {
                    m_DoubleExpValue.text = DoubleExpLogic.CurDoubleExp + "/" + DoubleExpLogic.DoubleExpLimit;
                }

                if(m_DoubleExpItemNum != null)
                {
                    m_DoubleExpItemNum.text = DoubleExpLogic.DoubleExpItemNum.ToString();
                }

                if(m_UseBtn != null && m_UseAllBtn != null && m_CloseBtn != null && m_ShowTipsBtn != null)
                {
                    ToolsForUI.AddClickEvent(m_UseBtn, OnUseItem);
                    ToolsForUI.AddClickEvent(m_UseAllBtn, OnUseAllItem);
                    ToolsForUI.AddClickEvent(m_CloseBtn, OnClose);
                    ToolsForUI.AddClickEvent(m_ShowTipsBtn, OnShowTips);
                }
            }

            private void OnUseItem(GameObject go)
            {
                if(DoubleExpLogic.DoubleExpItemNum == 0)
                {
                    DoubleExpLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90094991),0,true,false);

                    return;
                }

                DoubleExpLogic.UseDoubleExpItemUpMsg(EnumUseType.Once);
            }

            private void OnUseAllItem(GameObject go)
            {
                if (DoubleExpLogic.DoubleExpItemNum == 0)
                {
                    DoubleExpLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90094991), 0, true, false);

                    return;
                }

                DoubleExpLogic.UseDoubleExpItemUpMsg(EnumUseType.All);
            }

            private void OnClose(GameObject go)
            {
                DoubleExpLogic.Close();
            }

            private void OnShowTips(GameObject go)
            {
                ShowTips();
            }

            private void ShowTips()
            {
                ItemBaseData item = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(DoubleExpLogic.DoubleExpItemId, out item))
                {
                    UiItemTipsLogic uiItemTipsLogic = new UiItemTipsLogic(DoubleExpLogic.MoudlePlay);

                    uiItemTipsLogic.OpenWithItemData(item, DoubleExpLogic, null, true, false, true, false, 1);

                    return;
                }
            }
        }
}
