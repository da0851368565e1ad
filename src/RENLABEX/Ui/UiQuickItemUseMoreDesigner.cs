/*
 * Lets the player pick how many of an item to use, from 1 up to the item count given by
 * UiQuickItemUseMoreLogic. Typed input is limited to digits, then parsed and clamped, while the
 * minus, plus and max buttons move curNum within the same bounds. Every change is written back to
 * the input field. Confirming passes curNum to the logic's UseNormalItems unless the player is in
 * a battle server.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiQuickItemUseMoreDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private Transform m_trsRoot;

        [SerializeField]
        [Tooltip("需要刷新Anchors的物体")]
        private List<UIWidget> m_uiUpdateAnchors;

        [Tooltip("数字输入框")]
        [SerializeField]
        private UIInput m_uiInputNum;

        [Tooltip("减少按钮")]
        [SerializeField]
        private UIButton subNumBtn;

        [Tooltip("增加按钮")]
        [SerializeField]
        private UIButton addNumBtn;

        /// <summary>
        /// Bounds for curNum; Init overwrites maxNum with the logic's ItemCount.
        /// </summary>
        public int minNum = 1;
        public int maxNum = 999;

        [Header("运行时数据")]
        public int curNum = 0;

        private UiQuickItemUseMoreLogic m_iLogic;

        public override void Init()
        {
            m_iLogic = (this.UiLogic as UiQuickItemUseMoreLogic);
            if (null == m_iLogic)
            {
                this.UiLogic.Close();
                return;
            }

            // Both handlers are removed in Release using the same delegates.
            m_uiInputNum.onValidate += OnInputValidate;
            EventDelegate.Add(m_uiInputNum.onChange, OnInputChanged);

            maxNum = m_iLogic.ItemCount;
            curNum = 1;
            UpdateNumInput(curNum);
        }

        private char OnInputValidate(string text, int charIndex, char addedChar)
        {
            if (char.IsNumber(addedChar))
            {
                return addedChar; // 只允许数字字符
            }
            return '\0'; // 禁止其他字符
        }

        private void OnInputChanged()
        {
            // Text that fails to parse, such as an emptied field, leaves curNum and the field
            // unchanged; parsed values are clamped, e.g. 50 with ItemCount 12 becomes 12 and 0
            // becomes 1.
            if (int.TryParse(m_uiInputNum.value, out int value))
            {
                curNum = Mathf.Clamp(value, minNum, maxNum);
                UpdateNumInput(curNum);
            }
        }

        private void UpdateNumInput(int num)
        {
            if (m_uiInputNum != null)
            {
                m_uiInputNum.value = num.ToString();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {
            m_uiInputNum.onValidate -= OnInputValidate;
            EventDelegate.Remove(m_uiInputNum.onChange, OnInputChanged);
            base.Release();
        }

        [BomberUiMethodEditor]
        void OnClickSubNum()
        {
            // Stops at minNum, so repeated clicks never go below 1 with the default bounds.
            if (curNum > minNum)
            {
                curNum--;
                UpdateNumInput(curNum);
            }
        }

        [BomberUiMethodEditor]
        void OnClickAddNum()
        {
            if (curNum < maxNum)
            {
                curNum++;
                UpdateNumInput(curNum);
            }
        }

        [BomberUiMethodEditor]
        void OnClickTopNum()
        {
            // Jumps straight to the item count set in Init.
            curNum = maxNum;
            UpdateNumInput(curNum);
        }

        [BomberUiMethodEditor]
        void OnClickSure()
        {
            var mgr = CGameMaster.Instance.MoudlePlay;
            // Inside a battle server the use is refused with notice 90099269 and the window stays
            // open.
            if (mgr.bInBattleServer)
            {
                mgr.ShowNotice(90099269, 0);
                return;
            }
            m_iLogic.UseNormalItems(curNum);            
        }

        [BomberUiMethodEditor]
        void OnClickClose()
        {
            this.UiLogic.Close();
        }
    }
}
