/***
 * 用于被三镜头遮盖的UI控件，避免使用UIPanel而造成的Rendor Queue的错乱问题
 * 原理：根据根UI的相对坐标和UIWidget的屏幕坐标的相对坐标模棱两可的做对比
 * 
 * **/
using UnityEngine;


public class UIWidgetExt : UIWidget
{
    /// <summary>
    /// Widgets over which touches pass through this widget.
    /// </summary>
    public UIWidget[] ArrPassWidget;

    /// <summary>
    /// Returns int.MinValue, the lowest possible depth, when the current touch, or the last touch
    /// position if there is none, lies inside any visible pass widget; otherwise returns the normal
    /// depth.
    /// </summary>
    public override int raycastDepth
    {
        get
        {
            if (ArrPassWidget != null)
            {

                Vector2 pos = UICamera.currentTouch != null ? UICamera.currentTouch.pos : UICamera.lastTouchPosition;
                Vector3 v3pos = new Vector3(pos.x, pos.y, 0);
                Vector3 posWorld = UICamera.currentCamera.ScreenToWorldPoint(v3pos);

                for (int i = 0; i < ArrPassWidget.Length; i++)
                {
                    if (ArrPassWidget[i] != null && ArrPassWidget[i].isVisible)
                    {
                        Vector3 localpos = ArrPassWidget[i].transform.worldToLocalMatrix.MultiplyPoint(posWorld);
                        // The test box spans half the width and half the height on each side of
                        // the local origin; integer halving makes width 201 accept x strictly
                        // between -100 and 100.
                        int width = ArrPassWidget[i].width / 2;
                        int height = ArrPassWidget[i].height / 2;
                        if (localpos.x > -width && localpos.x < width && localpos.y > -height && localpos.y < height)
                        {
                            return int.MinValue;
                        }
                    }
                }
            }
            return base.raycastDepth;
        }
    }
}
