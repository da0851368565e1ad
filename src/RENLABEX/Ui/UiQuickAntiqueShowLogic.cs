/*
 * Shows a pop-up tip for the antiques queued in MoudlePlay.LogicQuickUse.ltAntiqueInfo, and sends
 * the player from it to the appraisal or collection windows. OpenQuickAntiqueWindow records the
 * current antique. It then opens the window, or, if the window is already showing, raises
 * EventOnRefreshAntique so the view can redraw. ShowNextAntique removes the current entry and
 * shows the first remaining one. In this class only RemoveAntique takes entries out of that shared
 * list, and it closes the window when the last entry goes. While the one-key shovel window is
 * showing, the queue is cleared instead of shown.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using System.Xml.Serialization;
using RENLABEX;
using RENLABEX.Data;
using UnityEngine;


namespace RENLABEX.Ui
{
    //快速识别古物界面TIPS
    public class UiQuickAntiqueShowLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Button actions on the tip. ANTIQUE_REPAIR and ANTIQUE_ASSESSMENT have the same values as
        /// Appraisal and Sell, so OpenAntiqueAppraisal handles them through those cases.
        /// </summary>
        public enum E_QuickAntiqueBtnType
        {
            Appraisal,//鉴定
            Sell,//变卖
            Collect,//收藏
            ANTIQUE_REPAIR = Appraisal,
            ANTIQUE_ASSESSMENT = Sell,
        }
        //路径
        private const string const_strQuickAntiqueWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TipsWindow/ui_Antique_TipsWindow.prefab";
        UiItemTipsLogic m_uiAntiqueInfoTipsLogic;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// The antique the tip currently refers to. OpenQuickAntiqueWindow and RemoveAntique set
        /// it, and the button handlers read it.
        /// </summary>
        private CAntiqueItemInfo m_aItemInfo;

        public delegate void DelegateOnRefreshAntique(CAntiqueItemInfo aAntiqueBaseData);
        /// <summary>
        /// Raised when a new antique arrives while the window is already showing, in place of
        /// opening it again.
        /// </summary>
        public DelegateOnRefreshAntique EventOnRefreshAntique;
        
 
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiQuickAntiqueShowLogic(CMoudlePlay m_iMoudlePlay)
        {
            this.m_iMoudlePlay = m_iMoudlePlay;
        }

        //当前古物对象
        public CAntiqueItemInfo AntiqueItemInfo
        {
            get { return m_aItemInfo; }
        }
        public override void Open()
        {
            // When already showing, the window closes first, so a repeat Open always runs Close
            // before base.Open.
            if (IsShowing == true)
            {
                this.Close();
            }

            AddNeedResources(const_strQuickAntiqueWindowPath, TUiResourceType.EUi, false);
            base.Open();
        }

        //打开界面
        public void OpenQuickAntiqueWindow(CAntiqueItemInfo aAntiqueBaseInfo)
        {
            //判断鉴古铲是否已经打开

            if (MoudlePlay.ChapterProgressMainLogic.ChapterProgressLogic.OneKeyFindAcupointShovelLogic.IsShowing)
            {
                // While the shovel window is showing, the tip stays hidden and the queue is
                // dropped. The null antique skips the removal branch, and bClear empties the list.
                this.RemoveAntique(null,true);
                return;
            }

            // A null argument leaves the current antique and the window unchanged.
            if (aAntiqueBaseInfo != null)
            {
                this.m_aItemInfo = aAntiqueBaseInfo;

                if (this.IsShowing == false)
                {
                    this.Open();
                }
                else
                {
                    if (EventOnRefreshAntique != null)
                        EventOnRefreshAntique(this.m_aItemInfo);
                }
            }
        }

        public void ShowNextAntique()
        {
                // Removes the current antique first. If it was the last entry, RemoveAntique
                // closes the window and clears the list, so the count below is zero and nothing
                // reopens. Otherwise the first remaining entry is passed to
                // OpenQuickAntiqueWindow, which raises the refresh event because the window is
                // still showing.
                RemoveAntique(this.m_aItemInfo,false);
                if (m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo.Count != 0)
                {
                    OpenQuickAntiqueWindow(m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo[0]);
                }
        }

        //打开古物鉴定界面
        public void OpenAntiqueAppraisal(E_QuickAntiqueBtnType eType)
        {
            if (m_iMoudlePlay != null)
            {
                //古物红点
                CAntiqueRedPoint aAntiqueRedPoint = GetAntiqueRedPoint(this.AntiqueItemInfo);

                // The tip closes before the target window opens. After the switch the whole queue
                // is cleared, so leaving through any button drops the remaining antiques. Only the
                // Collect case uses the red point found above.
                this.Close();

                switch (eType)
                {
                    case E_QuickAntiqueBtnType.Appraisal:
                        {
                            this.m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Appraisal, 0, 0, "", this.AntiqueItemInfo);
                            break;
                        }
                    case E_QuickAntiqueBtnType.Sell:
                        {
                            this.m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Appraisal, 0, 0, "", this.AntiqueItemInfo);
                            break;
                        }
                    // With no red point entry for this antique, the collection window opens with
                    // theme id 0. Otherwise it opens on that entry's nAntiqueThemeId.
                    case E_QuickAntiqueBtnType.Collect:
                        {
                            //去收藏
                            if (aAntiqueRedPoint == null)
                            {
                                this.m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Authenticate, 0, 0);
                            }
                            else
                            {
                                this.m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Authenticate, aAntiqueRedPoint.nAntiqueThemeId, 0);
                            }
                            break;
                        }
                }

                this.RemoveAntique(null,true);
            }
        }

        #region 古物收藏红点处理

        //从古物鉴定红点数据收集中寻找当前古物的枚举对象
        public CAntiqueRedPoint GetAntiqueRedPoint(CAntiqueItemInfo antiqueItemInfo)
        {
            // Linear search of LogicAntique.ltAntiuqueRedPoint for an entry whose strAntiqueId
            // equals the antique's strUid. It returns the first match, or null for a null antique,
            // a null list or no match.
            if (antiqueItemInfo == null)
            {
                return null;
            }

            List<CAntiqueRedPoint> ltRedData = this.MoudlePlay.LogicAntique.ltAntiuqueRedPoint;
            if (ltRedData != null)
            {
                for (int i = 0; i < ltRedData.Count; i++)
                {
                    if (ltRedData[i] != null && ltRedData[i].strAntiqueId == antiqueItemInfo.strUid)
                    {
                        return ltRedData[i];
                    }
                }
            }

            return null;
        }

        #endregion

        //清除数据
        public void RemoveAntique(CAntiqueItemInfo aAntiqueinfo, bool bClear = false)
        {
            // With a non-null antique and more than one entry queued, only that entry is removed
            // and the window stays open. With one or zero entries, the window closes and the list
            // is emptied. For example, a queue of 3 drops to 2, while a queue of 1 closes the tip
            // and ends empty.
            if (aAntiqueinfo != null)
            {
                // The current antique is set to the one being removed. OpenQuickAntiqueWindow
                // replaces it when a next entry is shown.
                this.m_aItemInfo = aAntiqueinfo;
                //删除数据
                if (this.m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo.Count > 1)
                {
                    this.m_iMoudlePlay.LogicQuickUse.RemoveQuickAntique(aAntiqueinfo);
                }
                else
                {
                    this.Close();

                    if (this.m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo != null)
                    {
                        this.m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo.Clear();
                    }
                }
            }
            //在古物铲打开时，也清空数据
            if (bClear == true)
            {
                // bClear empties the queue whatever the branch above did, and does not close the
                // window by itself.
                if (this.m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo != null)
                {
                    this.m_iMoudlePlay.LogicQuickUse.ltAntiqueInfo.Clear();
                }
            }
        }

        //打开古物介绍界面
        public void OpenAntiqueDetail()
        {
            // Opens the appraisal window keyed by the current antique's AntiqueDataId, while
            // OpenAntiqueAppraisal passes the item object itself.
            this.m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Appraisal, this.m_aItemInfo.AntiqueDataId, 0);
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override int GetUIGroup()
        {
            // Adds bit value 4 to the group flags returned by the base class.
            return base.GetUIGroup() | 4;
        }
    }
}
