/*
 * Scales this object's transform uniformly when the screen's height-to-width ratio is above
 * 0.5625, and resets it to 1 otherwise. It recomputes only when UICamera.onScreenResize fires or
 * SetAutoScreenSize is called directly, and SetUse(false) keeps the current scale.
 */
using UnityEngine;

public class CUiAutoScreen : MonoBehaviour {

    bool m_bUse = true;

    void Awake()
    {
        UICamera.onScreenResize += ScreenSizeChanged;
    }

    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }


    void ScreenSizeChanged()
    {
        SetAutoScreenSize();
    }

    public void SetUse( bool bUse )
    {
        m_bUse=bUse;
    }

    public void SetAutoScreenSize()
    {
        if(m_bUse==false)
            return;

        float usAuto=0.5625f;
        float screenRatio=((float)Screen.height/(float)Screen.width);
        // Example: a 1024x768 screen gives a ratio of 0.75, which is above 0.5625, so every axis
        // is scaled by 0.5625/0.75 = 0.75; a 1920x1080 screen gives exactly 0.5625 and keeps scale
        // 1.
        float fWidthChange=usAuto/screenRatio;

        if(screenRatio>usAuto)
        {
            gameObject.transform.localScale=new Vector3(fWidthChange,fWidthChange,fWidthChange);
        }else{
            gameObject.transform.localScale=new Vector3(1,1,1);
        }
    }
}
