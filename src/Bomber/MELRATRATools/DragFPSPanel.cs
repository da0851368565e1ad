/*
 * Lets a UI panel be dragged around inside its parent rectangle and shows a frame-rate readout on
 * it. OnPointerDown saves the panel's local position and the pointer's point in the parent's local
 * space. OnDrag then moves the panel by the pointer's offset from that saved point. Any drag event
 * during a press cancels OnClickEvent on the click that follows. SetFPS sets the text colour and
 * keeps a low-frame-rate warning with the lowest value reported, and clears it after about 2
 * seconds with no new low report.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace Bomber.MELRATRATools
{
    /// <summary>
    /// FPS Panel 拖拽逻辑
    /// </summary>
    public class DragFPSPanel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerClickHandler
    {

        private Vector2 Local_Pointer_Position;//记录鼠标移动一开始的位置：当前坐标系里的位置()
        private Vector3 Panel_Local_Position;//记录拖拽面板的位置

        public RectTransform targetObject;//拖拽面板
        private RectTransform parentRectTransform;//拖拽面板父级对象
        private RectTransform targetRectTransform;//FPS面板

        public Text fpsText;//文字显示

        public System.Action OnClickEvent;
        private const float delayLowFpsShowTimeMax = 2f;
        private float delayLowFpsShowTime = 0;
        private bool cacheLowFps = false;
        private float cacheLowFpsNum = 0f;

        private bool isDrag = false;
        /// <summary>
        /// The object must carry a RectTransform when targetObject is unset, since a null cast here
        /// would make the parent lookup below throw.
        /// </summary>
        void Awake()
        {
            if (targetObject == null)
            {
                targetObject = transform as RectTransform;
            }
            // Pointer and panel positions are both measured in this parent's local space, so they
            // can be compared with localPosition.
            parentRectTransform = targetObject.parent as RectTransform;
            targetRectTransform = targetObject;
        }

        /// <summary>
        /// UI鼠标点击时候调用
        /// </summary>
        /// <param name="data"></param>
        public void OnPointerDown(PointerEventData data)
        {
            Panel_Local_Position = targetRectTransform.localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out Local_Pointer_Position);
            // Moves the panel to the end of its parent's children so it draws over its siblings.
            targetObject.gameObject.transform.SetAsLastSibling();
            // Cleared on each press so that a new click counts until a drag happens.
            isDrag = false;
        }
        /// <summary>
        /// UI鼠标拖拽移动时候调用
        /// </summary>
        /// <param name="data"></param>
        public void OnDrag(PointerEventData data)
        {
            //坐标系：拖拽面板
            Vector2 Local_Position;
            // The panel only moves when the screen point projects onto the parent's plane, but
            // isDrag is set either way.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out Local_Position))//本地坐标
            {
                // Example: pressed at (100,50) with the panel at (0,0), pointer now at (130,40),
                // so the offset is (30,-10) and the panel moves to (30,-10); z comes from the
                // saved position.
                Vector3 Local_Pointer_Offset = (Local_Position - Local_Pointer_Position);//记录本次移动的本地坐标偏差
                targetObject.localPosition = Panel_Local_Position + Local_Pointer_Offset;
            }
            isDrag = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A click event also arrives at the end of a drag, and this flag filters that click
            // out.
            if (!isDrag)
            {
                if (OnClickEvent != null)
                    OnClickEvent();
            }
        }

        public void SetFPS(float fpsNum, Color color, bool isLowFPS)
        {
            if (fpsText != null)
            {
                fpsText.color = color;
                if (isLowFPS)
                {
                    // Zero means no low value is cached, so the first low report always sets it.
                    if (cacheLowFpsNum == 0f || fpsNum < cacheLowFpsNum)
                        cacheLowFpsNum = fpsNum;
                    cacheLowFps = true;
                    // Each low report restarts the full 2-second hold.
                    delayLowFpsShowTime = delayLowFpsShowTimeMax;
                }
                if (cacheLowFps)
                {
                    // The timer only moves when SetFPS is called and by that frame's unscaled
                    // delta, so it measures real time only if called once per frame.
                    delayLowFpsShowTime -= Time.unscaledDeltaTime;
                    if (delayLowFpsShowTime < 0f)
                    {
                        cacheLowFpsNum = 0f;
                        cacheLowFps = false;
                        delayLowFpsShowTime = delayLowFpsShowTimeMax;
                    }
                }
                // F2 gives two decimals, e.g. 59.5 shows as "59.50".
                fpsText.text = "FPS: " + fpsNum.ToString("F2") + (cacheLowFps ? "\nLow FPS!!!!(" + cacheLowFpsNum.ToString("F2") + ")" : string.Empty);
            }
        }
    }
}
