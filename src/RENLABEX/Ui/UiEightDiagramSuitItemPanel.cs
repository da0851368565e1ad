/*
 * One selectable entry in a list of eight-diagram pans, showing its icon, name, red point and a
 * row of small dots. Each dot marks whether the matching position holds equipment. SetUp stores
 * the pan info and a selection callback. A click switches the toggle on and passes the stored info
 * to that callback. SetUpSelectToggle lets the owning list mark the entry as selected without
 * running the callback. Init must run first, so the toggle starts off and the click listener is
 * bound.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiEightDiagramSuitItemPanel : NGUIPanelBase
    {
        #region 对象
        [SerializeField]
        [Header("八卦盘Item碰撞")]
        public UIToggle m_uiClickToggle;
        [SerializeField]
        [Header("八卦盘Icon")]
        public UISprite m_uiIcon;
        [SerializeField]
        [Header("选中框")]
        public GameObject m_uiSelectObj;
        [SerializeField]
        [Header("八卦盘名称")]
        public UILabel m_uiName;
        [SerializeField]
        [Header("小点点")]
        public List<RenlabexUISprite> m_uiSmallIcon;
        [SerializeField]
        [Header("红点")]
        public GameObject m_uiRedPoint;
        #endregion

        #region 数据
        private CEightDiagramInfo m_aEightDiagramInfo;
        private System.Action<CEightDiagramInfo> m_aSelectCallBack;
        #endregion

        #region logic
        public override void Init()
        {
            base.Init();

            if (m_uiClickToggle != null)
            {
                // The toggle is forced off at start, and the click handler is assigned rather than
                // added, so repeated Init calls keep a single listener.
                m_uiClickToggle.startsActive = false;
                m_uiClickToggle.Set(false);
                UIEventListener.Get(m_uiClickToggle.gameObject).onClick = OnClickBtn;
            }
            CommonDesigner.SetObjectVisable(m_uiRedPoint, false);
        }

        /// <summary>
        /// 设置八卦盘item的UI
        /// </summary>
        /// <param name="aInfo">八卦盘信息</param>
        public void SetUp(CEightDiagramInfo aInfo, System.Action<CEightDiagramInfo> callBack)
        {
            // A null info returns at once, keeping the previous info, callback and visuals.
            if(aInfo == null)
            {
                return;
            }
            m_aEightDiagramInfo = aInfo;
            m_aSelectCallBack = callBack;
            // Icon and name update only when template data exists; otherwise they keep their
            // previous values.
            if(aInfo.BaGuaPanTempData != null)
            {
                SetIcon(m_uiIcon, aInfo.BaGuaPanTempData.nIconId);
                if(m_uiName != null)
                {
                    m_uiName.text = CTools.GetTextByStrID(aInfo.BaGuaPanTempData.nNameId);
                }
            }
            SetSmallIcon();
            CommonDesigner.SetObjectVisable(m_uiRedPoint, aInfo.IsShowRedPoint);
        }
        /// <summary>
        /// 设置小点点的显示
        /// </summary>
        private void SetSmallIcon()
        {
            // Dots update only when the serialized dot count equals the position count. For
            // example, with 8 dots and 8 positions, dot i shows when position i has equipment; on
            // a count mismatch no dot changes.
            if(m_uiSmallIcon != null && m_uiSmallIcon.Count == m_aEightDiagramInfo.GetEightDiagramPosInfos.Count)
            {
                for(int i = 0; i < m_aEightDiagramInfo.GetEightDiagramPosInfos.Count; i++)
                {
                    CommonDesigner.SetObjectVisable(m_uiSmallIcon[i], m_aEightDiagramInfo.GetEightDiagramPosInfos[i].EDEquipInfo != null);
                }
            }
        }

        private void OnClickBtn(GameObject go)
        {
            if(m_uiClickToggle != null)
            {
                // The toggle is switched on before the callback runs, so the entry already looks
                // selected when the callback reacts.
                m_uiClickToggle.Set(true);
            }
            if(m_aSelectCallBack != null)
            {
                m_aSelectCallBack(m_aEightDiagramInfo);
            }
        }

        /// <summary>
        /// Marks the entry selected without calling the selection callback, which suits restoring a
        /// selection from code.
        /// </summary>
        public void SetUpSelectToggle()
        {
            if (m_uiClickToggle != null)
            {
                m_uiClickToggle.Set(true);
            }
        }

        public override void Release()
        {
            // The info and callback are dropped, so a later click before a new SetUp invokes
            // nothing.
            m_aEightDiagramInfo = null;
            m_aSelectCallBack = null;

            base.Release();
        }
        #endregion
    }
}
