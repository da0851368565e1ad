/*
 * Shows the time left until the dungeon closes and keeps it current: Init writes the value once
 * and starts a looping one-second timer whose callback rewrites the label from the dungeon logic's
 * m_CloseDungeonTime.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using UnityEngine;

    /// <summary>
    /// UI_副本宝箱
    /// </summary>
    public class UiDungeonFirstOpenDesigner : NGUIDesignerBase
    {
        #region 字段
        /// <summary>
        /// 倒计时
        /// </summary>
        [SerializeField, Header("倒计时")]
        private global::UILabel m_TiemDown;
        #endregion
        #region 方法

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="UiDungeonFirstOpenDesigner"/> class.
        /// 构造函数
        /// </summary>
        public UiDungeonFirstOpenDesigner()
            : base()
        {
        }

        /// <summary>
        /// 通过KGUI.BomberUiPanelSetupDistributeModul.PanelEnter的反射调用。
        /// 不要随便改名字和参数。
        /// </summary>
        public override void Init()
        {
            base.Init();
            DungeonBoxNumUpData();
        }


        private void DungeonBoxNumUpData()
        {
            if (m_TiemDown!=null)
            {
                // The int cast binds before the multiplication, so 65.7 becomes 65 and is passed
                // to the formatter as 65000.
                m_TiemDown.text = CTools.Get00_00TimeFormat((int)CGameMaster.Instance.MoudlePlay.LogicDungeon.m_CloseDungeonTime * 1000);
            }
            // Registered with this designer as target, a 1.0 interval and Loop style, so
            // NormalCallBack repeats.
            TimeCallBack.BeginForNormalCallBack(this, 1.0f, NormalCallBack, TimeCallBack.E_Style.Loop);
        }

        /// <summary>
        /// Ignores its target and repeats the conversion in DungeonBoxNumUpData, reading the close
        /// time again on each tick.
        /// </summary>
        private void NormalCallBack(object iTarget)
        {
            if (m_TiemDown != null)
            {
                m_TiemDown.text = CTools.Get00_00TimeFormat((int)CGameMaster.Instance.MoudlePlay.LogicDungeon.m_CloseDungeonTime * 1000);
            }
        }
        #region BomberUiPanel接口
        /// <summary>
        /// 清理
        /// </summary>
        public override void Release()
        {
            base.Release();
        }
        #endregion
        #endregion
    }
}
