/*
 * Base for main-interface windows that open with a parent logic and parameters. Open(parent,
 * paras) sets the parent, OpenWithParas stores the parameters, and the parameterless Open passes
 * ParentLogic to the base Open with true, so the parent and parameters are in place before the
 * base Open runs.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面相关窗口的父类
    /// </summary>
    public abstract class UiFrameViewLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 带参打开带父节点的
        /// </summary>
        public virtual void Open(BomberUiLogicBase parentLogic, params object[] aryParas)
        {
            SetParentLogic(parentLogic);
            OpenWithParas(aryParas);
        }



        /// <summary>
        /// (带参)打开
        /// </summary>
        protected virtual void OpenWithParas(params object[] aryParas)
        {
            SetupParas(aryParas);
            Open();
        }

        /// <summary>
        /// 重写不带参的Open
        /// </summary>
        public override void Open()
        {
            // Because this is an override, every parameterless Open, including calls from
            // subclasses, goes through the parent set by SetParentLogic.
            base.Open(ParentLogic, true);
        }

        /// <summary>
        /// 是否允许打开新窗口
        /// </summary>
        public virtual bool VerifyOpen()
        {
            // By default every open is allowed, as is every close in VerifyClose below; subclasses
            // override these to refuse.
            return true;
        }

        /// <summary>
        /// 是否允许关闭窗口
        /// </summary>
        public virtual bool VerifyClose(int nIndex)
        {
            return true;
        }

    }
}
