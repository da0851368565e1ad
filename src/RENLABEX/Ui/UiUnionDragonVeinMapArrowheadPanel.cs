/*
 * Places and sizes one arrow sprite between two local points: the arrow type picks the icon, the
 * direction sets the rotation, the start point sets the position and the distance sets the height.
 */
using UnityEngine;
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
    public enum ArrowheadType
    {
        None, //无
        OneWay, //单向
        BothWay,    //双向
    }

    /// <summary>
    /// 方向箭头表现
    /// </summary>
    public class UiUnionDragonVeinMapArrowheadPanel : NGUIPanelBase
    {
        /// <summary>
        /// 图标
        /// </summary>
        [Header("箭头图片")]
        
        public UISprite m_uiArrowHead;
        
        /// <summary>
        /// 设置ICON
        /// </summary>
        /// <param name="type">箭头类型</param>
        /// <param name="startPos">开始点位置</param>
        /// <param name="EndPos">结束点位置</param>
        public void Setup(ArrowheadType type, Vector3 startPos, Vector3 EndPos )
        {
            if (m_uiArrowHead == null)
            {
                return;
            }

            m_uiArrowHead.transform.localScale = Vector3.one;
            m_uiArrowHead.MakePixelPerfect();
            // None keeps the current sprite but still rotates, places and sizes it; values outside
            // the enum throw.
            switch (type)
            {
                case ArrowheadType.None:
                    break;

                case ArrowheadType.OneWay:
                    SetIcon(m_uiArrowHead, 91204441);
                    break;

                case ArrowheadType.BothWay:
                    SetIcon(m_uiArrowHead, 91204440);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }

            //求斜率 然后得出角度
            float angle = Mathf.Atan2(EndPos.y - startPos.y, EndPos.x - startPos.x) * Mathf.Rad2Deg;
            // Atan2 gives the direction in degrees from the x axis, which is offset by 90 for the
            // sprite; for example, start (0,0) and end (0,100) give 90 and a z rotation of 180.
            m_uiArrowHead.transform.localEulerAngles = new Vector3(0, 0, angle + 90);

            //设置位置在起点
            m_uiArrowHead.transform.localPosition = startPos;

            //箭头长
            float dis = Vector3.Distance(startPos, EndPos);
            // Adding 0.5 before the int cast rounds to the nearest pixel: (0,0) to (3,4) is 5 and
            // gives height 5, and a distance of 4.6 also gives 5. Because it is set last, it
            // overrides the size MakePixelPerfect gave.
            m_uiArrowHead.height = (int)(dis + 0.5f);

        }

        public override void Release()
        {
            base.Release();
        }
    }
}
