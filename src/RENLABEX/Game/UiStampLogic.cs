/*
 * Logic for the stamp-collection window. Open does not load at once: it hands a callback to the
 * stamp logic's HasStampParam, and only that callback registers the four prefabs and calls
 * base.Open. The bOpen flag and the parent's visibility are checked both in the callback and after
 * designer loading, so a window closed in the meantime never shows. The getters pass data through
 * from the stamp logic and return null when it or the play module is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Game
{
    public class UiStampLogic : UiFrameViewLogic
    {
        public CMoudlePlay m_iMouldPlay;
        public const string const_StampWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/ui_Achievement_PhilatelyWindow.prefab";//背景
        public const string const_Stamp1 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_Stamp1Model.prefab";//大邮戳
        public const string const_Stamp2 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_Stamp2Model.prefab";////小邮戳
        public const string const_Btn = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_SetModel.prefab";//按钮

		private bool bOpen = false;
		public UiStampLogic(CMoudlePlay _moudlePlay) {
			m_iMouldPlay = _moudlePlay;
		}
		public override void Open()
		{
            bOpen = true;
            // The callback may run later than Open; if Close ran or the parent was hidden in
            // between, it returns without loading anything.
            System.Action action = delegate()
            {
                if (ParentLogic == null || !ParentLogic.IsShowing || !this.bOpen)
                    return;
                AddNeedResources(const_StampWindow, TUiResourceType.EUi, false);
                AddNeedResources(const_Stamp1, TUiResourceType.EPanel, false);
                AddNeedResources(const_Stamp2, TUiResourceType.EPanel, false);
                AddNeedResources(const_Btn, TUiResourceType.EPanel, false);
                base.Open();
            };
            m_iMouldPlay.LogicStamp.HasStampParam(action);
		}
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The same check is repeated after loading, because the window may have been closed or
            // its parent hidden while resources loaded; in that case it closes itself.
            if (ParentLogic == null || !ParentLogic.IsShowing || !this.bOpen)
            {
                Close();
                return;
            }
        }
        /// <summary>
        /// 获取邮票集
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<Stamp> GetStampAtlas(int id)
        {
            if (m_iMouldPlay != null && m_iMouldPlay.LogicStamp != null)
            {
                StampCover stampCover = m_iMouldPlay.LogicStamp.GetStampCover(id);
                if (stampCover != null)
                    return stampCover.StampAtlas;
            }
            return null;
        }
        /// <summary>
        /// 获得所有信息
        /// </summary>
        /// <returns></returns>
        public List<StampCover> GetStampCover()
        {
            if (m_iMouldPlay != null && m_iMouldPlay.LogicStamp != null)
            {
                return m_iMouldPlay.LogicStamp.StampCoverList;
            }
            return null;
        }
        /// <summary>
        /// 通过获取方式打开对应成就
        /// </summary>
        /// <param name="model"></param>
        public void OpenAcquireWay(Stamp model)
        {
            if (model == null || null == m_iMouldPlay)
                return;
            // The stamp template's acquire value is turned into achievement parameters, which open
            // the matching achievement details.
            this.m_iMouldPlay.LogicAchievement.OpenAchievementDetails(m_iMouldPlay.LogicAchievement.GetAchievementParam(model.TemplateData.acquire), true);
        }
        /// <summary>
        /// 关闭
        /// </summary>
		public override void Close() {
            // Clearing bOpen first makes a still-pending callback from Open do nothing.
            bOpen = false;
			base.Close ();
		}
        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_StampCollecting;
        }
    }
}
