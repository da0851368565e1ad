/*
 * Lets the player pick how many items to hand in, from 1 up to the smaller of the logic's MaxCount
 * and 999, and submits that number. The count is held in curCnt. The minus, plus and max buttons
 * and typed input all change it and then write it back into the input box, so the box and the
 * field stay in step. Init must run before the buttons are used, because it sets maxNum and hooks
 * the input callbacks that Release later removes.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 雪人快速使用 设置界面的Script.
    /// <para>  ==EntityPrefab的路径为：Source_Prefab/package_ui_snowman/snowman_use.prefab ==</para>
    /// <para>Created by AutoMaker.exe, please don't modify it by yourself!</para>
    /// </summary>
    public class UiSnowManQuickItemUseMoreDesigner : NGUIDesignerBase
    {
        #region serializeField

        /// <summary>
        /// 数字输入框.
        /// </summary>
        [Tooltip("数字输入框")]
        [SerializeField]
        private UIInput m_uiInputNum = null;
        /// <summary>
        /// 减少按钮.
        /// </summary>
        [Tooltip("减少按钮")]
        [SerializeField]
        private GameObject m_uiSubNumBtn = null;
        /// <summary>
        /// 增加按钮.
        /// </summary>
        [Tooltip("增加按钮")]
        [SerializeField]
        private GameObject m_uiAddNumBtn = null;
        /// <summary>
        /// 最大按钮.
        /// </summary>
        [Tooltip("最大按钮")]
        [SerializeField]
        private GameObject m_uiMaxNumBtn = null;
        /// <summary>
        /// 提交按钮.
        /// </summary>
        [Tooltip("提交按钮")]
        [SerializeField]
        private GameObject m_uiOBtn = null;

        #endregion

        /// <summary>
        /// UiLogic的引用.
        /// </summary>
        private UiSnowManQuickItemUseMoreLogic m_iLogic;

        #region 自身变量

        /// <summary>
        /// These are the bounds for curCnt, and Init replaces maxNum with the logic's limit, which
        /// is never above 999.
        /// </summary>
        private int minNum = 1;
        private int maxNum = 999;
        private int curCnt;

        #endregion

        #region 继承类的逻辑

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            m_iLogic = UiLogic as UiSnowManQuickItemUseMoreLogic;

            m_uiInputNum.onValidate += OnInputValidate;
            EventDelegate.Add(m_uiInputNum.onChange, OnInputChanged);

            // For example, a MaxCount of 40 gives a range of 1 to 40, while a MaxCount of 5000 is
            // capped at 999.
            maxNum = Mathf.Min(m_iLogic.MaxCount, 999);
            // The picker always opens at the minimum of 1.
            curCnt = minNum;
            UpdateNumInput(curCnt);

            ToolsForUI.AddClickEvent(m_uiSubNumBtn, OnClickSub);
            ToolsForUI.AddClickEvent(m_uiAddNumBtn, OnClickAdd);
            ToolsForUI.AddClickEvent(m_uiMaxNumBtn, OnClickMax);
            ToolsForUI.AddClickEvent(m_uiOBtn, OnClickOk);

            base.Init();
        }

        /// <summary>
        /// Returning the character keeps it, and returning '\0' makes the input drop it, so only
        /// characters that char.IsNumber accepts can be typed.
        /// </summary>
        char OnInputValidate(string text, int charIndex, char addedChar)
        {
            if (char.IsNumber(addedChar))
            {
                return addedChar;
            }
            else
            {
                return '\0';
            }
        }

        void OnInputChanged()
        {
            int nTemp = 0;
            // If the text does not parse, for example when the box has been emptied or the number
            // is too large for an int, curCnt keeps its last value.
            if (int.TryParse(m_uiInputNum.value, out nTemp))
            {
                // Typed values are forced into range: 5000 with a maximum of 999 becomes 999, and
                // 0 becomes 1.
                curCnt = Mathf.Clamp(nTemp, minNum, maxNum);
                // Writing the clamped value back keeps the box from showing an out-of-range
                // number.
                UpdateNumInput(curCnt);
            }
        }


        void UpdateNumInput(int num)
        {
            if (null != m_uiInputNum)
            {
                m_uiInputNum.value = num.ToString();
            }
        }

        /// <summary>
        /// 完全显示后.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        /// <summary>
        /// 释放.
        /// </summary>
        public override void Release()
        {
            // These unhook exactly the two callbacks that Init added to the input.
            m_uiInputNum.onValidate -= OnInputValidate;
            EventDelegate.Remove(m_uiInputNum.onChange, OnInputChanged);

            base.Release();
        }

#endregion

#region 点击事件

        private void OnClickSub(GameObject go)
        {
            // Decrease and increase only step while the count is inside the range, so repeated
            // clicks at either edge do nothing.
            if (curCnt > minNum)
            {
                curCnt--;
                UpdateNumInput(curCnt);
            }
        }
        private void OnClickAdd(GameObject go)
        {
            if (curCnt < maxNum)
            {
                curCnt++;
                UpdateNumInput(curCnt);
            }
        }

        private void OnClickMax(GameObject go)
        {
            // Max jumps straight to maxNum, the capped limit set in Init.
            curCnt = maxNum;
            UpdateNumInput(curCnt);
        }

        private void OnClickOk(GameObject go)
        {
            // The chosen count is submitted before the window closes.
            m_iLogic.ReqSumbitSnow(curCnt);

            m_iLogic.Close();
        }
#endregion



    }


}
